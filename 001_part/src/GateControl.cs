using UnityEngine;

[System.Serializable]
public class GateControl : MonoBehaviour {
	public int gateType;
	public string storeName = string.Empty, gateName = string.Empty;
	public GameObject buyPad;
	public AirportWaypoint parkPoint;
	public AircraftStaff[] gateStaff = new AircraftStaff[0];
	public float[] staffDelay = new float[0];
	public AircraftStaff pushTug;
	/// <summary>The aircraft that holds the gate.</summary>
	public AircraftControl aircraft;
	bool locked;

	public virtual void Start() {
		locked = !MainVars.isOwn(storeName);
		buyPad.SetActive(locked);
	}

	public virtual bool gateFull() { return aircraft != null; }

	public virtual bool gateFree() {
		bool result = aircraft == null;
		for(int i = 0; i < gateStaff.Length; i++) if(gateStaff[i].isAlive()) result = false;
		return result;
	}

	public virtual bool gateLocked() { return locked; }

	public virtual void gateUnlock() {
		locked = false;
		buyPad.SetActive(false);
	}

	public virtual void forceKill() {
		for(int i = 0; i < gateStaff.Length; i++) gateStaff[i].forceKill();
		if(pushTug != null) pushTug.forceKill();
	}

	/// <summary>Sends the service vehicles to a parked aircraft for the service time left.</summary>
	public virtual void staffStart(int tRunway, float tWaitTime, string tFlightCode) {
		for(int i = 0; i < gateStaff.Length; i++) {
			if(gateStaff[i].baggageObject != null) gateStaff[i].wagonStart(tRunway, 1, 4, staffDelay[i], tWaitTime);
			else gateStaff[i].carStart(tRunway, staffDelay[i], tWaitTime, tFlightCode, tRunway);
			gateStaff[i].setGateNeeded(true);
		}
	}

	public virtual void staffNeeded(bool tNeeded) {
		for(int i = 0; i < gateStaff.Length; i++) gateStaff[i].setGateNeeded(tNeeded);
	}
}
