using UnityEngine;

[System.Serializable]
public class PauseWindow : MonoBehaviour {
	public Camera windowCamera;
	public FadeControl fadeControl;
	public MenuButton resumeButton;
	InputData inputData = new InputData(true, true);
	MenuButton pressed;
	float oldScale = 1;

	public virtual void WindowOpen() {
		oldScale = Time.timeScale;
		Time.timeScale = 0;
		MainVars.GamePaused = true;
		pressed = null;
		MainVars.WindowLocked = true;
		gameObject.SetActive(true);
	}

	public virtual void Update() {
		RaycastHit hit;
		Ray ray = windowCamera.ScreenPointToRay(inputData.getPosition());
		MenuButton button = Physics.Raycast(ray.origin, ray.direction, out hit, 1000) && hit.transform.parent == transform ? hit.transform.GetComponent<MenuButton>() : null;
		if(inputData.getButtonDown() && button != null) {
			pressed = button;
			button.setState(1);
		} else if(inputData.getButtonUp() && pressed != null) {
			pressed.setState(0);
			if(button == pressed) {
				MainVars.WindowLocked = false;
				gameObject.SetActive(false);
				if(pressed == resumeButton) {
					Time.timeScale = oldScale;
					MainVars.GamePaused = false;
				} else {
					// Still paused, but AirportControl counts its exit delay in game time.
					Time.timeScale = 1;
					fadeControl.fadeOut();
				}
			}
			pressed = null;
		}
	}
}
