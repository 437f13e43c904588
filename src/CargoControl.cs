using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads copies of its cargo templates onto a vehicle; each template's position is its place on
/// the vehicle.
/// </summary>
[System.Serializable]
public class CargoControl : MonoBehaviour {
	public GameObject[] cargoList;
	List<GameObject> loaded = new List<GameObject>();

	public virtual void startCargo(int tMode, float tStartTime, float tWaitingTime, GameObject tVehicle, string tAcName) {
		for(int i = 0; i < cargoList.Length; i++) {
			GameObject cargo = Instantiate(cargoList[i]);
			cargo.transform.SetParent(tVehicle.transform, false);
			cargo.SetActive(true);
			loaded.Add(cargo);
		}
	}
	public virtual void killAll() {
		for(int i = 0; i < loaded.Count; i++) Destroy(loaded[i]);
		loaded.Clear();
	}
}
