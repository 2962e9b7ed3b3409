using UnityEngine;

public class FadeOut : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Empty body, so any message or event naming this method finds a receiver but changes nothing.
	/// </summary>
	void OnCompleteFadeIn(){
	}
}
