// Stand-in for the Unity engine: objects, GameObjects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in the engine, a destroyed object equals null and converts to false.
		static bool IsNull(Object o) { return o is null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = null;
			Host.Build(() => {
				copy = Host.Copy(original);
				copy.name = original.name + "(Clone)";
				copy.transform.localPosition = position;
			});
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) { Host.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Component { return Host.Live<T>().FirstOrDefault(); }
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws for a tag not defined in its
		/// Tag Manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, kept, prefab;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>A RectTransform among the component types becomes the transform.</summary>
		public GameObject(string name, params Type[] componentTypes) {
			this.name = name;
			Type transformType = componentTypes.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform);
			transform = (Transform)Activator.CreateInstance(transformType);
			transform.gameObject = this;
			components.Add(transform);
			Host.Created(this);
			foreach (Type type in componentTypes.Where(t => t != transformType)) AddComponent(type);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool IsPrefab { get { return transform.root.gameObject.prefab; } }

		/// <summary>
		/// Unlike Unity, this sends no OnEnable or OnDisable; it only runs Awake for components not
		/// yet awoken.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
			Host.Wake();
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			// The serializer gives every empty [Serializable] field an object.
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (Host.IsPlainSerializable(field.FieldType) && field.GetValue(component) == null)
					field.SetValue(component, Activator.CreateInstance(field.FieldType));
			components.Add(component);
			Host.Wake();
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>Itself first, then its active children, depth first.</summary>
		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children) {
				if (!child.gameObject.activeInHierarchy) continue;
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>
		/// Matches the whole name only, whereas Unity also accepts a path with slashes such as
		/// parent/child.
		/// </summary>
		public static GameObject Find(string name) { return Host.SceneObjects().FirstOrDefault(g => g.name == name); }
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here, so toggling it calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the routine to its first yield now; it stops with this object.</summary>
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
	}

	/// <summary>Position adds the parents' positions; their rotation and scale are not applied.</summary>
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
				Host.Wake();
			}
		}

		internal Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

		public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		/// <summary>
		/// Always starts at (0, 0) with size sizeDelta here, whereas Unity's rect follows the
		/// anchors and pivot, starting at (-50, -5) for a centred 100 by 10 rect.
		/// </summary>
		public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
	}
}
