using UnityEngine;

[System.Serializable]
public class CarControl : MonoBehaviour {
	public bool killMe, gateNeeded;

	public virtual void carStart(CarWaypoint tStart, float tStartTime, float tWaitingTime, string tAcName, int tRwy) { }
	public virtual void setPaxData(PaxControl tPax) { }
	public virtual void wagonStart(double tHdg, GameObject tPivot, int tPivotIndex) { }
	public virtual void wagonAdd(CarControl tWagon) { }
	public virtual void wagonRecalc(float tTime, float tSpeed) { }
	public virtual void setWagonPivot(int tPivotIndex) { }
	public virtual void wagonEnable(GameObject tPivot, int tPivotIndex) { }
	public virtual void wagonDisable() { }
}
