/// <summary>
/// A radio call waiting in VoiceControl's queue.
/// </summary>
[System.Serializable]
public class VoiceBuffer {
	public bool isHeavy, played;
	public int voice, company, message;
	public string flight;

	public VoiceBuffer(bool tHeavy, int tVoice, int tCompany, string tFlight, int tMessage) {
		isHeavy = tHeavy;
		voice = tVoice;
		company = tCompany;
		flight = tFlight;
		message = tMessage;
	}
}
