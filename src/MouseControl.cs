using UnityEngine;

public class MouseControl : MonoBehaviour {
	/// <summary>
	/// Shared by all instances: 0 initially, 1 on enter, 2 on press, 3 on exit.
	/// </summary>
	public static int status = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnMouseEnter(){
		status = 1;
	}
	
	private void OnMouseDown(){
		status = 2;
	}
	
	private void OnMouseExit(){
		status = 3;
	}
}
