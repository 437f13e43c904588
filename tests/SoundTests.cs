/*
 * Checks pilot radio calls, weather and cockpit sounds in a running airport. Start loads the saved
 * variables, overrides the first airport's level and weather, builds the scene and steps one
 * frame, so start-up code has run before any assert. Subtitles samples a label every 0.1 s. Until
 * steps frames until exactly one active aircraft matches. Command selects a flight by its list row
 * and taps a menu button. Tests chain these calls: wait for a state, issue a command, then wait
 * for the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest {
	AirportScene Start(int level, int weatherState, int weatherLights, float weatherTime) {
		// readVars runs before AirportData[0] is changed, and the scene built below starts from
		// these fields.
		MainVars.readVars();
		LevelData data = MainVars.AirportData[0];
		data.CurrentLevel = level;
		data.weatherState = weatherState;
		data.weatherLights = weatherLights;
		data.weatherTime = weatherTime;
		AirportScene scene = AirportScene.Build();
		EngineHost.Frame(0.02f);
		return scene;
	}

	// Each subtitle that appears during the run, with the seconds it stays.
	static List<(string text, float time)> Subtitles(TextMesh label, float seconds) {
		List<(string text, float time)> shown = new List<(string text, float time)>();
		// Runs seconds × 10 frames of 0.1 s. A change to non-empty text starts a new entry;
		// unchanged text adds 0.1 s to the last entry; empty frames are skipped. For example, "A"
		// shown for 4 frames after a change gives ("A", 0.4). Text already showing at the start is
		// never counted, and text that returns after a blank starts a new entry.
		for(int n = 0; n < seconds * 10; n++) {
			string before = label.text;
			EngineHost.Frame(0.1f);
			if(label.text.Length == 0) continue;
			if(label.text != before) shown.Add((label.text, 0.1f));
			else if(shown.Count > 0) shown[shown.Count - 1] = (label.text, shown[shown.Count - 1].time + 0.1f);
		}
		return shown;
	}

	[Fact]
	public void CallsQueuedForOneFlightAreSpokenOnceWithTheNewerMessage() {
		VoiceControl voice = StartAirport().control.wndVoice;
		voice.playMessage(false, 0, 2, "XYZ1234", 0);
		voice.playMessage(false, 0, 2, "XYZ1234", 3);
		// Two calls queued for the same flight are spoken as one, using the later message 3.
		// Because Subtitles counts only changes, the subtitle already showing is not listed, so
		// any XYZ1234 entry in the next 15 s would be a second call.
		EngineHost.Frame(0.1f);
		Assert.Equal("XYZ1234 READY FOR PUSHBACK", voice.labelBoxes[0].text);
		Assert.True(voice.isTalking);
		Assert.All(voice.GetComponents(typeof(AudioSource)), s => Assert.True(((AudioSource)s).isPlaying));
		Assert.DoesNotContain(Subtitles(voice.labelBoxes[0], 15), s => s.text.Contains("XYZ1234"));
	}

	[Fact]
	public void CallWithoutClipsShowsItsSubtitleForFourSeconds() {
		VoiceControl voice = StartAirport().control.wndVoice;
		// With no clips, the call still shows its subtitle. The 3.9–4.1 s range allows one 0.1 s
		// frame either way, and isTalking stays false.
		voice.radioClips = new PilotVoice[0];
		voice.playMessage(true, 0, 0, "XYZ0042", 15);
		(string text, float time) shown = Subtitles(voice.labelBoxes[0], 6)[0];
		Assert.Equal("XYZ0042 CLEARED TO LAND", shown.text);
		Assert.InRange(shown.time, 3.9f, 4.1f);
		Assert.False(voice.isTalking);
	}

	[Fact]
	public void SubtitlesFollowTheSetting() {
		MainVars.pilotSubtitles = false;
		VoiceControl voice = StartAirport().control.wndVoice;
		voice.playMessage(false, 0, 0, "XYZ1234", 9);
		Assert.Empty(Subtitles(voice.labelBoxes[0], 6));
		// This call is queued while subtitles are off and turned on before any frame, so the
		// setting is read when the subtitle is shown, not when the call is queued.
		voice.playMessage(false, 0, 0, "XYZ1234", 9);
		MainVars.pilotSubtitles = true;
		Assert.Equal("XYZ1234 ROGER", Subtitles(voice.labelBoxes[0], 1)[0].text);
	}

	[Theory]
	[InlineData(0, 0, 0, false)]
	[InlineData(2, 0, 0, true)]
	[InlineData(0, 1, 0, true)]
	[InlineData(2, 2, 0, false)]
	[InlineData(3, 0, 12, false)]
	[InlineData(3, 0, 7, true)]
	[InlineData(3, 0, 22, true)]
	public void SavedWeatherSetsTheAirportLights(int state, int lights, float time, bool lightsOn) {
		// The three rows with state 3 differ only in time: 12 leaves the lights off, while 7 and
		// 22 turn them on.
		DayControl weather = Start(1, state, lights, time).control.weather;
		Assert.Equal(lightsOn, weather.lightStatus());
		Assert.All(weather.airportLights, l => Assert.Equal(lightsOn, l.activeSelf));
	}

	[Fact]
	public void RainThatStartsAndStopsChangesTheLightsAndTheMonitor() {
		AirportScene scene = Start(2, 0, 0, 0);
		DayControl weather = scene.control.weather;
		scene.rainClip.rainTime = 10;
		EngineHost.QueueRandom(2225);
		// With rainTime 10 and the queued random value, this frame starts light rain. The asserts
		// expect a Light trigger, light 1 on, the sun at 0.5, gray smoke and RAIN on the monitor.
		EngineHost.Frame(0.02f);
		Assert.Equal(new[] { "Light" }, scene.control.rainAnimator.triggers);
		Assert.True(weather.airportLights[1].activeSelf);
		Assert.Equal(0.5f, weather.sunLight.intensity);
		Assert.Equal(new Color(0.65f, 0.65f, 0.65f), weather.smokeColor());
		Assert.Equal("RAIN", scene.control.towerMonitor2.weatherText.text);
		// Eleven seconds outlast the 10 s rain time; the lights, sun and monitor then return to
		// their dry values.
		EngineHost.Run(11, 0.5f);
		Assert.False(scene.control.rainVars.isRaining);
		Assert.False(weather.airportLights[1].activeSelf);
		Assert.Equal(1f, weather.sunLight.intensity);
		Assert.Equal("NO PRECIPITATION", scene.control.towerMonitor2.weatherText.text);
	}

	static void Tap(Camera camera, GameObject target) {
		Vector3 at = camera.WorldToScreenPoint(target.transform.position);
		EngineHost.Tap(at.x, at.y);
	}

	static List<AircraftControl> Flights() {
		List<AircraftControl> found = new List<AircraftControl>();
		// Scans every object on each call and keeps only active ones that have an AircraftControl.
		foreach(GameObject o in EngineHost.Objects) if(o.activeInHierarchy && o.GetComponent<AircraftControl>() != null) found.Add(o.GetComponent<AircraftControl>());
		return found;
	}

	static AircraftControl Until(Func<AircraftControl, bool> match) {
		// Waits at most 3000 frames (300 s). Assert.Single fails on zero or several matches, so
		// the predicate must pick out one aircraft.
		for(int n = 0; n < 3000 && !Flights().Exists(a => match(a)); n++) EngineHost.Frame(0.1f);
		return Assert.Single(Flights(), a => match(a));
	}

	// Selects the flight by its row in the list, then taps the command.
	static void Command(AirportScene scene, AircraftControl flight, int index) {
		Camera listCamera = scene.control.listVars.listCamera;
		Tap(listCamera, Array.Find(EngineHost.Objects, o => o.name.StartsWith("Row") && o.activeInHierarchy && o.transform.Find("Name").GetComponent<TextMesh>().text == flight.flightCode));
		Tap(scene.control.menuVars.menuCamera, scene.control.menuVars.buttons[index].gameObject);
	}

	[Fact]
	public void CockpitViewDrivesTheSoundsOfTheViewedPositionUntilMuted() {
		AirportScene scene = StartAirport();
		AircraftControl d = Until(a => a.aircraftStatus == 6);
		// Command 2 at status 6 starts the pushback; the test then waits for status 8.
		Command(scene, d, 2);
		Until(a => a == d && a.aircraftStatus == 8);
		EngineHost.Run(3, 0.1f);
		Tap(scene.control.windowCamera, scene.control.controlKeys[3]);
		// Key 3 follows the aircraft and key 5 opens its cockpit.
		Tap(scene.control.windowCamera, scene.control.controlKeys[5]);
		Engine2DList[] sounds = scene.control.sounds2D.soundList;
		// The engine sound is indexed by EngineType. The other one, at 1 - EngineType, must be
		// silent, so EngineType is 0 or 1 here.
		Engine2DList engine = sounds[d.EngineType];
		// Standing still, at a quarter of the engines' power.
		Assert.Equal(0.7f, engine.audioSource.pitch, 3);
		Assert.Equal(engine.soundData[0].volumeData.minValue * 0.25f, engine.audioSource.volume, 3);
		Assert.False(sounds[1 - d.EngineType].audioSource.isPlaying);
		Assert.Equal(0.5f, sounds[3].audioSource.volume);
		Tap(scene.control.windowCamera, scene.control.controlKeys[5]);
		// The second press of key 5 moves to the cabin. Engine volume switches from soundData[0]
		// to soundData[1], and sound 3 drops from 0.5 to 0.2.
		Assert.Equal(engine.soundData[1].volumeData.minValue * 0.25f, engine.audioSource.volume, 3);
		Assert.Equal(0.2f, sounds[3].audioSource.volume);
		Assert.True(engine.audioSource.isPlaying && sounds[3].audioSource.isPlaying);
		// The touch sound started once when the view opened.
		Assert.True(sounds[3].audioSource.time > 0.05f);
		Tap(scene.control.windowCamera, scene.control.controlKeys[4]);
		// Key 4 leaves the view and stops every 2D sound.
		Assert.DoesNotContain(sounds, s => s.audioSource.isPlaying);
	}

	[Fact]
	public void DangerWeatherRefusesPushbackAndLineUpAndHoldsTheServiceTimer() {
		// Level 5 with a 20 s rain time; the queued random value below brings a STORM.
		AirportScene scene = Start(5, 0, 0, 0);
		scene.rainClip.rainTime = 20;
		AircraftControl d = Until(a => a.aircraftStatus == 6);
		AircraftControl parked = Flights().Find(a => a.aircraftStatus == 5);
		EngineHost.QueueRandom(6366);
		EngineHost.Frame(0.1f);
		Assert.Equal("STORM", scene.control.towerMonitor2.weatherText.text);
		float service = parked.serviceTime;
		Command(scene, d, 2);
		EngineHost.Run(10, 0.1f);
		Assert.False(d.canPushback);
		// While the storm lasts, pushback is refused and the parked aircraft's serviceTime does
		// not advance. Once serviceTime grows again, isDanger must be false.
		Assert.Equal(service, parked.serviceTime);
		Until(a => a == parked && a.serviceTime > service);
		Assert.False(scene.control.rainVars.isDanger);
		Command(scene, d, 2);
		Until(a => a == d && a.aircraftStatus == 8);
		Command(scene, d, 3);
		Until(a => a == d && a.aircraftStatus == 10);
		// A second storm starts while the aircraft holds status 10. Commands 4 and 5 are then
		// refused, and the status stays at 10.
		EngineHost.QueueRandom(6366);
		EngineHost.Frame(0.1f);
		Command(scene, d, 4);
		Command(scene, d, 5);
		Assert.False(d.canAlign || d.canTakeoff);
		Assert.Equal(10, d.aircraftStatus);
	}
}
