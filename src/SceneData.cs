using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The aircraft types of the airport scene with their liveries.
/// </summary>
[System.Serializable]
public class SceneData : MonoBehaviour {
	public List<AircraftData> aircraftData = new List<AircraftData>();
}
