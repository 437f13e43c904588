using UnityEngine;

/// <summary>
/// Opened after a crash or a failed level. Try again calls the function (a reload of this
/// airport) before the fade; exit only fades, which leads to the main menu.
/// </summary>
[System.Serializable]
public class TryAgainWindow : MonoBehaviour {
	public Camera windowCamera;
	public FadeControl fadeControl;
	public MenuButton tryButton, exitButton;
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
		if(inputData.getButtonDown()) {
			pressed = buttonAt();
			if(pressed != null) pressed.setState(1);
		} else if(inputData.getButtonUp() && pressed != null) {
			pressed.setState(0);
			if(buttonAt() == pressed) {
				MainVars.WindowLocked = false;
				gameObject.SetActive(false);
				if(pressed == tryButton) tryFunction();
				fadeControl.fadeOut();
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
