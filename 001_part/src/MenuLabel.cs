using UnityEngine;

[System.Serializable]
public class MenuLabel : MonoBehaviour {
	public virtual void setText(string tText) { }
}
