/*
 * Builds the audio and weather objects: the radio voice rig at the window camera, the cockpit
 * sound list, the sun and airport lights, the rain, and one-shot effect sources under control.
 * Sound2D turns a flat list of numbers into per-position volume and pitch curves, four values per
 * position. RainClip watches the rain animator's triggers and drives the RainVars flags for a set
 * time.
 */
using UnityEngine;

public partial class AirportScene {
	public RainClip rainClip;

	void BuildSound() {
		// Placed 10 units in front of the window rig at (0, -2000, 0).
		GameObject voice = Make("Voice", new Vector3(0, -2000, 10));
		// Unity gives lower priority values precedence, so the voice source at 128 outranks the
		// looping hiss at 129.
		voice.AddComponent<AudioSource>().priority = 128;
		AudioSource hiss = voice.AddComponent<AudioSource>();
		hiss.priority = 129;
		hiss.clip = new AudioClip("RadioHiss", 1);
		hiss.loop = true;
		VoiceControl wndVoice = control.wndVoice = voice.AddComponent<VoiceControl>();
		wndVoice.labelBoxes = new TextMesh[] { Make<TextMesh>("Subtitle", ScreenSpot(new Vector3(0, -2000, 0), 480, 250)) };
		wndVoice.numberClips = new PilotVoice[] { Voice("Number", 10) };
		wndVoice.radioClips = new PilotVoice[] { Voice("Radio", 16) };
		wndVoice.companyClips = new PilotVoice[] { Voice("Company", 6) };
		wndVoice.radioHeavy = new AudioClip[] { new AudioClip("Heavy", 0.5f) };
		// Engine2DList curves per cockpit position (0 cockpit, 1 cabin): volume from, to; pitch from, to.
		control.sounds2D = Make<Sounds2D>("Sounds2D", Vector3.zero);
		control.sounds2D.soundList = new Engine2DList[] {
			Sound2D("Engine0", true, false, 0, 0.4f, 0.8f, 1, 1, 0.6f, 1, 1, 1),
			Sound2D("Engine1", true, false, 1, 0.5f, 0.9f, 1, 1, 0.7f, 1, 1, 1),
			Sound2D("Wind", false, false, -1, 0, 0.6f, 0.8f, 1.2f, 0, 0.3f, 0.8f, 1.2f),
			Sound2D("Panel", false, true, -1, 0.5f, 0.5f, 1, 1, 0.2f, 0.2f, 1, 1)
		};
		control.weather = Make<DayControl>("Weather", Vector3.zero);
		control.weather.sunLight = Make<Light>("Sun", new Vector3(0, 500, 0));
		control.weather.airportLights = new GameObject[] { Make<Light>("ApronLights", new Vector3(0, 15, 180)).gameObject, Make<Light>("RunwayLights", new Vector3(0, 1, 0)).gameObject };
		control.rainVars = Make<RainVars>("Rain", Vector3.zero);
		control.rainAnimator = control.rainVars.gameObject.AddComponent<Animator>();
		rainClip = control.rainVars.gameObject.AddComponent<RainClip>();
		rainClip.rainVars = control.rainVars;
		rainClip.animator = control.rainAnimator;
		control.cashSnd = Effect("Cash");
		control.coinsSnd = Effect("Coins");
		control.dangerSnd = Effect("Danger");
		control.crashSnd = Effect("Crash");
	}

	static PilotVoice Voice(string name, int count) {
		PilotVoice voice = new PilotVoice();
		voice.voice = new AudioClip[count];
		for(int i = 0; i < count; i++) voice.voice[i] = new AudioClip(name + i, 0.5f);
		return voice;
	}

	AudioSource Effect(string name) {
		AudioSource source = Make<AudioSource>(name + "Snd", Vector3.zero, control.transform);
		source.clip = new AudioClip(name, 1);
		return source;
	}

	/// <summary>
	/// A negative type marks the sound for all aircraft; otherwise type is stored as aircraftType.
	/// </summary>
	Engine2DList Sound2D(string name, bool engine, bool touch, int type, params float[] curves) {
		Engine2DList list = new Engine2DList();
		list.audioSource = Make<AudioSource>(name, Vector3.zero, control.sounds2D.transform);
		list.audioSource.clip = new AudioClip(name, 2);
		list.audioSource.loop = true;
		list.isEngine = engine;
		list.isOnTouch = touch;
		list.allAircraft = type < 0;
		list.aircraftType = type;
		// One entry per four curve values, so eight values give two entries; integer division
		// drops any leftover values. For Engine0, entry 0 has volume 0.4 to 0.8 and pitch 1 to 1.
		list.soundData = new Engine2DData[curves.Length / 4];
		for(int i = 0; i < list.soundData.Length; i++) {
			list.soundData[i] = new Engine2DData();
			list.soundData[i].volumeData = Curve(curves[i * 4], curves[i * 4 + 1]);
			list.soundData[i].pitchData = Curve(curves[i * 4 + 2], curves[i * 4 + 3]);
		}
		return list;
	}

	static Engine2DVars Curve(float from, float to) {
		Engine2DVars curve = new Engine2DVars();
		curve.minValue = from;
		// Every curve shares a maxSpeed of 150; only the end values differ.
		curve.maxSpeed = 150;
		curve.maxValue = to;
		return curve;
	}

	/// <summary>
	/// Plays the rain animation's part: a trigger that AirportControl sets on the animator makes it
	/// rain for rainTime seconds ("Storm" is dangerous weather).
	/// </summary>
	public class RainClip : MonoBehaviour {
		public Animator animator;
		public RainVars rainVars;
		public float rainTime = 60;
		int played;
		float timeLeft;

		void Update() {
			// A growing trigger count means new triggers. Only the latest one decides isDanger,
			// and each new trigger restarts the full rainTime.
			if(played < animator.triggers.Count) {
				played = animator.triggers.Count;
				rainVars.isRaining = true;
				rainVars.isDanger = animator.triggers[played - 1] == "Storm";
				timeLeft = rainTime;
			} else if(rainVars.isRaining) {
				// The countdown runs only on frames with no new trigger; at zero both flags clear
				// together.
				timeLeft -= Time.deltaTime;
				if(timeLeft <= 0) rainVars.isRaining = rainVars.isDanger = false;
			}
		}
	}
}
