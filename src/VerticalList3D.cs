/*
 * ListFill rebuilds the rows from the template and calls item(n) for each new row, so the caller
 * fills it through the set methods; it then places the rows and calls filled. top is the first
 * shown row. setPosition scrolls just far enough to show a row and moves the selection mark to it.
 * placeRows hides the rows outside the window and stacks the rest rowHeight apart. A tap on a row
 * calls click with its index unless a window is open or the game is paused.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The aircraft list, seen by its own camera: rows "Row" + index cloned from rowTemplate, visibleRows
/// of them shown downward from the top row. A row's parts: Name, Model, Status, Timer (TextMesh),
/// Icon (Renderer), the marks Delayed, Alert and Selected.
/// </summary>
[System.Serializable]
public class VerticalList3D : MonoBehaviour {
	public bool refreshing;
	public Camera listCamera;
	public GameObject rowTemplate;
	public float rowHeight = 1;
	public int visibleRows = 8;
	/// <summary>
	/// Indexed by status number 0 to 16, with 14 and 15 giving the same text. The three arrays must
	/// keep the same length and order.
	/// </summary>
	static string[] english = { "APPROACH", "GO AROUND", "TAXI", "HOLD SHORT", "WAITING GATE", "PARKED", "READY PUSHBACK", "PUSHBACK", "READY TAXI", "TAXI RUNWAY", "READY TAKEOFF", "LINING UP", "IN POSITION", "TAKEOFF", "DEPARTED", "DEPARTED", "CRASHED" };
	static string[] portuguese = { "APROXIMAÇÃO", "ARREMETIDA", "TAXIANDO", "AGUARDANDO CRUZAR", "AGUARDANDO PORTÃO", "ESTACIONADO", "PRONTO PUSHBACK", "PUSHBACK", "PRONTO TAXI", "TAXI PISTA", "PRONTO DECOLAR", "ALINHANDO", "EM POSIÇÃO", "DECOLANDO", "PARTIU", "PARTIU", "ACIDENTE" };
	static string[] spanish = { "APROXIMACIÓN", "MOTOR Y AL AIRE", "RODANDO", "ESPERANDO CRUZAR", "ESPERANDO PARKING", "ESTACIONADO", "LISTO PUSHBACK", "PUSHBACK", "LISTO RODAR", "RODAR PISTA", "LISTO DESPEGAR", "ALINEANDO", "EN POSICIÓN", "DESPEGANDO", "SALIÓ", "SALIÓ", "ACCIDENTE" };
	List<GameObject> rows = new List<GameObject>();
	InputData inputData = new InputData(true, true);
	System.Action<int> click, item;
	System.Action filled;
	int top;

	/// <summary>The status text of a row and of the tower's flight board.</summary>
	public static string statusText(int tStatus, bool tCanLand, string tGateName) {
		// Status 0 with tCanLand replaces APPROACH. Statuses 2 and 5 add the gate name when there
		// is one, so TAXI becomes TAXI B2.
		if(tStatus == 0 && tCanLand) return MainVars.correctString("CLEARED TO LAND", "AUTORIZADO POUSO", "AUTORIZADO ATERRIZAR");
		string result = MainVars.correctString(english[tStatus], portuguese[tStatus], spanish[tStatus]);
		if((tStatus == 2 || tStatus == 5) && !string.IsNullOrEmpty(tGateName)) result += " " + tGateName;
		return result;
	}
	public virtual void SetProcess(System.Action<int> tClick, System.Action<int> tItem, System.Action tFilled) {
		click = tClick;
		item = tItem;
		filled = tFilled;
	}
	public virtual void ListFill(int tCount, bool tKeepPosition) {
		refreshing = true;
		Clear();
		// With tKeepPosition the old top row stays even if the new list is shorter; placeRows then
		// shows whatever rows fall in the window.
		if(!tKeepPosition) top = 0;
		for(int n = 0; n < tCount; n++) {
			GameObject row = Instantiate(rowTemplate);
			row.name = "Row" + n;
			rows.Add(row);
			// item runs after the row is added, so the set methods it calls can already reach row
			// n.
			item(n);
		}
		placeRows();
		refreshing = false;
		// filled is optional, but item and click must be set through SetProcess before use.
		if(filled != null) filled();
	}
	public virtual void Clear() {
		for(int n = 0; n < rows.Count; n++) Destroy(rows[n]);
		rows.Clear();
	}
	// Scrolls the row into view and moves the selection mark to it.
	public virtual void setPosition(int tIndex) {
		if(tIndex < top) top = tIndex;
		// For example, with 8 visible rows and top at 0, index 10 gives top = 10 - 8 + 1 = 3,
		// which shows rows 3 to 10.
		if(tIndex >= top + visibleRows) top = tIndex - visibleRows + 1;
		for(int n = 0; n < rows.Count; n++) setIndex(n, n == tIndex);
		placeRows();
	}
	void placeRows() {
		for(int n = 0; n < rows.Count; n++) {
			rows[n].SetActive(n >= top && n < top + visibleRows);
			// Positions are measured from the template's world position: row top sits on it, and
			// row top+2 sits two rowHeights below. Hidden rows above top are placed upward.
			rows[n].transform.position = rowTemplate.transform.position + Vector3.down * rowHeight * (n - top);
		}
	}
	/// <summary>
	/// Every row needs children with exactly the names asked for here and in mark.
	/// </summary>
	TextMesh text(int tIndex, string tName) { return (TextMesh)rows[tIndex].transform.Find(tName).GetComponent("TextMesh"); }
	void mark(int tIndex, string tName, bool tShow) { rows[tIndex].transform.Find(tName).gameObject.SetActive(tShow); }
	public virtual void setName(int tIndex, string tName) { text(tIndex, "Name").text = tName; }
	public virtual void setModel(int tIndex, string tModel) { text(tIndex, "Model").text = tModel; }
	public virtual void setCompany(int tIndex, Texture2D tIcon) { rows[tIndex].transform.Find("Icon").GetComponent<Renderer>().material.mainTexture = tIcon; }
	public virtual void setFlightFlag(int tIndex, int tStatus, bool tCanLand, string tGateName) { text(tIndex, "Status").text = statusText(tStatus, tCanLand, tGateName); }
	public virtual void setFlightStatus(int tIndex, bool tDelayed) { mark(tIndex, "Delayed", tDelayed); }
	public virtual void setAlert(int tIndex, bool tAlert) { mark(tIndex, "Alert", tAlert); }
	public virtual void setIndex(int tIndex, bool tSelected) { mark(tIndex, "Selected", tSelected); }
	// The service time left shows while the aircraft is parked.
	public virtual void setTimer(int tIndex, int tStatus, float tTime, float tMaxTime) {
		// For example, 125.3 seconds left rounds up to 126 and shows 2:06; any status other than 5
		// clears the timer.
		int left = Mathf.CeilToInt(tMaxTime - tTime);
		text(tIndex, "Timer").text = tStatus == 5 ? (left / 60) + ":" + (left % 60).ToString("00") : string.Empty;
	}

	public virtual void Update() {
		if(!MainVars.WindowLocked && !MainVars.GamePaused && inputData.getButtonDown()) {
			Ray ray = listCamera.ScreenPointToRay(inputData.getPosition());
			RaycastHit hit;
			// Rows are matched by the names Row0, Row1 and so on, which ListFill sets. A hit on a
			// child of a row has a different name and gives no click.
			if(Physics.Raycast(ray.origin, ray.direction, out hit, 1000)) for(int n = 0; n < rows.Count; n++) if(hit.transform.name == rows[n].name) click(n);
		}
	}
}
