/*
 * Lists the gates in a window. setGate stores each gate's state before WindowOpen, which labels
 * each button with its gate's name and state text and locks other input. A tap on a free gate or
 * on a button outside the list closes the window; only a free gate then calls the gate function
 * with its index.
 */
using UnityEngine;

/// <summary>A button per gate, in the state setGate gives (3 usable, 1 wrong type, 2 full, 0 locked).</summary>
[System.Serializable]
public class GateWindow : MonoBehaviour {
	public Camera windowCamera;
	public AirportControl control;
	public TextMesh title;
	public MenuButton[] gateButtons;
	InputData inputData = new InputData(true, true);
	System.Action<int> gateFunction;
	int[] gateState;
	MenuButton pressed;

	public virtual void setFunction(System.Action<int> tFunction) { gateFunction = tFunction; }
	public virtual void setGate(int tIndex, int tState) {
		// The array is made on the first call and sized to the buttons; any state not set stays 0,
		// which means locked.
		if(gateState == null) gateState = new int[gateButtons.Length];
		gateState[tIndex] = tState;
	}
	public virtual void WindowOpen(string tTitle) {
		string[] stateText = { MainVars.correctString("LOCKED", "BLOQUEADO", "BLOQUEADO"), MainVars.correctString("WRONG SIZE", "TAMANHO ERRADO", "TAMAÑO ERRÓNEO"), MainVars.correctString("OCCUPIED", "OCUPADO", "OCUPADO"), MainVars.correctString("FREE", "LIVRE", "LIBRE") };
		title.text = tTitle;
		// The state indexes stateText directly, so the text order LOCKED, WRONG SIZE, OCCUPIED,
		// FREE matches states 0 to 3. Button n names gate n of the gate list.
		for(int n = 0; n < gateButtons.Length; n++) gateButtons[n].GetComponent<TextMesh>().text = control.gates.gateList[n].gateName + "\n" + stateText[gateState[n]];
		pressed = null;
		MainVars.WindowLocked = true;
		gameObject.SetActive(true);
	}
	public virtual void WindowClose() {
		MainVars.WindowLocked = false;
		gameObject.SetActive(false);
	}
	public virtual bool isOpened() { return gameObject.activeSelf; }

	public virtual void Update() {
		MenuButton button = MenuButton.getTapped(windowCamera, inputData, transform, ref pressed);
		// IndexOf gives -1 both when nothing was tapped and when the tapped button is not a gate
		// button.
		int gate = System.Array.IndexOf(gateButtons, button);
		// Not a gate: the close button.
		if(button != null && (gate < 0 || gateState[gate] == 3)) {
			WindowClose();
			if(gate >= 0) gateFunction(gate);
		}
	}
}
