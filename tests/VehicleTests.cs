/*
 * Follows gate vehicles and road traffic in a running airport. Start queues a random value of 0,
 * builds the scene and keeps gate index 1. Clones finds spawned cars by their clone name. AtWait
 * walks a staff member's waypoint chain to its wait node and returns the car standing there. Until
 * steps frames until a condition holds. Command writes private AirportControl fields through
 * reflection and calls menuClick, so commands reach the gate's aircraft without tapping the list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Gate vehicles and road traffic. At start gate 2 (index 1) holds a B747 whose service ends after
/// 16 s; its gateStaff are 0 the baggage train, 1 the bus with passengers, 2 the cargo truck,
/// 3 the catering truck, 4 the director.
/// </summary>
public class VehicleTests : GameTest {
	AirportScene scene;
	GateControl gate;

	void Start() {
		EngineHost.QueueRandom(0);
		scene = StartAirport();
		gate = scene.control.gates.gateList[1];
	}

	static List<GameObject> Clones(string name) {
		// Copies the object array and matches the whole name, so "Car" does not match
		// "CityBus(Clone)". Only active clones count.
		return new List<GameObject>(EngineHost.Objects).FindAll(o => o.name == name + "(Clone)" && o.activeInHierarchy);
	}

	/// <summary>The staff's car standing on its wait node, or null.</summary>
	static GameObject AtWait(AircraftStaff staff, string name) {
		CarWaypoint node = staff.startWaypoint[0];
		while(node.pointFunction != "wait") node = node.Next[0];
		Vector3 wait = node.transform.position;
		// Any active clone within 0.1 of the node counts, including one only passing through.
		return Clones(name).Find(o => Vector3.Distance(o.transform.position, wait) < 0.1f);
	}

	/// <summary>
	/// Pivot 0 is the hitch that tests compare with wagon joints and the aircraft's nose pivot.
	/// </summary>
	static Vector3 Hitch(GameObject car) { return car.GetComponent<CarControl>().pivots[0].transform.position; }

	static bool Until(Func<bool> done, float seconds = 120) {
		// The final done() call reports the last state even when the loop stops on time. The
		// default limit is 120 s.
		for(float t = 0; t < seconds && !done(); t += 0.1f) EngineHost.Frame(0.1f);
		return done();
	}

	/// <summary>The player's command for the gate's aircraft, through AirportControl's menuClick.</summary>
	void Command(int item) {
		BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
		List<AircraftControl> acf = (List<AircraftControl>)typeof(AirportControl).GetField("acfData", flags).GetValue(scene.control);
		// The aircraft's index in the private acfData list goes into both flightIndex and
		// clickIndex before menuClick runs. Item numbers are the menu button indexes, so 2 is
		// pushback.
		foreach(string field in new string[] { "flightIndex", "clickIndex" }) typeof(AirportControl).GetField(field, flags).SetValue(scene.control, acf.IndexOf(gate.aircraft));
		typeof(AirportControl).GetMethod("menuClick", flags).Invoke(scene.control, new object[] { item });
	}

	[Fact]
	public void ServiceVehicleDrivesOutWaitsLeavesAndIsRemoved() {
		Start();
		AircraftStaff staff = gate.gateStaff[1];
		Assert.True(staff.isAlive());
		Assert.True(Until(() => AtWait(staff, "Bus") != null));
		GameObject bus = AtWait(staff, "Bus");
		Assert.True(staff.paxControl.gameObject.activeSelf);
		// It stays for its waiting time (16 s) while the aircraft, ready but not pushed, needs it.
		EngineHost.Run(12, 0.1f);
		Assert.NotNull(AtWait(staff, "Bus"));
		Assert.True(Until(() => AtWait(staff, "Bus") == null, 6));
		Assert.False(staff.paxControl.gameObject.activeSelf);
		Assert.True(Until(() => !staff.isAlive()));
		// UnityEngine.Object converts to false once destroyed, so this checks that the bus was
		// removed.
		Assert.False(bus);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void GateServiceSettingsStartOnlyTheirStaff(int setting) {
		// Written before Start so the gate reads them when it starts: 0 disables every service, 1
		// enables all of them.
		foreach(string key in new[] { "densitycattering", "densitybaggage", "densitycargo", "densitydirector", "densitypax" }) PlayerPrefs.SetInt(key, setting);
		Start();
		Assert.All(gate.gateStaff, s => Assert.Equal(setting == 1, s.isAlive()));
		EngineHost.Run(20, 0.1f);
		Assert.Equal(setting == 1, gate.gateStaff[1].paxControl.gameObject.activeSelf);
		Assert.Equal(setting == 1, Clones("Wagon").Count > 0);
		// The pushback tug is not a setting.
		Assert.True(Until(() => gate.pushTug.isAlive()));
	}

	[Fact]
	public void TractorWagonsKeepTheirDistanceInARow() {
		Start();
		// Index 1 of the active tractors. For 30 s, every moving frame checks that its heading is
		// within 1° of its motion. Every frame also checks that each wagon's hitch is within 0.01
		// of some tractor's TractorJoint1 or wagon's TractorJoint2, so the wagons stay chained.
		GameObject tractor = Clones("Tractor")[1];
		Vector3 start = tractor.transform.position, last = start;
		for(int i = 0; i < 300; i++) {
			EngineHost.Frame(0.1f);
			// Its heading follows its track.
			if(tractor.transform.position != last) Assert.True(Vector3.Angle(tractor.transform.forward, tractor.transform.position - last) < 1);
			last = tractor.transform.position;
			List<Vector3> joints = new List<Vector3>();
			foreach(GameObject car in Clones("Tractor")) joints.Add(car.transform.Find("TractorJoint1").position);
			foreach(GameObject car in Clones("Wagon")) joints.Add(car.transform.Find("TractorJoint2").position);
			Assert.NotEmpty(Clones("Wagon"));
			foreach(GameObject wagon in Clones("Wagon")) Assert.Contains(joints, j => Vector3.Distance(j, Hitch(wagon)) < 0.01f);
		}
		Assert.True(Vector3.Distance(start, last) > 20);
	}

	[Fact]
	public void CargoTruckBacksUpToTheAircraftWithItsCargo() {
		Start();
		AircraftStaff staff = gate.gateStaff[2];
		Assert.True(Until(() => AtWait(staff, "Truck") != null));
		GameObject truck = AtWait(staff, "Truck");
		// It came in on an inverted leg from the node ahead, so it faces the way it came from.
		Assert.True(Vector3.Angle(truck.transform.forward, gate.transform.forward) < 1);
		// The container is spawned as a child of the truck.
		Assert.NotNull(truck.transform.Find("Container(Clone)"));
	}

	[Fact]
	public void TugFollowsThePushbackAndDrivesAway() {
		Start();
		AircraftControl aircraft = gate.aircraft;
		Assert.True(Until(() => aircraft.aircraftStatus == 6));
		Assert.True(Until(() => AtWait(gate.pushTug, "Tug") != null));
		GameObject tug = AtWait(gate.pushTug, "Tug");
		Assert.NotNull(AtWait(gate.gateStaff[1], "Bus"));
		Command(2);
		EngineHost.Frame(0.1f);
		// The service leaves at once, before its waiting time is up.
		Assert.Null(AtWait(gate.gateStaff[1], "Bus"));
		Assert.True(Until(() => {
			if(aircraft.aircraftStatus == 8) return true;
			// This assert runs inside the wait: until status 8, the tug's hitch stays within 0.5
			// of the nose pivot every frame.
			Assert.True(Vector3.Distance(Hitch(tug), aircraft.nosePivot.transform.position) < 0.5f);
			return false;
		}));
		EngineHost.Run(3, 0.1f);
		// Three seconds after the pushback the tug has let go, more than 5 away from the nose.
		Assert.True(Vector3.Distance(Hitch(tug), aircraft.nosePivot.transform.position) > 5);
		Assert.True(Until(() => !gate.pushTug.isAlive()));
		Assert.False(tug);
	}

	[Fact]
	public void GateFreeWaitsForTheVehicles() {
		Start();
		EngineHost.Run(1, 0.1f);
		gate.aircraft.aircraftStatus = 15;
		gate.aircraft.newStatus = true;
		// One frame after status 15 the gate drops its aircraft, but gateFree stays false while
		// its vehicles are still out.
		EngineHost.Frame(0.1f);
		Assert.Null(gate.aircraft);
		Assert.False(gate.gateFree());
		Assert.True(Until(() => gate.gateFree()));
		Assert.All(gate.gateStaff, s => Assert.False(s.isAlive()));
	}

	[Fact]
	public void LeavingTheAirportRemovesEveryVehicleAndStopsTheRoad() {
		Start();
		EngineHost.Run(20, 0.1f);
		Assert.True(gate.gateStaff[1].paxControl.gameObject.activeSelf);
		Assert.NotEmpty(Clones("Container"));
		Assert.NotEmpty(Clones("Car"));
		scene.control.exitGame();
		// Thirty seconds after exitGame, no cloned car or container may remain, and nothing may
		// have been logged as an error.
		EngineHost.Run(30, 0.1f);
		Assert.DoesNotContain(EngineHost.Objects, o => o.name.EndsWith("(Clone)") && (o.GetComponent<CarControl>() != null || o.name == "Container(Clone)"));
		Assert.False(gate.gateStaff[1].paxControl.gameObject.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RoadCarsStartInTurnUpToTheTrafficDensity() {
		// Density 1 lets one Car and one Van start within 60 s, and no CityBus.
		MainVars.densityTraffic = 1;
		Start();
		EngineHost.Run(60, 0.1f);
		Assert.Single(Clones("Car"));
		Assert.Single(Clones("Van"));
		Assert.Empty(Clones("CityBus"));
	}
}
