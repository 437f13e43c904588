using UnityEngine;

[System.Serializable]
public class AircraftControl : MonoBehaviour {
	public int aircraftStatus;
	public bool newStatus, listShow, onFlight;
	public bool canLand, canGate, canView, canWait, isWaiting, canCross, canPushback, canTaxi, canAlign, canTakeoff;
	public bool canAbort, abortMsg, canShortLand, forceMissed, exitLocked, onRunway, permitNewAircraft, timeLocked;
	public bool forcedToView, isAlert, isDelayed, crashed, noseCrash;
	public int currentGate = -1;
	public string gateName = string.Empty, flightCode = string.Empty, AircraftName = string.Empty;
	public AircraftLiveries livery;
	public int landingType, companyCode, pilotVoice;
	public float cycleValue, currentSpeed, serviceTime, serviceMaxTime, serviceTimeShow;
	public float sensorAngle, sensorRadius;
	public GameObject[] stopSensors;
	public GameObject mainObject;
	public float camDistance, camHeight;
	public int EngineType, PanelType, WindowType;
	public System.Collections.Generic.List<GameObject> interiorView = new System.Collections.Generic.List<GameObject>();
	public AircraftEngines engines;

	public virtual void create(AircraftLiveries tLivery, int tLandingType, float tIncome, string tFlightCode, float tCamDistance, float tCamHeight, Texture tLightMap, Texture tLandingMap) { }
	public virtual void flightStart(int tRunway) { }
	public virtual void darkStart(int tRunway, int tGate, float tTime, bool tActive) { }
	public virtual void setGate(int tGate, bool tAssigned) { }
	public virtual void setBrakes(bool tBrakes) { }
	public virtual void setNoseCrash() { }
	public virtual void setEnvironment(bool tLights, int tAircraftLights, Color tSmoke) { }
	public virtual bool getAlert() { return false; }
	public virtual void killAll() { }
}
