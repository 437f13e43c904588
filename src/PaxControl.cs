using UnityEngine;

/// <summary>
/// The passengers of a gate's bus (its children), shown while the bus waits at the aircraft.
/// </summary>
[System.Serializable]
public class PaxControl : MonoBehaviour {
	public virtual void paxStart() { gameObject.SetActive(true); }
	public virtual void paxKill() { gameObject.SetActive(false); }
}
