/*
 * Builds the play level at Start. It instantiates the current world's background prefab and the
 * current mountain's terrain prefab from Resources, then dispatches ON_LEVEL_LOADED. If a
 * ParallaxLayers object exists, it gets a height set for the mountain. Missing prefabs are only
 * logged, and a missing background also skips the layer positioning.
 */
using UnityEngine;
using Model;

public class LevelLoader : MonoBehaviour {

	public static Signal ON_LEVEL_LOADED = new Signal();

	// Use this for initialization
	void Start () {
		AddBackground();
		AddTerrain();
		ON_LEVEL_LOADED.Dispatch();
	}

	private void AddBackground() {
		string resource = ProgressModel.CurrentWorld + "Background";
		Object prefab = Resources.Load(resource, typeof(GameObject));
		GameObject world = prefab == null ? null : (GameObject)Instantiate(prefab);
		if (world == null) {
			Debug.Log(resource + " does not exist!");
			return;
		}

		// Keeps the prefab's x and y but forces z to -10.
		world.transform.position = new Vector3(world.transform.position.x, world.transform.position.y, -10);

		GameObject layers = GameObject.Find("ParallaxLayers");
		if (layers != null) {
			PositionBackgroundLayers(layers);
		}
	}

	private void AddTerrain() {
		// The level suffix is the mountain's enum number with its first digit removed. For
		// example, the Grass world and a value of 12 load "Grass_2".
		string resource = ProgressModel.CurrentWorld + "_" + ((int)ProgressModel.CurrentMountain).ToString().Remove(0, 1);
		// Trailer ignores that naming and loads its own prefab.
		if (ProgressModel.CurrentMountain == Mountain.Trailer) {
			resource = "TrailerLevel";
		}
		Debug.Log("Load Level: " + resource);
		Object prefab = Resources.Load(resource, typeof(GameObject));
		GameObject level = prefab == null ? null : (GameObject)Instantiate(prefab);
		// A missing terrain is logged as an error, and Start still dispatches ON_LEVEL_LOADED
		// afterwards.
		if (level == null) {
			Debug.LogError(resource + " does not exist!");
		}
	}

	private string GetTerrainFileName(Mountain m) {
		switch (m) {
		case Mountain.Tutorial:		return "Grass_1";
		case Mountain.Eagle:		return "Grass_2";
		case Mountain.Elk:			return "Grass_3";
		case Mountain.Tiger:		return "Grass_4";
		case Mountain.Dragon:		return "Grass_5";
		case Mountain.Fox:			return "Snow_1";
		case Mountain.Owl:			return "Snow_2";
		case Mountain.Wolf:			return "Snow_3";
		case Mountain.Bear:			return "Snow_4";
		}
		return "Grass_1";
	}

	/// <summary>
	/// Mountains not listed leave y at 0.
	/// </summary>
	private void PositionBackgroundLayers(GameObject layers) {
		float y = 0;
		switch (ProgressModel.CurrentMountain) {
		case Mountain.Trailer:		y = -536f; break;

		case Mountain.Tutorial:		y = -536f; break;
		case Mountain.Eagle: 		y = -544f; break;
		case Mountain.Elk: 			y = -540f; break;
		case Mountain.Tiger: 		y = -546f; break;
		case Mountain.Dragon: 		y = -550f; break;
		case Mountain.Fox: 			y = -549f; break;
		case Mountain.Owl: 			y = -544f; break;
		case Mountain.Wolf: 		y = -550f; break;
		case Mountain.Bear: 		y = -548f; break;

		case Mountain.Scarab:		y = -558f; break;
		case Mountain.Scorpion:		y = -553f; break;
		case Mountain.Spider:		y = -556f; break;
		case Mountain.Jackal:		y = -541f; break;
		case Mountain.Gecko:		y = -563f; break;
		case Mountain.Snake:		y = -560f; break;
		case Mountain.Raptor:		y = -553f; break;
		case Mountain.Rex:			y = -584f; break;
		}
		layers.transform.localPosition = new Vector3(layers.transform.localPosition.x, y, layers.transform.localPosition.z);
	}
}
