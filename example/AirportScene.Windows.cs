using UnityEngine;

public partial class AirportScene {
	void BuildWindows() {
		Camera cam = control.windowCamera;
		GateWindow gate = control.gateVars = WndMake<GateWindow>("GateWindow");
		gate.windowCamera = cam;
		gate.control = control;
		gate.title = WndText("GateTitle", gate, 0, 1.8f, string.Empty);
		gate.gateButtons = new MenuButton[3];
		for(int n = 0; n < 3; n++) gate.gateButtons[n] = WndButton("GateButton" + n, gate, n * 3 - 3, 0.3f, string.Empty);
		gate.closeButton = WndButton("GateClose", gate, 0, -1.5f, MainVars.correctString("CLOSE", "FECHAR", "CERRAR"));

		GateBuyWindow buy = control.gateBuy = WndMake<GateBuyWindow>("GateBuyWindow");
		buy.windowCamera = cam;
		buy.title = WndText("GateBuyTitle", buy, 0, 1.8f, string.Empty);
		buy.priceText = WndText("GateBuyPrice", buy, 0, 0.6f, string.Empty);
		buy.buyButton = WndButton("GateBuyOk", buy, -1.5f, -1.2f, MainVars.correctString("BUY", "COMPRAR", "COMPRAR"));
		buy.cancelButton = WndButton("GateBuyCancel", buy, 1.5f, -1.2f, MainVars.correctString("CANCEL", "CANCELAR", "CANCELAR"));

		PurchaseWindow purchase = control.wndPurchase = WndMake<PurchaseWindow>("PurchaseWindow");
		purchase.windowCamera = cam;
		purchase.message = WndText("PurchaseText", purchase, 0, 0.6f, string.Empty);
		purchase.closeButton = WndButton("PurchaseClose", purchase, 0, -1.2f, MainVars.correctString("CLOSE", "FECHAR", "CERRAR"));

		FadeControl fade = control.fadeControl = WndMake<FadeControl>("Fade");
		fade.transform.position = new Vector3(0, -2000, 1);
		fade.fadeRenderer = fade.gameObject.AddComponent<MeshRenderer>();

		PauseWindow pause = control.wndPause = WndMake<PauseWindow>("PauseWindow");
		pause.windowCamera = cam;
		pause.fadeControl = fade;
		WndText("PauseTitle", pause, 0, 1.5f, MainVars.correctString("PAUSED", "PAUSADO", "PAUSADO"));
		pause.resumeButton = WndButton("PauseResume", pause, -1.5f, -0.5f, MainVars.correctString("RESUME", "CONTINUAR", "CONTINUAR"));
		pause.exitButton = WndButton("PauseExit", pause, 1.5f, -0.5f, MainVars.correctString("EXIT", "SAIR", "SALIR"));

		TryAgainWindow again = control.wndTry = WndMake<TryAgainWindow>("TryAgainWindow");
		again.windowCamera = cam;
		again.fadeControl = fade;
		WndText("TryAgainTitle", again, 0, 1.5f, MainVars.correctString("GAME OVER", "FIM DE JOGO", "FIN DEL JUEGO"));
		again.tryButton = WndButton("TryAgainOk", again, -1.5f, -0.5f, MainVars.correctString("TRY AGAIN", "TENTAR DE NOVO", "REINTENTAR"));
		again.exitButton = WndButton("TryAgainExit", again, 1.5f, -0.5f, MainVars.correctString("EXIT", "SAIR", "SALIR"));

		MoreGatesWindow needed = control.wndNeeded = WndMake<MoreGatesWindow>("MoreGatesWindow");
		needed.message = WndText("MoreGatesText", needed, 0, 2.3f, string.Empty);
		LevelPass level = control.wndLevel = WndMake<LevelPass>("LevelPass");
		level.levelText = WndText("LevelText", level, 0, 1, string.Empty);

		LoadingBar loading = control.loadingBar = WndMake<LoadingBar>("LoadingBar");
		loading.transform.position = new Vector3(0, -2000, 0.8f);
		loading.label = WndText("LoadingText", loading, 0, 0.1f, string.Empty);
		loading.bar = Make<MeshRenderer>("LoadingBarFill", loading.transform.position + new Vector3(0, -0.05f, 0), loading.transform).transform;

		control.msgCrash = WndMessage("MsgCrash", MainVars.correctString("CRASH!", "ACIDENTE!", "¡ACCIDENTE!"));
		control.msgMissed = WndMessage("MsgMissed", MainVars.correctString("TOO MANY MISSED APPROACHES", "ARREMETIDAS DEMAIS", "DEMASIADAS APROXIMACIONES FRUSTRADAS"));
		control.msgDanger = WndMessage("MsgDanger", MainVars.correctString("DANGER! RUNWAY OCCUPIED", "PERIGO! PISTA OCUPADA", "¡PELIGRO! PISTA OCUPADA"));
		control.msgNose = WndMessage("MsgNose", MainVars.correctString("AIRCRAFT NOSE TO NOSE!", "AERONAVES FRENTE A FRENTE!", "¡AERONAVES FRENTE A FRENTE!"));

		// The tower's screens, inside its cab.
		Monitor2Engine weatherScreen = control.towerMonitor2 = Make<Monitor2Engine>("TowerMonitor2", new Vector3(-1, 20, 102));
		weatherScreen.windText = WndText("TowerWind", weatherScreen, 0, 0.2f, string.Empty);
		weatherScreen.weatherText = WndText("TowerWeather", weatherScreen, 0, -0.2f, string.Empty);
		control.towerMonitor3 = Make<Monitor3Engine>("TowerMonitor3", new Vector3(1, 20, 102));
		control.towerMonitor3.board = control.towerMonitor3.gameObject.AddComponent<TextMesh>();
	}

	/// <summary>A closed window (inactive object) 5 units in front of the window camera.</summary>
	static T WndMake<T>(string name) where T : Component {
		T window = Make<T>(name, new Vector3(0, -2000, 5));
		window.gameObject.SetActive(false);
		return window;
	}

	static TextMesh WndText(string name, Component parent, float x, float y, string text) {
		TextMesh mesh = Make<TextMesh>(name, parent.transform.position + new Vector3(x, y, -0.1f), parent.transform);
		mesh.text = text;
		return mesh;
	}

	/// <summary>A tappable text, a direct child of its window.</summary>
	static MenuButton WndButton(string name, Component parent, float x, float y, string text) {
		TextMesh label = WndText(name, parent, x, y, text);
		Box(label.gameObject, new Vector3(2.6f, 0.8f, 0.1f));
		return label.gameObject.AddComponent<MenuButton>();
	}

	static FadeText WndMessage(string name, string text) {
		FadeText message = WndMake<FadeText>(name);
		message.transform.position = new Vector3(0, -1999, 5);
		message.gameObject.AddComponent<TextMesh>().text = text;
		return message;
	}
}
