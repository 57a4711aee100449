// Stand-in for the Unity engine: the frame loop (Engine, the host's handle), MonoBehaviour messages, coroutines, Time, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_awakes = new List<MonoBehaviour>();
		internal static List<(Object obj, float time)> s_destroys = new List<(Object, float)>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static int s_level = -1;
		static Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

		public static Action<int> SceneBuilder;
		public static Texture2D ScreenPicture = Texture2D.Filled(960, 640, Color.grey);
		public static List<GameObject> SceneObjects => s_objects;

		public static void LoadScene(int index) {
			foreach (GameObject go in s_objects.ToArray()) Destroying(go);
			foreach (GameObject go in s_objects) {
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			s_objects.Clear(); s_awakes.Clear(); s_destroys.Clear(); s_coroutines.Clear();
			s_level = -1;
			SceneBuilder?.Invoke(index);
			Wake(s_awakes);
		}

		public static void Step() {
			Time.frameCount++;
			Wake(s_awakes);
			var bs = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects) foreach (Component c in go.m_components) if (c is MonoBehaviour b) bs.Add(b);
			foreach (MonoBehaviour b in bs) if (b.m_awoken && !b.m_started && Live(b)) { b.m_started = true; Send(b, "Start"); }
			// FixedUpdate goes out exactly once per Step, just before Update, whereas Unity calls
			// it on its own fixed timestep, zero or more times in a frame.
			foreach (MonoBehaviour b in bs) if (b.m_started && Live(b)) Send(b, "FixedUpdate");
			foreach (MonoBehaviour b in bs) if (b.m_started && Live(b)) Send(b, "Update");
			foreach (Coroutine c in s_coroutines.ToArray())
				if (!c.m_done && c.m_frame < Time.frameCount && c.m_wait is not WaitForEndOfFrame
					&& (c.m_wait is WaitForSeconds ? Time.time >= c.m_until : c.m_wait is not Coroutine w || w.m_done)) Run(c);
			foreach (Coroutine c in s_coroutines.FindAll(c => c.m_wait is WaitForEndOfFrame)) if (!c.m_done) Run(c);
			s_coroutines.RemoveAll(c => c.m_done);
			var due = s_destroys.FindAll(d => d.time <= Time.time);
			s_destroys.RemoveAll(d => d.time <= Time.time);
			foreach (var d in due) DestroyNow(d.obj);
			if (s_level >= 0) LoadScene(s_level);
			Time.time += Time.deltaTime;
		}

		public static void Click(GameObject go) {
			foreach (string m in new[] { "OnMouseDown", "OnMouseUpAsButton" }) {
				if (!go.activeInHierarchy || !go.m_components.Exists(c => c is Collider k && k.enabled)) return;
				foreach (Component c in go.m_components.ToArray()) if (c is MonoBehaviour b && b.enabled) Send(b, m);
			}
		}

		public static GameObject Prefab(GameObject go) {
			go.m_asset = true;
			s_objects.Remove(go);
			foreach (Transform c in go.transform.m_children) Prefab(c.gameObject);
			return go;
		}

		static bool Live(MonoBehaviour b) => !b.m_destroyed && b.m_enabled && b.gameObject.activeInHierarchy;

		// Awakes the listed behaviours whose objects are active, and leaves the others in the list.
		internal static void Wake(List<MonoBehaviour> list) {
			for (int i = 0; i < list.Count;) {
				MonoBehaviour b = list[i];
				if (b.m_destroyed || b.gameObject.m_asset) list.RemoveAt(i);
				else if (b.gameObject.activeInHierarchy) { list.RemoveAt(i); b.m_awoken = true; Send(b, "Awake"); }
				else i++;
			}
		}

		internal static MethodInfo Method(Type t, string name) {
			if (!s_methods.TryGetValue((t, name), out MethodInfo m)) {
				for (Type k = t; m == null && k != typeof(MonoBehaviour); k = k.BaseType)
					m = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				s_methods[(t, name)] = m;
			}
			return m;
		}

		// Like Unity, an exception in a message is logged and the frame goes on.
		internal static void Send(MonoBehaviour b, string name) {
			try { if (Method(b.GetType(), name)?.Invoke(b, null) is IEnumerator e) b.StartCoroutine(e); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		internal static void Run(Coroutine c) {
			bool more;
			try { more = c.m_routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) { c.m_done = true; return; }
			c.m_wait = c.m_routine.Current;
			c.m_frame = Time.frameCount;
			if (c.m_wait is WaitForSeconds s) c.m_until = Time.time + s.m_seconds;
		}

		// OnDestroy goes to the awoken behaviours of an object that is about to go.
		static void Destroying(GameObject go) {
			foreach (Component c in go.m_components.ToArray()) if (c is MonoBehaviour b && b.m_awoken) Send(b, "OnDestroy");
		}

		internal static void KillCoroutines() {
			foreach (Coroutine c in s_coroutines) if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy) c.m_done = true;
		}

		static void DestroyNow(Object o) {
			if (o is null || o.m_destroyed) return;
			if (o is GameObject g) Destroying(g); else if (o is MonoBehaviour m && m.m_awoken) Send(m, "OnDestroy");
			o.m_destroyed = true;
			if (o is GameObject go) {
				foreach (Transform c in go.transform.m_children.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in go.m_components) c.m_destroyed = true;
				go.transform.parent = null;
				s_objects.Remove(go);
			} else if (o is Component c) c.gameObject.m_components.Remove(c);
			KillCoroutines();
		}
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool m_awoken, m_started;

		public Coroutine StartCoroutine(IEnumerator routine) => StartRoutine(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartRoutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);

		Coroutine StartRoutine(IEnumerator routine, string method) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_routine = routine, m_owner = this, m_method = method };
			Engine.s_coroutines.Add(c);
			Engine.Run(c);
			return c;
		}

		public void StopCoroutine(IEnumerator routine) => StopWhere(c => c.m_routine == routine);
		public void StopCoroutine(string methodName) => StopWhere(c => c.m_method == methodName);
		public void StopAllCoroutines() => StopWhere(c => true);
		void StopWhere(Predicate<Coroutine> p) {
			foreach (Coroutine c in Engine.s_coroutines) if (ReferenceEquals(c.m_owner, this) && p(c)) c.m_done = true;
		}
	}

	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator m_routine;
		internal MonoBehaviour m_owner;
		internal string m_method;
		internal object m_wait;
		internal int m_frame;
		internal float m_until;
		internal bool m_done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {}

	/// <summary>
	/// Has no members here; a coroutine that yields one resumes the next frame as after null, while
	/// in Unity it waits until the operation is done.
	/// </summary>
	public class AsyncOperation : YieldInstruction {
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Always a thirtieth of a second, and Step adds it to time after each frame; in Unity it
		/// is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => 1f / 30;
		public static int frameCount { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static readonly List<object> errors = new List<object>();	// stand-in only: what scripts threw, for the host and tests
		public static void LogError(object message) { errors.Add(message); Console.WriteLine(message); }
	}
}
