using UnityEngine;

[System.Serializable]
public class FadeControl : MonoBehaviour {
	public virtual void setFunction(System.Action tFunction) { }
	public virtual void fadeOut() { }
}
