// Stands in for the engine (UnityEngine): time, input, screen, application and scenes, the console,
// resources, the camera, and plain state for rendering, sound, physics and animation (nothing is drawn,
// heard or simulated), and Social, whose sign-in service can't be had here.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { Space = 32 }

	public enum TouchPhase { Began }

	public struct Touch {
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	// Set by the host for one frame.
	public static class Input {
		internal static List<Touch> touches = new List<Touch> ();
		internal static List<KeyCode> keys = new List<KeyCode> ();
		internal static bool mouseDown;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch (int index) { return touches[index]; }

		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }

		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }

		internal static void Clear () {
			touches.Clear ();
			keys.Clear ();
			mouseDown = false;
		}
	}

	public static class Screen {
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public class AsyncOperation {}

	public static class Application {
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static string persistentDataPath { get; set; } = ".";
		public static string loadedLevelName { get; internal set; }

		// The scene loads at the end of the frame.
		public static void LoadLevel (string name) {
			EngineHost.levelToLoad = name;
		}

		public static AsyncOperation LoadLevelAsync (string levelName) {
			EngineHost.levelToLoad = levelName;
			return new AsyncOperation ();
		}

		// No browser here: the address is printed.
		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL: " + url);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	// The game's art is not in this project: each load is a blank placeholder named after the path.
	public static class Resources {
		static Dictionary<Tuple<Type, string>, Object> loaded = new Dictionary<Tuple<Type, string>, Object> ();

		public static T Load<T> (string path) where T : Object {
			Tuple<Type, string> key = Tuple.Create (typeof (T), path);
			Object o;
			if (!loaded.TryGetValue (key, out o)) {
				o = (Object)Activator.CreateInstance (typeof (T), true);
				o.name = path;
				loaded[key] = o;
			}
			return (T)o;
		}
	}

	// An orthographic camera looking down z.
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		// The camera of the active object tagged MainCamera.
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.camera;
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 ((position.x - c.x) / unit + Screen.width / 2f, (position.y - c.y) / unit + Screen.height / 2f, position.z - c.z);
		}
	}

	public class Sprite : Object {}

	public class Texture : Object {}

	public class AudioClip : Object {}

	public class Material : Object {
		internal Dictionary<string, float> floats = new Dictionary<string, float> ();
		public Color color = new Color (1f, 1f, 1f);
		public Texture mainTexture;

		public void SetFloat (string propertyName, float value) {
			floats[propertyName] = value;
		}
	}

	public class Renderer : Component {
		[NonSerialized] Material instance;
		public Bounds bounds;

		// One material per renderer, made on first use; a copy gets its own.
		public Material material {
			get {
				if (instance == null) {
					instance = new Material ();
				}
				return instance;
			}
			set { instance = value; }
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color (1f, 1f, 1f);
	}

	public class LineRenderer : Renderer {
		internal Vector3[] positions = new Vector3[0];
		internal float startWidth, endWidth;

		public void SetVertexCount (int count) {
			Array.Resize (ref positions, count);
		}

		public void SetWidth (float start, float end) {
			startWidth = start;
			endWidth = end;
		}

		public void SetPosition (int index, Vector3 position) {
			positions[index] = position;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public AudioClip lastOneShot;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip, float volumeScale = 1f) {
			if (!mute) lastOneShot = clip;
		}
	}

	public class Rigidbody : Component {
		internal Vector3 addedForce;

		public void AddForce (Vector3 force) {
			addedForce = addedForce + force;
		}
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1f;
	}

	public class Collider2D : Behaviour {}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public class ConfigurableJoint : Component {}

	public class Animator : Behaviour {
		public string playingState { get; private set; }

		public void Play (string stateName) {
			playingState = stateName;
		}
	}

	// No sign-in service here: each call is printed and answered false (not signed in).
	public static class Social {
		public static void ReportScore (long score, string board, Action<bool> callback) {
			Console.WriteLine ("Social.ReportScore " + score + " " + board);
			callback (false);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			Console.WriteLine ("Social.ReportProgress " + achievementID + " " + progress);
			callback (false);
		}

		public static void ShowAchievementsUI () {
			Console.WriteLine ("Social.ShowAchievementsUI");
		}

		public static void ShowLeaderboardUI () {
			Console.WriteLine ("Social.ShowLeaderboardUI");
		}
	}
}
