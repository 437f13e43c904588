using UnityEngine;

[System.Serializable]
public class VerticalList3D : MonoBehaviour {
	public bool refreshing;

	/// <summary>The status text of a row and of the tower's flight board.</summary>
	public static string statusText(int tStatus, bool tCanLand, string tGateName) { return string.Empty; }
	public virtual void SetProcess(System.Action<int> tClick, System.Action<int> tItem, System.Action tFilled) { }
	public virtual void ListFill(int tCount, bool tKeepPosition) { }
	public virtual void Clear() { }
	public virtual void setPosition(int tIndex) { }
	public virtual void setName(int tIndex, string tName) { }
	public virtual void setModel(int tIndex, string tModel) { }
	public virtual void setCompany(int tIndex, Texture2D tIcon) { }
	public virtual void setFlightFlag(int tIndex, int tStatus, bool tCanLand, string tGateName) { }
	public virtual void setFlightStatus(int tIndex, bool tDelayed) { }
	public virtual void setAlert(int tIndex, bool tAlert) { }
	public virtual void setIndex(int tIndex, bool tSelected) { }
	public virtual void setTimer(int tIndex, int tStatus, float tTime, float tMaxTime) { }
}
