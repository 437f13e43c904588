/*
 * Builds the airport's taxi and flight network as AirportWaypoint nodes joined by their Next
 * arrays, then the three gates, the inactive aircraft templates, their livery data and the level
 * tables, all stored on control. BuildRunway runs inside the apron wiring, once per direction, and
 * fills approachPoints and holdPoints, which every aircraft template then shares by reference.
 * Aircraft choose among a node's Next branches at run time, and on equal scores the earlier branch
 * wins, so the order of the Link arguments matters. ElevatorClip steps an ElevatorVars through a
 * fixed four-event loop.
 */
using UnityEngine;

public partial class AirportScene {
	/// <summary>
	/// Passed as the parent argument for every node W makes.
	/// </summary>
	Transform waypoints;
	/// <summary>
	/// Indexed by runway number; two slots because BuildRunway runs for runway 0 and runway 1 only.
	/// </summary>
	AirportWaypoint[] approachPoints = new AirportWaypoint[2], holdPoints = new AirportWaypoint[2];

	/// <summary>
	/// The waypoint graph of both runway directions, the three gates with their pushback paths and
	/// buy pads, the aircraft templates, their liveries and the level tables.
	/// </summary>
	void BuildAirport() {
		waypoints = Make("Waypoints", Vector3.zero).transform;
		control.gates = Make<GateList>("Gates", Vector3.zero);
		// The landing rollout joins here: each runway's regular exit links to cross, and the chain
		// cross, crossRunway, crossOut leads to the gate request node. crossRunway carries the r
		// flag, so it counts as on the runway.
		AirportWaypoint cross = W("Cross", 0, 0, -45, 2.9f, "cross", "gw"), crossRunway = W("CrossRunway", 0, 0, -20, 2.9f, "", "gr"), crossOut = W("CrossOut", 0, 0, 30, 2.9f, "", "gwx");
		AirportWaypoint gate = W("GateRequest", -120, 0, 80, 2.9f, "gate", "gw");
		Link(cross, crossRunway);
		Link(crossRunway, crossOut);
		Link(crossOut, gate);
		// The apron lane from west to east; its inner nodes stand before the gates.
		AirportWaypoint[] lane = new AirportWaypoint[5];
		// Lane x runs -130, -65, 0, 65, 130, so lane[g + 1] lines up with gate g, whose x is g *
		// 65 - 65.
		for(int n = 0; n < 5; n++) lane[n] = W("Lane" + n, n * 65 - 130, 0, 120, 2.9f, "", "w");
		Link(gate, lane[0]);
		// BuildRunway runs here as an argument and returns runway 0's holding point. lane[0]
		// therefore branches east along the lane or to that hold, while lane[4] links only to
		// runway 1's hold.
		Link(lane[0], lane[1], BuildRunway(0, 1, cross, gate));
		Link(lane[4], BuildRunway(1, -1, cross, gate));
		int[] gateTypes = { 0, 2, 1 };
		control.gates.gateList = new GateControl[3];
		// Each lane[g + 1] branches to the gate's park node or to its two neighbouring lane nodes.
		// Pushback goes through push and one of two push ends, each rejoining the lane one node
		// away; for gate 0 at x -65, pushEast at -35 links to lane[0] and pushWest at -95 to
		// lane[2].
		for(int g = 0; g < 3; g++) {
			float x = g * 65 - 65;
			GateControl gc = Make<GateControl>("Gate" + (g + 1), new Vector3(x, 0, 175), control.gates.transform);
			gc.gateName = "GATE " + (g + 1);
			gc.gateType = gateTypes[g];
			gc.storeName = "gate_0" + (g + 1);
			// A sign above the gate, clear of the parked aircraft.
			gc.buyPad = Make("Pad" + g, new Vector3(x, 14, 200), gc.transform);
			Box(gc.buyPad, new Vector3(30, 8, 4));
			// Park and push carry the v flag, so legs leaving them are driven with the heading
			// turned by 180 degrees.
			gc.parkPoint = W("Park" + g, x, 0, 175, 2, "park", "v");
			AirportWaypoint push = W("Push" + g, x, 0, 120, 2, "", "v", 20), pushEast = W("PushEast" + g, x + 30, 0, 120, 2, "pushend", ""), pushWest = W("PushWest" + g, x - 30, 0, 120, 2, "pushend", "");
			Link(lane[g + 1], gc.parkPoint, lane[g], lane[g + 2]);
			Link(gc.parkPoint, push);
			Link(push, pushEast, pushWest);
			Link(pushEast, lane[g]);
			Link(pushWest, lane[g + 2]);
			control.gates.gateList[g] = gc;
		}
		// Template order is the meshIndex used by AircraftType: 0 E190, 1 A320, 2 B747, which gets
		// engineType 1 and four engines.
		control.mainMeshes = new GameObject[] { Aircraft("E190", 36, 24, 0, 2, 60), Aircraft("A320", 38, 25, 0, 2, 70), Aircraft("B747", 70, 40, 1, 4, 90) };
		control.Liveries = Make<SceneData>("Liveries", Vector3.zero);
		// Each call takes one mesh and two livery pairs. CompanyCode = meshIndex * 2 + n / 2 gives
		// 0 to 5 across these three calls; for example, the A320's second livery is 1 * 2 + 2 / 2
		// = 3.
		AircraftType(0, 0, 100, 40, 10, "e190_0", "AZU", "e190_1", "TAP");
		AircraftType(1, 1, 150, 42, 11, "a320_0", "GLO", "a320_1", "IBE");
		AircraftType(3, 2, 300, 75, 20, "b747_0", "KLM", "b747_1", "BAW");
		// Each row pairs a Level with a Gates count, in ascending Level.
		control.gateTable = new GateTable[] { new GateTable { Level = 1, Gates = 2 }, new GateTable { Level = 4, Gates = 3 } };
		control.complexityList = new SceneComplexity[] { new SceneComplexity { sceneObject = Make("Hangar", new Vector3(200, 0, 200)), sceneComplexity = 1 }, new SceneComplexity { sceneObject = Make("Trees", new Vector3(-300, 0, 250)), sceneComplexity = 2 } };
		control.ALS0 = Make("ALS0", new Vector3(-700, 0, 0));
		control.ALS1 = Make("ALS1", new Vector3(700, 0, 0));
		GameObject elevator = Make("Elevator", new Vector3(130, 0, 215));
		// The ElevatorClip drives the ElevatorVars added to the same object.
		elevator.AddComponent<ElevatorClip>().elevatorVars = elevator.AddComponent<ElevatorVars>();
	}

