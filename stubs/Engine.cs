// Stand-in for the Unity player loop: scene loading, the frame (Start, physics, Update,
// coroutines, end-of-frame destroys and loads), message dispatch and Instantiate. StandIn is not
// Unity's: it is what the console host uses to play the Unity player's part.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Host-facing controls of the engine stand-in.
	/// </summary>
	public static class StandIn {
		public static float FRAME_TIME = 0.02f;

		public static SystemLanguage Language = SystemLanguage.English;
		public static bool QuitRequested;

		/// <summary>
		/// Every printed line (Debug.Log, sounds, URLs, ads), for tests to read.
		/// </summary>
		public static readonly List<string> Output = new List<string>();
		/// <summary>
		/// Exceptions thrown by scripts; like Unity, the frame goes on after logging them.
		/// </summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool Echo = true;

		public static string PrefsFile {
			get { return PlayerPrefs.file; }
			set { PlayerPrefs.Open(value); }
		}

		public static void Print(string line) {
			Output.Add(line);
			if (Echo) {
				Console.WriteLine(line);
			}
		}

		public static void RegisterScene(string name, Action build) {
			Engine.builders[name] = build;
		}

		/// <summary>
		/// A prefab: an object outside the scene, never found or updated, only cloned.
		/// </summary>
		public static GameObject MakePrefab(string name) {
			Engine.makingPrefab = true;
			try {
				return new GameObject(name);
			} finally {
				Engine.makingPrefab = false;
			}
		}

		/// <summary>
		/// Loads a scene at once (the player's first scene).
		/// </summary>
		public static void LoadScene(string name) {
			Application.LoadLevel(name);
			Engine.LoadPending();
		}

		public static void Frame() {
			Engine.Frame();
		}

		public static void Run(float seconds) {
			int frames = (int) Math.Round(seconds / FRAME_TIME);
			for (int i = 0; i < frames && !QuitRequested; i++) {
				Engine.Frame();
			}
		}

		/// <summary>
		/// A touch: the button is down in the next frame and up in the one after. With a
		/// target the touch lands wherever the target is in that frame.
		/// </summary>
		public static void Tap(Vector3 point) {
			Input.Queue(new Input.Event { tap = true, point = point });
		}

		public static void Tap(GameObject target) {
			Input.Queue(new Input.Event { tap = true, target = target });
		}

		public static void PressKey(KeyCode key) {
			Input.Queue(new Input.Event { key = key });
		}

		public static void Tilt(float x) {
			Input.acceleration = new Vector3(x, 0, 0);
		}

		public static void Seed(int seed) {
			Random.rng = new System.Random(seed);
		}

		/// <summary>
		/// Every scene object, active or not (the host's lookups).
		/// </summary>
		public static GameObject[] SceneObjects() {
			return Engine.LiveObjects().ToArray();
		}

		/// <summary>
		/// Back to a fresh player: no objects, time and physics at their defaults, prefs
		/// in memory only and empty. Registered scenes stay.
		/// </summary>
		public static void Reset() {
			foreach (GameObject go in new List<GameObject>(Engine.objects)) {
				Engine.DestroyNow(go);
			}
			Engine.objects.Clear();
			Engine.toDestroy.Clear();
			Engine.pendingLevel = null;
			Engine.loadedLevel = "";
			Engine.time = 0;
			Engine.frame = 0;
			Engine.contacts.Clear();
			Time.timeScale = 1;
			Time.fixedDeltaTime = FRAME_TIME;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Input.Clear();
			PlayerPrefs.Open(null);
			Output.Clear();
			Errors.Clear();
			QuitRequested = false;
			Language = SystemLanguage.English;
		}
	}

	internal static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		internal static bool building;
		internal static bool makingPrefab;
		internal static string pendingLevel;
		internal static string loadedLevel = "";
		internal static int frame;
		internal static double time;

		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static void Register(GameObject go) {
			if (makingPrefab) {
				go.isPrefab = true;
			} else {
				objects.Add(go);
			}
		}

		internal static bool Live(GameObject go) {
			return !go.destroyed && !go.isPrefab;
		}

		internal static void Added(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !building && Live(c.gameObject) && c.gameObject.activeInHierarchy) {
				Awake(mb);
			}
		}

		/// <summary>
		/// Behaviours that become active for the first time get their Awake.
		/// </summary>
		internal static void Activated(GameObject go) {
			if (building || !Live(go) || !go.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(false)) {
				Awake(mb);
			}
		}

		private static void Awake(MonoBehaviour mb) {
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
		}

		internal static Object Instantiate(Object original, Vector3? position) {
			GameObject source = original as GameObject;
			if (source == null) {
				throw new ArgumentException("Instantiate: only GameObjects can be cloned");
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position ?? source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Value is Component c && !(c is Transform)) {
					CopyFields((Component) pair.Key, c, map);
				}
			}
			if (!building && clone.activeInHierarchy) {
				foreach (MonoBehaviour mb in clone.GetComponentsInChildren<MonoBehaviour>(false)) {
					Awake(mb);
				}
			}
			return clone;
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go.tag = source.tag;
			go.activeSelfFlag = source.activeSelfFlag;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component copy = (Component) Activator.CreateInstance(c.GetType());
				copy.gameObjectRef = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentRef = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}

		/// <summary>
		/// Copies what Unity serializes (public and [SerializeField] fields); references
		/// into the cloned tree are pointed at the clones.
		/// </summary>
		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) {
						continue;
					}
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) {
						value = mapped;
					}
					f.SetValue(to, value);
				}
			}
		}

		internal static void Frame() {
			frame++;
			Time.deltaTime = StandIn.FRAME_TIME * Time.timeScale;
			time += Time.deltaTime;
			Input.NextFrame();

			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.awoken && !mb.started && Runs(mb)) {
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
			if (Time.fixedDeltaTime > 0 && Time.deltaTime > 0) {
				foreach (MonoBehaviour mb in Behaviours()) {
					if (mb.started && Runs(mb)) {
						Call(mb, "FixedUpdate", null);
					}
				}
				Physics.Step(Time.fixedDeltaTime);
			}
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.started && Runs(mb)) {
					Call(mb, "Update", null);
				}
			}
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) {
					mb.coroutines.Clear();
					continue;
				}
				foreach (Coroutine c in mb.coroutines.ToArray()) {
					if (c.Ready) {
						Guard(c.Advance);
					}
				}
				mb.coroutines.RemoveAll(c => c.done);
			}
			ProcessDestroys();
			if (pendingLevel != null) {
				LoadPending();
			}
		}

		private static bool Runs(MonoBehaviour mb) {
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (go.destroyed) {
					continue;
				}
				foreach (Component c in go.components) {
					if (c is MonoBehaviour mb) {
						list.Add(mb);
					}
				}
			}
			return list;
		}

		internal static List<GameObject> LiveObjects() {
			return objects.FindAll(go => !go.destroyed);
		}

		internal static List<T> Live<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (GameObject go in objects) {
				if (!go.destroyed && go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (c is T match && !c.destroyed) {
							list.Add(match);
						}
					}
				}
			}
			return list;
		}

		private static void ProcessDestroys() {
			while (toDestroy.Count > 0) {
				List<Object> batch = new List<Object>(toDestroy);
				toDestroy.Clear();
				foreach (Object o in batch) {
					if (o is GameObject go) {
						DestroyNow(go);
					} else if (o is Component c && !c.destroyed) {
						c.destroyed = true;
						c.gameObject.components.Remove(c);
					}
				}
			}
		}

		internal static void DestroyNow(GameObject go) {
			if (go.destroyed) {
				return;
			}
			if (go.transform.parentRef != null) {
				go.transform.parentRef.children.Remove(go.transform);
				go.transform.parentRef = null;
			}
			foreach (Transform t in go.transform.Subtree()) {
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) {
					c.destroyed = true;
				}
				objects.Remove(t.gameObject);
			}
		}

		/// <summary>
		/// Every root not marked DontDestroyOnLoad goes, the scene's builder runs, then
		/// Awake on all the new behaviours.
		/// </summary>
		internal static void LoadPending() {
			string name = pendingLevel;
			pendingLevel = null;
			ProcessDestroys();
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parentRef == null && !go.persistent) {
					DestroyNow(go);
				}
			}
			contacts.Clear();
			loadedLevel = name;
			building = true;
			try {
				builders[name]();
			} finally {
				building = false;
			}
			foreach (MonoBehaviour mb in Behaviours()) {
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) {
					Awake(mb);
				}
			}
		}

		internal static void Send(GameObject go, string methodName, object[] args) {
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour mb && !mb.destroyed) {
					Call(mb, methodName, args);
				}
			}
		}

		/// <summary>
		/// Finds the method by name on the class or its bases, most derived first.
		/// </summary>
		internal static void Call(MonoBehaviour mb, string name, object[] args) {
			int count = args == null ? 0 : args.Length;
			(Type, string, int) key = (mb.GetType(), name, count);
			if (!methods.TryGetValue(key, out MethodInfo method)) {
				for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters().Length == count) {
							method = m;
							break;
						}
					}
				}
				methods[key] = method;
			}
			if (method != null) {
				Guard(() => method.Invoke(mb, args));
			}
		}

		private static void Guard(Action action) {
			try {
				action();
			} catch (Exception e) {
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				StandIn.Errors.Add(inner);
				StandIn.Print("[exception] " + inner);
			}
		}
	}
}
