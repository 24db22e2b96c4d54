// Stand-in for the Unity engine's player loop, scene loading and 2D physics, driven by the host in
// play/: Boot opens scene 0 from the host's scene builders, Frame runs one fixed step. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float step = 1 / 30f;
		// The build settings: scene i is laid out by scenes[i].
		public static Action[] scenes;
		internal static int scene;
		internal static double now;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Call> calls = new List<Call>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static AsyncOperation loading;
		static GameObject pressed;
		static bool building;
		static int frame;

		internal class Call {
			public MonoBehaviour who;
			public string method;
			public double at;
			public float rate;
		}
		internal class Routine {
			public MonoBehaviour who;
			public IEnumerator it;
			public double until;
			public int frame;
			public bool Next() {
				if (!it.MoveNext()) return false;
				until = it.Current is WaitForSeconds w ? now + w.seconds : 0;
				frame = Engine.frame;
				return true;
			}
			public bool Ready => it.Current is AsyncOperation a ? a.isDone : it.Current is WaitForSeconds ? now >= until : Engine.frame > frame;
		}

		// A fresh start of the program: every object goes, the prefs are read again, scene 0 opens.
		public static void Boot() {
			foreach (var o in objects) o.destroyed = true;
			objects.Clear();
			calls.Clear();
			routines.Clear();
			touching.Clear();
			loading = null;
			now = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Input.touching = false;
			Input.axes.Clear();
			Input.Next();
			PlayerPrefs.values = null;
			SceneManagement.SceneManager.LoadScene(0);
		}

		// Unloads every object not kept by DontDestroyOnLoad, lays out the scene, then wakes it.
		internal static void Load(int index) {
			// Unlike Unity, where LoadScene takes effect in the next frame, this stub swaps the
			// scene at once, inside the call.
			foreach (var o in objects.Where(o => !Root(o).keep).ToList()) Kill(o);
			scene = index;
			building = true;
			scenes[index]();
			building = false;
			foreach (var o in objects.ToList()) Wake(o);
		}

		internal static AsyncOperation LoadAsync(int index) => loading = new AsyncOperation { scene = index };

		// Takes a host-made object and its children out of the scene: never woken or updated.
		public static void Prefab(GameObject o) {
			o.prefab = true;
			objects.Remove(o);
			foreach (Transform c in o.transform) Prefab(c.gameObject);
		}

		public static IEnumerable<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

		internal static void Wake(GameObject o) {
			if (building || o.prefab || !o.activeInHierarchy) return;
			foreach (var c in o.components.OfType<MonoBehaviour>().ToList())
				if (!c.awoken) {
					c.awoken = true;
					Send(c, "Awake");
				}
			foreach (Transform t in o.transform) Wake(t.gameObject);
		}

		public static void Frame() {
			frame++;
			Time.deltaTime = step * Time.timeScale;
			now += Time.deltaTime;
			if (Time.deltaTime > 0) Physics();
			Input.Next();
			Mouse();
			var live = All<MonoBehaviour>().Where(Alive).ToList();
			foreach (var b in live.Where(b => !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			foreach (var b in live.Where(Alive)) Send(b, "Update");
			foreach (var c in calls.Where(c => c.at <= now).ToList()) {
				if (c.rate < 0) calls.Remove(c); else c.at += c.rate;
				if (!c.who.dead) Send(c.who, c.method);
			}
			calls.RemoveAll(c => c.who.dead);
			foreach (var r in routines.ToList())
				if (r.who.dead || r.Ready && !r.Next()) routines.Remove(r);
			foreach (var b in live.Where(Alive)) Send(b, "LateUpdate");
			var op = loading;
			if (op != null) op.progress = Math.Min(1, ++op.frames / 10f);
			foreach (var o in doomed) Kill(o);
			doomed.Clear();
			if (op != null && op.progress >= 1) {
				loading = null;
				Load(op.scene);
				op.isDone = true;
			}
		}

		static bool Alive(Behaviour b) => !b.dead && b.enabled && b.gameObject.activeInHierarchy;
		static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);
		static void Kill(GameObject o) {
			o.destroyed = true;
			objects.Remove(o);
			foreach (Transform c in o.transform) Kill(c.gameObject);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		// Calls a message by name, private ones and those of base classes too, as Unity's messages do.
		internal static void Send(MonoBehaviour b, string name, params object[] args) {
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var m)) {
				for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			try {
				m?.Invoke(b, args);
			} catch (TargetInvocationException e) {
				// Unlike Unity, which logs an exception thrown from a message and carries on, this
				// stub rethrows it to whoever called Frame or Boot.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
		static void Message(GameObject o, string name, params object[] args) {
			if (!o.destroyed && o.activeInHierarchy)
				foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, name, args);
		}

		// Bodies move by their velocity and fall by gravityScale; colliders overlap as circles.
		static void Physics() {
			// Unlike Unity, physics here steps once per frame rather than on its own fixed
			// timestep, and overlaps test circles only.
			float dt = Time.deltaTime;
			foreach (var r in All<Rigidbody2D>().Where(r => r.gameObject.activeInHierarchy)) {
				r.velocity += new Vector2(0, -9.81f * r.gravityScale * dt);
				r.transform.position += (Vector3)(r.velocity * dt);
			}
			var cs = All<Collider2D>().Where(Alive).ToList();
			var body = cs.ToDictionary(c => c, c => (bool)c.GetComponent<Rigidbody2D>());
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++) {
					Collider2D a = cs[i], b = cs[j];
					if ((a.isTrigger || b.isTrigger) && (body[a] || body[b]) && Near(a, a.transform.position, b.transform.position, b.radius))
						now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			foreach (var (a, b) in now.Except(touching)) {
				Message(a.gameObject, "OnTriggerEnter2D", b);
				Message(b.gameObject, "OnTriggerEnter2D", a);
			}
			foreach (var (a, b) in touching.Except(now)) {
				Message(a.gameObject, "OnTriggerExit2D", b);
				Message(b.gameObject, "OnTriggerExit2D", a);
			}
			touching = now;
		}
		static bool Near(Collider2D c, Vector2 p, Vector2 q, float extra = 0) => (p - q).magnitude <= c.radius + extra;

		// OnMouseDown on the collider under the pointer as it goes down, then OnMouseDrag while held.
		static void Mouse() {
			if (Input.GetMouseButtonDown(0) && Camera.main) {
				Vector2 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				pressed = All<Collider2D>().Where(Alive).FirstOrDefault(c => Near(c, c.transform.position, p))?.gameObject;
				if (pressed) Message(pressed, "OnMouseDown");
			} else if (Input.touching && pressed) {
				Message(pressed, "OnMouseDrag");
			}
			if (!Input.touching) pressed = null;
		}
	}
}
