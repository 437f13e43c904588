using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Road traffic: starts its cars in turn along the road nodes, one each carDelay seconds, up to
/// carsPerLevel for each step of the traffic density.
/// </summary>
[System.Serializable]
public class RoadControl : MonoBehaviour {
	public bool killAll;
	public CarWaypoint[] roadStart;
	public GameObject[] carList;
	public int carsPerLevel;
	public float carDelay;
	List<CarControl> cars = new List<CarControl>();
	float carTime;
	int carIndex;

	public virtual void Update() {
		for(int i = cars.Count - 1; i >= 0; i--) if(killAll || cars[i].killMe) {
				Destroy(cars[i].gameObject);
				cars.RemoveAt(i);
			}
		carTime -= Time.deltaTime;
		if(!killAll && carTime <= 0 && cars.Count < MainVars.densityTraffic * carsPerLevel) {
			carTime = carDelay;
			GameObject car = Instantiate(carList[carIndex % carList.Length]);
			CarControl carVars = car.GetComponent<CarControl>();
			carVars.carStart(roadStart[carIndex % roadStart.Length], 0, 0, string.Empty, 0);
			car.SetActive(true);
			cars.Add(carVars);
			carIndex++;
		}
	}
}
