using UnityEngine;

/// <summary>
/// One pilot's set of clips.
/// </summary>
[System.Serializable]
public class PilotVoice {
	public AudioClip[] voice;
}
