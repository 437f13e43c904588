using UnityEngine;

/// <summary>
/// Builds the airport scene in code, as the engine loads it from the scene file: the objects,
/// their scripts and every field wired. Each part of the scene is built in its own file.
/// </summary>
public partial class AirportScene {
	public AirportControl control;
	public GameObject controlObject;
	/// <summary>The ids of the scene's AchievementData, as the game's achievements are set up on the service.</summary>
	public static readonly string[] AchievementIds = { "ACH_TOTAL_50", "ACH_GAME_10", "ACH_LEVEL_UP" };

	public static AirportScene Build() {
		AirportScene scene = new AirportScene();
		scene.controlObject = new GameObject("AirportControl");
		scene.control = scene.controlObject.AddComponent<AirportControl>();
		scene.BuildScreen();
		scene.BuildWindows();
		scene.BuildSound();
		scene.BuildAirport();
		scene.BuildVehicles();
		scene.control.achievementData = new AchievementData[] { Achievement(0, 50, AchievementIds[0]), Achievement(2, 10, AchievementIds[1]), Achievement(6, 1, AchievementIds[2]) };
		return scene;
	}

	static AchievementData Achievement(int dataType, float maxValue, string id) {
		AchievementData data = new AchievementData();
		data.dataType = dataType;
		data.maxValue = maxValue;
		data.androidID = id;
		data.iosID = id;
		data.completed = false;
		return data;
	}

	/// <summary>A new object at a world position, under a parent when one is given.</summary>
	public static GameObject Make(string name, Vector3 position, Transform parent = null) {
		GameObject made = new GameObject(name);
		if(parent != null) made.transform.SetParent(parent, false);
		made.transform.position = position;
		return made;
	}

	/// <summary>A new object with a component of type T.</summary>
	public static T Make<T>(string name, Vector3 position, Transform parent = null) where T : Component {
		return Make(name, position, parent).AddComponent<T>();
	}

	/// <summary>A tappable box of the given size.</summary>
	public static BoxCollider Box(GameObject target, Vector3 size) {
		BoxCollider box = target.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}
}
