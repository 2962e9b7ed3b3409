// Stand-in for the Unity engine, not the engine: objects, components, the hierarchy and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// There is no == overload: a destroyed object's reference is not equal to null here, whereas
	/// Unity's Object compares equal to null once destroyed.
	/// </summary>
	public class Object {
		/// <summary>
		/// Clones a GameObject with its children into the loaded scene; each clone owns its components.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// A component passed in fails this cast; Unity also takes a component and clones the
			// object that carries it.
			GameObject clone = ((GameObject)original).Clone(null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.Wake();
			return clone;
		}

		public static void Destroy(Object obj) {
			// Anything but a GameObject is ignored, and the object goes at once with OnDestroy
			// sent right away; Unity also removes components, and it destroys at the end of the
			// frame.
			GameObject go = obj as GameObject;
			if (go == null || go.destroyed) {
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Destroy(child.gameObject);
			}
			go.destroyed = true;
			Engine.scene.Remove(go);
			foreach (Component c in go.components) {
				if (c.woke) {
					c.Receive("OnDestroy");
				}
			}
		}

		/// <summary>
		/// Active objects of the loaded scene, or the components on them.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			GameObject[] active = Engine.scene.FindAll(go => go.activeInHierarchy).ToArray();
			return active.OfType<T>().Concat(active.SelectMany(go => go.components).OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Sends no OnEnable or OnDisable, which Unity calls on the scripts when an object is
		/// activated or deactivated.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			if (value) {
				Wake();
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (!Engine.building) {
				Wake();
			}
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		/// <summary>
		/// Calls the method on every script of this object that has it; a one-parameter method gets the value.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				received |= c.Receive(methodName, value);
			}
			if (!received) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Matches the whole name only; Unity's Find also reads a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.scene.Find(go => go.name == name && go.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();

		/// <summary>
		/// Awake on the components that have not woken, here and below, once the object is active in the scene.
		/// </summary>
		internal void Wake() {
			if (asset || !activeInHierarchy) {
				return;
			}
			foreach (Component c in components.ToArray()) {
				if (!c.woke) {
					c.woke = true;
					c.Receive("Awake");
				}
			}
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Wake();
			}
		}

		internal GameObject Clone(Transform parent) {
			GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			foreach (Component c in components.Skip(1)) {
				Component copy = c.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone(clone.transform);
			}
			return clone;
		}
	}

	public class Component : Object {
		internal bool woke;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		/// <summary>
		/// Includes this object's own component, then its children's, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>(gameObject.GetComponents<T>());
			foreach (Transform child in transform.children) {
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		internal virtual Component Copy() => (Component)MemberwiseClone();

		/// <summary>
		/// Scripts only, private methods included; an exception is logged, as the engine does.
		/// </summary>
		internal bool Receive(string method, object value = null) {
			MethodInfo m = this is MonoBehaviour ? GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (m == null) {
				return false;
			}
			try {
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (Exception e) {
				Debug.LogError((e as TargetInvocationException)?.InnerException ?? e);
			}
			return true;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.Resume(this, routine);
		}
	}

	/// <summary>
	/// Only World is called.
	/// </summary>
	public enum Space {
		World
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Keeps the local position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter keeps the world position and rotation instead.
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Translate(Vector3 translation, Space relativeTo) {
			position = position + translation;
		}
	}
}
