/*
 * Moves one aircraft along the AirportWaypoint graph and keeps its numbered status, from approach
 * to departure, in step with the player's clearance flags. Update counts service and waiting time,
 * then either waits in checkHold for a clearance or moves along the current leg. Reaching a node
 * runs reach, which acts on the node's pointFunction and the status, then starts the next leg
 * through pickNext. pickNext scores branches by exit type while landing and by a breadth-first hop
 * count elsewhere, with the target chosen by isTarget from the status. setGate keeps
 * GateControl.aircraft and currentGate in step, and the push tug is found through currentGate.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AircraftControl : MonoBehaviour {
	public int aircraftStatus;
	public bool newStatus, listShow, onFlight;
	public bool canLand, canGate, canView, canWait, isWaiting, canCross, canPushback, canTaxi, canAlign, canTakeoff;
	public bool canAbort, abortMsg, canShortLand, forceMissed, exitLocked, onRunway, permitNewAircraft, timeLocked;
	public bool forcedToView, isAlert, isDelayed, delayedShow, crashed, noseCrash;
	public int currentGate = -1;
	public string gateName = string.Empty, flightCode = string.Empty, AircraftName = string.Empty;
	public AircraftLiveries livery;
	public int landingType, companyCode, pilotVoice;
	public float cycleValue, currentSpeed, serviceTime, serviceMaxTime, serviceTimeShow;
	public float sensorAngle, sensorRadius;
	public GameObject[] stopSensors, lights;
	public GameObject mainObject, nosePivot, tyreSmoke;
	public float camDistance, camHeight;
	public Texture lightMap, landingMap;
	public int EngineType, PanelType, WindowType;
	public List<GameObject> interiorView = new List<GameObject>();
	public AircraftEngines engines;
	public FlightAttendant flightAttendant;
	/// <summary>Indexed by runway number.</summary>
	public AirportWaypoint[] approachPoint, holdPoint;
	public GateList gates;
	/// <summary>
	/// The current leg's path; move advances it and calls reach when it reports the end.
	/// </summary>
	AircraftPosition track = new AircraftPosition();
	AirportWaypoint currentPoint, nextPoint;
	int runway;
	float heading;
	bool holding, brakes, aborting, isInverted, engineIdle;

	public virtual void create(AircraftLiveries tLivery, int tLandingType, float tIncome, string tFlightCode, float tCamDistance, float tCamHeight, Texture tLightMap, Texture tLandingMap) {
		livery = tLivery;
		landingType = tLandingType;
		cycleValue = tIncome;
		flightCode = tFlightCode;
		camDistance = tCamDistance;
		camHeight = tCamHeight;
		lightMap = tLightMap;
		landingMap = tLandingMap;
		for(int i = 0; i < livery.Textures.Length; i++) {
			// The lookup uses the Body child's name, so mainObject is renamed only after this
			// loop.
			Material material = transform.Find(livery.Textures[i].@object).GetComponent<Renderer>().materials[livery.Textures[i].materialIndex];
			material.mainTexture = livery.Textures[i].texture;
			if(livery.Textures[i].nightTexture) material.SetTexture("_LightMap", lightMap);
		}
		mainObject.name = flightCode;
	}

	public virtual void flightStart(int tRunway) {
		runway = tRunway;
		listShow = true;
		onFlight = true;
		placeAt(approachPoint[runway]);
		// Starts in status 0 at the runway's approach node, at that node's speed.
		currentSpeed = currentPoint.Speed;
		setStatus(0);
		startLeg();
	}

	/// <summary>Parked at the gate; an inactive one is not listed and waits until it is started again active.</summary>
	public virtual void darkStart(int tRunway, int tGate, float tTime, bool tActive) {
		runway = tRunway;
		setGate(tGate, true);
		placeAt(gates.gateList[tGate].parkPoint);
		transform.rotation = gates.gateList[tGate].transform.rotation;
		heading = transform.eulerAngles.y;
		// With tActive false, listShow stays false and Update returns at once, so the aircraft
		// sits in status 5 without counting time.
		listShow = tActive;
		serviceTime = 0;
		serviceMaxTime = tTime;
		hold(5);
		if(tActive) gates.gateList[tGate].staffStart(runway, tTime, flightCode);
	}

	/// <summary>Takes the gate, or with tAssigned false gives it back.</summary>
	public virtual void setGate(int tGate, bool tAssigned) {
		// The old gate is cleared first, so a repeat call with the same gate empties it and then
		// fills it again; with tAssigned false, tGate is not read.
		if(currentGate >= 0) gates.gateList[currentGate].aircraft = null;
		currentGate = tAssigned ? tGate : -1;
		gateName = tAssigned ? gates.gateList[tGate].gateName : string.Empty;
		if(tAssigned) gates.gateList[tGate].aircraft = this;
	}

	public virtual void setBrakes(bool tBrakes) { brakes = tBrakes; }

	public virtual void setNoseCrash() {
		noseCrash = true;
		hold(16);
	}

	public virtual void setEnvironment(bool tLights, int tAircraftLights, Color tSmoke) {
		// Lights are on when the scene lights are on or tAircraftLights is 1.
		for(int i = 0; i < lights.Length; i++) lights[i].SetActive(tLights || tAircraftLights == 1);
		tyreSmoke.GetComponent<Renderer>().material.color = tSmoke;
	}

	public virtual bool getAlert() {
		int s = aircraftStatus;
		// True for the statuses that wait on the player: 0 while flying without landing clearance,
		// 3 at the crossing, 4 without a gate, 6 ready for pushback, 8 at the push end, 10 without
		// line-up clearance, and 12 when lined up.
		return (s == 0 && onFlight && !canLand) || s == 3 || s == 4 || s == 6 || s == 8 || (s == 10 && !canAlign) || s == 12;
	}

	public virtual void killAll() {
		if(currentGate >= 0) setGate(currentGate, false);
		listShow = false;
		Destroy(gameObject);
	}

	public virtual void Update() {
		// Status 15 is set when a route runs out of nodes, so the aircraft stops updating there.
		if(!listShow || aircraftStatus == 15) return;
		float dt = Time.deltaTime;
		// After the service only the waits for the player's command count towards a delay.
		if(!timeLocked && (aircraftStatus == 5 || (aircraftStatus > 5 && getAlert()))) serviceTime += dt;
		// With serviceMaxTime 60, after 60 seconds in status 5 the aircraft goes to 6, the clock
		// resets and the push tug is started.
		if(aircraftStatus == 5 && serviceTime >= serviceMaxTime) {
			setStatus(6);
			serviceTime = 0;
			flightAttendant.playDoors();
			if(pushTug != null) {
				pushTug.carStart(runway, 0, 9999, flightCode, runway);
				pushTug.setGateNeeded(true);
			}
		}
		// The reset clock then counts only alert time; more than serviceMaxTime of it between
		// statuses 6 and 12 marks the aircraft delayed, which is cleared at departed.
		if(aircraftStatus >= 6 && aircraftStatus <= 12 && serviceTime > serviceMaxTime) isDelayed = true;
		if(holding) checkHold();
		else move(dt);
		float factor = 0.25f, pitch = 0.7f;
		// Engine settings are off in statuses 5, 6 and 16; full from takeoff on (13 and 14); 0.6
		// while flying with engines not idle; and 0.25 otherwise.
		if(aircraftStatus == 5 || aircraftStatus == 6 || aircraftStatus == 16) factor = pitch = 0;
		else if(aircraftStatus >= 13) {
			factor = 1;
			pitch = 1.3f;
		} else if(onFlight && !engineIdle) {
			factor = 0.6f;
			pitch = 1;
		}
		engines.setRun(factor, pitch, dt);
	}

	/// <summary>Goes on from a node where it waits once the player's clearance is there.</summary>
	void checkHold() {
		switch(aircraftStatus) {
		case 3:
			if(canCross) {
				isWaiting = false;
				go(2);
			}
			break;
		// Status 4 needs no player flag: the aircraft moves on as soon as setGate has given it a
		// gate.
		case 4: if(currentGate >= 0) go(2); break;
		case 6:
			if(canPushback) {
				flightAttendant.playOutGate();
				gates.gateList[currentGate].staffNeeded(false);
				if(pushTug != null) pushTug.wagonEnable(nosePivot, 0);
				go(7);
			}
			break;
		case 8:
			if(canTaxi) {
				setGate(currentGate, false);
				go(9);
			}
			break;
		// Line-up leaves status 10 unchanged; reach moves the aircraft to 11 once it reaches a
		// runway node.
		case 10: if(canAlign) startLeg(); break;
		case 12:
			if(canTakeoff) {
				flightAttendant.playDepart();
				// Random.Range with int bounds excludes 3, so with canAbort set, one takeoff in
				// three is aborted.
				aborting = canAbort && Random.Range(0, 3) == 0;
				go(13);
			}
			break;
		}
	}

	void move(float dt) {
		float target = track.speed;
		// Brakes hold only on the ground; isWaiting stops the aircraft either way.
		if((brakes && !onFlight) || isWaiting) target = 0;
		// Speed moves toward the target by 10 per second when flying and 4 per second on the
		// ground.
		currentSpeed = Mathf.MoveTowards(currentSpeed, target, dt * (onFlight ? 10 : 4));
		if(!track.advance(dt, currentSpeed)) reach();
		Vector3 step = track.position - transform.position;
		// Heading updates only when the horizontal step exceeds 0.01, so a stopped aircraft keeps
		// its heading; inverted legs add 180 for pushback.
		if(step.x * step.x + step.z * step.z > 0.0001f) heading = Mathf.Atan2(step.x, step.z) * Mathf.Rad2Deg + (isInverted ? 180 : 0);
		transform.position = track.position;
		transform.eulerAngles = new Vector3(track.pitch, heading, 0);
		if(aircraftStatus == 7 && pushTug != null) pushTug.wagonRefresh(dt, currentSpeed);
	}

	void reach() {
		currentPoint = nextPoint;
		setFlags(currentPoint);
		switch(currentPoint.pointFunction) {
		// Without landing clearance, or with forceMissed, status 1 makes pickNext take the around
		// branch on the next leg.
		case "land": if(!canLand || forceMissed) setStatus(1); break;
		case "touchdown":
			onFlight = false;
			tyreSmoke.SetActive(true);
			if(forceMissed) {
				crashed = true;
				hold(16);
			}
			break;
		case "cross":
			// canCross is cleared on arrival so that an earlier clearance does not carry over to
			// this crossing.
			hold(3);
			isWaiting = true;
			canCross = false;
			break;
		case "gate": if(currentGate < 0) hold(4); break;
		case "park":
			hold(5);
			serviceTime = 0;
			flightAttendant.playInGate();
			// Staff get the same serviceMaxTime cap that Update checks.
			gates.gateList[currentGate].staffStart(runway, serviceMaxTime, flightCode);
			break;
		case "pushend":
			hold(8);
			if(pushTug != null) {
				pushTug.wagonDisable();
				pushTug.setGateNeeded(false);
			}
			break;
		case "align": hold(12); break;
		case "takeoff": onFlight = true; break;
		case "departed":
			setStatus(14);
			isDelayed = false;
			break;
		}
		// Back at the approach node after a go-around, the aircraft returns to status 0 and needs
		// a new landing clearance.
		if(aircraftStatus == 1 && currentPoint == approachPoint[runway]) {
			setStatus(0);
			canLand = false;
		}
		// The first node after touchdown that is off the runway, shortExit or exit, ends the
		// landing as status 2.
		if(aircraftStatus == 0 && !onFlight && !onRunway) {
			setStatus(2);
			tyreSmoke.SetActive(false);
			flightAttendant.playArrive(false);
		}
		if(aircraftStatus == 9 && currentPoint == holdPoint[runway]) hold(10);
		// Cleared to line up it stays 10 until it enters the runway.
		if(aircraftStatus == 10 && onRunway) setStatus(11);
		// After go(13) from align, the next node is TakeoffRoll, the first with two branches.
		// Status 9 then makes pickNext take abortExit, one hop from the hold, over liftoff, whose
		// path never reaches the hold.
		if(aborting && currentPoint.Next.Length > 1) {
			aborting = false;
			abortMsg = true;
			canAlign = false;
			canTakeoff = false;
			flightAttendant.playArrive(true);
			setStatus(9);
		}
		// Any hold set above stops the next leg; otherwise the aircraft goes straight on.
		if(!holding) startLeg();
	}

	void startLeg() {
		holding = false;
		nextPoint = pickNext(currentPoint);
		// A node with no Next, as at the end of a departure, ends the route in status 15.
		if(nextPoint == null) hold(15);
		else if(!track.calcTrack(currentPoint, nextPoint, pickNext(nextPoint))) reach();
	}

	void placeAt(AirportWaypoint tPoint) {
		currentPoint = tPoint;
		setFlags(tPoint);
		track.calcTrack(true, 0, tPoint, 0, null, null);
		transform.position = tPoint.transform.position;
	}

	void setFlags(AirportWaypoint tPoint) {
		canGate = tPoint.canGate;
		canView = tPoint.canView;
		canWait = tPoint.canWait;
		exitLocked = tPoint.exitLock;
		onRunway = tPoint.onRunway;
		sensorAngle = tPoint.sensorAngle;
		engineIdle = tPoint.engineIdle;
		isInverted = tPoint.isInverted;
		// permitNewAircraft is false only while the current node is this runway's approach node.
		permitNewAircraft = tPoint != approachPoint[runway];
	}

	void setStatus(int tStatus) {
		aircraftStatus = tStatus;
		newStatus = true;
	}

	void hold(int tStatus) {
		setStatus(tStatus);
		holding = true;
		currentSpeed = 0;
	}

	void go(int tStatus) {
		setStatus(tStatus);
		startLeg();
	}

	AircraftStaff pushTug { get { return gates.gateList[currentGate].pushTug; } }

	/// <summary>
	/// The branch with the lowest score: the go-around branch only when going around, on the runway
	/// the exit by exitType, elsewhere the fewest nodes to where it is going.
	/// </summary>
	AirportWaypoint pickNext(AirportWaypoint tPoint) {
		AirportWaypoint result = null;
		int best = 0;
		for(int i = 0; i < tPoint.Next.Length; i++) {
			AirportWaypoint branch = tPoint.Next[i];
			int score;
			// Around scores 0 only in status 1 and 999 otherwise. While landing, the short exit
			// scores 0 only with canShortLand and landingType below 2, the regular exit scores 1
			// and other branches 2; after that, the hop count decides. Ties keep the earlier
			// branch in Next.
			if(branch.pointFunction == "around") score = aircraftStatus == 1 ? 0 : 999;
			else if(aircraftStatus < 2) score = branch.exitType == 1 ? (canShortLand && landingType < 2 ? 0 : 999) : (branch.exitType == 2 ? 1 : 2);
			else score = hops(branch);
			if(result == null || score < best) {
				result = branch;
				best = score;
			}
		}
		return result;
	}

	/// <summary>Nodes from tStart to where it is going, never through another gate's parking node.</summary>
	int hops(AirportWaypoint tStart) {
		List<AirportWaypoint> found = new List<AirportWaypoint>();
		List<int> depth = new List<int>();
		found.Add(tStart);
		depth.Add(0);
		for(int i = 0; i < found.Count; i++) {
			if(isTarget(found[i])) return depth[i];
			// Park nodes are reached but not expanded, so a path never passes through a gate's
			// parking; the aircraft's own park is still found because isTarget is tested first.
			if(found[i].pointFunction != "park") for(int n = 0; n < found[i].Next.Length; n++) if(!found.Contains(found[i].Next[n])) {
						found.Add(found[i].Next[n]);
						depth.Add(depth[i] + 1);
					}
		}
		// When no target is reachable, or none is defined above status 10, every branch scores
		// int.MaxValue and pickNext keeps the first branch.
		return int.MaxValue;
	}

	bool isTarget(AirportWaypoint tPoint) {
		if(aircraftStatus > 10) return false;
		// Statuses 7 to 10 head for the runway's holding point. Up to status 6 the target is the
		// assigned park node, or the gate request node while no gate is held.
		if(aircraftStatus > 6) return tPoint == holdPoint[runway];
		return currentGate >= 0 ? tPoint == gates.gateList[currentGate].parkPoint : tPoint.pointFunction == "gate";
	}
}