	/// <summary>Plays the elevator animation's part: its clip's events in a loop, stepTime seconds apart.</summary>
	public class ElevatorClip : MonoBehaviour {
		public ElevatorVars elevatorVars;
		public float stepTime = 5;
		int step;
		float timeLeft;

		/// <summary>
		/// timeLeft starts at 0, so the first event fires on the first frame, then one event every
		/// stepTime seconds.
		/// </summary>
		void Update() {
			timeLeft -= Time.deltaTime;
			if(timeLeft > 0) return;
			timeLeft = stepTime;
			// step runs 0, 1, 2, 3: even steps call setTransit, 1 calls setUp and 3 calls setDown.
			// That gives transit, up, transit, down, repeated.
			if(step % 2 == 0) elevatorVars.setTransit();
			else if(step == 1) elevatorVars.setUp();
			else elevatorVars.setDown();
			step = (step + 1) % 4;
		}
	}

	/// <summary>
	/// The nodes of one direction: approach, landing with a short and a regular exit, the go-around
	/// circuit, the holding point and runway entry, the takeoff with its abort exit. s is 1 for
	/// runway 0 (toward +X), -1 for runway 1. Returns the holding point.
	/// </summary>
	AirportWaypoint BuildRunway(int r, float s, AirportWaypoint cross, AirportWaypoint gate) {
		// Positions are mirrored along X by s: runway 0's approach sits at x -1000 and runway 1's
		// at x 1000.
		AirportWaypoint approach = W("Approach" + r, -1000 * s, 90, 0, 30, "", "g"), final = W("Final" + r, -880 * s, 80, 0, 29, "", "g");
		AirportWaypoint land = W("Land" + r, -700 * s, 60, 0, 27, "land", "gi"), touchdown = W("Touchdown" + r, -420 * s, 0, 0, 24, "touchdown", "gri");
		AirportWaypoint rollout = W("Rollout" + r, -180 * s, 0, 0, 10, "", "gri"), rollEnd = W("RollEnd" + r, 80 * s, 0, 0, 5, "", "gri");
		AirportWaypoint shortExit = W("ShortExit" + r, -140 * s, 0, 45, 2.9f, "", "gw"), exit = W("Exit" + r, 130 * s, 0, -45, 2.9f, "", "gw");
		AirportWaypoint around = W("Around" + r, -420 * s, 90, 0, 30, "around", "g"), downwind = W("Downwind" + r, 150 * s, 150, -350, 32, "", "g", 150), turn = W("Base" + r, -900 * s, 150, -350, 32, "", "g", 150);
		AirportWaypoint hold = W("Holding" + r, -190 * s, 0, 60, 2, "", "w"), entry = W("RunwayEntry" + r, -180 * s, 0, 15, 3, "", "r"), align = W("Align" + r, -150 * s, 0, 0, 6, "align", "r", 20);
		AirportWaypoint roll = W("TakeoffRoll" + r, -60 * s, 0, 0, 18, "", "r"), liftoff = W("Liftoff" + r, 220 * s, 0, 0, 28, "takeoff", "r");
		AirportWaypoint departed = W("Departed" + r, 700 * s, 90, 0, 30, "departed", ""), gone = W("Gone" + r, 1600 * s, 250, 0, 32, "", "n");
		AirportWaypoint abortExit = W("AbortExit" + r, -20 * s, 0, 45, 2.9f, "", "wx");
		// exitType 1 marks the short exit and 2 the regular one; AircraftControl.pickNext scores
		// them during the landing roll.
		shortExit.exitType = 1;
		exit.exitType = 2;
		land.Pitch = touchdown.Pitch = -3;
		liftoff.Pitch = -6;
		departed.Pitch = gone.Pitch = -8;
		Link(approach, final);
		Link(final, land);
		// The landing node branches to touchdown or to the go-around circuit around, downwind,
		// Base, which closes back on approach.
		Link(land, touchdown, around);
		Link(touchdown, rollout);
		// Rollout branches to the regular path through rollEnd and exit, or to shortExit, which
		// goes straight to the gate request node and skips the crossing.
		Link(rollout, rollEnd, shortExit);
		Link(rollEnd, exit);
		Link(exit, cross);
		Link(shortExit, gate);
		Link(around, downwind);
		Link(downwind, turn);
		Link(turn, approach);
		Link(hold, entry);
		Link(entry, align);
		Link(align, roll);
		// The takeoff roll branches to liftoff or to abortExit, which loops back to the holding
		// point.
		Link(roll, liftoff, abortExit);
		Link(liftoff, departed);
		// gone gets no links, so its Next stays empty and a route ends there.
		Link(departed, gone);
		Link(abortExit, hold);
		approachPoints[r] = approach;
		holdPoints[r] = hold;
		return hold;
	}

