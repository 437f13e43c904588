using UnityEngine;

[System.Serializable]
public class ControlButton : MonoBehaviour {
	public bool canSelect = true;

	public virtual int getState() { return 0; }
	public virtual void setPressed() { }
	public virtual void setUnpressed() { }
	public virtual void setEnabled(bool tEnabled) { }
	public virtual void setChecked(bool tChecked) { }
}
