using UnityEngine;

/// <summary>
/// The airport's daylight and lights. weatherState: 0 day, 1 dusk, 2 night, 3 by the hour in
/// weatherTime (0..24); weatherLights: 0 on when dark or raining, 1 always on, 2 always off.
/// </summary>
[System.Serializable]
public class DayControl : MonoBehaviour {
	public GameObject[] airportLights;
	public Light sunLight;
	public float[] sunIntensity = { 1f, 0.5f, 0.15f };
	public float rainFactor = 0.5f;
	int dayState, lightsMode;
	bool isRaining;

	public virtual void startWeather() {
		LevelData data = MainVars.AirportData[MainVars.CurrentAirport];
		dayState = data.weatherState;
		if(dayState == 3) dayState = (data.weatherTime < 6 || data.weatherTime >= 20) ? 2 : (data.weatherTime < 8 || data.weatherTime >= 18) ? 1 : 0;
		lightsMode = data.weatherLights;
		isRaining = false;
		setLights();
	}
	public virtual bool lightStatus() {
		return lightsMode == 1 || (lightsMode == 0 && (dayState > 0 || isRaining));
	}
	public virtual int aircraftLights() {
		return MainVars.AirportData[MainVars.CurrentAirport].aircraftLights;
	}
	// Tyre smoke is grey in proportion to the daylight.
	public virtual Color smokeColor() {
		float value = 0.3f + 0.7f * sunLight.intensity;
		return new Color(value, value, value);
	}
	public virtual void startRain() {
		isRaining = true;
		setLights();
	}
	public virtual void stopRain() {
		isRaining = false;
		setLights();
	}
	public virtual void clearLights() {
		for(int i = 0; i < airportLights.Length; i++) airportLights[i].SetActive(false);
	}
	void setLights() {
		for(int i = 0; i < airportLights.Length; i++) airportLights[i].SetActive(lightStatus());
		sunLight.intensity = sunIntensity[dayState] * (isRaining ? rainFactor : 1);
	}
}
