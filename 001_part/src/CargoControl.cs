using UnityEngine;

[System.Serializable]
public class CargoControl : MonoBehaviour {
	public virtual void startCargo(int tMode, float tStartTime, float tWaitingTime, GameObject tVehicle, string tAcName) { }
	public virtual void killAll() { }
}
