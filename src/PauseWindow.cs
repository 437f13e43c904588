/*
 * WindowOpen stops game time, sets GamePaused and locks input. Any tap unlocks input and hides the
 * window. Resume restores the saved time scale and unpauses the game; any other button leaves
 * GamePaused set and starts the fade-out.
 */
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
		// The old scale is kept so that resume returns to whatever speed the game ran at before.
		oldScale = Time.timeScale;
		Time.timeScale = 0;
		MainVars.GamePaused = true;
		pressed = null;
		MainVars.WindowLocked = true;
		gameObject.SetActive(true);
	}

	public virtual void Update() {
		MenuButton button = MenuButton.getTapped(windowCamera, inputData, transform, ref pressed);
		if(button != null) {
			MainVars.WindowLocked = false;
			gameObject.SetActive(false);
			if(button == resumeButton) {
				Time.timeScale = oldScale;
				MainVars.GamePaused = false;
			} else {
				// Still paused, but AirportControl counts its exit delay in game time.
				Time.timeScale = 1;
				fadeControl.fadeOut();
			}
		}
	}
}
