/*
 * Asks whether to buy a gate. WindowOpen puts the store item's price, rounded to whole coins,
 * under the gate name and locks other input through MainVars.WindowLocked. Any tapped button
 * closes the window and unlocks input. Only the buy button then calls the function from
 * setFunction, after the close, so that function may open another window without its lock being
 * cleared.
 */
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
		MenuButton button = MenuButton.getTapped(windowCamera, inputData, transform, ref pressed);
		if(button != null) {
			WindowClose();
			if(button == buyButton) buyFunction();
		}
	}
}
