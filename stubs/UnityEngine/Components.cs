// Stands in for the Unity engine: the built-in components and the static engine classes the scripts call.
using System;

namespace UnityEngine {

	public enum ForceMode { VelocityChange }

	public class Rigidbody : Component {

		internal Vector3 velocity;
		private bool kinematic;

		public bool isKinematic {
			get { return kinematic; }
			set {
				kinematic = value;
				if (value) {
					velocity = Vector3.zero;
				}
			}
		}

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void AddForce(Vector3 force, ForceMode mode) {
			velocity += force;
		}
	}

	//A sphere of the scene's collider radius.
	public class Collider : Component {
	}

	public class Material : Object {
		public Color color { get; set; } = Color.white;
		public Vector2 mainTextureOffset { get; set; }
	}

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
	}

	//Plays from when it is added or copied, for duration seconds.
	public class ParticleSystem : Component {

		public float duration = 5.0f;
		private double startTime;

		public bool isPlaying { get { return Scene.time < startTime + duration; } }

		internal override void OnAdded() {
			startTime = Scene.time;
		}
	}

	public static class Time {
		/// <summary>
		/// Scene.Step sets this to the step's seconds whatever timeScale is, unlike Unity, where
		/// deltaTime is scaled by timeScale and is 0 when timeScale is 0.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1.0f;
	}

	public static class Input {
		public static float GetAxis(string axisName) {
			float value;
			return Scene.axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public static class Application {
		public static void LoadLevel(int index) {
			Scene.loadedLevel = index;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}
}

namespace UnityEngine.UI {

	public class GUIText : Component {
		public string text { get; set; }
	}
}
