// Stands in for the Unity engine: objects, components and scripts, with the members the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public virtual string name { get; set; }

		//Copies the object, with its components and their field values, into the scene.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
			copy.components.Clear();
			foreach (Component component in source.components) {
				// MemberwiseClone is shallow, so a field pointing at another component of the
				// original still points there in the copy, whereas Unity redirects such references
				// to the copy.
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in copy.components.ToArray()) {
				component.OnAdded();
			}
			if (original is GameObject) {
				return copy as T;
			}
			return copy.components[source.components.IndexOf(original as Component)] as T;
		}

		//Removed from the scene at the end of the step.
		public static void Destroy(Object obj) {
			// Step takes only GameObjects out of play, so a component passed here stays, unlike
			// Unity, which removes that one component.
			Scene.destroyed.Add(obj);
		}

		public static Object FindObjectOfType(Type type) {
			return Scene.InPlay().SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object {

		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; internal set; }

		//Made in the scene, with its Transform.
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			component.OnAdded();
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			active = value;
		}

		//No parenting: calls the method on this object's scripts.
		public void SendMessageUpwards(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				Scene.Call(behaviour, methodName, value);
			}
		}

		public static GameObject FindWithTag(string tag) {
			return FindGameObjectWithTag(tag);
		}

		/// <summary>
		/// Any tag is accepted here and gives null when no active object carries it, unlike Unity,
		/// which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Scene.InPlay().Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		//No parenting: looks on the object itself.
		public T GetComponentInChildren<T>() {
			return gameObject.GetComponent<T>();
		}

		//Called when the component is added or copied.
		internal virtual void OnAdded() {
		}
	}

	public class MonoBehaviour : Component {

		internal bool started;

		internal override void OnAdded() {
			started = false;
			Scene.Call(this, "Awake");
		}

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Scene.invokes.Add(new Scene.Invocation { behaviour = this, methodName = methodName, due = Scene.time + time, repeatRate = repeatRate });
		}
	}

	public class Transform : Component {

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		//No parenting: local is the object's own.
		public Vector3 localPosition {
			get { return position; }
			set { position = value; }
		}

		public Quaternion localRotation {
			get { return rotation; }
			set { rotation = value; }
		}

		public Vector3 eulerAngles {
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void LookAt(Vector3 worldPosition) {
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}
}
