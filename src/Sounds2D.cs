using UnityEngine;

/// <summary>
/// The cockpit's sounds while the interior view is open: each list follows the viewed position.
/// </summary>
[System.Serializable]
public class Sounds2D : MonoBehaviour {
	public Engine2DList[] soundList;

	public virtual void setParams(int tEngineType, int tViewIndex, float tSpeed, float tPitch, bool tOnFlight, float tFactor, bool tStart) {
		for(int i = 0; i < soundList.Length; i++) {
			soundList[i].setParams(tEngineType, tViewIndex, tSpeed, tPitch, tFactor);
			if(tStart && soundList[i].isOnTouch) soundList[i].setPlay();
		}
	}
	public virtual void setMute() {
		for(int i = 0; i < soundList.Length; i++) soundList[i].setStop();
	}
}
