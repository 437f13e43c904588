using UnityEngine;

public partial class AirportScene {
	void BuildSound() {
		GameObject voice = Make("Voice", new Vector3(0, -2000, 10));
		voice.AddComponent<AudioSource>().priority = 128;
		voice.AddComponent<AudioSource>().priority = 129;
		control.wndVoice = voice.AddComponent<VoiceControl>();
		control.wndVoice.labelBoxes = new TextMesh[] { Make<TextMesh>("Subtitle", new Vector3(0, -2000, 10)) };
		control.wndVoice.radioClips = new PilotVoice[0];
		control.sounds2D = Make<Sounds2D>("Sounds2D", Vector3.zero);
		control.weather = Make<DayControl>("Weather", Vector3.zero);
		control.rainVars = Make<RainVars>("Rain", Vector3.zero);
		control.rainAnimator = control.rainVars.gameObject.AddComponent<Animator>();
	}
}
