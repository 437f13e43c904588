using UnityEngine;

/// <summary>
/// Stops the game while open. Resume restores the time scale; exit keeps the game paused but lets
/// game time run again, since AirportControl counts its exit delay in scaled time, and fades out.
/// </summary>
[System.Serializable]
public class PauseWindow : MonoBehaviour {
	public Camera windowCamera;
	public FadeControl fadeControl;
	public MenuButton resumeButton, exitButton;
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
		if(inputData.getButtonDown()) {
			pressed = buttonAt();
			if(pressed != null) pressed.setState(1);
		} else if(inputData.getButtonUp() && pressed != null) {
			pressed.setState(0);
			if(buttonAt() == pressed) {
				MainVars.WindowLocked = false;
				gameObject.SetActive(false);
				if(pressed == resumeButton) {
					Time.timeScale = oldScale;
					MainVars.GamePaused = false;
				} else {
					Time.timeScale = 1;
					fadeControl.fadeOut();
				}
			}
			pressed = null;
		}
	}
	MenuButton buttonAt() {
		RaycastHit hit;
		Ray ray = windowCamera.ScreenPointToRay(inputData.getPosition());
		if(Physics.Raycast(ray.origin, ray.direction, out hit, 1000) && hit.transform.parent == transform) return hit.transform.GetComponent<MenuButton>();
		return null;
	}
}
