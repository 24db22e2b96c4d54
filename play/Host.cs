// The engine host's part: opens scene 0, runs frames at a fixed step and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// Printed once at start and for any line that matches no case, including a known verb with the
	/// wrong argument count, an unparsable number or a button that is not on screen, because a case
	/// whose `when` guard fails falls through to default.
	/// </summary>
	public const string usage = "usage: tap BUTTON | touch X Y | release | drag X1 Y1 X2 Y2 | wait SECONDS | screen | quit";
	// Where the on-screen joystick sits, in screen pixels.
	static readonly Vector3 stick = new Vector3(160, 160);

	/// <summary>
	/// Reads until the input ends or Command returns false, which only "quit" does.
	/// </summary>
	public static void Main() {
		Start();
		Console.WriteLine(usage);
		string line;
		while ((line = Console.ReadLine()) != null && Command(line)) { }
	}

	/// <summary>
	/// Scene builders are indexed by build index, so 0 is the menu and 1 the game. One frame runs
	/// before any command is read. Tests call this again to play a restart.
	/// </summary>
	public static void Start() {
		Engine.scenes = new Action[] { Scenes.Menu, Scenes.Game };
		Engine.Boot();
		Engine.Frame();
	}

	/// <summary>
	/// Words are split on spaces with empty entries dropped, so extra spaces are harmless. n holds
	/// every word after the first, parsed with the invariant culture, and NaN for any word that
	/// does not parse. Numbers(count) needs exactly count values, all of them numeric. For example
	/// "wait 1x" gives n = [NaN], so no case matches and usage is printed.
	/// </summary>
	public static bool Command(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : float.NaN).ToArray();
		bool Numbers(int count) => n.Length == count && !n.Any(float.IsNaN);
		Widget button = null;
		switch (words.FirstOrDefault()) {
			case "quit":
				return false;
			case "screen":
				Screen();
				break;
			case "wait" when Numbers(1):
				// The frame count is seconds / Engine.step, rounded with .NET's default to-even
				// rule. A zero or negative wait runs no frame.
				for (int i = 0; i < Math.Round(n[0] / Engine.step); i++) Engine.Frame();
				break;
			// Only a button that is active in the hierarchy and has that word can match. The first
			// match wins, the click runs and then one frame follows.
			case "tap" when words.Length == 2 && (button = Shown<Widget>().FirstOrDefault(w => w.kind == "button" && w.word == words[1])) != null:
				button.click();
				Engine.Frame();
				break;
			// The axes stay set across later waits until "release" or "drag" clears them. The
			// press happens at the fixed stick position.
			case "touch" when Numbers(2):
				Input.axes["Horizontal"] = n[0];
				Input.axes["Vertical"] = n[1];
				Pointer(true, stick);
				break;
			case "release":
				Input.axes.Clear();
				Pointer(false, stick);
				break;
			// The drag first releases, which takes one frame. It then presses at 11 evenly spaced
			// world points converted to screen pixels, one frame each, and releases at the end: 13
			// frames in all. For "drag 0 3 2 2" each step moves by (0.2, -0.1).
			case "drag" when Numbers(4):
				Input.axes.Clear();
				Pointer(false, stick);
				Vector3 from = new Vector3(n[0], n[1]), to = new Vector3(n[2], n[3]);
				for (int i = 0; i <= 10; i++) Pointer(true, Camera.main.WorldToScreenPoint(from + (to - from) * (i / 10f)));
				Pointer(false, Camera.main.WorldToScreenPoint(to));
				break;
			default:
				Console.WriteLine(usage);
				break;
		}
		return true;
	}

	/// <summary>
	/// Each call sets the pointer state and then runs exactly one frame, so every press or release
	/// is seen on its own frame.
	/// </summary>
	static void Pointer(bool down, Vector3 at) {
		Input.touching = down;
		Input.mousePosition = at;
		Engine.Frame();
	}

	/// <summary>
	/// Only activeInHierarchy is checked; a disabled component is still listed.
	/// </summary>
	static IEnumerable<T> Shown<T>() where T : Component => Engine.All<T>().Where(c => c.gameObject.activeInHierarchy);
	/// <summary>
	/// The component's parent must carry a Widget, otherwise this throws a NullReferenceException.
	/// </summary>
	static string Word(Component c) => c.transform.parent.GetComponent<Widget>().word;
	/// <summary>
	/// The invariant culture keeps the decimal point a dot in any locale.
	/// </summary>
	static string At(Transform t) => string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", t.position.x, t.position.y);

	// What a player would see and hear.
	static void Screen() {
		Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
		foreach (var w in Shown<Widget>()) Console.WriteLine(w.kind + " " + w.word);
		// A text named "Text" is a label inside a button, so it is reported by the button's word,
		// as in "text music: music off". Any other text is reported by its object name.
		foreach (var t in Shown<Text>()) Console.WriteLine("text " + (t.name == "Text" ? Word(t) : t.name) + ": " + t.text);
		foreach (var s in Shown<Slider>()) Console.WriteLine("slider " + Word(s) + ": " + s.value);
		// An icon with a red channel of exactly 0 counts as black; any other value counts as
		// white.
		foreach (var i in Shown<Image>()) Console.WriteLine("icon " + Word(i) + ": " + (i.color.r == 0 ? "black" : "white"));
		foreach (var c in Shown<characterControll>()) Console.WriteLine(c.name + " " + At(c.transform) + " " + c.anim?.state);
		// Nearby items (within 6 units) and decorations (within 10 units) are measured from the
		// player. They are skipped when there is no player, as in the menu scene, or when the
		// player is destroyed.
		var player = stick_controll.instance;
		if (player)
			foreach (var i in Shown<itemControll>().Where(i => Vector3.Distance(i.transform.position, player.transform.position) < 6))
				Console.WriteLine(i.name + " " + At(i.transform));
		foreach (var t in Shown<Transform>().Where(t => t.name == "explosion")) Console.WriteLine("explosion " + At(t));
		foreach (var b in Shown<scrollBackgound>())
			Console.WriteLine("background offset " + b.GetComponent<Renderer>().material.mainTextureOffset.x.ToString("0.000", CultureInfo.InvariantCulture));
		if (player)
			foreach (var d in Shown<Transform>().Where(t => t.parent && t.parent.GetComponent<bgControll>() && Vector3.Distance(t.position, player.transform.position) < 10))
				Console.WriteLine("decoration " + d.name + " " + At(d) + " scale " + d.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
		var sound = SoundControll.instance;
		if (sound) {
			Console.WriteLine("music " + sound.musicSource.clip?.name + (sound.musicSource.isPlaying ? " playing" : " stopped") + (AudioListener.pause ? ", all sound paused" : ""));
			// The clip of the latest one-shot, which stays reported until another one-shot
			// replaces it.
			Console.WriteLine("effect " + sound.audioSource.lastShot?.name);
		}
	}
}
