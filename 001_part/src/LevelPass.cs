using UnityEngine;

[System.Serializable]
public class LevelPass : MonoBehaviour {
	public virtual void startAnimation(int tLevel) { }
}
