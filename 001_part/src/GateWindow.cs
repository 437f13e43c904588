using UnityEngine;

[System.Serializable]
public class GateWindow : MonoBehaviour {
	public virtual void setFunction(System.Action<int> tFunction) { }
	public virtual void setGate(int tIndex, int tState) { }
	public virtual void WindowOpen(string tTitle) { }
	public virtual void WindowClose() { }
	public virtual bool isOpened() { return false; }
}
