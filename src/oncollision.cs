/*
 * Reacts to objects tagged "Finish": a solid collision only sets parkingCheck, while entering a
 * trigger shows game-over message 2 and freezes the "front_body" Rigidbody.
 */
using UnityEngine;

public class oncollision : MonoBehaviour {
	public bool parkingCheck;
	// Use this for initialization
	void Start () {
		parkingCheck = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col)
	{

		if (col.collider.tag == "Finish")
		{
		parkingCheck = true;
		 Debug.Log (" parkingg= "+ parkingCheck);
		}

	
}

	void OnTriggerEnter(Collider col)
	{
	if (col.collider.tag == "Finish") {
						Debug.Log ("in trigger method");
						GameObject.Find("MainCamera").GetComponent<GameController>().GameOverMessage(2);
						// Making it kinematic stops physics forces from moving the body further.
						GameObject.Find("front_body").GetComponent<Rigidbody>().isKinematic = true;
				}
}
}
