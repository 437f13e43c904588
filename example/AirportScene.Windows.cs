/*
 * Builds the dialog windows, messages and tower screens as inactive objects in front of the window
 * rig at (0, -2000, 0). WndMake sets each object's height and distance, with a smaller z nearer
 * the camera. WndText and WndButton attach texts and tappable texts as children offset from their
 * window. Fixed labels get their English, Portuguese and Spanish texts through
 * MainVars.correctString; labels made with string.Empty start blank.
 */
using UnityEngine;

public partial class AirportScene {
	void BuildWindows() {
		Camera cam = control.windowCamera;
		GateWindow gate = control.gateVars = WndMake<GateWindow>("GateWindow", 0, 5);
		gate.windowCamera = cam;
		gate.control = control;
		gate.title = WndText("GateTitle", gate, 0, 1.8f, string.Empty);
		gate.gateButtons = new MenuButton[3];
		// Three gate buttons at x -3, 0 and 3, one per gate.
		for(int n = 0; n < 3; n++) gate.gateButtons[n] = WndButton("GateButton" + n, gate, n * 3 - 3, 0.3f, string.Empty);
		// The close button is kept only as a child of the window, not in a field; the same holds
		// for the other cancel and exit buttons.
		WndButton("GateClose", gate, 0, -1.5f, MainVars.correctString("CLOSE", "FECHAR", "CERRAR"));

		GateBuyWindow buy = control.gateBuy = WndMake<GateBuyWindow>("GateBuyWindow", 0, 5);
		buy.windowCamera = cam;
		buy.title = WndText("GateBuyTitle", buy, 0, 1.8f, string.Empty);
		buy.priceText = WndText("GateBuyPrice", buy, 0, 0.6f, string.Empty);
		buy.buyButton = WndButton("GateBuyOk", buy, -1.5f, -1.2f, MainVars.correctString("BUY", "COMPRAR", "COMPRAR"));
		WndButton("GateBuyCancel", buy, 1.5f, -1.2f, MainVars.correctString("CANCEL", "CANCELAR", "CANCELAR"));

		PurchaseWindow purchase = control.wndPurchase = WndMake<PurchaseWindow>("PurchaseWindow", 0, 5);
		purchase.windowCamera = cam;
		purchase.message = WndText("PurchaseText", purchase, 0, 0.6f, string.Empty);
		WndButton("PurchaseClose", purchase, 0, -1.2f, MainVars.correctString("CLOSE", "FECHAR", "CERRAR"));

		// The fade and the loading bar lie closest to the camera, in front of everything.
		FadeControl fade = control.fadeControl = WndMake<FadeControl>("Fade", 0, 1);
		fade.fadeRenderer = fade.gameObject.AddComponent<MeshRenderer>();
		control.loadingBar = WndMake<LoadingBar>("LoadingBar", 0, 0.8f);
		control.loadingBar.label = WndText("LoadingText", control.loadingBar, 0, 0.1f, string.Empty);
		control.loadingBar.bar = Make<MeshRenderer>("LoadingFill", control.loadingBar.transform.position, control.loadingBar.transform).transform;

		PauseWindow pause = control.wndPause = WndMake<PauseWindow>("PauseWindow", 0, 5);
		pause.windowCamera = cam;
		// The pause and try-again windows share the one FadeControl.
		pause.fadeControl = fade;
		WndText("PauseTitle", pause, 0, 1.5f, MainVars.correctString("PAUSED", "PAUSADO", "PAUSADO"));
		pause.resumeButton = WndButton("PauseResume", pause, -1.5f, -0.5f, MainVars.correctString("RESUME", "CONTINUAR", "CONTINUAR"));
		WndButton("PauseExit", pause, 1.5f, -0.5f, MainVars.correctString("EXIT", "SAIR", "SALIR"));

		TryAgainWindow again = control.wndTry = WndMake<TryAgainWindow>("TryAgainWindow", 0, 5);
		again.windowCamera = cam;
		again.fadeControl = fade;
		WndText("TryAgainTitle", again, 0, 1.5f, MainVars.correctString("GAME OVER", "FIM DE JOGO", "FIN DEL JUEGO"));
		again.tryButton = WndButton("TryAgainOk", again, -1.5f, -0.5f, MainVars.correctString("TRY AGAIN", "TENTAR DE NOVO", "REINTENTAR"));
		WndButton("TryAgainExit", again, 1.5f, -0.5f, MainVars.correctString("EXIT", "SAIR", "SALIR"));

		// The message windows differ only in height: 2.3 for more gates, and 1 for the level pass
		// and the messages, all at distance 5.
		control.wndNeeded = WndMake<MoreGatesWindow>("MoreGatesWindow", 2.3f, 5);
		control.wndNeeded.message = control.wndNeeded.gameObject.AddComponent<TextMesh>();
		control.wndLevel = WndMake<LevelPass>("LevelPass", 1, 5);
		control.wndLevel.levelText = control.wndLevel.gameObject.AddComponent<TextMesh>();
		control.msgCrash = WndMessage("MsgCrash", MainVars.correctString("CRASH!", "ACIDENTE!", "¡ACCIDENTE!"));
		control.msgMissed = WndMessage("MsgMissed", MainVars.correctString("TOO MANY MISSED APPROACHES", "ARREMETIDAS DEMAIS", "DEMASIADAS APROXIMACIONES FRUSTRADAS"));
		control.msgDanger = WndMessage("MsgDanger", MainVars.correctString("DANGER! RUNWAY OCCUPIED", "PERIGO! PISTA OCUPADA", "¡PELIGRO! PISTA OCUPADA"));
		control.msgNose = WndMessage("MsgNose", MainVars.correctString("AIRCRAFT NOSE TO NOSE!", "AERONAVES FRENTE A FRENTE!", "¡AERONAVES FRENTE A FRENTE!"));

		// The tower's screens, inside its cab.
		Monitor2Engine weather = control.towerMonitor2 = Make<Monitor2Engine>("TowerMonitor2", new Vector3(-1, 20, 102));
		weather.windText = WndText("TowerWind", weather, 0, 0.2f, string.Empty);
		weather.weatherText = WndText("TowerWeather", weather, 0, -0.2f, string.Empty);
		control.towerMonitor3 = Make<Monitor3Engine>("TowerMonitor3", new Vector3(1, 20, 102));
		control.towerMonitor3.board = control.towerMonitor3.gameObject.AddComponent<TextMesh>();
	}

