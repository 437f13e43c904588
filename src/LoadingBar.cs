/*
 * Scales bar along x from 0 to 1 and shows the same fraction as a percentage. While it is active,
 * every frame runs the function from setFunction, so that function must be set before Open.
 */
using UnityEngine;

[System.Serializable]
public class LoadingBar : MonoBehaviour {
	public Transform bar;
	public TextMesh label;
	System.Action loadFunction;

	public virtual void setFunction(System.Action tFunction) { loadFunction = tFunction; }
	public virtual void Open() {
		setValue(0);
		gameObject.SetActive(true);
	}
	public virtual void Update() { loadFunction(); }
	public virtual void setValue(float tValue) {
		bar.localScale = new Vector3(tValue, 1, 1);
		// For example, 0.456 shows 46%.
		label.text = MainVars.correctString("LOADING ", "CARREGANDO ", "CARGANDO ") + (tValue * 100).ToString("0") + "%";
	}
}
