using UnityEngine;
using UnityEngine.SocialPlatforms;

public class VideoTextureBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Runs before this camera renders, so its view uses normal back-face culling.
	/// </summary>
	void OnPreRender(){
		GL.invertCulling = false;
	}
}
