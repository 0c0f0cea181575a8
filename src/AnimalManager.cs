/*
 * Sends the objects tagged Animals to the trailer one at a time, in the order
 * FindGameObjectsWithTag returned them. Each unpaused frame it starts the animal at Counter once,
 * and moves Counter on when that animal's AnimalMove reports Isreached. When Counter reaches 3,
 * the front body goes back under physics, the camera follows it and Rotation.stopsteer is set.
 */
using UnityEngine;
using System.Collections;

public class AnimalManager : MonoBehaviour {

	ArrayList animals;
	public int totalAnimals; 
	public GameObject[] totalAnimalsGameobjects;
	GameObject CurrentAnimal;
	AnimalMove AM;
	int Counter;
	bool Moved;

	void Start () {
	
			// Held kinematic until Counter reaches 3 in Update.
			GameObject.Find("front_body").GetComponent<Rigidbody>().isKinematic = true;
			totalAnimalsGameobjects = GameObject.FindGameObjectsWithTag("Animals");
			animals = new ArrayList(totalAnimalsGameobjects);
			Rotation.stopsteer = false;
			
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(!GameController.isPaused && !GameController.isGameover){
			if(Counter < animals.Count)
				{
					
					CurrentAnimal = animals[Counter] as GameObject;
					AM = CurrentAnimal.GetComponent<AnimalMove>();
					
					if(AM.Isreached)
					{
						Counter++;   
						// Cleared so the next animal gets its single start call.
						Moved = false;
						
						Debug.Log("Counter="+Counter);
						
						if(Counter == 3)
						{
							GameObject.Find("front_body").GetComponent<Rigidbody>().isKinematic = false;
							GameObject.Find("MainCamera").GetComponent<SmoothFollow>().SetTarget(GameObject.Find("front_body").transform );
							Rotation.stopsteer = true;
							
						}
					}
					else
					{
						if(!Moved)
						{
							AM.StartTheAnimal = true;
							AM.PlayTrailerAnimation(1f);
							Moved = true;
						}
						
					}
					
				}
		}
		
		
	}
}
