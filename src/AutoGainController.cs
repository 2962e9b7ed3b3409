using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached as a component; holds no state and does nothing per frame.
/// </summary>
public class AutoGainController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
