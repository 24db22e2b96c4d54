// Stand-in for the Unity engine's components and yield types (Camera, Rigidbody2D, Collider2D, Animator,
// audio, Renderer, WaitForSeconds, AsyncOperation), UnityEngine.UI and UnityEngine.SceneManagement:
// only what the scripts call and the host sets. Nothing is drawn or heard. Not the real engine.
using System.Linq;

namespace UnityEngine {
	// Orthographic, 10 units high on a 1280x720 screen.
	public class Camera : Behaviour {
		const float W = 1280, H = 720, size = 5;
		public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.gameObject.activeInHierarchy);
		public Vector3 ViewportToWorldPoint(Vector3 v) {
			var c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * size * W / H, c.y + (v.y - 0.5f) * 2 * size, c.z + v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / W, p.y / H, p.z));
		public Vector3 WorldToScreenPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * size * W / H) + 0.5f) * W, ((p.y - c.y) / (2 * size) + 0.5f) * H, p.z - c.z);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	// A circle of radius (set by the host) around its object.
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class Animator : Behaviour {
		public float speed = 1;
		public string state;
		public void Play(string stateName) => state = stateName;
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// Remembers what it plays: the clip while isPlaying, and the last one-shot.
	public class AudioSource : Behaviour {
		public AudioClip clip, lastShot;
		public bool isPlaying;
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip c) => lastShot = c;
	}

	public class AudioListener : Behaviour {
		public static bool pause;
	}

	public class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Sprite : Object { }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A load takes ten frames; progress runs from 0 to 1.
	public class AsyncOperation {
		internal int scene, frames;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	// Scenes by build index, laid out by the host's Engine.scenes.
	public static class SceneManager {
		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
		public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadAsync(sceneBuildIndex);
	}
}
