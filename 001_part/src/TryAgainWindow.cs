using UnityEngine;

[System.Serializable]
public class TryAgainWindow : MonoBehaviour {
	public virtual void setFunction(System.Action tFunction) { }
	public virtual void WindowOpen() { }
}
