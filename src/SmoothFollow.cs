using UnityEngine;

/// <summary>
/// Keeps its object at distance behind the target and height above it, easing into the target's
/// heading, and looks at the target.
/// </summary>
[System.Serializable]
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10, height = 5;
	public float heightDamping = 2, rotationDamping = 3;

	public virtual void LateUpdate() {
		if(target != null) {
			float angle = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * Time.deltaTime);
			Vector3 position = target.position - Quaternion.Euler(0, angle, 0) * Vector3.forward * distance;
			position.y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
			transform.position = position;
			transform.LookAt(target);
		}
	}
}
