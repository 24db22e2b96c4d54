/*
 * Plays the game end to end through the host. Each test seeds randomness, wipes stored prefs and
 * boots the menu, then feeds typed commands and checks either the printed screen or the scripts'
 * fields. Run captures what a batch of commands prints and always restores the console. TrapAt and
 * CoinsAtPlayer skip random spawning by calling spawnControll directly and placing objects on the
 * player or the shark. A restart is played by calling Host.Start again, and the prefs file is what
 * carries settings and the best score across it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job (numbered as in shared/PLAN.md), through play's scenes and commands.
public class GameTests {
	/// <summary>
	/// The prefs must be cleared before Start, or the menu would read switches and the best score
	/// left by an earlier test. Seed 1 makes spawning repeat from run to run.
	/// </summary>
	static void Fresh() {
		UnityEngine.Random.InitState(1);
		PlayerPrefs.DeleteAll();
		Host.Start();
	}
	/// <summary>
	/// Command results are ignored. An unmatched line prints usage into the captured output rather
	/// than failing.
	/// </summary>
	static string Run(params string[] commands) {
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			foreach (var c in commands) Host.Command(c);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
	/// <summary>
	/// The one-second wait lets the asynchronous load of scene 1 finish before the game is used.
	/// </summary>
	static gameControll InGame() {
		Fresh();
		Run("tap play", "wait 1");
		return gameControll.instance;
	}
	static Transform Player => stick_controll.instance.transform;
	/// <summary>
	/// Spawns a trap of the given type, takes the last active one of that type at the requested x,
	/// and moves it to the exact point.
	/// </summary>
	static trapControll TrapAt(int type, Vector3 at) {
		Engine.All<spawnControll>().First().spawnTrap(type, at);
		var trap = Engine.All<trapControll>().Last(t => t.gameObject.activeInHierarchy && t.id == type && t.transform.position.x == at.x);
		trap.transform.position = at;
		return trap;
	}
	/// <summary>
	/// Spawns count coins, all of them on the player's current position.
	/// </summary>
	static void CoinsAtPlayer(int count) =>
		Engine.All<spawnControll>().First().spawnItem(0, count, Enumerable.Repeat(Player.position, count).ToArray());

	[Fact] // 1
	public void MenuOpensWithMusicAndTheStoredLabels() {
		Fresh();
		var screen = Run("tap options", "screen");
		Assert.Contains("music menu playing", screen);
		Assert.Contains("text music: music off", screen);
		Assert.Contains("text sound: sound off", screen);
	}

	[Theory] // 2
	[InlineData("play")]
	[InlineData("start")]
	public void PlayOpensTheGameScene(string button) {
		Fresh();
		Assert.Contains("scene 1", Run("tap " + button, "wait 1", "screen"));
	}

	[Fact] // 3
	public void OptionsAndInfoPanelsOpenAndClose() {
		Fresh();
		Assert.Contains("panel options", Run("tap options", "screen"));
		Assert.DoesNotContain("panel options", Run("tap close", "screen"));
		Assert.Contains("panel info", Run("tap info", "screen"));
		Assert.DoesNotContain("panel info", Run("tap back", "screen"));
	}

	[Fact] // 4
	public void MusicAndSoundSwitchesAreSavedAcrossARestart() {
		Fresh();
		Run("tap options", "tap music", "tap sound");
		Host.Start();
		var screen = Run("tap options", "screen");
		Assert.Matches("music \\w+ stopped", screen);
		Assert.Contains("text music: music on", screen);
		Assert.Contains("text sound: sound on", screen);
		Assert.DoesNotContain("effect click", screen);
	}

	[Fact] // 5
	public void StoreButtonOpensTheStorePage() {
		Fresh();
		// StartsWith requires the store line to be the first output of the tap.
		Assert.StartsWith("open https://play.google.com/store/", Run("tap store"));
	}

	[Fact] // 6
	public void MuteButtonPausesAllSoundAndFlipsBothSwitches() {
		Fresh();
		var screen = Run("tap mute", "screen");
		Assert.Contains("icon mute: black", screen);
		Assert.Contains("all sound paused", screen);
		Assert.True(SoundControll.instance.musicOff && SoundControll.instance.effectOff);
		screen = Run("tap mute", "screen");
		Assert.Contains("icon mute: white", screen);
		Assert.False(AudioListener.pause || SoundControll.instance.musicOff || SoundControll.instance.effectOff);
	}

	[Fact] // 7
	public void SwimmingScoresByDistanceInsideTheBounds() {
		var game = InGame();
		game.shark.gameObject.SetActive(false);
		Run("touch -1 1", "wait 8");
		Assert.Equal(4, Player.position.y, 3);
		Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector2(0, 1)).x + 0.5f, Player.position.x, 3);
		int score = game.score;
		Run("touch 1 0", "wait 8");
		Assert.True(Player.position.x > 3);
		Assert.Equal(score + (int)Player.position.x, game.score);
		Run("release");
		var stopped = Player.position;
		Assert.Contains("idle", Run("wait 1", "screen"));
		Assert.Equal(stopped, Player.position);
	}

	[Fact] // 8
	public void CourseRecyclesTilesAndLaysOutCoinsAndTrapsAhead() {
		var game = InGame();
		game.shark.gameObject.SetActive(false);
		var texture = Engine.All<Renderer>().First().material;
		Run("touch 0 1", "wait 2", "touch 1 0", "wait 24");
		Assert.NotEqual(0, texture.mainTextureOffset.x);
		Assert.Equal(new[] { 2, 3, 4 }, Engine.All<bgControll>().Select(b => b.stt).OrderBy(s => s));
		var placed = Engine.All<itemControll>().Where(i => i.gameObject.activeInHierarchy).ToList();
		Assert.Contains(placed, i => i is useItemControll && i.backGroundIndex == 4);
		Assert.DoesNotContain(placed, i => i.backGroundIndex < 1);
	}

	[Fact] // 8
	public void DecorationsKeepTheirSizeOverManyReuses() {
		InGame();
		var spawn = Engine.All<spawnControll>().First();
		for (int i = 4; i < 60; i++) spawn.bgShowing(i);
		foreach (var b in Engine.All<bgControll>())
			foreach (Transform d in b.transform) Assert.InRange(d.localScale.x, 0.5f, 1.1f);
	}

	[Fact] // 9
	public void TouchingACoinAddsACoinAndAPoint() {
		var game = InGame();
		int score = game.score;
		CoinsAtPlayer(1);
		var screen = Run("wait 0.1", "screen");
		Assert.Contains("Coin: 1", screen);
		Assert.Contains("effect coin", screen);
		Assert.Equal(score + 1, game.score);
	}

	[Fact] // 10
	public void TrapsKillExplodeOrLetThrough() {
		InGame();
		Run("touch 1 0", "wait 1.5");
		var weed = TrapAt(2, Player.position + new Vector3(1.5f, 0));
		Run("wait 2");
		Assert.False(stick_controll.instance.died);
		Assert.True(Player.position.x > weed.transform.position.x);
		Assert.Equal("idle", stick_controll.instance.anim.state);

		TrapAt(1, Player.position);
		var screen = Run("wait 0.1", "screen");
		Assert.Contains("explosion", screen);
		Assert.Contains("hitOb", screen);
		Assert.DoesNotContain("panel endBoard", screen);
		Assert.Contains("panel endBoard", Run("wait 1", "screen"));
	}

	[Fact] // 10
	public void PlainTrapEndsTheGame() {
		InGame();
		TrapAt(0, Player.position);
		var screen = Run("wait 1.2", "screen");
		Assert.Contains("panel endBoard", screen);
		Assert.DoesNotContain("explosion", screen);
	}

	[Fact] // 11
	public void SharkWarnsThenEatsAnIdlePlayer() {
		InGame();
		Assert.Contains("panel warning", Run("wait 5", "screen"));
		var screen = Run("wait 10", "screen");
		Assert.Contains("panel endBoard", screen);
		Assert.Contains("hitOb", screen);
	}

	[Fact] // 11
	public void TrapStunsTheSharkForTenPoints() {
		var game = InGame();
		int score = game.score;
		TrapAt(0, game.shark.transform.position);
		Run("wait 0.1");
		Assert.Equal(score + 10, game.score);
		Assert.Equal("hitOb", game.shark.anim.state);
		Run("wait 5");
		Assert.Equal("swimming", game.shark.anim.state);
		Assert.False(game.shark.died);
	}

	[Fact] // 12
	public void PowerUpsWorkOnlyWithEnoughCoinsAndSpendThem() {
		InGame();
		var player = stick_controll.instance;
		Run("tap speed", "tap shield");
		Assert.False(player.isChangingSpeed || player.isProtected);
		CoinsAtPlayer(15);
		Assert.Contains("slider speed: 15", Run("wait 0.1", "screen"));
		Run("tap speed");
		Assert.Equal(4, player.speed);
		Run("tap shield");
		Assert.True(player.isProtected);
		Assert.Contains("Coin: 0", Run("screen"));
		TrapAt(0, Player.position);
		Run("wait 2.5", "tap speed");
		Assert.False(player.died || player.isChangingSpeed);
		Assert.Equal(0, player.speed);
	}

	[Fact] // 13
	public void PauseStopsTheGameAndContinueResumes() {
		InGame();
		Run("touch 1 0", "wait 1", "tap pause");
		var paused = Player.position;
		Assert.Contains("button continue", Run("wait 1", "screen"));
		Assert.Equal(paused, Player.position);
		Run("tap continue", "wait 1");
		Assert.True(Player.position.x > paused.x);
	}

	[Fact] // 14
	public void BestScoreIsShownSavedAndKeptAfterRetryHomeAndRestart() {
		var game = InGame();
		Run("touch 0 1", "wait 2", "touch 1 0", "wait 8");
		int score = game.score;
		TrapAt(0, Player.position);
		var screen = Run("wait 1.2", "screen");
		Assert.Contains("text txtScore: " + score, screen);
		Assert.Contains("text txtHighestScore: " + score, screen);
		screen = Run("tap retry", "wait 1", "screen");
		Assert.DoesNotContain("badge newBest", screen);
		screen = Run("wait 15", "screen");
		Assert.Contains("text txtScore: 0", screen);
		Assert.Contains("text txtHighestScore: " + score, screen);
		Assert.Contains("scene 0", Run("tap home", "wait 1", "screen"));
		Host.Start();
		Assert.Equal(score, valueSave.instance.highestScore);
	}

	[Fact] // 15
	public void DragMovesTheObjectButNotWhilePaused() {
		InGame();
		var bubble = Engine.All<lb_drag>().First().transform;
		Run("drag 0 3 2 2");
		Assert.Equal((2, 2), (Math.Round(bubble.position.x, 3), Math.Round(bubble.position.y, 3)));
		Run("tap pause", "drag 2 2 4 4");
		Assert.Equal((2, 2), (Math.Round(bubble.position.x, 3), Math.Round(bubble.position.y, 3)));
	}

	[Fact] // 16
	public void GameScenePlaysItsOwnTrackAndEffects() {
		var game = InGame();
		var screen = Run("screen");
		Assert.Contains("music " + SoundControll.instance.musicClips[game.indexMusic].name + " playing", screen);
		Assert.Contains("effect click", screen);
	}

	[Fact] // 17
	public void LoadingScreenShowsItsProgress() {
		Fresh();
		var screen = Run("tap play", "wait 0.2", "screen");
		Assert.Contains("panel loading", screen);
		Assert.Matches("text loadingNum: [1-9]0%", screen);
	}

	[Fact]
	public void UnknownCommandOrButtonPrintsUsage() {
		Fresh();
		Assert.Equal(Host.usage, Run("fly").Trim());
		Assert.Equal(Host.usage, Run("tap retry").Trim());
	}
}
