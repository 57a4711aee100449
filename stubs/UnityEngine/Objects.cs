// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, Transform, and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		internal string m_name;
		[NonSerialized] internal bool m_destroyed;

		public virtual string name { get => m_name; set => m_name = value; }

		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.m_destroyed, bn = b is null || b.m_destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.s_destroys.Add((obj, Time.time + t));

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);

		// A copy as Unity's serializer makes it: engine state and the scripts' serialized fields are copied, references
		// into the copied hierarchy point at the copies, and the scripts' other fields keep their initial values.
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation) {
			// Any other object gets a shallow field-by-field copy that keeps its name and ignores
			// position and rotation; Unity adds (Clone) to the copy's name.
			if (original is not GameObject && original is not Component) return (Object)original.MemberwiseClone();
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var gos = new List<GameObject>();
			Collect(root.transform, gos);
			var map = new Dictionary<object, object>();
			foreach (GameObject go in gos) {
				map[go] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
				foreach (Component c in go.m_components) map[c] = Activator.CreateInstance(c.GetType(), true);
			}
			foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
			var copy = (GameObject)map[root];
			copy.m_name += "(Clone)";
			copy.transform.m_parent = null;
			if (place) { copy.transform.m_localPosition = position; copy.transform.m_localRotation = rotation; }
			var awakes = new List<MonoBehaviour>();
			foreach (GameObject go in gos) {
				var g = (GameObject)map[go];
				Engine.s_objects.Add(g);
				foreach (Component c in g.m_components) if (c is MonoBehaviour b) awakes.Add(b);
			}
			Engine.Wake(awakes);
			Engine.s_awakes.AddRange(awakes);
			return (Object)map[original];
		}

		static void Collect(Transform t, List<GameObject> gos) {
			gos.Add(t.gameObject);
			foreach (Transform c in t.m_children) Collect(c, gos);
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && (t.Assembly == typeof(Object).Assembly || f.IsPublic && Serialized(f.FieldType)))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static bool Serialized(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
			|| t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute)) && !typeof(Delegate).IsAssignableFrom(t);

		static object CopyValue(object v, Dictionary<object, object> map) {
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is Array a) {
				var n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType) {
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(CopyValue(e, map));
				return n;
			}
			return v;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		[NonSerialized] internal bool m_asset;

		public GameObject(string name) {
			m_name = name;
			m_transform = AddComponent<Transform>();
			Engine.s_objects.Add(this);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();
		public bool activeSelf => m_activeSelf;
		public bool activeInHierarchy => m_activeSelf && (m_transform.m_parent is null || m_transform.m_parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		/// <summary>
		/// Sends no OnEnable or OnDisable, unlike Unity; turning an object off only ends the
		/// coroutines whose owners are now inactive or destroyed.
		/// </summary>
		public void SetActive(bool value) {
			m_activeSelf = value;
			if (!value) Engine.KillCoroutines();
		}

		public void SetActiveRecursively(bool state) {
			SetActive(state);
			foreach (Transform c in m_transform.m_children) c.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { m_gameObject = this };
			m_components.Add(c);
			if (c is MonoBehaviour b && !m_asset) Engine.s_awakes.Add(b);
			if (c is TextMesh && renderer is null) AddComponent<MeshRenderer>();
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in m_components) if (c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : Component => m_components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();

		public T GetComponentInChildren<T>() where T : Component {
			if (!activeInHierarchy) return null;
			T r = GetComponent<T>();
			foreach (Transform c in m_transform.m_children) r ??= c.gameObject.GetComponentInChildren<T>();
			return r;
		}

		/// <summary>
		/// Matches the whole name only; Unity's Find also takes a path such as a parent's name, a
		/// slash and a child's name.
		/// </summary>
		public static GameObject Find(string name) => Engine.s_objects.Find(g => g.m_name == name && g.activeInHierarchy);
	}

	public class Component : Object {
		internal GameObject m_gameObject;
		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject.m_transform;
		public Renderer renderer => m_gameObject.renderer;
		public override string name { get => m_gameObject.m_name; set => m_gameObject.m_name = value; }
		public T GetComponent<T>() where T : Component => m_gameObject.GetComponent<T>();
		public T[] GetComponents<T>() where T : Component => m_gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() where T : Component => m_gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component {
		internal bool m_enabled = true;
		/// <summary>
		/// Setting it sends no OnEnable or OnDisable, unlike Unity; Engine only reads it before
		/// Start, FixedUpdate, Update and the click messages.
		/// </summary>
		public bool enabled { get => m_enabled; set => m_enabled = value; }
	}

	// The parent setter keeps the local values (a stand-in simplification).
	public sealed class Transform : Component {
		internal Vector3 m_localPosition, m_localScale = Vector3.one;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
		public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
		public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
		public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }

		public Vector3 position {
			get => m_parent is null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
			set => m_localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => m_parent is null ? m_localRotation : m_parent.rotation * m_localRotation;
			set => m_localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => m_parent is null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 p) {
			p = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent is null ? p : m_parent.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			p = Quaternion.Inverse(m_localRotation) * ((m_parent is null ? p : m_parent.InverseTransformPoint(p)) - m_localPosition);
			return new Vector3(p.x / m_localScale.x, p.y / m_localScale.y, p.z / m_localScale.z);
		}

		public Transform parent {
			get => m_parent;
			set {
				m_parent?.m_children.Remove(this);
				m_parent = value;
				value?.m_children.Add(this);
				if (!gameObject.activeInHierarchy) Engine.KillCoroutines();
			}
		}

		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.magnitude > 0) rotation = Quaternion.LookRotation(d);
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPCAttribute : Attribute {}
}
