/*
 * Runs the on-screen panels as a small state machine kept in the static panelShow, which holds a
 * GuiShows value: CAMERA means no panel is open, SETTING means the settings panel is open, and
 * BRAINPANEL means the info panel for a brain part is open. Each click handler changes that state,
 * plays the matching in or out animation, and shows or hides the bottom controls, contacts and
 * environment button. Opening one panel first closes the other through the same close path. A
 * coroutine started in Start waits one second, then sets starting values on the tagged wave
 * sliders.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GuiControl : MonoBehaviour {
	public static GuiControl Instance{
		get{ return instance;}
	}
	/// <summary>
	/// Set in Awake; every new GuiControl overwrites it, so Instance returns the one that woke
	/// last.
	/// </summary>
	private static GuiControl instance=null;
	/// <summary>
	/// Filled only by setDefaultGain after its one-second wait, and null before that.
	/// </summary>
	private GameObject[] sliders;
	public GameObject bottomControls;
	public GameObject settingsPanel;
	public GameObject infoPanel;
	public GameObject environmentButton;
	public GameObject contactsContainer;
	public GameObject connectingPanel;
	public GameObject devicePrefab;
	public GameObject headset;

	/// <summary>
	/// Static, so all instances share it; it starts at 0, which is CAMERA.
	/// </summary>
	public static int panelShow;

	void Awake(){
		instance = this;
	}
		
	// Use this for initialization
	void Start () {
		StartCoroutine (setDefaultGain ());
	}
	/// <summary>
	/// Finds every object tagged WaveSlider and sets the Alpha, Beta, Delta and Theta sliders by
	/// name; tagged sliders with other names keep their values.
	/// </summary>
	IEnumerator setDefaultGain(){
		yield return new WaitForSeconds (1);
		sliders = GameObject.FindGameObjectsWithTag ("WaveSlider");
		for (int i = 0; i < sliders.Length; i++) {
			if(sliders[i].gameObject.name=="AlphaSlider"){
				sliders[i].GetComponent<Slider>().value=0.2219659f;
			}
			if(sliders[i].gameObject.name=="BetaSlider"){
				sliders[i].GetComponent<Slider>().value=0.132812f;
			}
			if(sliders[i].gameObject.name=="DeltaSlider"){
				sliders[i].GetComponent<Slider>().value=0.08274394f;
			}
			if(sliders[i].gameObject.name=="ThetaSlider"){
				sliders[i].GetComponent<Slider>().value=0.1757776f;
			}
		}
	}
	public GameObject[] brainParts;
	public Text title;
	public Text content;

	public void toggleHeadset(){
		if (headset.activeSelf) {
			headset.SetActive(false);		
		}else{
			headset.SetActive(true);
		}
	}

	public void ToggleRotate(){
		// Looks up BrainModel by name on each call and flips its Rotate component, which stops or
		// resumes the spin.
		Rotate rotate=GameObject.Find("BrainModel").GetComponent<Rotate>();
		rotate.enabled=!rotate.enabled;
	}

	public void ToggleAutoGainSlider(){
		for (int i = 0; i < sliders.Length; i++) {
			// Each slider flips on its own, so sliders that were already in different states stay
			// in different states.
			sliders[i].SetActive(!sliders[i].activeSelf);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnSettingClick()
	{
		// Brain panel open: close it first, as the environment button would.
		if (panelShow == (int)GuiShows.BRAINPANEL) {
			CloseBrainPanel ();
		}
		panelShow = (int)GuiShows.SETTING;
		settingsPanel.GetComponent<Animation> ().Play ("settingIn");
		bottomControls.SetActive (false);
		environmentButton.SetActive (true);
		contactsContainer.SetActive (false);
	}
	
	public void OnEnvironmentClick()
	{
		// CAMERA is the no-panel state, so nothing happens when no panel is open.
		if (panelShow == (int)GuiShows.CAMERA) {
			return;
		}
		if (panelShow == (int)GuiShows.SETTING) {
			settingsPanel.GetComponent<Animation> ().Play ("settingOut");
			bottomControls.SetActive (true);
			contactsContainer.SetActive (true);
		}else if (panelShow == (int)GuiShows.BRAINPANEL){
			CloseBrainPanel();
		}
		// Back to CAMERA whichever panel was closed.
		panelShow = (int)GuiShows.CAMERA;
		environmentButton.SetActive (false);

		
	}
	
	public void ActiveBrainPart(int index,string _title,string _content)
	{
		// Sets the alpha of material slot 1 to zero on every part, then gives only the chosen
		// index a nonzero alpha, so exactly one part stays highlighted.
		for (int i = 0; i < brainParts.Length; i++) {
			brainParts[i].GetComponent<Renderer>().materials[1].color = new Color(0,1f,0.04705882f,0);
		}
		brainParts [index].GetComponent<Renderer>().materials[1].color=new Color(0,1f,0.04705882f,0.06666667f);
		title.text = _title;
		content.text = _content;
		// OpenBrainPanel returns early when the panel is already open, so picking another part
		// only swaps the text and highlight without replaying InfoIn.
		OpenBrainPanel ();

	}
	
	public void OpenBrainPanel()
	{
		if (panelShow == (int)GuiShows.BRAINPANEL) {
			return;
		}
		// Settings open: close it first, as the environment button would.
		if (panelShow == (int)GuiShows.SETTING) {
			// This plays settingOut, restores the bottom controls and contacts, and sets CAMERA
			// before the lines below switch the state to BRAINPANEL.
			OnEnvironmentClick ();
		}
		environmentButton.SetActive (true);
		panelShow = (int)GuiShows.BRAINPANEL; 
		infoPanel.GetComponent<Animation> ().Play ("InfoIn");
	}
	
	public void CloseBrainPanel()
	{
		for (int i = 0; i < brainParts.Length; i++) {	
			brainParts[i].GetComponent<Renderer>().materials[1].color = new Color(0,1f,0.04705882f,0);
		}
		// When OnSettingClick calls this method, the SETTING assignment that follows overrides
		// this CAMERA.
		panelShow = (int)GuiShows.CAMERA;
		infoPanel.GetComponent<Animation> ().Play ("InfoOut");
	}
}

/// <summary>
/// These values are stored in panelShow as ints, and CAMERA is 0, so it is also the starting state.
/// </summary>
enum GuiShows{
	CAMERA,
	SETTING,
	BRAINPANEL
}
