using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One aircraft type of SceneData.
/// </summary>
[System.Serializable]
public class AircraftData {
	public List<AircraftLiveries> liveries = new List<AircraftLiveries>();
	/// <summary>0 and 1 use gates of type 0, 1 and 2 type 1, 3 type 2; 3 speaks as heavy.</summary>
	public int landingType;
	public float incomeLand;
	/// <summary>The template in AirportControl.mainMeshes.</summary>
	public int meshIndex;
	public float camDistance, camHeight;
	public Texture lightMap, landingMap;
}
