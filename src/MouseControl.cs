using UnityEngine;

public class MouseControl : MonoBehaviour {
	/// <summary>
	/// Shared by all instances: 0 initially, 1 on enter, 2 on press, 3 on exit.
	/// </summary>
	public static int statusa = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnMouseEnter(){
		statusa = 1;
	}
	
	private void OnMouseDown(){
		statusa = 2;
	}
	
	private void OnMouseExit(){
		statusa = 3;
	}
}
