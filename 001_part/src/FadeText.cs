using UnityEngine;

/// <summary>A message (its object's text) shown for some seconds of game time, or for good when 0.</summary>
[System.Serializable]
public class FadeText : MonoBehaviour {
	float timer;

	public virtual void msgStart(int tSeconds) {
		timer = tSeconds;
		gameObject.SetActive(true);
	}
	public virtual void Update() {
		if(timer > 0) {
			timer -= Time.deltaTime;
			if(timer <= 0) gameObject.SetActive(false);
		}
	}
}
