using UnityEngine;

/// <summary>
/// One engine: its sound source and the pitch and power factor it runs at.
/// </summary>
[System.Serializable]
public class EngineSound {
	public AudioSource audioSource;
	public float runPitch, runFactor;

	/// <summary>Spools toward the factor and pitch of the phase; the sound stops when the engine is off.</summary>
	public virtual void setRun(float tFactor, float tPitch, float tTime) {
		runFactor = Mathf.MoveTowards(runFactor, tFactor, tTime * 0.5f);
		runPitch = Mathf.MoveTowards(runPitch, tPitch, tTime * 0.5f);
		audioSource.volume = runFactor;
		audioSource.pitch = runPitch;
		if(runFactor > 0 && !audioSource.isPlaying) audioSource.Play();
		else if(runFactor == 0 && audioSource.isPlaying) audioSource.Stop();
	}
}
