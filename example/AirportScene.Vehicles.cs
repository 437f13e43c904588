/*
 * Builds the ground vehicles: for each gate, a set of AircraftStaff routes that share the same car
 * templates, plus a pushback tug, and the public road with its cars. Staff builds a short
 * CarWaypoint chain from the service road to a spot given in the gate's local space and on to an
 * exit point. Node links each node to the ones passed to it. Car templates are left inactive.
 */
using UnityEngine;

public partial class AirportScene {
	void BuildVehicles() {
		// The tractor and the wagon each get a rear joint child, named TractorJoint1 and
		// TractorJoint2; the wagon and the tug get WagonProcess.
		GameObject tractor = CarTemplate("Tractor", 3, "TractorJoint1", false), wagon = CarTemplate("Wagon", 3, "TractorJoint2", true);
		GameObject bus = CarTemplate("Bus", 10, null, false), truck = CarTemplate("Truck", 6, null, false), tug = CarTemplate("Tug", 5, null, true);
		GameObject catering = CarTemplate("Catering", 7, null, false), director = CarTemplate("Director", 1, null, false);
		GameObject container = Make("Container", new Vector3(0, 1.5f, 0));
		container.SetActive(false);
		// The same template objects and the single container are used by every gate.
		foreach(GateControl gate in control.gates.gateList) {
			AircraftStaff baggage = Staff(gate, tractor, new Vector3(12, 0, -8));
			baggage.baggageObject = wagon;
			AircraftStaff pax = Staff(gate, bus, new Vector3(-14, 0, 8));
			pax.paxControl = Make<PaxControl>("Passengers", gate.transform.TransformPoint(new Vector3(-7, 0, 8)));
			for(int i = 0; i < 4; i++) Make("Pax" + i, pax.paxControl.transform.position + new Vector3(0, 0, i), pax.paxControl.transform);
			pax.paxControl.gameObject.SetActive(false);
			AircraftStaff cargo = Staff(gate, truck, new Vector3(10, 0, 12), true);
			cargo.cargoControl = Make<CargoControl>("Cargo", Vector3.zero);
			cargo.cargoControl.cargoList = new GameObject[] { container };
			// gateStaff, staffDelay and staffKind line up by index: catering is fourth with delay
			// 8, and the director is last with delay 0.
			gate.gateStaff = new AircraftStaff[] { baggage, pax, cargo, Staff(gate, catering, new Vector3(-12, 0, -10)), Staff(gate, director, new Vector3(6, 0, 34)) };
			gate.staffDelay = new float[] { 2, 4, 6, 8, 0 };
			gate.staffKind = new string[] { "", "", "", "catering", "director" };
			gate.pushTug = Staff(gate, tug, new Vector3(0, 0, 40));
		}
		RoadControl road = control.roadControl = Make<RoadControl>("Road", Vector3.zero);
		// Two lanes cross the whole airport, z 262 from west to east and z 258 back; each end node
		// has no Next.
		road.roadStart = new CarWaypoint[] { Node(new Vector3(-700, 0, 262), 12, "", Node(new Vector3(700, 0, 262), 12, "")), Node(new Vector3(700, 0, 258), 12, "", Node(new Vector3(-700, 0, 258), 12, "")) };
		road.carList = new GameObject[] { CarTemplate("Car", 4, null, false), CarTemplate("Van", 5, null, false), CarTemplate("CityBus", 10, null, false) };
		road.carsPerLevel = 2;
		road.carDelay = 6;
	}

	/// <summary>A gate's vehicle: from the service road to its place beside the aircraft (backing in on the last leg if told) and back.</summary>
	static AircraftStaff Staff(GateControl gate, GameObject car, Vector3 waitAt, bool backIn = false) {
		Vector3 spot = gate.transform.position;
		// The route enters on the service road at x - 30, stops at the wait node and leaves at x +
		// 30.
		CarWaypoint wait = Node(gate.transform.TransformPoint(waitAt), 4, "wait", Node(new Vector3(spot.x + 30, 0, 245), 8, ""));
		// With backIn, an extra node 18 units further along the gate's local Z comes before the
		// wait node and carries isInverted.
		if(backIn) (wait = Node(gate.transform.TransformPoint(waitAt + new Vector3(0, 0, 18)), 4, "", wait)).isInverted = true;
		CarWaypoint start = Node(new Vector3(spot.x - 30, 0, 245), 8, "", wait);
		AircraftStaff staff = Make<AircraftStaff>(car.name + "Staff", spot);
		staff.mainObject = car;
		// Both entries are the same start node.
		staff.startWaypoint = new CarWaypoint[] { start, start };
		return staff;
	}

	static CarWaypoint Node(Vector3 position, float speed, string function, params CarWaypoint[] next) {
		CarWaypoint node = Make<CarWaypoint>("CarNode", position);
		node.Speed = speed;
		node.pointFunction = function;
		node.Next = next;
		return node;
	}

	/// <summary>An inactive car template: front hitch (pivots[0]), rear joint when named, and a body.</summary>
	static GameObject CarTemplate(string name, float length, string joint, bool towed) {
		GameObject car = Make(name, Vector3.zero);
		// The hitch sits half a length forward at local +Z and is the only pivot.
		car.AddComponent<CarControl>().pivots = new GameObject[] { Make("Hitch", new Vector3(0, 0, length / 2), car.transform) };
		if(joint != null) Make(joint, new Vector3(0, 0, -length / 2), car.transform);
		if(towed) car.AddComponent<WagonProcess>();
		Make("Body", Vector3.zero, car.transform);
		car.SetActive(false);
		return car;
	}
}
