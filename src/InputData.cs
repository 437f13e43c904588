using UnityEngine;

/// <summary>
/// This frame's pointer: position, press and release, from the mouse and from the first touch, as
/// the two switches allow.
/// </summary>
[System.Serializable]
public class InputData {
	bool useMouse, useTouch;

	public InputData(bool tMouse, bool tTouch) {
		useMouse = tMouse;
		useTouch = tTouch;
	}
	public virtual Vector3 getPosition() {
		if(useTouch && Input.touchCount > 0) return Input.GetTouch(0).position;
		return Input.mousePosition;
	}
	public virtual bool getButtonDown() {
		if(useTouch && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) return true;
		return useMouse && Input.GetMouseButtonDown(0);
	}
	public virtual bool getButtonUp() {
		if(useTouch && Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)) return true;
		return useMouse && Input.GetMouseButtonUp(0);
	}
}
