using UnityEngine;

/// <summary>Tells how many coins a purchase lacks.</summary>
[System.Serializable]
public class PurchaseWindow : MonoBehaviour {
	public Camera windowCamera;
	public TextMesh message;
	public MenuButton closeButton;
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
		if(inputData.getButtonDown()) {
			pressed = buttonAt();
			if(pressed != null) pressed.setState(1);
		} else if(inputData.getButtonUp() && pressed != null) {
			pressed.setState(0);
			if(buttonAt() == pressed) WindowClose();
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
