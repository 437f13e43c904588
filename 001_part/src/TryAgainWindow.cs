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
				if(pressed == tryButton) tryFunction();
				fadeControl.fadeOut();
			}
			pressed = null;
		}
	}
}
