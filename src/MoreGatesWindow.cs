/*
 * Shows how many gates the level needs and asks the player to buy more. It leaves
 * MainVars.WindowLocked alone, so other input stays live, and it closes only through WindowClose.
 */
using UnityEngine;

/// <summary>Leaves input free: the gates are bought by tapping their pads.</summary>
[System.Serializable]
public class MoreGatesWindow : MonoBehaviour {
	public TextMesh message;

	public virtual void WindowOpen(int tGates) {
		message.text = MainVars.correctString("THIS LEVEL NEEDS " + tGates + " GATES: BUY MORE GATES", "ESTE NÍVEL PRECISA DE " + tGates + " PORTÕES: COMPRE MAIS PORTÕES", "ESTE NIVEL NECESITA " + tGates + " PARKINGS: COMPRA MÁS PARKINGS");
		gameObject.SetActive(true);
	}
	public virtual void WindowClose() { gameObject.SetActive(false); }
	public virtual bool isOpened() { return gameObject.activeSelf; }
}
