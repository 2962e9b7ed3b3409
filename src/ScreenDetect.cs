using UnityEngine;

public class ScreenDetect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the scene named "phone" as soon as this object starts.
		Application.LoadLevel("phone");
	}
}
