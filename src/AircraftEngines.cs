using UnityEngine;

/// <summary>
/// The engines of one aircraft; AirportControl reads the first one's pitch and factor for the cockpit sounds.
/// </summary>
[System.Serializable]
public class AircraftEngines : MonoBehaviour {
	public EngineSound[] engines;

	public virtual void setRun(float tFactor, float tPitch, float tTime) {
		for(int i = 0; i < engines.Length; i++) engines[i].setRun(tFactor, tPitch, tTime);
	}
}
