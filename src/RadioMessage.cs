/// <summary>
/// A radio call's text in the player's language; idOnFinal puts the flight after the text.
/// </summary>
[System.Serializable]
public class RadioMessage {
	public string messageText;
	public bool idOnFinal;

	public RadioMessage(int tIndex, string tEnglish, string tPortuguese, string tSpanish, bool tIdOnFinal) {
		messageText = MainVars.correctString(tEnglish, tPortuguese, tSpanish);
		idOnFinal = tIdOnFinal;
	}
}
