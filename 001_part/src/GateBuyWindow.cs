using UnityEngine;

/// <summary>
/// Offers a locked gate for its store price; buy closes the window and calls the function, which
/// buys the gate or opens the purchase window.
/// </summary>
[System.Serializable]
public class GateBuyWindow : MonoBehaviour {
	public Camera windowCamera;
	public TextMesh title, priceText;
	public MenuButton buyButton, cancelButton;
	InputData inputData = new InputData(true, true);
	System.Action buyFunction;
	MenuButton pressed;

	public virtual void setFunction(System.Action tFunction) { buyFunction = tFunction; }
	public virtual void WindowOpen(string tStoreName, string tGateName) {
		title.text = tGateName;
		priceText.text = MainVars.correctString("PRICE: ", "PREÇO: ", "PRECIO: ") + MainVars.getPrice(tStoreName).ToString("0") + MainVars.correctString(" COINS", " MOEDAS", " MONEDAS");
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
			if(buttonAt() == pressed) {
				WindowClose();
				if(pressed == buyButton) buyFunction();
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