	/// <summary>A waypoint. Flags: g canGate, w canWait, r onRunway, i engineIdle, v isInverted, x exitLock, n not canView.</summary>
	AirportWaypoint W(string name, float x, float y, float z, float speed, string function, string flags, float curve = 0) {
		AirportWaypoint w = Make<AirportWaypoint>(name, new Vector3(x, y, z), waypoints);
		w.Speed = speed;
		w.pointFunction = function;
		w.CurveDist = curve;
		// Starts with an empty Next, so a node that is never linked is a dead end rather than
		// null.
		w.Next = new AirportWaypoint[0];
		// Each flag is a substring test, so letter order does not matter. "gri" gives canGate,
		// onRunway and engineIdle; an empty string leaves every flag false except canView.
		w.canGate = flags.Contains("g");
		w.canWait = flags.Contains("w");
		w.onRunway = flags.Contains("r");
		w.engineIdle = flags.Contains("i");
		w.isInverted = flags.Contains("v");
		w.exitLock = flags.Contains("x");
		w.canView = !flags.Contains("n");
		return w;
	}

	/// <summary>
	/// Replaces Next outright, so a second Link on the same node drops the first call's branches;
	/// argument order is the order pickNext tries them.
	/// </summary>
	static void Link(AirportWaypoint from, params AirportWaypoint[] next) { from.Next = next; }

