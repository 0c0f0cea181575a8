using UnityEngine;
/// <summary>
/// While the truck's parking flag is set, walks the Gorilla toward positive X each frame.
/// </summary>
public class AnimationManager : MonoBehaviour {
	
	// Use this for initialization
	
	public GameObject Lion;
	public GameObject Rino;
	public GameObject Gorilla;
	public GameObject Horse;
	public GameObject Cow;
	public GameObject target;
	bool truck;	
	Vector3 walkTo;
	Vector3 positions;
	public float speed;
	Vector3 walkFrom;
	
	void Start () {
    	// walkTo - walkFrom is always (1.5, 0, 0) whatever the target's position, so the move
    	// direction is fixed.
    	walkTo =   new Vector3 (target.transform.position.x + 1.5f, target.transform.position.y, target.transform.position.z);
		walkFrom = target.transform.position;
	}
	    
	
	// Update is called once per frame
	void Update () {
		if (GameObject.Find("front_body").GetComponent<oncollision> ().parkingCheck == true) {
		Debug.Log("In manager ");
			GameObject.Find("Gorilla").animation.Play("Walk");
			CharacterController charactercontroller = GameObject.Find("Gorilla").GetComponent<CharacterController>();
			// SimpleMove applies gravity itself and takes a speed, so this is 1.5 units per second
			// along X.
			charactercontroller.SimpleMove(walkTo - walkFrom);
			Debug.Log("walkTo = " + walkTo);

		}
		
	}
}
