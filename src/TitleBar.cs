using UnityEngine;

/// <summary>
/// The top bar: the level, its aircraft of MaxAircraft, its misses of MaxMissed and the coins.
/// </summary>
[System.Serializable]
public class TitleBar : MonoBehaviour {
	public TextMesh levelText, aircraftText, missedText, cashText;

	public virtual void setValues() {
		LevelData data = MainVars.AirportData[MainVars.CurrentAirport];
		levelText.text = MainVars.correctString("LEVEL ", "NÍVEL ", "NIVEL ") + data.CurrentLevel;
		aircraftText.text = MainVars.correctString("AIRCRAFT ", "AERONAVES ", "AVIONES ") + (data.LevelAircrafts + data.CurrentAircrafts) + "/" + data.MaxAircraft;
		missedText.text = MainVars.correctString("MISSED ", "ARREMETIDAS ", "FALLIDOS ") + data.CurrentMissed + "/" + data.MaxMissed;
		cashText.text = MainVars.getCash().ToString("0");
	}
}
