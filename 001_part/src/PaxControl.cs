using UnityEngine;

[System.Serializable]
public class PaxControl : MonoBehaviour {
	public virtual void paxKill() { }
}
