using UnityEngine;

[System.Serializable]
public class TitleBar : MonoBehaviour {
	public virtual void setValues() { }
}
