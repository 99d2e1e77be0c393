// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, Coroutine, WaitForSeconds, SerializeField). Not Unity's
// code: a plain replacement written from the game's calls so that its scripts run on the console
// host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		private string _name = "";
		internal bool destroyed;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Destroyed objects compare equal to null, as in Unity.
		/// </summary>
		internal static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name;
		}

		internal object RawClone() {
			return MemberwiseClone();
		}

		public static Object Instantiate(Object original) {
			return Engine.Instantiate(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// The rotation argument is ignored here, unlike Unity, which gives the copy that
			// rotation as well as the position.
			return Engine.Instantiate(original, position);
		}

		/// <summary>
		/// Takes effect at the end of the frame; null does nothing.
		/// </summary>
		public static void Destroy(Object obj) {
			if (!IsNull(obj)) {
				Engine.toDestroy.Add(obj);
			}
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) {
				go.persistent = true;
			}
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isPrefab;
		internal bool persistent;
		private readonly Transform _transform;

		/// <summary>
		/// A plain field that takes any string here, unlike Unity, which throws when the tag is set
		/// to a name not defined in its tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			_transform = new Transform();
			_transform.gameObjectRef = this;
			components.Add(_transform);
			Engine.Register(this);
		}

		public Transform transform {
			get { return _transform; }
		}

		public bool activeSelf {
			get { return activeSelfFlag; }
		}

		public bool activeInHierarchy {
			get { return activeSelfFlag && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// The legacy flag: reads and sets the object's own active state.
		/// </summary>
		public bool active {
			get { return activeSelfFlag; }
			set { SetActive(value); }
		}

		public void SetActive(bool value) {
			activeSelfFlag = value;
			if (value) {
				Engine.Activated(this);
			}
		}

		public void SetActiveRecursively(bool value) {
			foreach (Transform t in _transform.Subtree()) {
				t.gameObject.activeSelfFlag = value;
			}
			if (value) {
				Engine.Activated(this);
			}
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// This object first, then its active children, depth first.
		/// </summary>
		public T GetComponentInChildren<T>() {
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			foreach (Transform t in _transform.Subtree()) {
				if (!includeInactive && !t.gameObject.activeInHierarchy) {
					continue;
				}
				foreach (Component c in t.gameObject.components) {
					if (c is T match) {
						found.Add(match);
					}
				}
			}
			return found.ToArray();
		}

		internal List<T> GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T match && !c.destroyed) {
					found.Add(match);
				}
			}
			return found;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObjectRef = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		/// <summary>
		/// Calls the named method, public or not, on every component that has it; no
		/// receiver is no error.
		/// </summary>
		public void SendMessage(string methodName) {
			Engine.Send(this, methodName, null);
		}

		/// <summary>
		/// Active scene objects only.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.objects) {
				if (go.name == name && !go.destroyed && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object {
		internal GameObject gameObjectRef;

		public GameObject gameObject {
			get { return gameObjectRef; }
		}

		public Transform transform {
			get { return gameObjectRef.transform; }
		}

		public string tag {
			get { return gameObjectRef.tag; }
			set { gameObjectRef.tag = value; }
		}

		public override string name {
			get { return gameObjectRef.name; }
			set { gameObjectRef.name = value; }
		}

		public T GetComponent<T>() {
			return gameObjectRef.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObjectRef.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObjectRef.GetComponentsInChildren<T>(false);
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here, so setting it calls nothing, unlike Unity, where enabling or
		/// disabling a behaviour calls its OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Runs the routine to its first yield at once, then on later frames.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(routine);
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopAllCoroutines() {
			coroutines.Clear();
		}
	}

	/// <summary>
	/// Position = parent position + localPosition (no parent rotation or scale).
	/// </summary>
	public class Transform : Component, IEnumerable {
		internal Transform parentRef;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return parentRef == null ? localPosition : parentRef.position + localPosition; }
			set { localPosition = parentRef == null ? value : value - parentRef.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentRef; }
			set {
				Vector3 world = position;
				if (parentRef != null) {
					parentRef.children.Remove(this);
				}
				parentRef = value;
				if (value != null) {
					value.children.Add(this);
					if (value.gameObject.isPrefab && !gameObject.isPrefab) {
						foreach (Transform t in Subtree()) {
							t.gameObject.isPrefab = true;
							Engine.objects.Remove(t.gameObject);
						}
					}
				}
				position = world;
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Translate(Vector3 translation) {
			// Adds the vector along world axes here, unlike Unity's one-argument Translate, which
			// moves in the object's own rotated space; the two agree only while the object is
			// unrotated.
			position = position + translation;
		}

		public IEnumerator GetEnumerator() {
			return new List<Transform>(children).GetEnumerator();
		}

		internal IEnumerable<Transform> Subtree() {
			yield return this;
			foreach (Transform child in new List<Transform>(children)) {
				foreach (Transform t in child.Subtree()) {
					yield return t;
				}
			}
		}
	}

	public class Coroutine {
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private int resumeFrame;
		private double resumeTime;
		private Coroutine waitFor;
		internal bool done;

		internal Coroutine(IEnumerator routine) {
			stack.Push(routine);
		}

		internal bool Ready {
			get { return !done && Engine.frame >= resumeFrame && Engine.time >= resumeTime && (waitFor == null || waitFor.done); }
		}

		internal void Advance() {
			while (stack.Count > 0) {
				if (!stack.Peek().MoveNext()) {
					stack.Pop();
					continue;
				}
				object yielded = stack.Peek().Current;
				if (yielded is IEnumerator nested) {
					stack.Push(nested);
					continue;
				}
				resumeFrame = Engine.frame + 1;
				waitFor = yielded as Coroutine;
				if (yielded is WaitForSeconds wait) {
					resumeTime = Engine.time + wait.seconds;
				}
				return;
			}
			done = true;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}
}
