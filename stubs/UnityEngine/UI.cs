// Stand-in for the Unity engine, not the engine: the UI values the scripts set, and the namespace VideoTextureBehaviour.cs names.
namespace UnityEngine.UI {
	public class Slider : Component {
		public float value;
	}

	public class Text : Component {
		public string text;
	}
}

namespace UnityEngine.SocialPlatforms {
	// Nothing here is called; a namespace needs a type to be seen from another assembly.
	static class Namespace {
	}
}
