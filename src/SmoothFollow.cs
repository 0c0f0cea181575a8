using UnityEngine;

/// <summary>
/// Once a target is set, moves the camera smoothly to a point behind and above it and looks at it.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float damping = 2f;
	
	public void SetTarget(Transform t)
	{
		target = t;
	}
	
	void LateUpdate () {
		if(target != null)
		{
			Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
			transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
			transform.LookAt(target);
		}
	}
}
