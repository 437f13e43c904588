/*
 * Shows its object from msgStart and hides it once the given seconds of game time have run down.
 */
using UnityEngine;

[System.Serializable]
public class FadeText : MonoBehaviour {
	// 0: shown until the scene ends.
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
