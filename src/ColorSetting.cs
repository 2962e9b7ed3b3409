using UnityEngine;

/// <summary>
/// Alpha, Beta and Theta tint the particles ParticleController spawns when a band crosses its gain.
/// </summary>
public class ColorSetting : MonoBehaviour {
	public Color Alpha;
	public Color Theta;
	public Color Gamma;
	public Color Beta;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
