/*
 * Shows the new level's number under a localized heading for showTime seconds of game time, then
 * hides itself.
 */
using UnityEngine;

[System.Serializable]
public class LevelPass : MonoBehaviour {
	public TextMesh levelText;
	public float showTime = 4;
	float timer;

	public virtual void startAnimation(int tLevel) {
		levelText.text = MainVars.correctString("NEW LEVEL", "NOVO NÍVEL", "NUEVO NIVEL") + "\n" + tLevel;
		timer = showTime;
		gameObject.SetActive(true);
	}
	public virtual void Update() {
		timer -= Time.deltaTime;
		if(timer <= 0) gameObject.SetActive(false);
	}
}
