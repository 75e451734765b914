/*
 * Stand-in for Unity: Object, GameObject, Component, Transform and MonoBehaviour. Objects made
 * with new GameObject join the scene; Destroy is carried out at the end of the frame by Engine,
 * after which the object compares equal to null, as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		private string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool IsDestroyed() {
			return false;
		}

		public static void Destroy(Object obj) {
			Engine.pendingDestroys.Add((GameObject)obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects) {
				if (go.activeInHierarchy) {
					found.AddRange(go.components.FindAll(c => c is T).ConvertAll(c => (T)(object)c));
				}
			}
			return found.ToArray();
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.IsDestroyed();
			bool bNull = ReferenceEquals(b, null) || b.IsDestroyed();
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object && this == (Object)other; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		private bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
			if (!value) {
				Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
			}
		}

		internal override bool IsDestroyed() {
			return destroyed;
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal override bool IsDestroyed() {
			return gameObject.destroyed;
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}
	}

	/// <summary>Keeps a local position under its parent; position is the world position.</summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = world;
			}
		}

		public void Rotate(Vector3 eulers) {
			rotation.eulerAngles = rotation.eulerAngles + eulers;
		}

		public Transform Find(string name) {
			return children.Find(child => child.name == name);
		}
	}

	public class MonoBehaviour : Component {
		public void Invoke(string methodName, float time) {
			if (Engine.FindMethod(GetType(), methodName) == null) {
				Engine.Output.WriteLine("Error: trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Engine.clock + time });
		}

		public void CancelInvoke() {
			Engine.invokes.RemoveAll(i => i.owner == this);
		}

		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		public void StartCoroutine(string methodName) {
			Engine.Routine routine = new Engine.Routine { owner = this, steps = (IEnumerator)Engine.Send(this, methodName) };
			Engine.routines.Add(routine);
			Engine.Step(routine);
		}

		public void StopAllCoroutines() {
			Engine.routines.RemoveAll(r => r.owner == this);
		}

		public static void print(object message) {
			Engine.Output.WriteLine(message);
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

	public class UnityException : Exception {
		public UnityException() {
		}

		public UnityException(string message) : base(message) {
		}
	}
}
