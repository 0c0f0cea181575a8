/*
 * Counts up seconds on a TextMesh while the static Complete flag is set. Each second it shows
 * counters and increments it; after delaytime seconds from startTime, which SetTimeAgain resets,
 * it hides the display and clears Complete.
 */
using UnityEngine;

public class Counter : MonoBehaviour {

	// Use this for initialization
	
	public float delaytime;
	private float startTime;
	private float offsetSeconds; 
	public TextMesh SecondsDisplay;
	float counters;
	public static bool Complete;
	public static bool IsCameraAnimated;
	void Start () {
		IsCameraAnimated = false;
	startTime = Time.time; 
      offsetSeconds = 1f;
		counters = 1f;
		Complete = false;
		SecondsDisplay.color = Color.red;
	}
	
	
	public void SetTimeAgain()
	{
		startTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
	
		if(Counter.Complete)
		{
			if (startTime + delaytime < Time.time) {
				SecondsDisplay.gameObject.SetActive(false);   
				Counter.Complete = false;
			}
			
			// offsetSeconds starts at 1, so the first number appears once Time.time passes one
			// second, and then again one second after each update.
			if(offsetSeconds < Time.time)
			{
				offsetSeconds = Time.time + 1f;
				SecondsDisplay.text = counters.ToString();
				counters += 1;
			}
		}
	
	}
}
