using UnityEngine;

[System.Serializable]
public class GateControl : MonoBehaviour {
	public int gateType;
	public string storeName = string.Empty, gateName = string.Empty;

	public virtual bool gateFull() { return false; }
	public virtual bool gateFree() { return true; }
	public virtual bool gateLocked() { return false; }
	public virtual void gateUnlock() { }
	public virtual void forceKill() { }
}