	/// <summary>An inactive aircraft template, nose toward +Z, with its parts, sensors, crew, engines and lights.</summary>
	GameObject Aircraft(string name, float length, float sensorRadius, int engineType, int engineCount, float serviceTime) {
		GameObject root = Make(name, Vector3.zero);
		AircraftControl acf = root.AddComponent<AircraftControl>();
		acf.AircraftName = name;
		acf.EngineType = engineType;
		acf.sensorRadius = sensorRadius;
		acf.serviceMaxTime = serviceTime;
		// Arrays are reference types, so every template shares the very arrays BuildRunway fills.
		acf.approachPoint = approachPoints;
		acf.holdPoint = holdPoints;
		acf.gates = control.gates;
		acf.mainObject = Make("Body", Vector3.zero, root.transform);
		Box(acf.mainObject, new Vector3(length, 10, length));
		acf.mainObject.AddComponent<MeshRenderer>();
		// Body and Tail are the child names the livery Textures refer to.
		Make("Tail", new Vector3(0, 8, -length * 0.4f), root.transform).AddComponent<MeshRenderer>();
		acf.stopSensors = new GameObject[] { Make("SensorNose", new Vector3(0, 0, length / 2), root.transform), Make("SensorTail", new Vector3(0, 0, -length / 2), root.transform) };
		acf.nosePivot = Make("NosePivot", new Vector3(0, 0, length * 0.4f), root.transform);
		acf.interiorView.Add(Make("Cockpit", new Vector3(0, 4, length * 0.45f), root.transform));
		acf.interiorView.Add(Make("Cabin", new Vector3(0, 4, 0), root.transform));
		acf.lights = new GameObject[] { Make("Lights", Vector3.zero, root.transform) };
		(acf.tyreSmoke = Make("TyreSmoke", new Vector3(0, 0, -length * 0.1f), root.transform)).AddComponent<MeshRenderer>();
		acf.tyreSmoke.SetActive(false);
		GameObject crew = Make("Crew", Vector3.zero, root.transform);
		acf.flightAttendant = crew.AddComponent<FlightAttendant>();
		acf.flightAttendant.doorsSnd = Sound(crew, false);
		acf.flightAttendant.welcomeSnd = Sound(crew, false);
		acf.flightAttendant.departSnd = Sound(crew, false);
		acf.flightAttendant.arriveSnd = Sound(crew, false);
		acf.flightAttendant.abortedSnd = Sound(crew, false);
		acf.flightAttendant.stopSnd = Sound(crew, false);
		acf.engines = root.AddComponent<AircraftEngines>();
		acf.engines.engines = new EngineSound[engineCount];
		for(int n = 0; n < engineCount; n++) {
			acf.engines.engines[n] = new EngineSound();
			// Engine x is (n % 2 * 2 - 1) * length * (n / 2 + 1) * 0.15. For the B747 with length
			// 70, engines 0 to 3 sit at -10.5, 10.5, -21 and 21.
			acf.engines.engines[n].audioSource = Sound(Make("Engine" + n, new Vector3((n % 2 * 2 - 1) * length * (n / 2 + 1) * 0.15f, 0, 0), root.transform), true);
		}
		// Left inactive so it stays a template.
		root.SetActive(false);
		return root;
	}

	static AudioSource Sound(GameObject target, bool loop) {
		AudioSource source = target.AddComponent<AudioSource>();
		source.clip = new AudioClip(target.name, 4);
		source.loop = loop;
		return source;
	}

	/// <summary>An aircraft type of SceneData with its liveries, given as product id and ICAO pairs.</summary>
	void AircraftType(int landingType, int meshIndex, float income, float camDistance, float camHeight, params string[] liveries) {
		AircraftData data = new AircraftData();
		data.landingType = landingType;
		data.meshIndex = meshIndex;
		data.incomeLand = income;
		data.camDistance = camDistance;
		data.camHeight = camHeight;
		data.lightMap = new Texture2D(256, 256);
		data.landingMap = new Texture2D(256, 256);
		// liveries is read in pairs, product id then ICAO code, so its length must be even.
		for(int n = 0; n < liveries.Length; n += 2) {
			AircraftLiveries item = Make<AircraftLiveries>(liveries[n], Vector3.zero, control.Liveries.transform);
			item.productID = liveries[n];
			// The ICAO code doubles as the display Name.
			item.ICAO = item.Name = liveries[n + 1];
			item.CompanyCode = meshIndex * 2 + n / 2;
			item.Icon = new Texture2D(64, 64);
			item.Textures = new livery[] { new livery { @object = "Body", texture = new Texture2D(512, 512) }, new livery { @object = "Tail", texture = new Texture2D(256, 256) } };
			data.liveries.Add(item);
		}
		control.Liveries.aircraftData.Add(data);
	}
}
