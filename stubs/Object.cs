// Stand-in for Unity's object model (Object, GameObject, components, Instantiate, Destroy): Unity can't run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) {
			return o != null && !o.destroyed;
		}

		// Clones the original's object with its children and components; fields that point into
		// the original's hierarchy point into the clone's.
		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			// The clone keeps the original's name, where Unity appends (Clone). Every field not
			// marked NonSerialized is copied, private ones included, where Unity copies only
			// serialized fields.
			GameObject go = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = go.CloneTree(map);
			foreach (var pair in map) {
				if (pair.Key is Component) {
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							if (!f.IsDefined(typeof(NonSerializedAttribute))) {
								f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
							}
						}
					}
				}
			}
			clone.SetActive(false);
			clone.transform.parent = parent;
			clone.SetActive(go.activeSelf);
			return (T)map[original];
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object mapped)) {
				return mapped;
			}
			if (value is IList list) {
				IList copy = (IList)(value is Array array ? array.Clone() : Activator.CreateInstance(value.GetType(), list));
				for (int i = 0; i < copy.Count; i++) {
					copy[i] = Remap(copy[i], map);
				}
				return copy;
			}
			return value;
		}

		public static void Destroy(Object obj, float t = 0) {
			// Only GameObjects work here: a component fails the cast, where Unity would remove
			// just that component.
			Engine.destroys.Add(((GameObject)obj, Time.time + t));
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating sends no OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) {
				Activate();
			}
		}

		// Awake and OnEnable for this object and its active children, as they become active in the hierarchy.
		internal void Activate() {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				b.Wake();
			}
			foreach (Transform child in transform.children.ToArray()) {
				if (child.gameObject.activeSelf) {
					child.gameObject.Activate();
				}
			}
		}

		// A Transform added to a new object (a RectTransform for UI) becomes its transform.
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			if (c is Transform t) {
				components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy) {
				b.Wake();
			}
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map) {
			GameObject clone = new GameObject(name) { activeSelf = activeSelf };
			clone.components.Clear();
			map[this] = clone;
			foreach (Component c in components) {
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = clone;
				clone.components.Add(copy);
				map[c] = copy;
			}
			clone.transform = (Transform)map[transform];
			foreach (Transform child in transform.children) {
				child.gameObject.CloneTree(map);
			}
			return clone;
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent, unlike Unity.
		/// </summary>
		internal void Kill() {
			destroyed = true;
			all.Remove(this);
			foreach (Component c in components) {
				c.destroyed = true;
			}
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Kill();
			}
			transform.parent?.children.Remove(transform);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;
		[NonSerialized] internal List<(float time, string method)> invokes = new List<(float, string)>();
		[NonSerialized] internal List<IEnumerator> coroutines = new List<IEnumerator>();

		public void Invoke(string methodName, float time) {
			invokes.Add((Time.time + time, methodName));
		}

		// Runs up to the first yield now, then one step a frame after Update.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				coroutines.Add(routine);
			}
		}

		internal void Wake() {
			if (!awoken) {
				awoken = true;
				Send("Awake");
			}
			if (enabled) {
				Send("OnEnable");
			}
		}

		internal void Send(string method) {
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal void RunTimers() {
			foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToArray()) {
				invokes.Remove(invoke);
				Send(invoke.method);
			}
			foreach (IEnumerator routine in coroutines.ToArray()) {
				if (!routine.MoveNext()) {
					coroutines.Remove(routine);
				}
			}
		}
	}

	// Positions add up along the parents; parents' rotation and scale are not applied.
	public class Transform : Component {
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			// The local position is kept, so the world position changes, whereas Unity's parent
			// setter keeps the world position.
			set {
				bool was = gameObject.activeInHierarchy;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				if (!was && gameObject.activeInHierarchy) {
					gameObject.Activate();
				}
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition {
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
