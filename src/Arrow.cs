using UnityEngine;

/// <summary>
/// Turns this object to face arrow every frame.
/// </summary>
public class Arrow : MonoBehaviour {

	public Transform arrow;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (arrow);
	
	}
}
