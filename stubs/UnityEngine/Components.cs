// Stand-in for the Unity engine, not the engine: renderers, materials, animations, particles and cameras; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Material {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color color {
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string name, Color value) {
			colors[name] = value;
		}

		public Color GetColor(string name) {
			Color value;
			colors.TryGetValue(name, out value);
			return value;
		}

		internal Material Copy() {
			Material copy = new Material();
			foreach (var pair in colors) {
				copy.colors[pair.Key] = pair.Value;
			}
			return copy;
		}

		public override string ToString() => "{" + string.Join(", ", colors.Select(pair => pair.Key + " " + pair.Value)) + "}";
	}

	public class Renderer : Component {
		public Material[] materials = { new Material() };

		/// <summary>
		/// material returns materials[0] itself, and materials is a plain field changed in place;
		/// in Unity, material makes a copy for this renderer and materials returns a new array.
		/// </summary>
		public Material material => materials[0];

		internal override Component Copy() {
			Renderer copy = (Renderer)base.Copy();
			copy.materials = Array.ConvertAll(materials, m => m.Copy());
			return copy;
		}
	}

	public class AnimationState {
		public string name;
		public float speed = 1;
		public bool enabled;
	}

	/// <summary>
	/// Plays one clip at a time; the first clip added is the default. Clips run until stopped.
	/// </summary>
	public class Animation : Component, IEnumerable {
		List<AnimationState> states = new List<AnimationState>();

		public void AddClip(string name) {
			states.Add(new AnimationState { name = name });
		}

		public bool Play() => Play(states[0].name);

		public bool Play(string animation) {
			AnimationState state = states.Find(s => s.name == animation);
			Stop();
			if (state != null) {
				state.enabled = true;
			}
			return state != null;
		}

		public void Stop() {
			states.ForEach(s => s.enabled = false);
		}

		public bool IsPlaying(string name) => states.Exists(s => s.enabled && s.name == name);

		public IEnumerator GetEnumerator() => states.GetEnumerator();

		internal override Component Copy() {
			Animation copy = (Animation)base.Copy();
			copy.states = states.ConvertAll(s => new AnimationState { name = s.name, speed = s.speed, enabled = s.enabled });
			return copy;
		}
	}

	/// <summary>
	/// Empty: unlike Unity's, it emits and simulates nothing.
	/// </summary>
	public class ParticleSystem : Component {
	}

	public class Camera : Component {
		public float farClipPlane = 1000, fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;
	}

	public static class GL {
		public static bool invertCulling;
	}
}
