using UnityEngine;

/// <summary>
/// Turns its object smoothly toward the target after the target has moved this frame.
/// </summary>
[System.Serializable]
public class SmoothLookAt : MonoBehaviour {
	public Transform target;
	public float damping = 6;

	public virtual void LateUpdate() {
		if(target != null) transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), Time.deltaTime * damping);
	}
}
