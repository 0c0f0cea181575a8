/*
 * Walks an animal through its targets in order with a CharacterController, then parks it at the
 * last one. Once StartTheAnimal is set, AnimalAi turns toward targets[Counter] and advances
 * Counter within 0.8 units. When Counter reaches targets.Length, Isreached is set and the next
 * Update snaps the animal to the last target, plays Idle and plays the next trailer clip once,
 * guarded by IsEntered. PlayTrailerAnimation queues the current clip after a delay and parents the
 * animal to the trailer.
 */
using UnityEngine;
using System.Collections;

public class AnimalMove : MonoBehaviour {

	public GameObject[] targets;
	public bool IsEntered;
	CharacterController charactercontroller;
	int Counter;
	Vector3 Position;
	
	public float Speed;
	public float MaxDistance;
	
	
	public int AnimationID;
	
	public GameObject Trailer;
	
	public bool Isreached;
	public bool StartTheAnimal;
	
	// Use this for initialization
	void Start () {
	
		charactercontroller =transform.GetComponent<CharacterController>();
		transform.animation.Play("Idle");
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(StartTheAnimal)
		{
			if(!Isreached)
			{
				AnimalAi();
				AddGravity();
			}
			else if(!IsEntered)
			{
				// Counter equals targets.Length here, so Counter - 1 is the last target; with
				// three targets that is index 2.
				transform.position = targets[Counter - 1].transform.position; 
				transform.rotation = targets[Counter - 1].transform.rotation;
				transform.animation["Idle"].wrapMode = WrapMode.Loop;
				transform.animation.Play("Idle");
				AnimationID++;
				Trailer.GetComponent<Animation>().Play("myAnim" + AnimationID);
				IsEntered = true;
				charactercontroller.enabled = false;
			}
		}
		
	}
	
	void AnimalAi()
	{
		// The step is rebuilt each frame from facing and speed, then lowered by gravity before
		// Move applies it.
		Position = transform.forward * Speed * Time.deltaTime;
		
		transform.LookAt(targets[Counter].transform);
		
		if((targets[Counter].transform.position - transform.position).magnitude < 0.8f)
			Counter++;
		
		if(Counter == targets.Length)
			Isreached = true;
		
		AddGravity();
		charactercontroller.Move(Position);
		transform.animation.CrossFade("Walk");
	}
	
	public void PlayTrailerAnimation(float t)
	{
		StartCoroutine(OpenTheDoor(t));
	}
	
	void AddGravity()
	{
		Position.y -= 10f * Time.deltaTime;
	}
	
	IEnumerator OpenTheDoor(float time)
	{
		
		yield return new WaitForSeconds (time);
		Trailer.GetComponent<Animation>().PlayQueued("myAnim" + AnimationID);
		transform.parent = Trailer.transform;
		
	}
}
