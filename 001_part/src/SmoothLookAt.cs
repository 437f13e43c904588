using UnityEngine;

[System.Serializable]
public class SmoothLookAt : MonoBehaviour {
	public Transform target;
}
