using UnityEngine;

/// <summary>
/// Set by the rain animation's clips: whether it rains, and whether the weather is dangerous.
/// </summary>
[System.Serializable]
public class RainVars : MonoBehaviour {
	public bool isRaining, isDanger;
}
