// Stand-in for the Unity engine: AudioClip, AudioSource and AudioListener (no sound, only timing).
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
		private readonly float clipLength;

		public AudioClip(string name, float length) {
			this.name = name;
			clipLength = length;
		}

		public float length { get { return clipLength; } }
	}

	public class AudioSource : Behaviour {
		[SerializeField] private AudioClip sourceClip;
		[SerializeField] private float sourceVolume = 1f;
		[SerializeField] private float sourcePitch = 1f;
		[SerializeField] private int sourcePriority = 128;
		[SerializeField] private bool sourceLoop;
		[SerializeField] private bool sourceMute;
		[SerializeField] private bool sourcePlayOnAwake;

		private bool playing;
		private float position;
		private readonly List<float> oneShotsLeft = new List<float>();

		public AudioClip clip { get { return sourceClip; } set { sourceClip = value; } }
		public float volume { get { return sourceVolume; } set { sourceVolume = Mathf.Clamp01(value); } }
		public float pitch { get { return sourcePitch; } set { sourcePitch = value; } }
		public int priority { get { return sourcePriority; } set { sourcePriority = value; } }
		public bool loop { get { return sourceLoop; } set { sourceLoop = value; } }
		public bool mute { get { return sourceMute; } set { sourceMute = value; } }
		public bool playOnAwake { get { return sourcePlayOnAwake; } set { sourcePlayOnAwake = value; } }

		public bool isPlaying { get { return playing || oneShotsLeft.Count > 0; } }

		public float time { get { return position; } set { position = value < 0f ? 0f : value; } }

		private bool CanPlay() {
			if (gameObject != null && (!enabled || !gameObject.activeInHierarchy)) {
				Debug.LogWarning("Can not play a disabled audio source (" + name + ")");
				return false;
			}
			return true;
		}

		public void Play() {
			if (sourceClip == null || !CanPlay()) return;
			playing = true;
			position = 0f;
		}

		public void Stop() {
			playing = false;
			position = 0f;
			oneShotsLeft.Clear();
		}

		public void Pause() { playing = false; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (clip == null || !CanPlay()) return;
			oneShotsLeft.Add(clip.length);
		}

		internal override void OnEngineAwake() {
			if (sourcePlayOnAwake && enabled) Play();
		}

		// Called by the host after LateUpdate with the frame's game seconds.
		internal void Advance(float deltaTime) {
			if (isPlaying && gameObject != null && (!enabled || !gameObject.activeInHierarchy)) {
				// A disabled or inactive source goes silent, as in the engine.
				Stop();
				return;
			}
			float rate = System.Math.Abs(sourcePitch);
			if (playing && sourceClip != null) {
				position += deltaTime * rate;
				if (position >= sourceClip.length) {
					if (sourceLoop && sourceClip.length > 0f) position %= sourceClip.length;
					else { playing = false; position = 0f; }
				}
			}
			for (int i = oneShotsLeft.Count - 1; i >= 0; i--) {
				oneShotsLeft[i] -= deltaTime * rate;
				if (oneShotsLeft[i] <= 0f) oneShotsLeft.RemoveAt(i);
			}
		}
	}

	public static class AudioListener {
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
