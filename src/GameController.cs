using UnityEngine;

/// <summary>
/// Holds the pause and game over state, and ends the game with one of the level's messages.
/// </summary>
public class GameController : MonoBehaviour {

	public static bool isPaused;
	public static bool isGameover;
	public GameObject[] messages;
	public Counter counter;

	// Use this for initialization
	void Start () {
		isPaused = false;
		isGameover = false;
	}
	
	/// <summary>
	/// Shows the message for id (2 is parked at the finish), stops the truck's input and starts the
	/// counter.
	/// </summary>
	public void GameOverMessage(int id)
	{
		isGameover = true;
		messages[id].SetActive(true);
		GameObject.Find("front_body").SendMessage("SetGameOverWithCrash", true);
		counter.SetTimeAgain();
		Counter.Complete = true;
	}
	
	/// <summary>
	/// Called by the pause button; the truck gets the same value through its Pause message.
	/// </summary>
	public void Pause(bool val)
	{
		isPaused = val;
		GameObject.Find("front_body").SendMessage("Pause", val);
	}
}
