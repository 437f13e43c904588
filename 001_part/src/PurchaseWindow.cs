using UnityEngine;

[System.Serializable]
public class PurchaseWindow : MonoBehaviour {
	public Camera windowCamera;
	public TextMesh message;
	InputData inputData = new InputData(true, true);
	MenuButton pressed;

	public virtual void WindowOpen(float tMissing) {
		message.text = MainVars.correctString("YOU NEED " + tMissing.ToString("0") + " MORE COINS", "FALTAM " + tMissing.ToString("0") + " MOEDAS", "FALTAN " + tMissing.ToString("0") + " MONEDAS");
		pressed = null;
		MainVars.WindowLocked = true;
		gameObject.SetActive(true);
	}
	public virtual void WindowClose() {
		MainVars.WindowLocked = false;
		gameObject.SetActive(false);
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
			if(button == pressed) WindowClose();
			pressed = null;
		}
	}
}
