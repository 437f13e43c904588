using UnityEngine;

[System.Serializable]
public class MoreGatesWindow : MonoBehaviour {
	public virtual void WindowOpen(int tGates) { }
	public virtual void WindowClose() { }
	public virtual bool isOpened() { return false; }
}
