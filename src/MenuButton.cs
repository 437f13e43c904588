using UnityEngine;

/// <summary>
/// A tappable object, found by the name of its collider's object: state 0 normal, 1 pressed, shown
/// by its pressed mark.
/// </summary>
[System.Serializable]
public class MenuButton : MonoBehaviour {
	public GameObject pressedMark;
	int state;

	public virtual int getState() { return state; }
	public virtual void setState(int tState) {
		state = tState;
		if(pressedMark != null) pressedMark.SetActive(state == 1);
	}

	/// <summary>
	/// The button under tParent that a press and a release through tCamera both hit this frame, or
	/// null; tPressed keeps the button pressed until the release.
	/// </summary>
	public static MenuButton getTapped(Camera tCamera, InputData tInput, Transform tParent, ref MenuButton tPressed) {
		RaycastHit hit;
		Ray ray = tCamera.ScreenPointToRay(tInput.getPosition());
		MenuButton button = Physics.Raycast(ray.origin, ray.direction, out hit, 1000) && hit.transform.parent == tParent ? hit.transform.GetComponent<MenuButton>() : null;
		MenuButton result = null;
		if(tInput.getButtonDown() && button != null) {
			tPressed = button;
			button.setState(1);
		} else if(tInput.getButtonUp() && tPressed != null) {
			tPressed.setState(0);
			if(button == tPressed) result = button;
			tPressed = null;
		}
		return result;
	}
}
