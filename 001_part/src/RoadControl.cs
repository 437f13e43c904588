using UnityEngine;

[System.Serializable]
public class RoadControl : MonoBehaviour {
	public bool killAll;
}
