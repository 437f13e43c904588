/*
 * Says how many coins are missing, rounded to whole coins, and locks other input until any button
 * in the window is tapped, which closes it.
 */
using UnityEngine;

[System.Serializable]
public class PurchaseWindow : MonoBehaviour {
	public Camera windowCamera;
	public TextMesh message;
	InputData inputData = new InputData(true, true);
	MenuButton pressed;

	public virtual void WindowOpen(float tMissing) {
		// For example, 12.6 missing coins show as 13.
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
		MenuButton button = MenuButton.getTapped(windowCamera, inputData, transform, ref pressed);
		if(button != null) WindowClose();
	}
}
