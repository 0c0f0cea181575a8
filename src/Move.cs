using UnityEngine;

/// <summary>
/// Steers its NavMeshAgent toward Target every frame, so a moving target is followed without extra
/// code.
/// </summary>
public class Move : MonoBehaviour {

	public Transform Target;
	private NavMeshAgent NVA;

	// Use this for initialization
	void Start () {
	
		NVA = transform.GetComponent<NavMeshAgent>();
	
	}
	
	// Update is called once per frame
	void Update () {
	
		NVA.SetDestination(Target.position);
	
	}
}