	/// <summary>A hidden (inactive) object at height y and distance z in front of the window camera.</summary>
	static T WndMake<T>(string name, float y, float z) where T : Component {
		// y is added to the rig height -2000, so y 1 gives world y -1999.
		T made = Make<T>(name, new Vector3(0, -2000 + y, z));
		made.gameObject.SetActive(false);
		return made;
	}

	static TextMesh WndText(string name, Component parent, float x, float y, string text) {
		// A z offset of -0.1 puts the text just nearer the camera than its parent, so it shows in
		// front of it.
		TextMesh mesh = Make<TextMesh>(name, parent.transform.position + new Vector3(x, y, -0.1f), parent.transform);
		mesh.text = text;
		return mesh;
	}

	/// <summary>A tappable text, a direct child of its window.</summary>
	static MenuButton WndButton(string name, Component parent, float x, float y, string text) {
		TextMesh label = WndText(name, parent, x, y, text);
		// The label is sized 2.6 by 0.8 by 0.1.
		Box(label.gameObject, new Vector3(2.6f, 0.8f, 0.1f));
		return label.gameObject.AddComponent<MenuButton>();
	}

	static FadeText WndMessage(string name, string text) {
		// Messages sit at the same place as the level window.
		FadeText message = WndMake<FadeText>(name, 1, 5);
		message.gameObject.AddComponent<TextMesh>().text = text;
		return message;
	}
}
