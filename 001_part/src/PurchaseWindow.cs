using UnityEngine;

[System.Serializable]
public class PurchaseWindow : MonoBehaviour {
	public virtual void WindowOpen(float tMissing) { }
	public virtual void WindowClose() { }
}
