/// <summary>
/// From this level on the airport needs this many gates.
/// </summary>
[System.Serializable]
public class GateTable {
	public int Level;
	public int Gates;
}
