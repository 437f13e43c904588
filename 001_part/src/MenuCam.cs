using UnityEngine;

[System.Serializable]
public class MenuCam : MonoBehaviour {
	public virtual void SetProcess(System.Action<int> tProcess) { }
	public virtual void SetMenu(int tStatus, bool[] tStatusCheck, bool[] tEventCheck, bool tDanger) { }
}
