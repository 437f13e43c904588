// Stand-in for the Unity engine: AudioClip, AudioSource and AudioListener (no sound, only timing).
using System;

namespace UnityEngine {
	public class AudioClip : Object {
		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}

		public float length { get; }
	}

	// Plays its clip for the clip's length (at its pitch), or on and on when looping.
	public class AudioSource : Component {
		float level = 1f;

		public AudioClip clip { get; set; }
		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
		public float pitch { get; set; } = 1f;
		public int priority { get; set; } = 128;
		public bool loop { get; set; }
		[field: NonSerialized] public bool isPlaying { get; private set; }
		[field: NonSerialized] public float time { get; set; }

		public void Play() {
			if (clip == null || !gameObject.activeInHierarchy) return;
			isPlaying = true;
			time = 0f;
		}

		public void Stop() {
			isPlaying = false;
			time = 0f;
		}

		// Called by the host after LateUpdate with the frame's game seconds.
		internal void Advance(float deltaTime) {
			if (!isPlaying || clip == null) return;
			if (!gameObject.activeInHierarchy) Stop();
			else if ((time += deltaTime * Math.Abs(pitch)) >= clip.length) {
				if (loop && clip.length > 0f) time %= clip.length;
				else Stop();
			}
		}
	}

	public static class AudioListener {
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
