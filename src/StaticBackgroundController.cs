/*
 * Picks the sky sprite for the current world, named as the lower-case world name plus a suffix
 * whose separator differs for the Grass world.
 */
using UnityEngine;
using Model;

public class StaticBackgroundController: MonoBehaviour {

	private tk2dSprite bg;

	// Use this for initialization
	void Awake () {
		bg = GetComponent<tk2dSprite>();
		string gap = (ProgressModel.CurrentWorld == World.Grass) ? "-level_sky" : "-level-sky";
		bg.SetSprite(ProgressModel.CurrentWorld.ToString().ToLower() + gap);
	}
}
