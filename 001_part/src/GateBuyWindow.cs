using UnityEngine;

[System.Serializable]
public class GateBuyWindow : MonoBehaviour {
	public virtual void setFunction(System.Action tFunction) { }
	public virtual void WindowOpen(string tStoreName, string tGateName) { }
	public virtual void WindowClose() { }
}
