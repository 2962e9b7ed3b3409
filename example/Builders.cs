/*
 * Creates the object trees of the two scenes and of the particle prefab, adding components and
 * filling their public fields directly. Launch makes a lone ScreenDetect. Phone builds the brain
 * with its fragment groups and the headset with its pins and channel renderers, then hands those
 * objects to ColorSetting, ParticleController, the camera scripts and GuiControl. Host runs these
 * builders through Engine while its building flag is set, and AddComponent wakes nothing then, so
 * every field set after an AddComponent is in place before any Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and the prefab, built in code as the inspector would wire them: placeholder
/// positions, blank materials, no art.
/// </summary>
public static class Builders {
	public static void Launch() {
		new GameObject("ScreenDetect").AddComponent<ScreenDetect>();
	}

	public static void Phone() {
		GameObject brain = Make("BrainModel");
		brain.AddComponent<Rotate>();
		// Fragments at x = ±1, y = ±1, z = ±1; pin i sits 2 units in front of or behind the two on
		// its side, so each pin is nearest to two of them.
		GameObject right = Make("Frags", brain, 1, 0, 0), left = Make("Frags", brain, -1, 0, 0);
		for (int i = 0; i < 4; i++) {
			// An even i gives y = 1 and an odd i gives −1, and i < 2 gives z = 1, else −1. So
			// FragRight0 is (0, 1, 1) under Frags and (1, 1, 1) in the brain's space, and
			// FragRight1 is (1, −1, 1).
			Make("FragRight" + i, right, 0, i % 2 == 0 ? 1 : -1, i < 2 ? 1 : -1);
			Make("FragLeft" + i, left, 0, i % 2 == 0 ? 1 : -1, i < 2 ? 1 : -1);
		}
		GameObject headset = Make("Headset", brain);
		List<GameObject> pins = new List<GameObject>();
		for (int i = 0; i < 4; i++) {
			// Pin0 is at (1, 0, 3), √5 ≈ 2.24 from FragRight0 and FragRight1, while the nearest
			// left fragment is 3 away.
			pins.Add(Make("Pin" + i, headset, i % 2 == 0 ? 1 : -1, 0, i < 2 ? 3 : -3));
			Make("FixedPosition", pins[i]);
		}
		SignalQuality quality = headset.AddComponent<SignalQuality>();
		quality.insightChannels = new Renderer[6];
		for (int i = 0; i < 6; i++) {
			quality.insightChannels[i] = Make("Channel" + i, headset).AddComponent<Renderer>();
		}

		ColorSetting colors = Make("ColorSetting").AddComponent<ColorSetting>();
		colors.Alpha = new Color(0, 0.5f, 1, 1);
		colors.Beta = new Color(1, 0.5f, 0, 1);
		colors.Theta = new Color(0.5f, 1, 0, 1);
		colors.Gamma = new Color(1, 0, 1, 1);
		ParticleController particles = Make("ParticleController").AddComponent<ParticleController>();
		particles.LeftFrags = left;
		particles.RightFrags = right;
		particles.Fragments = new List<GameObject>();
		particles.HeadsetPins = pins;
		particles.ColorSetting = colors.gameObject;

		GameObject camera = Make("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<MaxCamera>().target = brain.transform;
		camera.AddComponent<VideoTextureBehaviour>();

		GuiControl gui = Make("GuiControl").AddComponent<GuiControl>();
		gui.brainParts = new GameObject[4];
		string[] parts = { "Frontal", "Parietal", "Temporal", "Occipital" };
		for (int i = 0; i < 4; i++) {
			gui.brainParts[i] = Make(parts[i], brain);
			// Each part gets two materials, because the tests read the highlight from the alpha of
			// the second.
			gui.brainParts[i].AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
			gui.brainParts[i].AddComponent<MouseControl>();
		}
		gui.headset = headset;
		gui.bottomControls = Make("BottomControls");
		gui.contactsContainer = Make("Contacts");
		gui.connectingPanel = Make("ConnectingPanel");
		gui.environmentButton = Make("EnvironmentButton");
		gui.environmentButton.SetActive(false);
		gui.settingsPanel = Panel("SettingsPanel", "settingIn", "settingOut");
		gui.infoPanel = Panel("InfoPanel", "InfoIn", "InfoOut");
		gui.title = Make("Title").AddComponent<Text>();
		gui.content = Make("Content").AddComponent<Text>();
		foreach (string band in new[] { "Alpha", "Beta", "Delta", "Theta" }) {
			// No GuiControl field is set to these sliders; the tests count them by the WaveSlider
			// tag.
			Make(band + "Slider").AddComponent<Slider>().gameObject.tag = "WaveSlider";
		}
	}

	public static GameObject BrainParticle() {
		GameObject particle = new GameObject("BrainParticle");
		particle.AddComponent<ParticleControl>();
		// Spread is the only clip, so it is the one a bare Play() picks.
		particle.AddComponent<Animation>().AddClip("Spread");
		particle.AddComponent<ParticleSystem>();
		particle.AddComponent<Renderer>();
		return particle;
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Panel(string name, string inClip, string outClip) {
		GameObject panel = Make(name);
		Animation animation = panel.AddComponent<Animation>();
		// The in clip is added first, so it is the panel's default clip.
		animation.AddClip(inClip);
		animation.AddClip(outClip);
		return panel;
	}
}
