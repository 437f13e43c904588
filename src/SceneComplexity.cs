using UnityEngine;

/// <summary>
/// A scene object that is shown only when the static density setting reaches its complexity.
/// </summary>
[System.Serializable]
public class SceneComplexity {
	public GameObject sceneObject;
	public int sceneComplexity;
}
