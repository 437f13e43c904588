using UnityEngine;

[System.Serializable]
public class NullCamera : MonoBehaviour {
	public virtual void refreshSize() { }
}
