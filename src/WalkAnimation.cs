/*
 * Start clears the flags and counter, caches the CharacterController, then plays the trailer clip
 * chosen by animalNo on layer LAyerNumer.
 */
using UnityEngine;

public class WalkAnimation : MonoBehaviour {
	public GameObject[] targets;
	Vector3 positions; 
	CharacterController cc;
	public float speed;
	float dist;
	int temp;
	public GameObject trailer;
	float doorDistance;
	public bool opened;
	public bool closed;
	public bool reached;
	public int animalNo;
	public int LAyerNumer;
	
	// Use this for initialization
	void Start () {
		reached = false;
		opened = false;
		closed = false;
		temp = 0;	
		cc = GetComponent<CharacterController>();
		// For example, animalNo 3 selects "myAnim3", which must exist on the trailer's Animation.
		trailer.transform.animation["myAnim"+animalNo].layer = LAyerNumer;
		trailer.transform.animation.Play("myAnim"+animalNo);
		Debug.Log("myAnim"+animalNo);


	}
}
