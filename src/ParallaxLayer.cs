/*
 * Provides width and visibility helpers for a set of parallax objects seen by a dedicated camera.
 * Awake replaces a null object list with an empty array and then reads its first and last entries.
 */
using UnityEngine;

public class ParallaxLayer : MonoBehaviour {
	public Camera dedicatedCamera;

	private float _layerWidth;

	public GameObject[] objects = null;

	public float repeatSpacingX = 5f;
	
	// Use this for initialization
	void Awake () {
		if(objects == null)
			objects = new GameObject[0];

		var first = objects[0];
		var last = objects[objects.Length-1];
	}

	void Reset ()
	{
	}

	/// <summary>
	/// Finds the object with the largest x, starting from -1000, and returns that x plus its full
	/// renderer width.
	/// </summary>
	float GetFurthestWidth()
	{
		GameObject best = objects[0];
		float furthest = -1000;
		
		for(int i = 0; i < objects.Length; i++)
		{
			GameObject ob = objects[i];
			
			if(ob.transform.position.x > furthest)
			{
				furthest = ob.transform.position.x;
				best = ob;
			}
		}

		return best.transform.position.x + best.GetComponent<tk2dSprite>().renderer.bounds.size.x;
	}

	float GetObjectWidth(GameObject go)
	{
		// Halves the sprite bounds, so this returns half the sprite's width.
		Vector3 size2D = (go.GetComponent<tk2dSprite>().GetBounds().size) / 2;
		return size2D.x;
	}

	bool ObjectIsOffScreen(GameObject obj)
	{
		var halfWidth = GetObjectWidth(obj);
		// Tests the point at position plus half width; a screen x below 0 means that point has
		// passed the camera's left edge.
		var screenPos = dedicatedCamera.WorldToScreenPoint(obj.transform.position + new Vector3(halfWidth, 0, 0));

		return screenPos.x < 0;
	}
	
	// helper function to get camera width/height
	float cameraHeight()
	{
		// Orthographic size is half the view height, hence the doubling.
		return 2f * dedicatedCamera.orthographicSize;
	}
	
	float cameraWidth()
	{
		return cameraHeight() * dedicatedCamera.aspect;
	}
}
