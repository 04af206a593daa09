// Stands in for the engine (UnityEngine): the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform), the life cycle of scripts and the player loop, which the host
// drives through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum HideFlags { None = 0, HideAndDontSave = 13 }

	public class Object {
		string objectName;
		internal bool destroyed;
		public HideFlags hideFlags;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object counts as null.
		public static bool operator == (Object x, Object y) {
			bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
			return xNull || yNull ? xNull && yNull : ReferenceEquals (x, y);
		}

		public static bool operator != (Object x, Object y) { return !(x == y); }

		public static implicit operator bool (Object o) { return o != null; }

		/// <summary>
		/// Unity's Equals treats a destroyed object as equal to null, as == does. Here only the
		/// same reference is equal, so a destroyed object's Equals(null) is false.
		/// </summary>
		public override bool Equals (object other) { return ReferenceEquals (this, other); }

		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>
		/// Unity also accepts a component as original, cloning its object and returning the copy's
		/// component. Here anything but a GameObject fails the cast.
		/// </summary>
		public static Object Instantiate (Object original) {
			Transform t = ((GameObject)original).transform;
			return Instantiate (original, t.position, t.rotation);
		}

		// Copies the object with its children to the scene root; references into the copied hierarchy
		// are pointed at the copy.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields ((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			EngineHost.WakeTree (copy);
			return copy;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject (source.name, source.transform.GetType ());
			Transform s = source.transform, t = go.transform;
			go.tag = source.tag;
			go.active = source.active;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			t.SetParent (parent, false);
			map[source] = go;
			map[s] = t;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					Component made = (Component)Activator.CreateInstance (c.GetType (), true);
					go.Attach (made);
					map[c] = made;
				}
			}
			foreach (Transform child in s.children) {
				CopyTree (child.gameObject, t, map);
			}
			return go;
		}

		// Engine components copy every field; scripts (made anew, so their initializers ran) copy their
		// public fields.
		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map) {
			bool engine = from.GetType ().Assembly == typeof (Object).Assembly;
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Unity also copies private fields marked SerializeField and gives the copy
					// its own lists and serializable class instances. Here only public script
					// fields are copied, and a List or any other non-array reference is shared
					// with the original.
					if ((engine || f.IsPublic) && !f.IsInitOnly && !f.IsDefined (typeof (NonSerializedAttribute), false)) {
						f.SetValue (to, Remap (f.GetValue (from), map));
					}
				}
			}
			if (from is Behaviour) {
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			}
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			Object mapped;
			if ((object)o != null) {
				return map.TryGetValue (o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array == null) {
				return value;
			}
			array = (Array)array.Clone ();
			for (int i = 0; i < array.Length; i++) {
				array.SetValue (Remap (array.GetValue (i), map), i);
			}
			return array;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) {
			if (obj != null && !EngineHost.destroyQueue.Contains (obj)) {
				EngineHost.destroyQueue.Add (obj);
			}
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject;
			((object)go != null ? go : ((Component)target).gameObject).keep = true;
		}

		public static Object FindObjectOfType (Type type) {
			foreach (GameObject go in EngineHost.objects) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (type.IsInstanceOfType (c)) {
							return c;
						}
					}
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool active = true, prefab, keep;
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object") {}

		// A RectTransform among the types takes the Transform's place.
		public GameObject (string name, params Type[] components) {
			this.name = name;
			transform = Array.IndexOf (components, typeof (RectTransform)) >= 0 ? new RectTransform () : new Transform ();
			Attach (transform);
			EngineHost.objects.Add (this);
			foreach (Type t in components) {
				if (!typeof (Transform).IsAssignableFrom (t)) {
					AddComponent (t);
				}
			}
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.p == null || transform.p.gameObject.activeInHierarchy); } }

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public void SetActive (bool value) {
			active = value;
			if (value) {
				EngineHost.WakeTree (this);
			}
		}

		// Active scene objects only.
		public static GameObject FindGameObjectWithTag (string tag) {
			foreach (GameObject go in EngineHost.objects) {
				if (go.tag == tag && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T> () where T : Component {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		// The object itself first, then its children depth first, skipping inactive objects.
		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = new List<T> ();
			Collect (found);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found) where T : Component {
			if (activeInHierarchy) {
				found.AddRange (components.OfType<T> ());
				foreach (Transform child in transform.children) {
					child.gameObject.Collect (found);
				}
			}
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type componentType) {
			Component c = (Component)Activator.CreateInstance (componentType, true);
			Attach (c);
			if (c is MonoBehaviour) {
				EngineHost.Wake ((MonoBehaviour)c);
			}
			return c;
		}

		internal void Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
		}

		// Calls the method, of any visibility, on each script of the object.
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				MethodInfo m = c is MonoBehaviour ? EngineHost.Method (c.GetType (), methodName) : null;
				if (m != null) {
					received = true;
					EngineHost.Call (c, m, m.GetParameters ().Length == 1 ? new object[] { value } : null);
				}
			}
			if (!received) {
				Console.WriteLine ("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Camera camera { get { return gameObject.camera; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here: changing it calls no OnEnable or OnDisable, as Unity would.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		// Calls the method, private ones too, once that time has passed.
		public void Invoke (string methodName, float time) {
			EngineHost.AddInvoke (this, methodName, time);
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform p;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3 (1f, 1f, 1f);

		// Setting it keeps the world position.
		public Transform parent { get { return p; } set { SetParent (value); } }
		public int childCount { get { return children.Count; } }

		public Vector3 position {
			get { return p == null ? localPosition : p.ToWorld (localPosition); }
			set { localPosition = p == null ? value : p.ToLocal (value); }
		}

		public Quaternion rotation {
			get { return p == null ? localRotation : p.rotation * localRotation; }
			set { localRotation = p == null ? value : Quaternion.Inverse (p.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public void SetParent (Transform parent) { SetParent (parent, true); }

		public void SetParent (Transform parent, bool worldPositionStays) {
			Vector3 pos = position, scale = LossyScale ();
			Quaternion rot = rotation;
			if (p != null) {
				p.children.Remove (this);
			}
			p = parent;
			if (parent != null) {
				parent.children.Add (this);
			}
			if (worldPositionStays) {
				rotation = rot;
				position = pos;
				localScale = parent == null ? scale : Scaled (scale, parent.LossyScale (), true);
			}
		}

		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		Vector3 ToWorld (Vector3 v) {
			v = localPosition + localRotation * Scaled (v, localScale, false);
			return p == null ? v : p.ToWorld (v);
		}

		Vector3 ToLocal (Vector3 v) {
			if (p != null) {
				v = p.ToLocal (v);
			}
			return Scaled (Quaternion.Inverse (localRotation) * (v - localPosition), localScale, true);
		}

		Vector3 LossyScale () { return p == null ? localScale : Scaled (p.LossyScale (), localScale, false); }

		static Vector3 Scaled (Vector3 v, Vector3 s, bool divide) {
			return divide ? new Vector3 (v.x / s.x, v.y / s.y, v.z / s.z) : new Vector3 (v.x * s.x, v.y * s.y, v.z * s.z);
		}
	}

	/// <summary>
	/// Only a Transform here, with none of Unity's rect members such as anchoredPosition or
	/// sizeDelta.
	/// </summary>
	public class RectTransform : Transform {}

	// The engine's player loop, for the host (the example and the tests) only.
	public static class EngineHost {
		class Invocation {
			public float time;
			public MonoBehaviour target;
			public MethodInfo method;
		}

		public static Action<string> sceneLoader;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroyQueue = new List<Object> ();
		internal static string levelToLoad;
		static bool building;
		static List<Invocation> invokes = new List<Invocation> ();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo> ();

		public static void LoadFirstScene (string name) {
			Build (name);
		}

		/// <summary>
		/// Only Awake, Start, Update, LateUpdate, Invoke and SendMessage calls reach scripts.
		/// FixedUpdate, OnEnable, OnDisable and OnDestroy never run, coroutines cannot be started,
		/// and one deltaTime serves the whole frame.
		/// </summary>
		public static void RunFrame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour mb in Scripts ()) {
					if (mb.awoken && !mb.started && Live (mb)) {
						mb.started = any = true;
						Call (mb, "Start");
					}
				}
			}
			Pass ("Update");
			for (Invocation due = NextInvoke (); due != null; due = NextInvoke ()) {
				invokes.Remove (due);
				if (due.target != null) {
					Call (due.target, due.method, null);
				}
			}
			Pass ("LateUpdate");
			foreach (Object o in destroyQueue.ToArray ()) {
				DestroyNow (o);
			}
			destroyQueue.Clear ();
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				foreach (GameObject go in objects.ToArray ()) {
					if (go.transform.p == null && !go.keep && go.hideFlags != HideFlags.HideAndDontSave) {
						DestroyNow (go);
					}
				}
				Build (level);
			}
			Input.Clear ();
		}

		// Destroys every object now, the kept ones too.
		public static void Reset () {
			foreach (GameObject go in objects.ToArray ()) {
				DestroyNow (go);
			}
			destroyQueue.Clear ();
			invokes.Clear ();
			levelToLoad = null;
			building = false;
			Input.Clear ();
			Time.time = 0f;
			Time.deltaTime = 0f;
		}

		// Takes go, with its children, out of the scene: a prefab, which only Instantiate copies back.
		public static GameObject MakePrefab (GameObject go) {
			go.transform.SetParent (null, false);
			Unscene (go);
			return go;
		}

		static void Unscene (GameObject go) {
			go.prefab = true;
			objects.Remove (go);
			foreach (Transform child in go.transform.children) {
				Unscene (child.gameObject);
			}
		}

		// Input for the next frame only.
		public static void AddTouch (Vector2 position) {
			Input.touches.Add (new Touch { position = position, phase = TouchPhase.Began });
		}

		public static void SetMouse (bool buttonDown, Vector3 position) {
			Input.mouseDown = buttonDown;
			Input.mousePosition = position;
		}

		public static void PressKey (KeyCode key) {
			Input.keys.Add (key);
		}

		public static List<GameObject> SceneObjects () {
			return new List<GameObject> (objects);
		}

		static void Build (string name) {
			Application.loadedLevelName = name;
			building = true;
			try {
				sceneLoader (name);
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.ToArray ()) {
				foreach (Component c in go.components.ToArray ()) {
					if (c is MonoBehaviour) {
						Wake ((MonoBehaviour)c);
					}
				}
			}
		}

		internal static void Wake (MonoBehaviour mb) {
			if (!building && !mb.awoken && !mb.gameObject.prefab && mb.gameObject.activeInHierarchy) {
				mb.awoken = true;
				Call (mb, "Awake");
			}
		}

		internal static void WakeTree (GameObject go) {
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour) {
					Wake ((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				WakeTree (child.gameObject);
			}
		}

		static List<MonoBehaviour> Scripts () {
			return objects.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static bool Live (MonoBehaviour mb) {
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static void Pass (string method) {
			foreach (MonoBehaviour mb in Scripts ()) {
				if (mb.started && Live (mb)) {
					Call (mb, method);
				}
			}
		}

		internal static void AddInvoke (MonoBehaviour target, string name, float delay) {
			MethodInfo m = Method (target.GetType (), name);
			if (m == null || m.GetParameters ().Length > 0) {
				Console.WriteLine ("Trying to Invoke method: " + target.GetType ().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add (new Invocation { time = Time.time + delay, target = target, method = m });
		}

		static Invocation NextInvoke () {
			Invocation next = null;
			foreach (Invocation i in invokes) {
				if (i.time <= Time.time && (next == null || i.time < next.time)) {
					next = i;
				}
			}
			return next;
		}

		// The method of that name with at most one parameter, of any visibility, on the script's type or
		// its bases.
		internal static MethodInfo Method (Type type, string name) {
			Tuple<Type, string> key = Tuple.Create (type, name);
			MethodInfo found;
			if (!methods.TryGetValue (key, out found)) {
				for (Type t = type; found == null && t != typeof (MonoBehaviour); t = t.BaseType) {
					found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
				}
				methods[key] = found;
			}
			return found;
		}

		static void Call (MonoBehaviour mb, string name) {
			MethodInfo m = Method (mb.GetType (), name);
			if (m != null && m.GetParameters ().Length == 0) {
				Call (mb, m, null);
			}
		}

		internal static void Call (object target, MethodInfo m, object[] args) {
			// Unity logs an exception thrown by a script and goes on with the other scripts. Here
			// the exception reaches the host and leaves the rest of the frame undone, including
			// the destroy queue and any scene load.
			m.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void DestroyNow (Object o) {
			GameObject go = o as GameObject;
			if (o.destroyed || o is Transform) {
				return;
			}
			if ((object)go != null) {
				foreach (Transform child in go.transform.children.ToArray ()) {
					DestroyNow (child.gameObject);
				}
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
				if (go.transform.p != null) {
					go.transform.p.children.Remove (go.transform);
				}
				objects.Remove (go);
			} else if (o is Component) {
				((Component)o).gameObject.components.Remove ((Component)o);
			}
			o.destroyed = true;
		}
	}
}
