using UnityEngine;

[System.Serializable]
public class LoadingBar : MonoBehaviour {
	public virtual void setFunction(System.Action tFunction) { }
	public virtual void Open() { }
	public virtual void setValue(float tValue) { }
}
