using UnityEngine;

public partial class AirportScene {
	void BuildAirport() {
		control.gates = Make<GateList>("Gates", Vector3.zero);
		control.gates.gateList = new GateControl[0];
		control.Liveries = Make<SceneData>("Liveries", Vector3.zero);
		control.mainMeshes = new GameObject[0];
		control.gateTable = new GateTable[0];
		control.complexityList = new SceneComplexity[0];
	}
}
