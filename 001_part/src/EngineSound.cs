using UnityEngine;

/// <summary>
/// One engine: its sound source and the pitch and power factor it runs at.
/// </summary>
[System.Serializable]
public class EngineSound {
	public AudioSource audioSource;
	public float runPitch, runFactor;
}
