using UnityEngine;

public class Rotate : MonoBehaviour {

	public float speed = 5;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is in degrees per second about the Y axis.
		transform.Rotate (0, Time.deltaTime * speed, 0);
		//快捷调整旋转速度
		if(Input.GetKey(KeyCode.Minus) && speed >0) {
			speed -= 0.5f;
		}
		if(Input.GetKey(KeyCode.Equals) && speed < 15) {
			speed += 0.5f;
		}
	}
}
