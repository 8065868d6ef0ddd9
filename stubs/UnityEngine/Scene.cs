// Stands in for the Unity engine: the host that holds the scene and plays it step by step (not a Unity API).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Scene {

		internal class Invocation {
			public MonoBehaviour behaviour;
			public string methodName;
			public double due;
			public float repeatRate;
		}

		//The objects in the scene, in the order they were made.
		public static List<GameObject> objects = new List<GameObject>();
		//Values Input.GetAxis answers, by axis name.
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		//Radius of every Collider's sphere.
		public static float colliderRadius = 0.5f;
		//Seconds played.
		internal static double time;
		//The level Application.LoadLevel loaded, -1 before any.
		public static int loadedLevel = -1;

		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Object> destroyed = new List<Object>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		//Empties the scene and resets the clock, input and settings.
		public static void Clear() {
			objects.Clear();
			axes.Clear();
			invokes.Clear();
			destroyed.Clear();
			touching.Clear();
			colliderRadius = 0.5f;
			time = 0;
			loadedLevel = -1;
			Time.timeScale = 1.0f;
		}

		//Takes the object out of play, to serve only as a copy's original.
		public static GameObject Prefab(GameObject gameObject) {
			objects.Remove(gameObject);
			return gameObject;
		}

		//Plays one step of the given seconds.
		public static void Step(float seconds) {
			Time.deltaTime = seconds;
			time += seconds;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (!behaviour.started && behaviour.gameObject.active) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			Send("FixedUpdate");
			foreach (Rigidbody body in InPlay().SelectMany(go => go.components.OfType<Rigidbody>())) {
				if (!body.isKinematic) {
					body.position += body.velocity * seconds;
				}
			}
			Trigger();
			Send("Update");
			foreach (Invocation invocation in invokes.OrderBy(i => i.due).ToArray()) {
				while (invokes.Contains(invocation) && invocation.due <= time + 1e-6) {
					if (invocation.repeatRate > 0) {
						invocation.due += invocation.repeatRate;
					} else {
						invokes.Remove(invocation);
					}
					Call(invocation.behaviour, invocation.methodName);
				}
			}
			foreach (Object obj in destroyed) {
				objects.Remove(obj as GameObject);
				invokes.RemoveAll(i => i.behaviour.gameObject == obj);
			}
			destroyed.Clear();
		}

		//Calls OnTriggerEnter on both objects when two colliders first overlap.
		private static void Trigger() {
			Collider[] colliders = InPlay().Select(go => go.GetComponent<Collider>()).Where(c => c != null).ToArray();
			HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Vector3 d = colliders[i].transform.position - colliders[j].transform.position;
					if (d.x * d.x + d.y * d.y + d.z * d.z < 4 * colliderRadius * colliderRadius) {
						overlapping.Add((colliders[i], colliders[j]));
					}
				}
			}
			foreach ((Collider a, Collider b) in overlapping.Except(touching).ToArray()) {
				foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
					Call(behaviour, "OnTriggerEnter", b);
				}
				foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
					Call(behaviour, "OnTriggerEnter", a);
				}
			}
			touching = overlapping;
		}

		//Active objects in play.
		public static GameObject[] InPlay() {
			return objects.Where(go => go.active).ToArray();
		}

		private static MonoBehaviour[] Behaviours() {
			return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}

		private static void Send(string methodName) {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.gameObject.active) {
					Call(behaviour, methodName);
				}
			}
		}

		//Calls a script's method by name, of any access; like the engine, an exception is logged and play goes on.
		internal static void Call(MonoBehaviour behaviour, string methodName, object value = null) {
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return;
			}
			try {
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}
}
