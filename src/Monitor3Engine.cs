/*
 * Builds the tower's flight board, one line per flight. dataClear empties it, and each dataAdd
 * appends the flight code, the same status text the aircraft list uses and, when set, a delayed
 * mark.
 */
using UnityEngine;

[System.Serializable]
public class Monitor3Engine : MonoBehaviour {
	public TextMesh board;

	public virtual void dataClear() { board.text = string.Empty; }
	public virtual void dataAdd(string tCode, string tName, Texture2D tIcon, int tStatus, bool tCanLand, string tGateName, bool tDelayed) {
		string line = tCode + "  " + VerticalList3D.statusText(tStatus, tCanLand, tGateName);
		if(tDelayed) line += "  " + MainVars.correctString("DELAYED", "ATRASADO", "RETRASADO");
		// The newline goes only between lines, so the board never starts or ends with one.
		board.text += (board.text.Length > 0 ? "\n" : string.Empty) + line;
	}
}
