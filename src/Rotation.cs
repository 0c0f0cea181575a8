using UnityEngine;

/// <summary>
/// The steering wheel: pressed and dragged sideways it turns and sets the truck's steer, one degree a
/// pixel up to maxSteer; released, both go back to 0.
/// </summary>
public class Rotation : MonoBehaviour {

	public static bool stopsteer;
	public CarController car;
	private Camera hcamera;
	private RaycastHit hit;
	private bool held;
	private float startX;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < Camera.allCameras.Length; i++)
		{
			if (Camera.allCameras[i].name == "hcamera")
			{
				hcamera = Camera.allCameras[i];
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The wheel is locked until AnimalManager releases the truck.
		if(stopsteer)
		{
			bool pressed = Input.GetMouseButtonDown(0);
			bool down = Input.GetMouseButton(0);
			Vector3 position = Input.mousePosition;
			if(Input.touchCount > 0)
			{
				pressed = Input.GetTouch(0).phase == TouchPhase.Began;
				down = Input.GetTouch(0).phase != TouchPhase.Ended;
				position = Input.GetTouch(0).position;
			}
			if(pressed && Physics.Raycast(hcamera.ScreenPointToRay(position), out hit) && hit.collider.gameObject == gameObject)
			{
				held = true;
				startX = position.x;
			}
			if(!down)
				held = false;
			float angle = held ? Mathf.Clamp(position.x - startX, -car.maxSteer, car.maxSteer) : 0f;
			car.steer = angle;
			transform.localRotation = Quaternion.Euler(0, 0, -angle);
		}
	}
}
