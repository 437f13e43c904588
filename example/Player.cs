using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A player at the screen: answers the aircraft that wait for it by taps at the screen points of the
/// list row, the command and the gate, and prints each change of what the screen shows.
/// </summary>
public class Player {
	const float frameTime = 0.05f;
	AirportControl control;
	TextWriter output;
	Dictionary<string, string> seen = new Dictionary<string, string>();
	int lastRow = -1, frames;
	float nextTap;
	bool rained, padShown, keysShown;

	public Player(AirportScene tScene, TextWriter tOutput) {
		control = tScene.control;
		output = tOutput;
	}

	/// <summary>Plays until the game time, then leaves through the pause window (or, after a crash, the try-again window).</summary>
	public virtual void play(float tSeconds) {
		while(Time.timeSinceLevelLoad < tSeconds || control.gateVars.isOpened()) {
			EngineHost.Frame(frameTime);
			frames++;
			look();
			if(Time.timeSinceLevelLoad >= nextTap) act();
			// Once the level allows rain, the answer of the next frame's rain roll: a light rain.
			if(!rained && MainVars.AirportData[MainVars.CurrentAirport].CurrentLevel >= 2) {
				EngineHost.QueueRandom(2225);
				rained = true;
			}
		}
		if(control.wndTry.gameObject.activeSelf) tap(control.windowCamera, GameObject.Find("TryAgainExit"));
		else {
			tap(control.windowCamera, control.pauseButton.gameObject);
			tap(control.windowCamera, GameObject.Find("PauseExit"));
		}
		for(int n = 0; n < 200 && EngineHost.LoadedScene == null; n++) {
			EngineHost.Frame(frameTime);
			look();
		}
		print("scene", EngineHost.LoadedScene);
	}

	void act() {
		nextTap = Time.timeSinceLevelLoad + 1;
		// AirportControl counts the coins every 21st frame: the pad is tapped once they are counted.
		if(!padShown && frames > 21) buyGate();
		if(!keysShown && Time.timeSinceLevelLoad > 240 && control.controlKeysScript[3].getState() > 0) showKeys();
		if(control.gateVars.isOpened()) {
			MenuButton gate = Array.Find(control.gateVars.gateButtons, b => b.GetComponent<TextMesh>().text.EndsWith(MainVars.correctString("FREE", "LIVRE", "LIBRE")));
			tap(control.windowCamera, gate != null ? gate.gameObject : GameObject.Find("GateClose"));
			return;
		}
		List<GameObject> rows = new List<GameObject>();
		for(GameObject row; (row = GameObject.Find("Row" + rows.Count)) != null; ) rows.Add(row);
		// One aircraft at a time moves on the apron (status 2, 7, 8, 9), and nothing enters the
		// runway (crossing, line up) while an arrival is cleared to land: the others wait.
		int moving = rows.FindAll(r => status(r) == 2 || status(r) >= 7 && status(r) <= 9).Count, next = -1;
		bool landing = rows.Exists(r => text(r.transform, "Status") == VerticalList3D.statusText(0, true, null));
		for(int n = 1; n <= rows.Count && next < 0; n++) {
			GameObject row = rows[(lastRow + n) % rows.Count];
			int s = status(row);
			bool apron = s == 3 || s == 4 || s == 6 || s == 8, runway = s == 3 || s == 10;
			if(row.transform.Find("Alert").gameObject.activeSelf && !(apron && moving > (s == 8 ? 1 : 0)) && !(runway && landing)) next = (lastRow + n) % rows.Count;
		}
		// Time runs four times faster while nothing waits.
		if((next < 0) == (Time.timeScale == 1)) tap(control.windowCamera, control.controlKeys[2]);
		if(next < 0) return;
		lastRow = next;
		if(!rows[next].transform.Find("Selected").gameObject.activeSelf) tap(control.listVars.listCamera, rows[next]);
		// The first shown and enabled command, but not a change of a gate already given.
		MenuCam menu = control.menuVars;
		for(int n = 0; n < menu.buttons.Length; n++) if(menu.buttons[n].gameObject.activeSelf && menu.labels[n].textMesh.color != Color.gray && menu.labels[n].textMesh.text != MainVars.correctString("CHANGE GATE", "MUDAR PORTÃO", "CAMBIAR PARKING")) {
				tap(menu.menuCamera, menu.buttons[n].gameObject);
				break;
			}
	}

