/*
 * Reskins every child sprite for the current world. It removes each occurrence of grass, snow,
 * sand or magma from the sprite's name, then puts the lower-case world name in front. For example,
 * "sand_rock" becomes "grass_rock" in the Grass world.
 */
using UnityEngine;
using Model;
public class WorldSkinnableObject : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		foreach (tk2dSprite sprite in sprites) {
			string sName = sprite.CurrentSprite.name;
			sName = sName.Replace("grass", string.Empty);
			sName = sName.Replace("snow", string.Empty);
			sName = sName.Replace("sand", string.Empty);
			sName = sName.Replace("magma", string.Empty);
			sName = sName.Insert(0, ProgressModel.CurrentWorld.ToString().ToLower());
			sprite.SetSprite(sName);
		}
	}
	
}
