using UnityEngine;

public partial class AirportScene {
	void BuildWindows() {
		Vector3 at = new Vector3(0, -2000, 20);
		control.gateVars = Make<GateWindow>("GateWindow", at);
		control.gateBuy = Make<GateBuyWindow>("GateBuyWindow", at);
		control.wndPurchase = Make<PurchaseWindow>("PurchaseWindow", at);
		control.wndPause = Make<PauseWindow>("PauseWindow", at);
		control.wndNeeded = Make<MoreGatesWindow>("MoreGatesWindow", at);
		control.wndLevel = Make<LevelPass>("LevelPass", at);
		control.wndTry = Make<TryAgainWindow>("TryAgainWindow", at);
		control.fadeControl = Make<FadeControl>("Fade", at);
		control.loadingBar = Make<LoadingBar>("LoadingBar", at);
		control.msgCrash = Make<FadeText>("MsgCrash", at);
		control.msgMissed = Make<FadeText>("MsgMissed", at);
		control.msgDanger = Make<FadeText>("MsgDanger", at);
		control.msgNose = Make<FadeText>("MsgNose", at);
		control.towerMonitor2 = Make<Monitor2Engine>("TowerMonitor2", new Vector3(0, 20, 0));
		control.towerMonitor3 = Make<Monitor3Engine>("TowerMonitor3", new Vector3(0, 20, 0));
	}
}
