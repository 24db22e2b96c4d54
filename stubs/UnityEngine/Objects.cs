// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only what the game's scripts call and what the host in play/ drives. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int ids;
		internal readonly int id = ++ids;
		internal bool destroyed;
		public virtual string name { get; set; }
		internal virtual bool dead => destroyed;

		// Unity's null rules: a destroyed object equals null and is false.
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.dead;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => id;

		/// <summary>
		/// Only GameObjects are queued. Destroying a component does nothing in this stub, whereas
		/// Unity removes that component.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject g) Engine.doomed.Add(g);
		}
		public static void DontDestroyOnLoad(Object o) {
			var t = ((o as Component)?.gameObject ?? (GameObject)o).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.keep = true;
		}
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
			var copy = Instantiate(original, parent);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		// Copies the hierarchy and its components; public fields and the engine's own state are copied,
		// and references inside the copied hierarchy point at the copies. The copy wakes at once.
		public static GameObject Instantiate(GameObject original, Transform parent) {
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original, parent, map);
			// Private fields of game scripts stay at their defaults in the copy, while Unity also
			// copies private fields marked [SerializeField].
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
						if (f.IsPublic || t.Assembly == typeof(Object).Assembly) {
							var v = f.GetValue(pair.Key);
							f.SetValue(pair.Value, v is Object u && map.TryGetValue(u, out var m) ? m : v);
						}
			Engine.Wake(copy);
			return copy;
		}
		static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map) {
			var c = new GameObject(o.name) { tag = o.tag, active = o.active };
			c.transform.parent = parent;
			parent?.children.Add(c.transform);
			c.transform.local = o.transform.local;
			c.transform.localScale = o.transform.localScale;
			c.transform.rotation = o.transform.rotation;
			map[o] = c;
			map[o.transform] = c.transform;
			foreach (var k in o.components.Skip(1)) {
				var n = (Component)Activator.CreateInstance(k.GetType());
				map[k] = n;
				c.Attach(n);
			}
			foreach (var child in o.transform.children) Copy(child.gameObject, c.transform, map);
			return c;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, prefab;
		public string tag = "Untagged";
		public Transform transform { get; }
		public override string name { get; set; }
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}
		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}
		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			Attach(c);
			Engine.Wake(this);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) {
			active = value;
			if (value) Engine.Wake(this);
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool dead => gameObject.destroyed;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) {
			Engine.calls.Add(new Engine.Call { who = this, method = methodName, at = Engine.now + time, rate = -1 });
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.calls.Add(new Engine.Call { who = this, method = methodName, at = Engine.now + time, rate = repeatRate });
		}
		/// <summary>
		/// Returns nothing here, whereas Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			var r = new Engine.Routine { who = this, it = routine };
			if (r.Next()) Engine.routines.Add(r);
		}
	}

	// Children follow their parent's position; rotation is kept about z only.
	public class Transform : Component, IEnumerable {
		internal Vector3 local;
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; internal set; }
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;
		public Vector3 position {
			// A parent's rotation and scale never affect a child's world position here, unlike
			// Unity.
			get => parent == null ? local : parent.position + local;
			set => local = parent == null ? value : value - parent.position;
		}
		public Vector3 up => rotation * new Vector3(0, 1, 0);
		public Transform GetChild(int index) => children[index];
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(0, 0, rotation.z + eulers.z);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		// For the host; keeps the world position, as Unity's does.
		public void SetParent(Transform p) {
			var world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = world;
		}
	}
}
