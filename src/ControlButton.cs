using UnityEngine;

/// <summary>
/// A control key: state 0 disabled, 1 enabled, 2 pressed, each shown by its mark; the checked mark
/// shows a setting that is on.
/// </summary>
[System.Serializable]
public class ControlButton : MonoBehaviour {
	public bool canSelect = true;
	public GameObject pressedMark, disabledMark, checkedMark;
	int state = 1;

	public virtual int getState() { return state; }
	public virtual void setPressed() { if(state > 0) setState(2); }
	public virtual void setUnpressed() { if(state == 2) setState(1); }
	// Enabling keeps a pressed key pressed.
	public virtual void setEnabled(bool tEnabled) { if(!tEnabled) setState(0); else if(state == 0) setState(1); }
	public virtual void setChecked(bool tChecked) { if(checkedMark != null) checkedMark.SetActive(tChecked); }
	void setState(int tState) {
		state = tState;
		if(pressedMark != null) pressedMark.SetActive(state == 2);
		if(disabledMark != null) disabledMark.SetActive(state == 0);
	}
}
