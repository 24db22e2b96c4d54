// The engine host's build settings: scene 0 (main menu) and scene 1 (game), laid out in code as the
// scripts expect to find them. Art is blank: clips with a name and a length, no sprites.
using System;
using UnityEngine;
using UnityEngine.UI;

// What the host shows of a UI object: a button (tapped by its word), a panel or a badge.
public class Widget : MonoBehaviour {
	/// <summary>
	/// kind is "button", "panel" or "badge". word is what "tap" matches and what the screen
	/// printout shows, and it may differ from the object's name.
	/// </summary>
	public string kind, word;
	/// <summary>
	/// Run by the host on "tap"; it is null for panels and badges.
	/// </summary>
	public Action click;
}

public static class Scenes {
	/// <summary>
	/// The object is parented first, keeping its world position, and only then placed. So x and y
	/// are world coordinates, whatever the parent's position. Activation comes last, and because
	/// SetActive(true) wakes the object, an object made inactive is never woken here.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true) {
		var o = new GameObject(name);
		o.transform.SetParent(parent);
		o.transform.position = new Vector3(x, y);
		o.SetActive(active);
		return o;
	}
	/// <summary>
	/// Adds the Widget and leaves the object's name alone. This is how the mute button is named
	/// "btnSound" but tapped as "mute".
	/// </summary>
	static GameObject Show(string kind, string word, GameObject o, Action click = null) {
		var w = o.AddComponent<Widget>();
		w.kind = kind;
		w.word = word;
		w.click = click;
		return o;
	}
	/// <summary>
	/// The object is named after the word unless a name is given.
	/// </summary>
	static GameObject Button(string word, Transform parent, Action click, string name = null) => Show("button", word, Make(name ?? word, parent), click);
	/// <summary>
	/// Panels start inactive, so they and everything under them stay off the screen printout until
	/// the panel is activated.
	/// </summary>
	static GameObject Panel(string word, Transform parent) => Show("panel", word, Make(word, parent, active: false));
	static Text Label(string name, Transform parent) => Make(name, parent).AddComponent<Text>();
	/// <summary>
	/// Makes one clip per name, every one with the same length in seconds.
	/// </summary>
	static AudioClip[] Clips(float length, params string[] names) => Array.ConvertAll(names, n => new AudioClip(n, length));
	static Collider2D Collider(GameObject o, float radius, bool trigger) {
		var c = o.AddComponent<Collider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Passes the object to Engine.Prefab and returns it, so it can be written inline in array
	/// initializers.
	/// </summary>
	static GameObject Prefab(GameObject o) {
		Engine.Prefab(o);
		return o;
	}
	/// <summary>
	/// The MainCamera tag is what Camera.main looks for. With z at -10, world points sit in front
	/// of the camera.
	/// </summary>
	static void MainCamera() {
		var camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}
	/// <summary>
	/// The loadingNum label sits inside an inactive "loading" panel under the loadingScenes object.
	/// Both scenes build this last.
	/// </summary>
	static void Loading(Transform ui) {
		var loading = Make("loadingScenes", ui).AddComponent<loadingScenes>();
		loading.loadingNum = Label("loadingNum", Panel("loading", loading.transform).transform);
	}

	/// <summary>
	/// Builds scene 0. The OnClick codes are: play 0, store 1, options 2, music 3, sound 4, close
	/// 5, info 6, back 7. The music and sound buttons each hold a child named "Text", so their
	/// labels are printed under the button's word.
	/// </summary>
	public static void Menu() {
		MainCamera();
		// One source is for music and one for one-shot effects. There are five music clips of 90
		// seconds each and five effect clips of 1 second each.
		var sound = Make("SoundControll").AddComponent<SoundControll>();
		sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
		sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
		sound.musicClips = Clips(90, "menu", "ocean", "reef", "deep", "storm");
		sound.effectClips = Clips(1, "sharkHit", "playerHit", "click", "coin", "explosion");
		Make("valueSave").AddComponent<valueSave>();
		var ui = Make("Canvas").transform;
		var menu = Make("menu", ui).AddComponent<mainMenuControll>();
		var buttons = Make("buttons", ui).AddComponent<buttonMenu>();
		Button("play", ui, () => menu.OnClick(0));
		Button("store", ui, () => menu.OnClick(1));
		Button("options", ui, () => menu.OnClick(2));
		Button("info", ui, () => menu.OnClick(6));
		Button("start", ui, () => buttons.buttonClick(0));
		buttons.btnSound = Button("mute", ui, () => buttons.buttonClick(1), "btnSound");
		// The Image child is what the screen printout reports as the mute icon's colour.
		Make("icon", buttons.btnSound.transform).AddComponent<Image>();
		menu.option = Panel("options", ui);
		// The music and sound buttons sit two levels under the options panel, so they are hidden
		// while the panel is inactive.
		var box = Make("box", menu.option.transform);
		Label("Text", Button("music", box.transform, () => menu.OnClick(3), "btnMusic").transform);
		Label("Text", Button("sound", box.transform, () => menu.OnClick(4), "btnSound").transform);
		Button("close", menu.option.transform, () => menu.OnClick(5));
		menu.info = Panel("info", ui);
		Button("back", menu.info.transform, () => menu.OnClick(7));
		Loading(ui);
	}

	/// <summary>
	/// Builds scene 1. The buttonClick codes are: home 5, retry 9, next 10, replay 11, continue 12,
	/// pause 13. Continue is deactivated right away, so only pause shows at first.
	/// </summary>
	public static void Game() {
		MainCamera();
		var game = Make("gameControll").AddComponent<gameControll>();
		var ui = Make("Canvas").transform;
		var board = game.uiControll = Make("ui", ui).AddComponent<UIControll>();
		board.coinText = Label("coinText", ui);
		board.scoreText = Label("scoreText", ui);
		// The newBest badge sits under the score text and starts inactive.
		Show("badge", "newBest", Make("newBest", board.scoreText.transform, active: false));
		board.textShow = Label("textShow", ui);
		board.endBoard = Panel("endBoard", ui);
		Label("txtScore", board.endBoard.transform);
		Label("txtHighestScore", board.endBoard.transform);
		Button("home", board.endBoard.transform, () => board.buttonClick(5));
		Button("retry", board.endBoard.transform, () => board.buttonClick(9));
		Button("next", board.endBoard.transform, () => board.buttonClick(10));
		Button("replay", board.endBoard.transform, () => board.buttonClick(11));
		board.btnPause = Button("pause", ui, () => board.buttonClick(13));
		board.btnContinue = Button("continue", ui, () => board.buttonClick(12));
		board.btnContinue.SetActive(false);
		board.warning = Panel("warning", ui);
		// Speed costs 5 coins and shield costs 10.
		PowerUp("speed", ui, 5, true);
		PowerUp("shield", ui, 10, false);

		// The player starts at x 0 with a radius of 0.5. The shark starts 18 units to its left
		// with a radius of 0.6 and is aimed at the player.
		var player = game.stickMan = Swimmer<stick_controll>("player", "Player", 0, 0.5f);
		player.shield = Make("shield", player.transform, active: false);
		var shark = game.shark = Swimmer<enemyControll>("shark", "enemy", -18, 0.6f);
		shark.target = player.gameObject;

		var spawn = Make("spawnControll").AddComponent<spawnControll>();
		spawn.listItems = Make("listItems").transform;
		spawn.listTraps = Make("listTraps").transform;
		spawn.backGround = Make("backGround").transform;
		// The coin is the only item prefab. Its trigger collider has a radius of 0.3.
		var coin = Make("coin");
		Collider(coin, 0.3f, true);
		coin.AddComponent<useItemControll>();
		spawn.itemPref = new[] { Prefab(coin) };
		// Trap ids are 0 for a plain trap, 1 for a mine (which explodes) and 2 for weed (which can
		// be swum through). The flags are set on the registered prefabs after they are made.
		spawn.trapsPref = new[] { Trap(0, "trap"), Trap(1, "mine"), Trap(2, "weed") };
		spawn.trapsPref[1].GetComponent<trapControll>().explosion = true;
		spawn.trapsPref[2].GetComponent<trapControll>().canThrough = true;
		spawn.exploPref = Prefab(Make("explosion", active: false));
		// The tile sits at the origin, so its four decorations take these coordinates as their
		// offsets within it.
		var tile = Make("tile");
		tile.AddComponent<bgControll>();
		Make("rock", tile.transform, -5, -4);
		Make("coral", tile.transform, -1, -4);
		Make("shell", tile.transform, 3, -4.5f);
		Make("weedDecor", tile.transform, 6, -4);
		spawn.backGroundPref = Prefab(tile);

		var background = Make("background");
		background.AddComponent<Renderer>();
		background.AddComponent<scrollBackgound>().stickMan = player;
		// The bubble starts at (0, 3) and has a solid, non-trigger collider with a radius of 0.5.
		Collider(Make("bubble", null, 0, 3), 0.5f, false).gameObject.AddComponent<lb_drag>();
		Loading(ui);
	}

	/// <summary>
	/// The "body" child with its Animator exists before the character script is added. AddComponent
	/// wakes the object at once, so the body is already there when that happens. The inactive
	/// "star" child is assigned only after that wake.
	/// </summary>
	static T Swimmer<T>(string name, string tag, float x, float radius) where T : characterControll, new() {
		var o = Make(name, null, x, 0);
		o.tag = tag;
		o.AddComponent<Rigidbody2D>().gravityScale = 0;
		Collider(o, radius, true);
		Make("body", o.transform).AddComponent<Animator>();
		var swimmer = o.AddComponent<T>();
		swimmer.star = Make("star", o.transform, active: false);
		return swimmer;
	}

	/// <summary>
	/// Every trap is tagged "trap", has a trigger collider with a radius of 0.45 and a vertical
	/// range from -3 to 3.
	/// </summary>
	static GameObject Trap(int id, string name) {
		var o = Make(name);
		o.tag = "trap";
		Collider(o, 0.45f, true);
		var trap = o.AddComponent<trapControll>();
		trap.id = id;
		trap.minY = -3;
		trap.maxY = 3;
		return Prefab(o);
	}

	static void PowerUp(string word, Transform ui, int coins, bool speed) {
		buttonInGame power = null;
		// power is declared first so the click lambda can capture it; by the time any tap runs it,
		// the variable holds the component.
		power = Button(word, ui, () => power.OnThisClick()).AddComponent<buttonInGame>();
		power.coinRequire = coins;
		power.speed = speed;
		// A power-up is either speed or protection, never both.
		power.protect = !speed;
		// The "slide" slider is a child of the button, so the screen printout reports it under the
		// button's word.
		Make("slide", power.transform).AddComponent<Slider>();
	}
}
