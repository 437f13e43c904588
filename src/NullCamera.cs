using UnityEngine;

/// <summary>
/// The cockpit mask: its width follows the screen's aspect, its height stays.
/// </summary>
[System.Serializable]
public class NullCamera : MonoBehaviour {
	public virtual void refreshSize() {
		Vector3 size = transform.localScale;
		size.x = size.y * Screen.width / Screen.height;
		transform.localScale = size;
	}
}
