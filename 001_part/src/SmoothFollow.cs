using UnityEngine;

[System.Serializable]
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10, height = 5;
}
