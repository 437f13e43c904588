/*
 * Once fadeOut starts it, fades a renderer from clear to black over fadeTime seconds, then calls
 * the function from setFunction.
 */
using UnityEngine;

[System.Serializable]
public class FadeControl : MonoBehaviour {
	public Renderer fadeRenderer;
	public float fadeTime = 1;
	System.Action fadeFunction;
	float fadeValue;

	public virtual void setFunction(System.Action tFunction) { fadeFunction = tFunction; }
	public virtual void fadeOut() {
		fadeValue = 0;
		fadeRenderer.material.color = Color.clear;
		gameObject.SetActive(true);
	}
	public virtual void Update() {
		if(fadeValue < 1) {
			// Real time: the game may be paused.
			fadeValue = Mathf.Min(fadeValue + Time.unscaledDeltaTime / fadeTime, 1);
			fadeRenderer.material.color = new Color(0, 0, 0, fadeValue);
			if(fadeValue == 1) fadeFunction();
		}
	}
}
