using UnityEngine;

[System.Serializable]
public class PauseWindow : MonoBehaviour {
	public virtual void WindowOpen() { }
}
