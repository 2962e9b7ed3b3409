using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: registers the scenes and the prefab with the engine's stand-in, loads the
/// launch scene, runs the frames and passes on one command a line from standard input.
/// </summary>
public static class Host {
	public const float FrameTime = 0.02f;

	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	/// <summary>
	/// Two frames: ScreenDetect starts in the first and loads "phone", whose scripts start in the second.
	/// </summary>
	public static void Start() {
		Engine.Scenes["launch"] = Builders.Launch;
		Engine.Scenes["phone"] = Builders.Phone;
		Engine.AddResource("BrainParticle", Builders.BrainParticle);
		Application.LoadLevel("launch");
		Frames(2);
	}

	/// <summary>
	/// Runs one command, then at least one frame; a wrong line is reported.
	/// </summary>
	public static void Run(string line) {
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		try {
			switch (words[0]) {
			case "wait":
				Frames(FramesIn(words[1]));
				break;
			case "load":
				Application.LoadLevel(words[1]);
				break;
			case "show":
				Show(words.Length > 1 ? new[] { Find(words[1]) } : UnityEngine.Object.FindObjectsOfType<GameObject>());
				break;
			case "part":
				string[] texts = words[2].Split(' ', 2);
				GuiControl.Instance.ActiveBrainPart(int.Parse(words[1]), texts[0], texts.Length > 1 ? texts[1] : "");
				break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(words[1]);
				int frames = FramesIn(words[2]);
				Input.keys.Add(key);
				Frames(frames);
				Input.keys.Remove(key);
				break;
			case "drag":
				Drag(words[1] == "right" ? 1 : words[1] == "left" ? 0 : throw new ArgumentException("left or right"), words[2].Split(' ').Select(float.Parse).ToArray());
				break;
			case "wheel":
				Input.scrollWheel = float.Parse(words[1]);
				Frames(1);
				Input.scrollWheel = 0;
				break;
			case "pinch":
				// Two fingers 200 pixels apart move apart by the given pixels within one frame.
				float half = float.Parse(words[1]) / 2;
				Input.touches = new[] {
					new Touch { position = new Vector2(200 - half, 300), deltaPosition = new Vector2(-half, 0) },
					new Touch { position = new Vector2(400 + half, 300), deltaPosition = new Vector2(half, 0) }
				};
				Frames(1);
				Input.touches = new Touch[0];
				break;
			default:
				Find(words[0]).SendMessage(words.Length > 1 ? words[1] : throw new ArgumentException("no method named"), words.Length > 2 ? words[2] : null);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine("Cannot run '" + line + "': " + e.Message);
		}
		Frames(1);
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

	static int FramesIn(string seconds) => (int)MathF.Round(float.Parse(seconds) / FrameTime);

	static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(FrameTime);
		}
	}

	/// <summary>
	/// Holds the button a frame where it is, moves by dx dy over ten frames, then lets go.
	/// </summary>
	static void Drag(int button, float[] by) {
		Input.buttons[button] = true;
		Frames(1);
		for (int i = 0; i < 10; i++) {
			Input.mousePosition = Input.mousePosition + new Vector3(by[0] / 10, by[1] / 10, 0);
			Frames(1);
		}
		Input.buttons[button] = false;
	}

	/// <summary>
	/// What the screen would show: each active object (or the one named) with its place and the
	/// state that the scripts set on it.
	/// </summary>
	static void Show(GameObject[] objects) {
		foreach (GameObject go in objects) {
			Console.WriteLine(go.name + " at " + go.transform.position + " rotation " + go.transform.rotation.eulerAngles);
			foreach (Component c in go.GetComponents<Component>()) {
				string state = c is Renderer r ? string.Join(" ", r.materials.Select(m => m.ToString()))
					: c is Animation a ? "playing " + string.Join(" ", a.Cast<AnimationState>().Where(s => s.enabled).Select(s => s.name + " at speed " + s.speed))
					: c is Text t ? t.text
					: c is Slider s ? s.value.ToString()
					: c is Camera cam ? "fieldOfView " + cam.fieldOfView + " orthographicSize " + cam.orthographicSize
					: c is MonoBehaviour ? string.Join(" ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).Select(f => f.Name + "=" + Format(f.GetValue(c))))
					: null;
				if (state != null) {
					Console.WriteLine("  " + c.GetType().Name + ": " + state);
				}
			}
		}
		Console.WriteLine("GL.invertCulling " + GL.invertCulling);
	}

	static string Format(object value) {
		return value is GameObject go ? go.name
			: value is Component c ? c.gameObject.name
			: value is IEnumerable list && !(value is string) ? "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]"
			: value + "";
	}
}
