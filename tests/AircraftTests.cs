using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Flights through AirportControl on runway 0 (landing toward +X). At start gate 0 holds an E190 and
/// gate 1 a B747; clearances are given through the menu.
/// </summary>
public class AircraftTests : GameTest {
	AirportScene scene;
	readonly Dictionary<AircraftControl, List<int>> history = new Dictionary<AircraftControl, List<int>>();

	List<AircraftControl> Acf { get { return (List<AircraftControl>)Field("acfData").GetValue(scene.control); } }

	static FieldInfo Field(string name) { return typeof(AirportControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance); }

	void Start() {
		// The first Random.Range of the session picks the runway.
		EngineHost.QueueRandom(0);
		scene = StartAirport();
	}

	AircraftControl AtGate(int gate) { return Acf.Find(a => a.currentGate == gate); }

	/// <summary>The parked aircraft due first: gateFill gives it 15 to 20 s.</summary>
	AircraftControl Due() { return Acf.Find(a => a.listShow && a.serviceMaxTime < 20); }

	/// <summary>Selects the aircraft and calls AirportControl's menuClick or gateAssign.</summary>
	void Call(AircraftControl a, string method, int item) {
		Field("flightIndex").SetValue(scene.control, Acf.IndexOf(a));
		Field("clickIndex").SetValue(scene.control, Acf.IndexOf(a));
		typeof(AirportControl).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scene.control, new object[] { item });
	}

	/// <summary>Runs 0.1 s frames until done, recording each aircraft's statuses.</summary>
	bool Until(Func<bool> done, float seconds = 600) {
		for(float t = 0; t < seconds && !done(); t += 0.1f) {
			EngineHost.Frame(0.1f);
			foreach(AircraftControl a in Acf) {
				if(!history.ContainsKey(a)) history[a] = new List<int>();
				if(history[a].Count == 0 || history[a][history[a].Count - 1] != a.aircraftStatus) history[a].Add(a.aircraftStatus);
			}
		}
		return done();
	}

	void Run(float seconds) { Until(() => false, seconds); }

	/// <summary>An arrival for the gate, once its parked aircraft (15: removed by calcList) and its service are gone.</summary>
	AircraftControl Arrival(int gate) {
		Start();
		AtGate(gate).aircraftStatus = 15;
		AtGate(gate).newStatus = true;
		scene.control.gates.gateList[gate].forceKill();
		Until(() => Acf.Exists(a => a.aircraftStatus == 0));
		return Acf.Find(a => a.aircraftStatus == 0);
	}

	/// <summary>Gives a departure each clearance as it waits for it, until it reaches the status.</summary>
	bool Depart(AircraftControl d, int status, int lineUp = 5, Action each = null) {
		return Until(() => {
			if(each != null) each();
			if(d.aircraftStatus == status) return true;
			if(d.aircraftStatus == 6) Call(d, "menuClick", 2);
			if(d.aircraftStatus == 8) Call(d, "menuClick", 3);
			if(d.aircraftStatus == 10) Call(d, "menuClick", lineUp);
			if(d.aircraftStatus == 12) Call(d, "menuClick", 5);
			return false;
		});
	}

	[Fact]
	public void ArrivalLandsWhenClearedAndParksAtItsGate() {
		AircraftControl a = Arrival(0);
		Assert.True(a.getAlert());
		Assert.False(a.permitNewAircraft);
		Call(a, "menuClick", 0);
		Call(a, "gateAssign", 0);
		// Tyre smoke in the weather's colour from touchdown until it leaves the runway.
		a.tyreSmoke.GetComponent<Renderer>().material.color = Color.gray;
		Assert.True(Until(() => a.tyreSmoke.activeSelf));
		Assert.Equal(scene.control.weather.smokeColor(), a.tyreSmoke.GetComponent<Renderer>().material.color);
		Assert.True(Until(() => a.aircraftStatus == 2));
		Assert.False(a.tyreSmoke.activeSelf);
		Assert.True(Until(() => a.aircraftStatus == 5));
		Assert.Equal(new List<int> { 0, 2, 5 }, history[a]);
		Assert.True(a.permitNewAircraft);
		Assert.Equal("GATE 1", a.gateName);
		Assert.True(scene.control.gates.gateList[0].gateFull());
		Assert.True(Vector3.Distance(scene.control.gates.gateList[0].parkPoint.transform.position, a.transform.position) < 0.5f);
		Run(2);
		Assert.Equal(0, a.engines.engines[0].runFactor);
		Assert.False(a.engines.engines[0].audioSource.isPlaying);
		// Its collider carries the flight code: a tap selects it.
		Field("flightIndex").SetValue(scene.control, -1);
		Vector3 tap = scene.control.mainCamera.WorldToScreenPoint(a.mainObject.transform.position);
		EngineHost.Tap(tap.x, tap.y);
		Assert.Equal(Acf.IndexOf(a), Field("flightIndex").GetValue(scene.control));
	}

	[Fact]
	public void DepartureIsDelayedPushedBackCountedAndRemoved() {
		Start();
		AircraftControl d = Due();
		int gate = d.currentGate;
		// Waiting past its service time delays it, and the list is told.
		Assert.True(Until(() => d.delayedShow, 40));
		Assert.True(d.isDelayed);
		Assert.True(Depart(d, 8));
		// Pushed back tail first toward +X: the nose points to -X.
		Assert.Equal(270, d.transform.eulerAngles.y, 0);
		Assert.True(Depart(d, 14));
		Assert.False(scene.control.gates.gateList[gate].gateFull());
		Assert.Equal(1, d.engines.engines[0].runFactor);
		Assert.True(Depart(d, 15));
		Run(0.1f);
		Assert.DoesNotContain(d, Acf);
		Assert.Equal(new List<int> { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 }, history[d]);
		Assert.Equal(1, MainVars.AirportData[0].TotalAircrafts);
		Assert.False(d.isDelayed);
	}

	[Fact]
	public void DepartureAnsweredAtOnceIsNotDelayed() {
		Start();
		AircraftControl d = Due();
		bool delayed = false;
		// Pushback, taxi and line-up take longer than its allowance, but only the waits count.
		Assert.True(Depart(d, 14, 4, () => delayed |= d.isDelayed));
		Assert.False(delayed);
	}

	[Fact]
	public void WithoutClearanceItGoesAroundBackToItsApproach() {
		AircraftControl a = Arrival(0);
		Assert.True(Until(() => a.aircraftStatus == 1));
		Assert.True(a.onFlight);
		Assert.True(Until(() => a.aircraftStatus == 0));
		Assert.Equal(new List<int> { 0, 1, 0 }, history[a]);
		Assert.True(Vector3.Distance(a.approachPoint[0].transform.position, a.transform.position) < 5);
		Assert.False(a.canLand);
	}

	[Fact]
	public void WithoutGateItWaitsAtTheGateRequest() {
		AircraftControl a = Arrival(0);
		Call(a, "menuClick", 0);
		Assert.True(Until(() => a.aircraftStatus == 4));
		Vector3 at = a.transform.position;
		Run(20);
		Assert.Equal(4, a.aircraftStatus);
		Assert.Equal(at, a.transform.position);
		Assert.True(a.getAlert());
		Call(a, "gateAssign", 0);
		Assert.True(Until(() => a.aircraftStatus == 5));
		Assert.Equal(new List<int> { 0, 2, 4, 2, 5 }, history[a]);
	}

	[Fact]
	public void RegularExitHoldsShortOfTheRunwayUntilContinue() {
		// A B747 may not take the short exit: it leaves the runway to the south and must cross it.
		AircraftControl a = Arrival(1);
		Call(a, "menuClick", 0);
		Call(a, "gateAssign", 1);
		Assert.True(Until(() => a.aircraftStatus == 3));
		Assert.True(a.isWaiting);
		Run(20);
		Assert.Equal(3, a.aircraftStatus);
		Assert.Equal(0, a.currentSpeed);
		Call(a, "menuClick", 6);
		Assert.True(Until(() => a.onRunway));
		Assert.True(Until(() => a.aircraftStatus == 5));
		Assert.Equal(new List<int> { 0, 2, 3, 2, 5 }, history[a]);
	}

	[Fact]
	public void AbortedTakeoffTaxisBackToTheHoldingPoint() {
		Start();
		AircraftControl d = Due();
		Assert.True(Depart(d, 12, 4));
		// Aborts come from level 4 once the countdown is over; the frame's other rolls, then the abort roll.
		MainVars.AirportData[0].CurrentLevel = 4;
		Field("currentAbort").SetValue(scene.control, 0f);
		for(int n = 0; n < 4; n++) EngineHost.QueueRandom(0);
		Call(d, "menuClick", 5);
		Assert.True(Until(() => d.aircraftStatus == 10));
		Assert.Equal(new List<int> { 12, 13, 9, 10 }, history[d].GetRange(history[d].Count - 4, 4));
		Assert.False(d.canAlign || d.canTakeoff);
		// The abort message was handled once: the countdown starts again.
		Assert.True((float)Field("currentAbort").GetValue(scene.control) > 1100);
	}

	[Fact]
	public void NoseToNoseOnTheLaneCrashesBoth() {
		// The arrival for gate 0 enters the lane from its west end while the B747 taxis west on it.
		AircraftControl y = Arrival(0), x = AtGate(1);
		Call(y, "menuClick", 0);
		Assert.True(Depart(x, 8));
		Assert.True(Until(() => y.aircraftStatus == 4));
		Call(y, "gateAssign", 0);
		Call(x, "menuClick", 3);
		Assert.True(Until(() => x.aircraftStatus == 16));
		Assert.Equal(16, y.aircraftStatus);
		Assert.True(x.noseCrash && y.noseCrash);
		Assert.True((bool)Field("noseCrash").GetValue(scene.control));
	}

	[Fact]
	public void TouchingDownOnATakenRunwayCrashes() {
		Start();
		AircraftControl x = Due(), y = null;
		Assert.True(Depart(x, 10));
		// The arrival that came for the freed gate.
		Assert.True(Until(() => (y = Acf.Find(a => a.aircraftStatus == 0)) != null));
		Call(y, "menuClick", 0);
		// Past the landing decision, the departure lines up.
		Assert.True(Until(() => y.transform.position.y < 55));
		Call(x, "menuClick", 4);
		Assert.True(Until(() => y.aircraftStatus == 16));
		Assert.True(y.crashed);
		Run(0.1f);
		Assert.True((bool)Field("crashed").GetValue(scene.control));
	}

	[Fact]
	public void TaxiingAircraftBrakesBehindAnother() {
		Start();
		AircraftControl first = AtGate(0), second = AtGate(1);
		Assert.True(Depart(first, 8));
		Assert.True(Depart(second, 9));
		Vector3 at = second.transform.position;
		Run(20);
		Assert.Equal(0, second.currentSpeed);
		Assert.True(Vector3.Distance(at, second.transform.position) < 0.5f);
		Call(first, "menuClick", 3);
		Assert.True(Until(() => second.transform.position.x < -60));
		Assert.DoesNotContain(16, history[first]);
		Assert.DoesNotContain(16, history[second]);
	}

	[Fact]
	public void BuyingTheLockedGateHidesItsPadAndStartsItsAircraft() {
		Start();
		GateControl gate = scene.control.gates.gateList[2];
		AircraftControl parked = AtGate(2);
		Assert.True(gate.gateLocked() && gate.buyPad.activeSelf && gate.gateFull());
		Assert.False(scene.control.gates.gateList[0].buyPad.activeSelf);
		Assert.False(parked.listShow);
		MainVars.giveItem("currency_coins", 1500);
		Vector3 pad = scene.control.mainCamera.WorldToScreenPoint(gate.buyPad.transform.position);
		EngineHost.Tap(pad.x, pad.y);
		Assert.Equal(2, Field("gateBuyIndex").GetValue(scene.control));
		// The buy window's button; AirportControl has read the balance by now.
		Run(3);
		typeof(AirportControl).GetMethod("gateBuyStore", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scene.control, null);
		Assert.False(gate.gateLocked() || gate.buyPad.activeSelf);
		Assert.True(parked.listShow);
		Assert.True(Until(() => parked.aircraftStatus == 6));
	}

	[Fact]
	public void DefaultLiveriesParkOnlyAtGatesTakingTheirLandingType() {
		MainVars.readVars();
		scene = AirportScene.Build();
		// B747, A320, E190: no livery owned, so gateFill lists the defaults in this order
		scene.control.Liveries.aircraftData.Reverse();
		EngineHost.Frame(0.02f);
		// the landing types that the gate menu accepts at gate types 0, 1 and 2
		int[][] accepted = { new[] { 0, 1 }, new[] { 1, 2 }, new[] { 3 } };
		for(int gate = 0; gate < scene.control.gates.gateList.Length; gate++) Assert.Contains(AtGate(gate).landingType, accepted[scene.control.gates.gateList[gate].gateType]);
	}
}
