using UnityEngine;

/// <summary>
/// Orbit camera. Left drag rotates, right drag pans, the wheel changes orbit distance, and a
/// two-finger pinch changes FOV or orthographic size.
/// </summary>
public class MaxCamera : MonoBehaviour {
	// The target we are following
	public Transform target;
	public Transform offset;
	// publics
	public Mode mode;
	public bool enableRotate=true;
	public bool enable=true;
	private static MaxCamera instance;
	private Vector3 targetOffset = new Vector3 (0f, -0.1f, 0.5f);
	private float distance = 12.5f;
	private float maxDistance = 25f;
	private float minDistance = 1.2f;
	private float xSpeed = 200f;
	private float ySpeed = 200f;
	private float xMinLimit = -360;   // 360 is effectively no-limit (?)
	private float xMaxLimit = 360;
	private float yMinLimit = -360;
	private float yMaxLimit = 360;
	private int zoomRate = 100;
	private float zoomDampening = 5f;
	private float currentDistance;
	private float desiredDistance;
	/// <summary>
	/// Starting orbit angles; Start derives the pitch range from yDeg.
	/// </summary>
	private float xDeg = -157.0f;
	private float yDeg = 23.0f;
	private string maincameraString = "MainCamera";
	public Vector2 currentMousePosition;
	public Camera selectedCamera;
	
	public int speed = 4;
	// added pinch for perspective vs orthographic cameras
	public float perspectiveZoomSpeed = 0.5f; // perspective cameras
	public float orthoZoomSpeed = 0.5f; // orthographic / isometric cameras
	
	void Awake(){
		instance = this;
	}
	public static MaxCamera Instance{
		get{ return instance;}
	}
	void Start () {
		gameObject.GetComponent<Camera> ().farClipPlane = 30f;
		currentDistance = distance;
		desiredDistance = distance;
		// Pitch stays within 45 degrees of the start, so 23 allows -22 to 68.
		yMinLimit = yDeg - 45f;
		yMaxLimit = yDeg + 45f;
	}

	void Update () {
		// Pinch changes only the lens; the orbit distance used by TransformChange is untouched.
		if (Input.touchCount == 2) {
			// Store both touches
			Touch touchZero = Input.GetTouch (0);
			Touch touchOne = Input.GetTouch (1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			if (GetComponent<Camera>().orthographic) {
				// ... change the orthographic size based on the change in distance between the touches.
				GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
				// Make sure the orthographic size never drops below zero.
				GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize, 0.1f);
			} else {
				// Otherwise change the field of view based on the change in distance between the touches.
				GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
				
				// Clamp the field of view to make sure it's between 0 and 180.
				GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, 0.1f, 179.9f);
			}

		}
	}
	void LateUpdate () {
		if (Input.GetAxis("Mouse ScrollWheel") != 0) {
			mode = Mode.RotateZoom;
			// Step scales with distance, so zoom is proportional: at distance 10, wheel 0.1 and 60
			// fps, 10*0.1*0.0167*100 gives about 1.67.
			desiredDistance -= Input.GetAxis ("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs (desiredDistance);
		}
		// Records the press point so the first drag frame starts from a zero delta instead of
		// jumping from a stale position.
		if (Input.GetMouseButtonDown(0)) {
			currentMousePosition = Input.mousePosition;
		}
		if (Input.GetMouseButtonDown(1)) {
			currentMousePosition = Input.mousePosition;
		}
		if (Input.GetMouseButton(0)) {
			mode = Mode.RotateZoom;
			// 200*0.02 gives 4 degrees of orbit per pixel dragged.
			xDeg += (Input.mousePosition.x - currentMousePosition.x) * xSpeed * 0.02f;
			yDeg -= (Input.mousePosition.y - currentMousePosition.y) * ySpeed * 0.02f;
			currentMousePosition = Input.mousePosition;
		}else{
			enableRotate=false;
		}
		if (Input.GetMouseButton (1)) {
			Debug.Log ("mouse button 1");
			mode = Mode.Pan;

			// Pan moves the camera itself by 200*0.00065 = 0.13 world units per pixel.
			this.transform.Translate(transform.up *(-1)* (Input.mousePosition.y - currentMousePosition.y) * ySpeed *0.00065f ,Space.World);

			this.transform.Translate(transform.right *(-1)* (Input.mousePosition.x - currentMousePosition.x) * xSpeed *0.00065f ,Space.World);
			currentMousePosition = Input.mousePosition;
		}
		// Pan mode lasts after the right button is released, until the wheel or a left drag
		// switches back, so the orbit is not reapplied over a pan.
		if (mode != Mode.Pan) {
			TransformChange ();
		}
	}
	private void TransformChange(){
		// set camera rotation 
		desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
		xDeg = ClampAngle (xDeg, xMinLimit, xMaxLimit);
		yDeg = ClampAngle (yDeg, yMinLimit, yMaxLimit);
		Quaternion rotation = Quaternion.Euler (yDeg, xDeg, 0f);

		// Eases toward desiredDistance; with dampening 5 at 60 fps about 8% of the gap closes each
		// frame.
		currentDistance = Mathf.Lerp (currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
		currentDistance = Mathf.Clamp (currentDistance, minDistance, maxDistance);

		// targetOffset is not rotated, so it shifts the camera by the same world amount at every
		// view angle.
		Vector3 position = target.position - (rotation * Vector3.forward * currentDistance+targetOffset);
		this.transform.rotation = rotation;
		this.transform.position = position;
	}

	private static float ClampAngle(float angle, float min, float max) {
		
		// Wraps only one turn; an angle beyond ±720 is still out of range here and falls to the
		// clamp.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}

public enum Mode{
	RotateZoom,
	Pan
}
