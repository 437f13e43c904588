using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A ground vehicle: drives along CarWaypoint nodes and stops at the "wait" node, or is towed
/// through its WagonProcess behind a pivot (baggage wagons, the pushback tug).
/// </summary>
[System.Serializable]
public class CarControl : MonoBehaviour {
	public GameObject[] pivots;
	public bool killMe, gateNeeded = true;
	CarPosition carPos;
	CarWaypoint currentPoint, nextPoint, ownPoint;
	PaxControl paxData;
	GameObject masterPivot;
	List<CarControl> wagons = new List<CarControl>();
	float startTime, waitingTime;
	string acName;
	int rwy, pivotIndex;
	bool isWaiting, isWagon;

	public virtual void carStart(CarWaypoint tStart, float tStartTime, float tWaitingTime, string tAcName, int tRwy) {
		startTime = tStartTime;
		waitingTime = tWaitingTime;
		acName = tAcName;
		rwy = tRwy;
		startTrack(tStart, nextOf(tStart));
		place(nextPoint.transform.position - tStart.transform.position);
	}
	public virtual void setPaxData(PaxControl tPax) { paxData = tPax; }
	public virtual void Update() {
		if(isWagon || killMe || carPos == null) return;
		if(startTime > 0) {
			startTime -= Time.deltaTime;
			return;
		}
		if(isWaiting) {
			waitingTime -= Time.deltaTime;
			if(waitingTime > 0 && gateNeeded) return;
			isWaiting = false;
			if(paxData != null) paxData.paxKill();
		}
		if(!carPos.advance(Time.deltaTime, carPos.speed)) {
			currentPoint = nextPoint;
			nextPoint = nextOf(currentPoint);
			if(nextPoint == null) {
				killMe = true;
				return;
			}
			isWaiting = currentPoint.pointFunction == "wait";
			if(!isWaiting) carPos.calcTrack(currentPoint, nextPoint, nextOf(nextPoint));
			else {
				// It stands on the node itself, keeping its heading, and leaves from there.
				startTrack(currentPoint, nextPoint);
				if(paxData != null) paxData.paxStart();
			}
		}
		place(carPos.position - carPos.lastPosition);
		wagonRecalc(Time.deltaTime, carPos.speed);
	}
	public virtual void wagonStart(double tHdg, GameObject tPivot, int tPivotIndex) {
		isWagon = true;
		masterPivot = tPivot;
		pivotIndex = tPivotIndex;
		GetComponent<WagonProcess>().StartCar(tHdg, tPivot, pivots[tPivotIndex]);
	}
	public virtual void wagonAdd(CarControl tWagon) { wagons.Add(tWagon); }
	public virtual void wagonRecalc(float tTime, float tSpeed) {
		if(isWagon) GetComponent<WagonProcess>().recalcPos();
		for(int i = 0; i < wagons.Count; i++) wagons[i].wagonRecalc(tTime, tSpeed);
	}
	public virtual void setWagonPivot(int tPivotIndex) {
		pivotIndex = tPivotIndex;
		if(isWagon) wagonStart(transform.eulerAngles.y, masterPivot, pivotIndex);
	}
	public virtual void wagonEnable(GameObject tPivot, int tPivotIndex) {
		// The tug faces the pivot, so it stands ahead of the nose.
		wagonStart(tPivot.transform.eulerAngles.y + 180, tPivot, tPivotIndex);
	}
	public virtual void wagonDisable() {
		isWagon = false;
		isWaiting = false;
		// A node of its own where the towing left it, to drive on from.
		if(ownPoint == null) ownPoint = gameObject.AddComponent<CarWaypoint>();
		ownPoint.Speed = currentPoint.Speed;
		startTrack(ownPoint, nextPoint);
	}
	void startTrack(CarWaypoint tFrom, CarWaypoint tTo) {
		currentPoint = tFrom;
		nextPoint = tTo;
		carPos = new CarPosition();
		carPos.calcTrack(true, 0, tFrom, 0, tTo, nextOf(tTo));
		carPos.lastPosition = carPos.position;
	}
	void place(Vector3 dir) {
		transform.position = carPos.position;
		if(dir.x != 0 || dir.z != 0) transform.eulerAngles = new Vector3(0, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg + (currentPoint.isInverted ? 180 : 0), 0);
	}
	CarWaypoint nextOf(CarWaypoint tPoint) {
		return (tPoint == null || tPoint.Next == null || tPoint.Next.Length == 0) ? null : tPoint.Next[0];
	}
}
