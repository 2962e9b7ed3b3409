// Stand-in for the Unity engine, not the engine: the frame loop, scenes, resources, time, input and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// The host's side of the stand-in: it registers scene builders and resources and runs one frame a call.
	/// </summary>
	public static class Engine {
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static string pending;
		internal static bool building;
		static readonly List<(MonoBehaviour owner, IEnumerator body, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

		/// <summary>
		/// Builds an asset that Resources.Load returns; it never wakes and is not in the scene.
		/// </summary>
		public static void AddResource(string path, Func<GameObject> build) {
			building = true;
			GameObject asset = build();
			building = false;
			foreach (Transform t in asset.transform.GetComponentsInChildren<Transform>()) {
				t.gameObject.asset = true;
				scene.Remove(t.gameObject);
			}
			resources[path] = asset;
		}

		public static void Frame(float deltaTime) {
			Load();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Call("Start");
			Call("Update");
			foreach (var routine in routines.ToArray()) {
				if (!routine.owner.gameObject.activeInHierarchy) {
					routines.Remove(routine);
				} else if (routine.at <= Time.time) {
					routines.Remove(routine);
					Resume(routine.owner, routine.body);
				}
			}
			Call("LateUpdate");
			Call("OnPreRender");
			Array.Copy(Input.buttons, Input.buttonsBefore, Input.buttons.Length);
			Load();
		}

		static void Call(string method) {
			foreach (GameObject go in scene.ToArray()) {
				if (method == "OnPreRender" && go.GetComponent<Camera>() == null) {
					continue;
				}
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
					// Start once, before any other call.
					if (!b.enabled || !go.activeInHierarchy || (method == "Start") == b.started) {
						continue;
					}
					b.started = true;
					b.Receive(method);
				}
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator body) {
			if (body.MoveNext()) {
				WaitForSeconds wait = body.Current as WaitForSeconds;
				routines.Add((owner, body, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}

		/// <summary>
		/// Destroys the loaded scene, builds the pending one, then wakes it.
		/// </summary>
		static void Load() {
			string name = pending;
			pending = null;
			if (name == null) {
				return;
			}
			Action build;
			if (!Scenes.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			foreach (GameObject go in scene.ToArray()) {
				Object.Destroy(go);
			}
			building = true;
			build();
			building = false;
			foreach (GameObject go in scene.ToArray()) {
				go.Wake();
			}
		}
	}

	public static class Application {
		/// <summary>
		/// The scene changes at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) {
			Engine.pending = name;
		}
	}

	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance) {
			Object asset;
			return Engine.resources.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) => Log("Warning: " + message);
		public static void LogError(object message) => Log("Error: " + message);
	}

	public enum KeyCode {
		Minus,
		Equals
	}

	public struct Touch {
		public Vector2 position, deltaPosition;
	}

	/// <summary>
	/// The device: the host sets what is held and where for the frames that follow.
	/// </summary>
	public static class Input {
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly bool[] buttons = new bool[3];
		internal static readonly bool[] buttonsBefore = new bool[3];
		public static Vector3 mousePosition;
		public static float scrollWheel;
		public static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButton(int button) => buttons[button];
		public static bool GetMouseButtonDown(int button) => buttons[button] && !buttonsBefore[button];
		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scrollWheel : 0;
		public static Touch GetTouch(int index) => touches[index];
	}
}
