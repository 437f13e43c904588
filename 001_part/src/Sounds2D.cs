using UnityEngine;

[System.Serializable]
public class Sounds2D : MonoBehaviour {
	public Engine2DList[] soundList;

	public virtual void setParams(int tEngineType, int tViewIndex, float tSpeed, float tPitch, bool tOnFlight, float tFactor, bool tStart) { }
	public virtual void setMute() { }
}
