using UnityEngine;

public partial class AirportScene {
	void BuildVehicles() {
		control.roadControl = Make<RoadControl>("Road", Vector3.zero);
	}
}