	/// <summary>Taps the locked gate's buy pad where the camera shows it, first dragging the view if it is out of the taps' reach, buy, and closes the purchase window.</summary>
	void buyGate() {
		Vector3 at = control.mainCamera.WorldToScreenPoint(GameObject.Find("Pad2").transform.position);
		// Taps count in the left 75% and the top 85% of the screen: a drag of the view brings the pad there.
		if(at.x > Screen.width * 0.7f || at.y < Screen.height * 0.2f) {
			Vector3 from = new Vector3(Screen.width * 0.35f, Screen.height * 0.6f, 0), by = new Vector3(Screen.width * 0.35f, Screen.height * 0.5f, at.z) - at;
			EngineHost.Press(from.x, from.y);
			EngineHost.Frame(frameTime);
			EngineHost.Move(from.x + by.x, from.y + by.y);
			EngineHost.Frame(frameTime);
			EngineHost.Release(from.x + by.x, from.y + by.y);
			EngineHost.Frame(frameTime);
			at = control.mainCamera.WorldToScreenPoint(GameObject.Find("Pad2").transform.position);
		}
		Ray ray = control.mainCamera.ScreenPointToRay(at);
		RaycastHit hit;
		if(!Physics.Raycast(ray.origin, ray.direction, out hit, 1000) || hit.transform.name != "Pad2") return;
		padShown = true;
		tap(control.mainCamera, hit.transform.gameObject);
		tap(control.windowCamera, GameObject.Find("GateBuyOk"));
		if(control.wndPurchase.gameObject.activeSelf) tap(control.windowCamera, GameObject.Find("PurchaseClose"));
	}

	/// <summary>Taps each control key once on the selected aircraft: follow, cockpit, next window, reset, camera, zoom twice.</summary>
	void showKeys() {
		keysShown = true;
		foreach(int key in new[] { 3, 5, 5, 4, 0, 1, 1 }) {
			tap(control.windowCamera, control.controlKeys[key]);
			EngineHost.Frame(frameTime);
			string sounds = string.Join(" ", Array.ConvertAll(Array.FindAll(control.sounds2D.soundList, l => l.audioSource.isPlaying), l => l.audioSource.name));
			print("camera", control.controlKeys[key].name + ": " + control.camLabel.textMesh.text + ", view " + control.mainCamera.fieldOfView.ToString("0") + "°" + (sounds.Length > 0 ? ", cockpit view " + control.mainCamera.GetComponent<WindowView>().wndIndex + ", sounds " + sounds : string.Empty));
		}
	}

	void tap(Camera tCamera, GameObject tTarget) {
		Vector3 at = tCamera.WorldToScreenPoint(tTarget.transform.position);
		EngineHost.Tap(at.x, at.y, frameTime);
		look();
	}

	void look() {
		TitleBar bar = control.titleBar;
		show("title", bar.levelText.text + "  " + bar.aircraftText.text + "  " + bar.missedText.text + "  coins " + bar.cashText.text);
		show("radio", control.wndVoice.labelBoxes[0].text);
		show("tower", control.towerMonitor2.weatherText.text);
		foreach(Component window in new Component[] { control.gateVars, control.gateBuy, control.wndPurchase, control.wndPause, control.wndTry, control.wndNeeded, control.wndLevel, control.msgCrash, control.msgMissed, control.msgDanger, control.msgNose })
			show(window.name, window.gameObject.activeSelf ? string.Join(" | ", Array.ConvertAll(window.GetComponentsInChildren<TextMesh>(), t => t.text)) : string.Empty);
		for(int n = 0; GameObject.Find("Row" + n) != null; n++) {
			Transform row = GameObject.Find("Row" + n).transform;
			show("list " + text(row, "Name"), text(row, "Model") + " " + text(row, "Status") + (row.Find("Delayed").gameObject.activeSelf ? " DELAYED" : string.Empty));
		}
	}

	/// <summary>The status whose text the row shows, the gate name aside.</summary>
	static int status(GameObject tRow) {
		string shown = text(tRow.transform, "Status");
		for(int n = 16; n >= 0; n--) if(shown == VerticalList3D.statusText(n, false, null) || shown.StartsWith(VerticalList3D.statusText(n, false, null) + " ")) return n;
		return -1;
	}

	static string text(Transform tRow, string tPart) { return tRow.Find(tPart).GetComponent<TextMesh>().text; }

	void show(string tKey, string tText) {
		string last;
		if(seen.TryGetValue(tKey, out last) && last == tText) return;
		seen[tKey] = tText;
		if(tText.Length > 0) print(tKey, tText);
	}

	void print(string tWhat, string tText) {
		int time = (int)Time.timeSinceLevelLoad;
		output.WriteLine((time / 60).ToString("00") + ":" + (time % 60).ToString("00") + "  " + tWhat.PadRight(16) + tText.Replace("\n", " "));
	}
}
