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
}
