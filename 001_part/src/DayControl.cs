using UnityEngine;

[System.Serializable]
public class DayControl : MonoBehaviour {
	public virtual void startWeather() { }
	public virtual bool lightStatus() { return false; }
	public virtual int aircraftLights() { return 0; }
	public virtual Color smokeColor() { return Color.white; }
	public virtual void startRain() { }
	public virtual void stopRain() { }
	public virtual void clearLights() { }
}
