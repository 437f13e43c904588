using UnityEngine;

[System.Serializable]
public class FadeText : MonoBehaviour {
	public virtual void msgStart(int tSeconds) { }
}
