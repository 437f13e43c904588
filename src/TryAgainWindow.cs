/*
 * Locks input while open. Any tap closes the window and starts the fade-out. The try button first
 * calls the function from setFunction, so that function runs before the fade begins.
 */
using UnityEngine;

[System.Serializable]
public class TryAgainWindow : MonoBehaviour {
	public Camera windowCamera;
	public FadeControl fadeControl;
	public MenuButton tryButton;
	InputData inputData = new InputData(true, true);
	System.Action tryFunction;
	MenuButton pressed;

	public virtual void setFunction(System.Action tFunction) { tryFunction = tFunction; }
	public virtual void WindowOpen() {
		pressed = null;
		MainVars.WindowLocked = true;
		gameObject.SetActive(true);
	}

	public virtual void Update() {
		MenuButton button = MenuButton.getTapped(windowCamera, inputData, transform, ref pressed);
		if(button != null) {
			MainVars.WindowLocked = false;
			gameObject.SetActive(false);
			if(button == tryButton) tryFunction();
			fadeControl.fadeOut();
		}
	}
}
