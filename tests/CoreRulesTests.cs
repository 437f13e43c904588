/*
 * Tests for the game's core rules: level progress and payouts in LevelData, the AircraftPosition
 * and CarPosition trackers along waypoints, the speed curves in Engine2DList, wagon following,
 * cycling camera windows and localized camera titles. Each class builds on GameTest, and scene
 * objects come from AirportScene.Make. Expected numbers are worked by hand from the rule each test
 * pins down. AircraftPositionTests.Near is imported statically so every class compares vectors the
 * same way.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static AircraftPositionTests;

public class LevelDataTests : GameTest {
	LevelData level;

	/// <summary>
	/// readVars runs before each test so the shared MainVars state, including the cash the payouts
	/// are checked against, is loaded again. The coins test expects that cash to start at 0.
	/// </summary>
	public LevelDataTests() {
		MainVars.readVars();
		level = new LevelData();
	}

	[Fact]
	public void LevelUpAtThreeAircraftPerLevelPaysTheBonus() {
		level.AddAircraft(10, true);
		level.AddAircraft(10, true);
		// Two aircraft are short of the three that level 1 needs. The third sets LevelAdd, and
		// level 2 then needs 6, three per level.
		Assert.False(level.LevelAdd);
		level.AddAircraft(10, true);
		Assert.True(level.LevelAdd);
		Assert.Equal(2, level.CurrentLevel);
		Assert.Equal(6, level.MaxAircraft);
		// The expected 330 fits the three aircraft at 10 points each plus the 300 bonus that the
		// level 90 test expects with 0 points.
		Assert.Equal(330, MainVars.getCash());
		// While LevelAdd is set, further aircraft are not counted: this fourth call leaves
		// TotalAircrafts at 3.
		level.AddAircraft(10, true);
		Assert.Equal(3, level.TotalAircrafts);
	}

	[Fact]
	public void CoinsArePaidPerFiveAircraft() {
		// With false as the second argument no level is gained, so these five pile up in
		// LevelAircrafts. Coins come only as the fifth lands: 5 × 10 = 50.
		for(int i = 0; i < 4; i++) level.AddAircraft(10, false);
		Assert.Equal(0, MainVars.getCash());
		level.AddAircraft(10, false);
		Assert.Equal(50, MainVars.getCash());
		Assert.Equal(5, level.LevelAircrafts);
		// One call with true then levels up at once, since 5 is already past 3. The expected 360
		// fits 50 + the 300 bonus + this aircraft's 10.
		level.AddAircraft(10, true);
		Assert.Equal(2, level.CurrentLevel);
		Assert.Equal(360, MainVars.getCash());
	}

	[Fact]
	public void MissesAllowedFallWithTheLevelAndFailPastTheMaximum() {
		// The first miss on a new level leaves CurrentMissed at 0, and so does the first miss
		// after the last Clear below.
		level.AddMissed();
		Assert.Equal(0, level.CurrentMissed);
		Assert.Equal(6, level.MaxMissed);
		// Misses allowed by level: 1 gives 6, 2 gives 5, and 6 and 8 give 1. This fits seven minus
		// the level, never below 1. Clear recomputes MaxMissed for the level just set.
		int[] levels = { 2, 8, 6 }, allowed = { 5, 1, 1 };
		for(int i = 0; i < 3; i++) {
			level.CurrentLevel = levels[i];
			level.Clear();
			Assert.Equal(allowed[i], level.MaxMissed);
		}
		// This miss breaks the no-miss streak of 4 without failing the level. The next miss
		// reaches the maximum of 1 allowed at level 6 and sets LevelFail.
		level.TotalNoMissed = 4;
		level.AddMissed();
		Assert.Equal(0, level.TotalNoMissed);
		Assert.False(level.LevelFail);
		level.AddMissed();
		Assert.Equal(1, level.CurrentMissed);
		Assert.True(level.LevelFail);
		// A failed level counts no more aircraft.
		level.AddAircraft(10, true);
		Assert.Equal(0, level.TotalAircrafts);
	}

	[Fact]
	public void LevelsStopAtNinetyButTheBonusIsPaid() {
		// 270 aircraft, three per level at level 90, complete the level. LevelAdd is set but the
		// level stays 90, and the 300 bonus is still paid with 0 points.
		level.CurrentLevel = 90;
		level.Clear();
		level.LevelAircrafts = 269;
		level.AddAircraft(0, true);
		Assert.True(level.LevelAdd);
		Assert.Equal(90, level.CurrentLevel);
		Assert.Equal(300, MainVars.getCash());
	}
}

public class AircraftPositionTests : GameTest {
	AircraftPosition track = new AircraftPosition();

	/// <summary>
	/// Passes within 0.001 and reports the actual vector on failure.
	/// </summary>
	internal static void Near(float x, float y, float z, Vector3 actual) {
		Assert.True(Vector3.Distance(new Vector3(x, y, z), actual) < 0.001f, actual.ToString());
	}

	/// <summary>
	/// Each waypoint is a scene object, so only its position and the fields set here matter.
	/// </summary>
	static AirportWaypoint Node(float x, float y, float z, float speed, float pitch = 0, float curve = 0) {
		AirportWaypoint node = AirportScene.Make<AirportWaypoint>("wp", new Vector3(x, y, z));
		node.Speed = speed;
		node.Pitch = pitch;
		node.CurveDist = curve;
		return node;
	}

	[Fact]
	public void StraightLegBlendsHeightPitchAndSpeed() {
		// The start node's speed 0 comes out as 0.3.
		Assert.True(track.calcTrack(true, 0, Node(0, 0, 0, 0), 0, Node(100, 20, 0, 40.3f, 10), null));
		Assert.Equal(0.3f, track.speed);
		// The distance moved is the product of the two arguments, here 1 × 25. Progress counts the
		// horizontal run of 100, so this is a quarter of the leg: height 0.25 × 20 = 5, pitch 0.25
		// × 10 = 2.5, speed 0.3 + 0.25 × (40.3 − 0.3) = 10.3.
		Assert.True(track.advance(1, 25));
		Near(25, 5, 0, track.position);
		Assert.Equal(10.3f, track.speed, 4);
		Assert.Equal(2.5f, track.pitch, 4);
		// 3 × 25 reaches the end exactly and still returns true. One unit more passes it: advance
		// returns false and the position stays clamped at the end node.
		Assert.True(track.advance(3, 25));
		Assert.False(track.advance(1, 1));
		Near(100, 20, 0, track.position);
	}

	[Fact]
	public void OvershootIsCarriedPastAShortLeg() {
		AirportWaypoint b = Node(100, 0, 0, 10), c = Node(100, 0, 30, 10);
		// 140 along a 100 leg overshoots by 40. That is more than the 30 of the leg from b to c,
		// so that leg returns false and passes the remaining 10 on to the next.
		track.calcTrack(true, 0, Node(0, 0, 0, 10), 0, b, null);
		Assert.False(track.advance(1, 140));
		Assert.False(track.calcTrack(b, c, null));
		// 10 of the next leg's horizontal run of 100 is a tenth: height 4, z 30 + 10 = 40, speed
		// 10 + 0.1 × (20 − 10) = 11.
		Assert.True(track.calcTrack(c, Node(100, 40, 130, 20), null));
		Near(100, 4, 40, track.position);
		Assert.Equal(11, track.speed, 4);
	}

	[Fact]
	public void CurvedCornerEndsPastTheWaypoint() {
		AirportWaypoint b = Node(100, 0, 0, 10, 0, 20);
		// With CurveDist 20 the straight part stops 20 before b, at x 80. The corner then runs to
		// a point 20 past b toward the next node.
		track.calcTrack(true, 0, Node(0, 0, 0, 10), 0, b, Node(100, 0, 100, 10));
		track.advance(1, 80);
		Near(80, 0, 0, track.position);
		Assert.True(track.advance(1, 10));
		// on the parabola from (80,0,0) to (100,0,20) around b
		Vector3 p = track.position;
		// Every point on the parabola from (80,0,0) to (100,0,20) with b as control point makes
		// these two square roots add up to 1, since they equal 1 − t and t.
		Assert.Equal(1, Mathf.Sqrt((100 - p.x) / 20) + Mathf.Sqrt(p.z / 20), 3);
		// Passing the corner ends the leg. calcTrack for the next leg from b, with no further
		// node, puts the craft at the corner's end, 20 past b.
		Assert.False(track.advance(1, 100));
		track.calcTrack(b, null, null);
		Near(100, 0, 20, track.position);
	}

	[Fact]
	public void CornerPassedInOneStepEndsPastTheWaypoint() {
		AirportWaypoint b = Node(100, 0, 0, 10, 0, 20);
		track.calcTrack(true, 0, Node(0, 0, 0, 10), 0, b, Node(100, 0, 100, 10));
		// Even when one step jumps the whole corner, the next leg still starts at the corner's
		// end, not at b.
		Assert.False(track.advance(1, 200));
		track.calcTrack(b, null, null);
		Near(100, 0, 20, track.position);
	}
}

public class CarPositionTests : GameTest {
	CarPosition track = new CarPosition();

	static CarWaypoint Node(float x, float y, float z, float speed, float curve = 0) {
		CarWaypoint node = AirportScene.Make<CarWaypoint>("cw", new Vector3(x, y, z));
		node.Speed = speed;
		node.CurveDist = curve;
		return node;
	}

	[Fact]
	public void StraightLegBlendsAndCarriesTheOvershoot() {
		// Progress again counts the horizontal run, here 40. So 10 is a quarter: height 2.5, speed
		// 2 + 0.25 × (6 − 2) = 3.
		CarWaypoint b = Node(0, 10, 40, 6), c = Node(30, 10, 40, 6);
		Assert.True(track.calcTrack(true, 0, Node(0, 0, 0, 2), 0, b, null));
		Assert.True(track.advance(1, 10));
		Near(0, 2.5f, 10, track.position);
		Assert.Equal(3, track.speed, 4);
		// 4 × 10 brings the total to 50, which is 10 past b. The next leg carries that 10, so the
		// car ends 10 along x from b.
		Assert.False(track.advance(4, 10));
		Assert.True(track.calcTrack(b, c, null));
		Near(10, 10, 40, track.position);
		// A leg from a node to itself has no length and returns false.
		Assert.False(track.calcTrack(c, c, null));
	}

	[Fact]
	public void CurvedCornerEndsPastTheWaypoint() {
		CarWaypoint b = Node(0, 0, 50, 5, 10);
		// CurveDist 10 starts the corner at z 40. So 45 lies on the parabola from (0,0,40) around
		// b to (10,0,50).
		track.calcTrack(true, 0, Node(0, 0, 0, 5), 0, b, Node(50, 0, 50, 5));
		track.advance(1, 45);
		Vector3 p = track.position;
		Assert.Equal(1, Mathf.Sqrt(p.x / 10) + Mathf.Sqrt((50 - p.z) / 10), 3);
		Assert.False(track.advance(1, 100));
		// The leg from b with no next node returns false but still places the car at the corner's
		// end, 10 past b.
		Assert.False(track.calcTrack(b, null, null));
		Near(10, 0, 50, track.position);
	}
}

public class Engine2DListTests : GameTest {
	Engine2DList sound = new Engine2DList();

	/// <summary>
	/// One sound entry, index 0. Volume rises from 0.2 at speed 10 to 1 at speed 50, and pitch
	/// rises from 0.5 to 1.5. Both hold their end values outside that range.
	/// </summary>
	public Engine2DListTests() {
		sound.audioSource = AirportScene.Make<AudioSource>("engine", Vector3.zero);
		sound.audioSource.clip = new AudioClip("engine", 10);
		Engine2DData data = new Engine2DData();
		data.volumeData = new Engine2DVars { minSpeed = 10, minValue = 0.2f, maxSpeed = 50, maxValue = 1 };
		data.pitchData = new Engine2DVars { minSpeed = 10, minValue = 0.5f, maxSpeed = 50, maxValue = 1.5f };
		sound.soundData = new Engine2DData[] { data };
	}

	/// <summary>
	/// The last two arguments, 1.2 and 0.5, change the result only once isEngine is set.
	/// </summary>
	void Check(float speed, float volume, float pitch) {
		sound.setParams(0, 0, speed, 1.2f, 0.5f);
		Assert.Equal(volume, sound.audioSource.volume, 4);
		Assert.Equal(pitch, sound.audioSource.pitch, 4);
		Assert.True(sound.audioSource.isPlaying);
	}

	[Fact]
	public void VolumeAndPitchFollowTheSpeedCurves() {
		// Speed 30 is halfway: volume 0.2 + 0.5 × 0.8 = 0.6, pitch 0.5 + 0.5 × 1 = 1. With
		// isEngine set, 0.6 × 0.5 = 0.3 and 1 × 1.2 = 1.2.
		Check(30, 0.6f, 1);
		Check(0, 0.2f, 0.5f);
		Check(99, 1, 1.5f);
		sound.isEngine = true;
		Check(30, 0.3f, 1.2f);
	}

	[Fact]
	public void ClampsToZeroAndStops() {
		// With minValue −0.4, speed 30 gives −0.4 + 0.5 × 1.4 = 0.3. Speed 0 holds the volume at
		// −0.4, which stops the sound.
		sound.soundData[0].volumeData.minValue = -0.4f;
		Check(30, 0.3f, 1);
		sound.setParams(0, 0, 0, 1, 1);
		Assert.False(sound.audioSource.isPlaying);
		// With pitch starting at −1, speed 30 gives −1 + 0.5 × 2.5 = 0.25. Speed 24 gives −1 +
		// 0.35 × 2.5 = −0.125, so a negative pitch also stops the sound while volume is still
		// 0.09.
		sound.soundData[0].pitchData.minValue = -1;
		Check(30, 0.3f, 0.25f);
		sound.setParams(0, 0, 24, 1, 1);
		Assert.False(sound.audioSource.isPlaying);
		// Even after setPlay, turning allAircraft off with aircraftType 1 keeps the sound off for
		// this call with zeros.
		sound.setPlay();
		sound.allAircraft = false;
		sound.aircraftType = 1;
		sound.setParams(0, 0, 30, 1, 1);
		Assert.False(sound.audioSource.isPlaying);
	}

	[Fact]
	public void TouchSoundWaitsForPlay() {
		// A touch sound does not start from setParams alone; setPlay has to come first.
		sound.isOnTouch = true;
		sound.setParams(0, 0, 30, 1, 1);
		Assert.False(sound.audioSource.isPlaying);
		sound.setPlay();
		Check(30, 0.6f, 1);
	}
}

public class WagonProcessTests : GameTest {
	[Fact]
	public void KeepsItsDistanceBehindThePivotAndFacesIt() {
		// StartCar is expected to put the wagon 4 behind the pivot at the pivot's height of 1,
		// facing it along x.
		GameObject pivot = AirportScene.Make("pivot", new Vector3(10, 1, 0));
		WagonProcess wagon = AirportScene.Make<WagonProcess>("wagon", Vector3.zero);
		wagon.StartCar(90, pivot, AirportScene.Make("joint", new Vector3(0, 0, 4)));
		Near(6, 1, 0, wagon.transform.position);
		Near(1, 0, 0, wagon.transform.forward);
		// After the pivot moves, recalcPos keeps the gap at 4. It turns the wagon to face the
		// pivot on the level, with forward the horizontal unit vector toward it.
		pivot.transform.position = new Vector3(10, 1, 4);
		wagon.recalcPos();
		Vector3 toPivot = pivot.transform.position - wagon.transform.position;
		Assert.Equal(4, toPivot.magnitude, 4);
		Near(toPivot.x / 4, 0, toPivot.z / 4, wagon.transform.forward);
		// With the pivot on top of the wagon there is no direction to follow, and recalcPos leaves
		// the wagon where it is.
		pivot.transform.position = toPivot = wagon.transform.position;
		wagon.recalcPos();
		Assert.Equal(toPivot, wagon.transform.position);
	}
}

public class WindowViewTests : GameTest {
	[Fact]
	public void CyclingWrapsBackToThePanel() {
		// The mask object carries a NullCamera, and the mask and window start hidden. Cockpit and
		// Cabin, at (3,4,5), are the positions the view cycles through.
		WindowView view = AirportScene.Make<WindowView>("Main Camera", Vector3.zero);
		GameObject panel = new GameObject("panel"), window = new GameObject("window");
		view.maskControl = new GameObject("mask");
		view.maskControl.AddComponent<NullCamera>();
		view.maskControl.SetActive(false);
		window.SetActive(false);
		view.panelList = new List<GameObject> { panel };
		view.windowList = new List<GameObject> { window };
		view.setWindow(0, 0, new List<GameObject> { new GameObject("Cockpit"), AirportScene.Make("Cabin", new Vector3(3, 4, 5)) });
		// setWindow shows the mask and the first panel and sets MainVars.isLoud.
		Assert.True(view.maskControl.activeSelf && panel.activeSelf && MainVars.isLoud);
		view.addIndex();
		// The switch to the window and the move to the second position are checked only after a
		// frame has run.
		EngineHost.Frame(0.02f);
		Assert.True(window.activeSelf && !panel.activeSelf);
		Near(3, 4, 5, view.transform.position);
		// Past the last window the index wraps to 0 and the panel comes back.
		view.addIndex();
		Assert.Equal(0, view.wndIndex);
		Assert.True(panel.activeSelf && !window.activeSelf);
		// clear hides the panel and the mask and resets isLoud.
		view.clear();
		Assert.False(panel.activeSelf || view.maskControl.activeSelf || MainVars.isLoud);
	}
}

public class CameraDataTests : GameTest {
	[Fact]
	public void TitleFollowsTheSystemLanguage() {
		CameraData cam = new CameraData { camName = new string[] { "Tower", "Torre", "Torre de control" } };
		SystemLanguage[] languages = { SystemLanguage.French, SystemLanguage.Portuguese, SystemLanguage.Spanish };
		for(int i = 0; i < 3; i++) {
			// readVars runs after each change so the language is read again. French picks the
			// first name, Portuguese the second, Spanish the third.
			Application.systemLanguage = languages[i];
			MainVars.readVars();
			Assert.Equal(cam.camName[i], cam.getTitle());
		}
	}
}
