/*
 * Runs the example program headless through Host and checks how its scripts respond to messages,
 * keys, mouse drags, the wheel and pinches, by the state they leave on scene objects and static
 * fields. The constructor calls Host.Start before every test, so each test begins on a freshly
 * loaded phone scene. Static fields such as GuiControl.panelShow, MouseControl.status, Time.time
 * and Input.mousePosition carry over between tests, and the tests that read panelShow or status
 * set it first. Each Host.Run of a non-empty line ends with one extra frame, and the frame counts
 * below include it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as the start does (launch scene, then "phone"), then types commands.
/// </summary>
public class JobTests {
	public JobTests() {
		Host.Start();
	}

	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// FindObjectsOfType keeps only objects active in the hierarchy, so a particle that has been
	/// set inactive no longer counts.
	/// </summary>
	static ParticleControl[] Particles() => UnityEngine.Object.FindObjectsOfType<ParticleControl>();
	static Vector3 CameraPosition() => GameObject.Find("MainCamera").transform.position;
	static Vector3 CameraAngles() => GameObject.Find("MainCamera").transform.rotation.eulerAngles;
	static float BrainAngle() => GameObject.Find("BrainModel").transform.rotation.eulerAngles.y;

	[Fact]
	public void StartUpLoadsThePhoneSceneAndReportsAWrongLine() {
		// Start's two frames have already swapped the launch scene for phone, destroying
		// ScreenDetect.
		Assert.NotNull(GameObject.Find("BrainModel"));
		Assert.Null(GameObject.Find("ScreenDetect"));
		StringWriter console = new StringWriter();
		Console.SetOut(console);
		// Find throws for the missing object; Run catches the exception, prints the line and still
		// runs its closing frame.
		Host.Run("Nowhere OnSettingClick");
		Assert.Contains("Cannot run 'Nowhere OnSettingClick'", console.ToString());
	}

	[Theory]
	[InlineData("0|540|0|0|0", "Alpha")]
	[InlineData("0|0|540|0|0", "Beta")]
	[InlineData("0|0|0|540|0", "Beta")]
	[InlineData("0|0|0|0|540", "Theta")]
	public void ABandOverItsGainSpawnsOnThePinsFragmentsInItsColour(string message, string band) {
		// Color is a struct, so setting alpha to 0 changes only this copy, which the particles'
		// tint is expected to equal.
		Color color = (Color)typeof(ColorSetting).GetField(band).GetValue(Get<ColorSetting>("ColorSetting"));
		color.a = 0;
		Host.Run("ParticleController ShowParticleWithSensor " + message);
		ParticleControl[] particles = Particles();
		// Pin 0's two nearest fragments, FragRight0 and FragRight1, each get one particle.
		Assert.Equal(2, particles.Length);
		foreach (string fragment in new[] { "FragRight0", "FragRight1" }) {
			Assert.Contains(particles, p => Vector3.Distance(p.transform.position, GameObject.Find(fragment).transform.position) < 0.01f);
		}
		Assert.All(particles, p => Assert.Equal(color, p.GetComponent<Renderer>().material.GetColor("_TintColor")));
	}

	/// <summary>
	/// The cases in order are every band at 400, a pin index past the four pins, four fields, two
	/// fields, and an index that is not a number.
	/// </summary>
	[Theory]
	[InlineData("0|400|400|400|400")]
	[InlineData("4|540|0|0|0")]
	[InlineData("0|540|0|0")]
	[InlineData("0|540")]
	[InlineData("x|540|0|0|0")]
	public void NothingSpawnsUnderTheGainsOrOnBadInput(string message) {
		Host.Run("ParticleController ShowParticleWithSensor " + message);
		Assert.Empty(Particles());
	}

	/// <summary>
	/// By the expectations, an empty field leaves that gain at 15 and "x" sets it to 0. Both 1|2|3
	/// and a message with four fields leave all three gains at 15, the value a fresh scene has.
	/// </summary>
	[Theory]
	[InlineData("10|30|20", 10, 30, 20)]
	[InlineData("|30.00000|", 15, 30, 15)]
	[InlineData("x|30.0|20.0", 0, 30, 20)]
	[InlineData("1|2|3", 15, 15, 15)]
	[InlineData("10|30|20|5", 15, 15, 15)]
	public void UpdatePowerGainSetsTheGains(string message, float alpha, float beta, float theta) {
		ParticleController controller = Get<ParticleController>("ParticleController");
		Host.Run("ParticleController UpdatePowerGain " + message);
		Assert.Equal(new[] { alpha, beta, theta }, new[] { controller.AlphaGain, controller.BetaGain, controller.ThetaGain });
	}

	[Fact]
	public void NewGainsDecideWhatSpawns() {
		Host.Run("ParticleController UpdatePowerGain 10|30|20");
		// At 2.24 units, 400 gives 14.1 and 540 gives 19.
		Host.Run("ParticleController ShowParticleWithSensor 0|400|540|540|540");
		// Only the alpha band passes: 14.1 is over its gain of 10, while 19 is under the beta gain
		// of 30 and the theta gain of 20, so both particles carry the alpha colour.
		Color alpha = Get<ColorSetting>("ColorSetting").Alpha;
		alpha.a = 0;
		Assert.Equal(new[] { alpha, alpha }, Particles().Select(p => p.TargetColor));
	}

	[Fact]
	public void ThePoolHoldsTwoHundredAndIsRebuiltAfterAReload() {
		for (int i = 0; i < 200; i++) {
			// 200 spawns succeed and the next one gives null, so the pool holds exactly 200.
			Assert.NotNull(ParticleControl.Spawn(Vector3.right, Quaternion.identity, Color.red));
		}
		Assert.Null(ParticleControl.Spawn(Vector3.right, Quaternion.identity, Color.red));
		// LoadLevel only marks the scene as pending; the scene is rebuilt at the start of the
		// frame Run adds, and the spawn after it works again.
		Host.Run("load phone");
		Host.Run("ParticleController ShowParticleWithSensor 0|540|0|0|0");
		Assert.Equal(2, Particles().Length);
	}

	[Fact]
	public void OnlyAReversedRunEndsInactiveWithItsSpeedReset() {
		Host.Run("ParticleController ShowParticleWithSensor 0|540|0|0|0");
		// Find returns the first active clone in scene order, so while both are active, the
		// AutoDestroy and RevertAnimation commands reach the same particle.
		Host.Run("BrainParticle(Clone) AutoDestroy");
		Assert.Equal(2, Particles().Length);
		Host.Run("BrainParticle(Clone) RevertAnimation");
		ParticleControl reverted = Particles().Single(p => p.IsReverting);
		Host.Run("BrainParticle(Clone) AutoDestroy");
		Assert.False(reverted.gameObject.activeSelf);
		Assert.All(reverted.GetComponent<Animation>().Cast<AnimationState>(), s => Assert.Equal(1f, s.speed));
		Assert.Single(Particles());
	}

	[Fact]
	public void ChannelsShowTheirContactQuality() {
		Color[] Channels() => Get<SignalQuality>("Headset").insightChannels.Select(r => r.material.color).ToArray();
		Color black = new Color(0, 0, 0, 0.3f);
		Assert.Equal(Enumerable.Repeat(black, 6), Channels());
		// 0 and 9 both give black; 1 to 4 give red, orange, the stub's yellow and green, all at
		// alpha 0.3.
		Host.Run("Headset setSignalQuality 0|1|2|3|4|9");
		Assert.Equal(new[] { black, new Color(1, 0, 0, 0.3f), new Color(1, 0.5f, 0, 0.3f), new Color(1, 0.92f, 0.016f, 0.3f), new Color(0, 1, 0, 0.3f), black }, Channels());
	}

	[Fact]
	public void TheSettingsPanelOpensAndCloses() {
		GuiControl gui = GuiControl.Instance;
		// panelShow is static, so it outlives the reload each test starts with and is reset here.
		GuiControl.panelShow = 0;
		gui.environmentButton.SetActive(true);
		Host.Run("GuiControl OnEnvironmentClick");
		Assert.True(gui.environmentButton.activeSelf);
		Host.Run("GuiControl OnSettingClick");
		Assert.True(gui.settingsPanel.GetComponent<Animation>().IsPlaying("settingIn"));
		Assert.False(gui.bottomControls.activeSelf || gui.contactsContainer.activeSelf);
		Host.Run("GuiControl OnEnvironmentClick");
		Assert.True(gui.settingsPanel.GetComponent<Animation>().IsPlaying("settingOut"));
		Assert.True(gui.bottomControls.activeSelf && gui.contactsContainer.activeSelf);
		Assert.False(gui.environmentButton.activeSelf);
		Assert.Equal(0, GuiControl.panelShow);
		// With the settings panel closed, picking a part opens the info panel, and a settings
		// click then slides the info panel out.
		Host.Run("part 0 Frontal Thought");
		Host.Run("GuiControl OnSettingClick");
		Assert.True(gui.infoPanel.GetComponent<Animation>().IsPlaying("InfoOut"));
	}

	[Fact]
	public void ABrainPartIsHighlightedWithItsTextsUntilClosed() {
		GuiControl gui = GuiControl.Instance;
		float[] Highlights() => gui.brainParts.Select(p => p.GetComponent<Renderer>().materials[1].color.a).ToArray();
		Animation info = gui.infoPanel.GetComponent<Animation>();
		GuiControl.panelShow = 0;
		Host.Run("part 1 Parietal Touch and space");
		Assert.Equal(new[] { 0, 0.06666667f, 0, 0 }, Highlights());
		Assert.Equal(new[] { "Parietal", "Touch and space" }, new[] { gui.title.text, gui.content.text });
		Assert.True(info.IsPlaying("InfoIn") && gui.environmentButton.activeSelf);
		// Stopping InfoIn by hand lets the next step show that picking a second part while the
		// panel is up does not play the clip again.
		info.Stop();
		Host.Run("part 2 Temporal Hearing");
		Assert.Equal("Temporal", gui.title.text);
		Assert.False(info.IsPlaying("InfoIn"));
		Host.Run("GuiControl OnEnvironmentClick");
		Assert.True(info.IsPlaying("InfoOut"));
		Assert.Equal(new float[4], Highlights());
		Host.Run("GuiControl OnSettingClick");
		// With settings open, picking a part slides settings out and info in together.
		Host.Run("part 0 Frontal Thought");
		Assert.True(gui.settingsPanel.GetComponent<Animation>().IsPlaying("settingOut") && info.IsPlaying("InfoIn"));
		Host.Run("GuiControl OnEnvironmentClick");
		Assert.True(gui.bottomControls.activeSelf && gui.contactsContainer.activeSelf);
	}

	[Fact]
	public void TheHeadsetHidesAndShows() {
		Host.Run("GuiControl toggleHeadset");
		// GameObject.Find skips inactive objects, so a hidden headset reads as null.
		Assert.Null(GameObject.Find("Headset"));
		Host.Run("GuiControl toggleHeadset");
		Assert.NotNull(GameObject.Find("Headset"));
	}

	[Fact]
	public void BrainModelTurnsAtItsSpeedUntilToggled() {
		float before = BrainAngle();
		Host.Run("wait 1");
		// wait 1 is 50 frames plus Run's closing one, 51 × 0.02 s = 1.02 s, over which the brain
		// turns 5.1 degrees.
		Assert.Equal(before + 5.1f, BrainAngle(), 2);
		Host.Run("GuiControl ToggleRotate");
		before = BrainAngle();
		Host.Run("wait 1");
		Assert.Equal(before, BrainAngle());
		Host.Run("GuiControl ToggleRotate");
		// Run's closing frame after the toggle is already enough to turn the brain again.
		Assert.NotEqual(before, BrainAngle());
	}

	[Fact]
	public void TheSpeedKeysStepWithinZeroAndFifteen() {
		Rotate rotate = Get<Rotate>("BrainModel");
		// Holding for 0.1 s is 5 frames and holding for 1 s is 50, enough to reach either end of
		// the range.
		Host.Run("key Equals 0.1");
		Assert.Equal(7.5f, rotate.speed);
		Host.Run("key Equals 1");
		Assert.Equal(15f, rotate.speed);
		Host.Run("key Minus 1");
		Assert.Equal(0f, rotate.speed);
	}

	[Fact]
	public void TheNamedBandSlidersTakeTheirDefaultsOneSecondIn() {
		// Made outside the builders, this slider joins the scene at once; its 0.5 stays while the
		// four named sliders take their defaults.
		new GameObject("GammaSlider") { tag = "WaveSlider" }.AddComponent<Slider>().value = 0.5f;
		string[] names = { "AlphaSlider", "BetaSlider", "DeltaSlider", "ThetaSlider", "GammaSlider" };
		// 45 frames plus Run's one put the scripts 0.92 s past their start, and the next wait adds
		// 6 more, reaching 1.04 s.
		Host.Run("wait 0.9");
		Assert.Equal(0f, Get<Slider>("AlphaSlider").value);
		Host.Run("wait 0.1");
		Assert.Equal(new[] { 0.2219659f, 0.132812f, 0.08274394f, 0.1757776f, 0.5f }, names.Select(n => Get<Slider>(n).value));
	}

	[Fact]
	public void TheGainSlidersHideAndShow() {
		Host.Run("wait 1");
		Host.Run("GuiControl ToggleAutoGainSlider");
		// FindGameObjectsWithTag returns only active objects, so hidden sliders are not found.
		Assert.Empty(GameObject.FindGameObjectsWithTag("WaveSlider"));
		Host.Run("GuiControl ToggleAutoGainSlider");
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("WaveSlider").Length);
	}

	[Fact]
	public void ALeftDragOrbitsWithinFortyFiveDegreesOfTheStartPitch() {
		// Each drag is one frame pressed in place, ten frames of movement, then release and Run's
		// closing frame.
		Host.Run("drag left 10 0");
		Assert.Equal(243, CameraAngles().y, 1);
		Host.Run("drag left 0 -100");
		// 68 and 338 (−22 once eulerAngles wraps into 0 to 360) lie 45 degrees either side of 23,
		// so both pushes stop at the limit.
		Assert.Equal(68, CameraAngles().x, 1);
		Host.Run("drag left 0 100");
		Assert.Equal(338, CameraAngles().x, 1);
	}

	[Theory]
	[InlineData("5", 1.2f)]
	[InlineData("-50", 25f)]
	public void TheWheelZoomsWithinItsLimits(string turn, float distance) {
		Host.Run("wheel " + turn);
		Host.Run("wait 5");
		// Adding (0, −0.1, 0.5) measures the camera's distance from the point (0, 0.1, −0.5); wait
		// 5 runs 250 frames before the distance is read.
		Assert.Equal(distance, (CameraPosition() + new Vector3(0, -0.1f, 0.5f)).magnitude, 2);
	}

	[Fact]
	public void PanLastsUntilALeftDragOrTheWheel() {
		Vector3 orbit = CameraPosition();
		Host.Run("drag right 10 0");
		Vector3 panned = CameraPosition();
		Assert.True(Vector3.Distance(orbit, panned) > 1);
		Host.Run("wait 1");
		Assert.Equal(panned, CameraPosition());
		// A left drag that does not move still ends the pan and puts the camera back at its orbit
		// position.
		Host.Run("drag left 0 0");
		Assert.Equal(orbit, CameraPosition());
		Host.Run("drag right 10 0");
		// A tiny wheel turn is enough to end the pan too.
		Host.Run("wheel 0.0001");
		Assert.True(Vector3.Distance(orbit, CameraPosition()) < 0.01f);
	}

	[Fact]
	public void APinchChangesTheFieldOfViewOrTheOrthographicSize() {
		Camera camera = Get<Camera>("MainCamera");
		// From the stub's default field of view of 60, fingers moving 20 pixels apart give 50,
		// half a degree a pixel.
		Host.Run("pinch 20");
		Assert.Equal(50f, camera.fieldOfView);
		camera.orthographic = true;
		// From the default size of 5, −4 pixels gives 7, again half a unit a pixel.
		Host.Run("pinch -4");
		Assert.Equal(7f, camera.orthographicSize);
		// 100 pixels would take the size past zero, so it stops at 0.1, and the field of view
		// stays at 50.
		Host.Run("pinch 100");
		Assert.Equal(0.1f, camera.orthographicSize);
		Assert.Equal(50f, camera.fieldOfView);
	}

	[Theory]
	[InlineData("OnMouseEnter", 1)]
	[InlineData("OnMouseDown", 2)]
	[InlineData("OnMouseExit", 3)]
	public void ThePointerStateFollowsMouseEvents(string mouseEvent, int status) {
		// status is static and carries over from earlier tests, so it is cleared first.
		MouseControl.status = 0;
		Host.Run("Frontal " + mouseEvent);
		Assert.Equal(status, MouseControl.status);
	}

	[Fact]
	public void CullingIsResetBeforeTheCameraRenders() {
		GL.invertCulling = true;
		// wait 0 is zero frames, so only Run's closing frame runs, and its OnPreRender goes only
		// to objects with a Camera.
		Host.Run("wait 0");
		Assert.False(GL.invertCulling);
	}
}
