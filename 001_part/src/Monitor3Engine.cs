using UnityEngine;

[System.Serializable]
public class Monitor3Engine : MonoBehaviour {
	public virtual void dataClear() { }
	public virtual void dataAdd(string tCode, string tName, Texture2D tIcon, int tStatus, bool tCanLand, string tGateName, bool tDelayed) { }
}
