using UnityEngine;

[System.Serializable]
public class GateBuyWindow : MonoBehaviour {
	public Camera windowCamera;
	public TextMesh title, priceText;
	public MenuButton buyButton;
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
		RaycastHit hit;
		Ray ray = windowCamera.ScreenPointToRay(inputData.getPosition());
		MenuButton button = Physics.Raycast(ray.origin, ray.direction, out hit, 1000) && hit.transform.parent == transform ? hit.transform.GetComponent<MenuButton>() : null;
		if(inputData.getButtonDown() && button != null) {
			pressed = button;
			button.setState(1);
		} else if(inputData.getButtonUp() && pressed != null) {
			pressed.setState(0);
			if(button == pressed) {
				WindowClose();
				if(pressed == buyButton) buyFunction();
			}
			pressed = null;
		}
	}
}
