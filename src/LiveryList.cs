/// <summary>
/// An aircraft of SceneData.aircraftData and one of its liveries.
/// </summary>
[System.Serializable]
public class LiveryList {
	public int aircraft, livery;

	public LiveryList(int tAircraft, int tLivery) {
		aircraft = tAircraft;
		livery = tLivery;
	}
}
