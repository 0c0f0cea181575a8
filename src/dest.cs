using UnityEngine;

public class dest : MonoBehaviour {
	public Transform car;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame so that the marker's forward axis keeps pointing at the car. car
		// must be assigned.
		gameObject.transform.LookAt (car);
	
	}
}
