/*
 * Tracks one gate: whether the player owns it, which aircraft holds it and which service vehicles
 * it sends. Start reads ownership from the store name and shows the buy pad while the gate is
 * locked; gateUnlock hides the pad after a purchase. staffStart sends only the vehicles the
 * density settings switch on and marks each of them as needed by the gate.
 */
using UnityEngine;

[System.Serializable]
public class GateControl : MonoBehaviour {
	public int gateType;
	public string storeName = string.Empty, gateName = string.Empty;
	public GameObject buyPad;
	public AirportWaypoint parkPoint;
	public AircraftStaff[] gateStaff = new AircraftStaff[0];
	public float[] staffDelay = new float[0];
	/// <summary>By index of gateStaff, the staff that its fields don't tell apart: "catering" or "director".</summary>
	public string[] staffKind = new string[0];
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
		// gateFull looks only at the aircraft, but gateFree also waits until every vehicle is
		// gone, so a gate can be neither full nor free.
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

	/// <summary>Sends the service vehicles that the settings switch on to a parked aircraft for the service time left.</summary>
	public virtual void staffStart(int tRunway, float tWaitTime, string tFlightCode) {
		for(int i = 0; i < gateStaff.Length; i++) {
			if(!staffOn(i)) continue;
			// Baggage wagons get the two fixed numbers 1 and 4; other vehicles get the flight code
			// and the runway twice.
			if(gateStaff[i].baggageObject != null) gateStaff[i].wagonStart(tRunway, 1, 4, staffDelay[i], tWaitTime);
			else gateStaff[i].carStart(tRunway, staffDelay[i], tWaitTime, tFlightCode, tRunway);
			gateStaff[i].setGateNeeded(true);
		}
	}

	bool staffOn(int i) {
		if(gateStaff[i].baggageObject != null) return MainVars.densityBaggage;
		if(gateStaff[i].cargoControl != null) return MainVars.densityCargo;
		if(gateStaff[i].paxControl != null) return MainVars.densityPax > 0;
		string kind = i < staffKind.Length ? staffKind[i] : string.Empty;
		// A vehicle with none of the three parts is switched by its kind. Catering and director
		// follow their own settings, and any other kind, including a missing entry, is always
		// sent.
		return kind == "catering" ? MainVars.densityCattering : kind != "director" || MainVars.densityDirector;
	}

	public virtual void staffNeeded(bool tNeeded) {
		for(int i = 0; i < gateStaff.Length; i++) gateStaff[i].setGateNeeded(tNeeded);
	}
}
