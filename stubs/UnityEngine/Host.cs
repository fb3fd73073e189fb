// Stand-in for the Unity engine: its main loop. A host (example/, the tests) drives it with these
// calls in place of the engine's own player: run a frame, set an input axis, mark a prefab, report
// a contact, register a scene builder, reset between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public const float FrameLength = 0.02f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static int building, frameCount;
		internal static double clock;
		internal static int pendingScene = -1;
		internal static AsyncOperation pendingLoad;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wakeAt;
			public int frame;
		}

		/// <summary>The build index of the scene loaded last, -1 before any.</summary>
		public static int ActiveScene { get; private set; } = -1;
		/// <summary>Set once a script calls Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Stands in for the scene file of a build index: it creates the scene's objects.</summary>
		public static void RegisterScene(int buildIndex, Action build) { builders[buildIndex] = build; }

		/// <summary>An asset: no part of any scene, so it gets no messages, is not found and not unloaded.</summary>
		public static void MarkPrefab(GameObject prefab) { prefab.prefab = true; }

		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

		/// <summary>
		/// Two colliders meet. Unless their layers ignore each other (or one is off), each side gets
		/// OnTriggerEnter2D when either is a trigger, else OnCollisionEnter2D. Says whether they met.
		/// </summary>
		public static bool Contact(Collider2D a, Collider2D b) {
			if (!Touchable(a) || !Touchable(b) || Physics2D.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) return false;
			bool trigger = a.isTrigger || b.isTrigger;
			foreach (var side in new[] { (a, b), (b, a) })
				foreach (MonoBehaviour behaviour in side.Item1.gameObject.GetComponents<MonoBehaviour>())
					if (trigger) Send(behaviour, "OnTriggerEnter2D", side.Item2);
					else Send(behaviour, "OnCollisionEnter2D", new Collision2D(side.Item2.gameObject));
			return true;
		}

		static bool Touchable(Collider2D c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>
		/// One frame: a pending scene load, time, physics, Start, Update, coroutines, LateUpdate, then
		/// the destroys that are due.
		/// </summary>
		public static void Frame() {
			frameCount++;
			if (pendingLoad != null) {
				if (pendingLoad.allowSceneActivation) {
					pendingScene = pendingLoad.sceneIndex;
					pendingLoad.progress = 1;
					pendingLoad.isDone = true;
					pendingLoad = null;
				} else pendingLoad.progress = 0.9f;
			}
			if (pendingScene >= 0) Load();
			Time.deltaTime = FrameLength * Time.timeScale;
			clock += Time.deltaTime;
			Time.fixedTime = Time.time = (float)clock;
			Physics2D.Step(Time.deltaTime);
			foreach (MonoBehaviour b in Running()) if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Send(b, "Update");
			foreach (Routine r in routines.ToList()) {
				if (!r.owner) routines.Remove(r);
				else if (r.frame < frameCount && clock + 1e-6 >= r.wakeAt && !Advance(r)) routines.Remove(r);
			}
			foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Send(b, "LateUpdate");
			foreach (var due in destroys.ToList()) {
				if (clock + 1e-6 < due.Value) continue;
				destroys.Remove(due);
				DestroyNow(due.Key);
			}
		}

		/// <summary>Everything goes: objects, prefabs, scenes, time, input and layer settings.</summary>
		public static void Reset() {
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			builders.Clear();
			destroys.Clear();
			routines.Clear();
			pendingScene = -1;
			pendingLoad = null;
			ActiveScene = -1;
			QuitRequested = false;
			clock = 0;
			Time.time = Time.fixedTime = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.axes.Clear();
			Physics2D.ignored.Clear();
			Application.persistentDataPath = null;
		}

		static void Load() {
			int index = pendingScene;
			pendingScene = -1;
			foreach (GameObject g in objects.ToList())
				if (g.transform.parent is null && !g.kept && !g.prefab) DestroyNow(g);
			ActiveScene = index;
			if (builders.TryGetValue(index, out Action build)) Build(build);
		}

		/// <summary>Runs the action with Awake held back, then wakes what it made, as a scene load does.</summary>
		internal static void Build(Action action) {
			building++;
			try { action(); } finally { building--; }
			Wake();
		}

		internal static void Created(GameObject g) { objects.Add(g); }

		/// <summary>Awake for every component of an active scene object that has not had it.</summary>
		internal static void Wake() {
			if (building > 0) return;
			foreach (GameObject g in SceneObjects())
				foreach (Component c in g.components.ToList())
					if (!c.awoken) {
						c.awoken = true;
						if (c is MonoBehaviour b) Send(b, "Awake");
					}
		}

		internal static List<GameObject> SceneObjects() { return objects.Where(g => !g.IsPrefab && g.activeInHierarchy).ToList(); }
		internal static List<T> Live<T>() { return SceneObjects().SelectMany(g => g.components.OfType<T>()).ToList(); }
		static List<MonoBehaviour> Running() { return Live<MonoBehaviour>(); }
		static bool Runs(MonoBehaviour b) { return b.enabled && b && b.gameObject.activeInHierarchy; }

		/// <summary>Calls a message, private or inherited, when the behaviour has it. An exception is logged.</summary>
		static void Send(MonoBehaviour b, string message, params object[] args) {
			string key = b.GetType().FullName + "." + message;
			if (!messages.TryGetValue(key, out MethodInfo method)) {
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				messages[key] = method;
			}
			try { method?.Invoke(b, args); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
		}

		/// <summary>Runs a routine to its next yield; false once it has ended.</summary>
		static bool Advance(Routine r) {
			try {
				if (!r.body.MoveNext()) return false;
			} catch (Exception e) {
				Debug.LogException(e);
				return false;
			}
			r.frame = frameCount;
			r.wakeAt = r.body.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
			return true;
		}

		internal static void Destroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, double>(obj, clock + delay)); }

		static void DestroyNow(Object obj) {
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject g) {
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
				foreach (Component c in g.components) c.destroyed = true;
			} else if (obj is Component c) c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}

		internal static bool IsPlainSerializable(Type t) {
			return t.IsClass && !t.IsArray && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
				&& Attribute.IsDefined(t, typeof(SerializableAttribute));
		}

		/// <summary>
		/// Copies a GameObject with its children and components: public fields copied, [Serializable]
		/// plain objects copied as new ones, references into the copied hierarchy pointed at the copies.
		/// </summary>
		internal static GameObject Copy(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(original, map);
			foreach (var pair in map)
				if (pair.Key is Component)
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
			return copy;
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children) Clone(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value == null || !IsPlainSerializable(value.GetType())) return value;
			object copy = Activator.CreateInstance(value.GetType());
			foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				f.SetValue(copy, CopyValue(f.GetValue(value), map));
			return copy;
		}
	}
}
