using UnityEngine;

[System.Serializable]
public class Monitor2Engine : MonoBehaviour {
	public virtual void setWind(float tHeading, float tSpeed, int tRunway) { }
	public virtual void precipitation(int tLevel) { }
}
