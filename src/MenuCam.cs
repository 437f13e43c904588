/*
 * SetMenu gets arrays indexed by command. It shows each button whose status check is set, disables
 * pushback and line up when tDanger is set, and picks each label's text and colour. Update marks a
 * press on an enabled button and, on the release, resets the button and hands its index to the
 * process. It does nothing while a window is open or the game is paused.
 */
using UnityEngine;

/// <summary>
/// The command menu, seen by its own camera: land, gate, pushback, taxi, line up, takeoff and hold,
/// the indices of AirportControl.menuClick. A tap on a shown, enabled command calls the process
/// with its index on release.
/// </summary>
[System.Serializable]
public class MenuCam : MonoBehaviour {
	public Camera menuCamera;
	public MenuButton[] buttons;
	public MenuLabel[] labels;
	InputData inputData = new InputData(true, true);
	System.Action<int> process;
	/// <summary>
	/// Holds one entry per command, so at most seven buttons. The arrays passed to SetMenu need at
	/// least as many entries as there are buttons.
	/// </summary>
	bool[] enabledList = new bool[7];
	int pressed = -1;

	public virtual void SetProcess(System.Action<int> tProcess) { process = tProcess; }
	public virtual void SetMenu(int tStatus, bool[] tStatusCheck, bool[] tEventCheck, bool tDanger) {
		for(int n = 0; n < buttons.Length; n++) {
			buttons[n].gameObject.SetActive(tStatusCheck[n]);
			// A disabled button still shows, but in grey, and Update ignores presses on it.
			enabledList[n] = !(tDanger && (n == 2 || n == 4));
			labels[n].setText(getText(n, tEventCheck[n]));
			labels[n].textMesh.color = enabledList[n] ? Color.white : Color.gray;
		}
	}
	string getText(int tIndex, bool tEvent) {
		switch(tIndex) {
		case 0: return MainVars.correctString("LAND", "POUSAR", "ATERRIZAR");
		case 1: return tEvent ? MainVars.correctString("GATE", "PORTÃO", "PARKING") : MainVars.correctString("CHANGE GATE", "MUDAR PORTÃO", "CAMBIAR PARKING");
		case 2: return MainVars.correctString("PUSHBACK", "PUSHBACK", "PUSHBACK");
		case 3: return MainVars.correctString("TAXI", "TAXIAR", "RODAR");
		case 4: return MainVars.correctString("LINE UP", "ALINHAR", "ALINEAR");
		case 5: return MainVars.correctString("TAKEOFF", "DECOLAR", "DESPEGAR");
		}
		// Index 6, and any index above it, shows CONTINUE when tEvent is set and HOLD otherwise.
		return tEvent ? MainVars.correctString("CONTINUE", "CONTINUAR", "CONTINUAR") : MainVars.correctString("HOLD", "AGUARDAR", "ESPERAR");
	}

	public virtual void Update() {
		if(MainVars.WindowLocked || MainVars.GamePaused) return;
		if(inputData.getButtonDown()) {
			Ray ray = menuCamera.ScreenPointToRay(inputData.getPosition());
			RaycastHit hit;
			// Buttons are matched by the name of the object hit, so each button needs a distinct
			// name.
			if(Physics.Raycast(ray.origin, ray.direction, out hit, 1000)) for(int n = 0; n < buttons.Length; n++) if(hit.transform.name == buttons[n].name && enabledList[n]) {
						buttons[n].setState(1);
						pressed = n;
					}
		} else if(inputData.getButtonUp() && pressed >= 0) {
			buttons[pressed].setState(0);
			// The release can happen anywhere on screen; the command picked at press time still
			// runs.
			process(pressed);
			pressed = -1;
		}
	}
}
