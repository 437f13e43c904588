/*
 * Fills the weather monitor. setWind writes the heading as three digits, the speed in knots and
 * the runway in use. precipitation names the current level and starts at no precipitation.
 */
using UnityEngine;

/// <summary>Runway 0 lands heading east (09), 1 west (27); airport 3 has snow for rain.</summary>
[System.Serializable]
public class Monitor2Engine : MonoBehaviour {
	public TextMesh windText, weatherText;

	public virtual void Start() { precipitation(0); }
	public virtual void setWind(float tHeading, float tSpeed, int tRunway) {
		// For example, a heading of 45.6 shows 046°, and runway 1 shows 27.
		windText.text = MainVars.correctString("WIND ", "VENTO ", "VIENTO ") + tHeading.ToString("000") + "° " + tSpeed.ToString("0") + " KT\n" + MainVars.correctString("RUNWAY ", "PISTA ", "PISTA ") + (tRunway == 0 ? "09" : "27");
	}
	public virtual void precipitation(int tLevel) {
		// Every level other than 0 and 1, negatives included, shows storm.
		if(tLevel == 0) weatherText.text = MainVars.correctString("NO PRECIPITATION", "SEM PRECIPITAÇÃO", "SIN PRECIPITACIÓN");
		else if(tLevel == 1 && MainVars.CurrentAirport == 3) weatherText.text = MainVars.correctString("SNOW", "NEVE", "NIEVE");
		else if(tLevel == 1) weatherText.text = MainVars.correctString("RAIN", "CHUVA", "LLUVIA");
		else weatherText.text = MainVars.correctString("STORM", "TEMPESTADE", "TORMENTA");
	}
}
