/*
 * Sets the text of one command label; MenuCam sets the colour on textMesh directly.
 */
using UnityEngine;

[System.Serializable]
public class MenuLabel : MonoBehaviour {
	public TextMesh textMesh;

	public virtual void setText(string tText) { textMesh.text = tText; }
}
