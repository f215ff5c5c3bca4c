/*
 * Scrolls child cloud sprites leftward each physics step and moves any that fall far enough behind
 * a parallax camera over to its right side, so the clouds form an endless band. Awake picks the
 * camera from this object's name. It then measures the layer as the x-span between the first and
 * last child sprite and caches each sprite's width and the camera's view width.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudController : MonoBehaviour
{
	private Camera mainCamera;

	private float _layerWidth;

	private Vector3 _pos;

	private tk2dSprite[] clouds;
	private int cloudCount;
	private float _cameraWidth;

	public float speed = 1;

	private List<Cloud> _clouds = new List<Cloud>();

	void Awake()
	{
		// CloudsNear uses ParallaxLayer2; any other name uses ParallaxLayer5.
		var n = gameObject.name == "CloudsNear" ? "ParallaxLayer2" : "ParallaxLayer5";
		mainCamera = GameObject.Find(n).GetComponent<Camera>();

		clouds = GetComponentsInChildren<tk2dSprite>();

		// Needs at least one child tk2dSprite, since an empty array cannot be indexed.
		var first = clouds[0].gameObject;
		var last = clouds[clouds.Length-1].gameObject;

		_layerWidth = Mathf.Abs(last.transform.position.x - first.transform.position.x);

		foreach(var cloud in clouds)
		{
			_clouds.Add(new Cloud(cloud, cloud.GetBounds().size.x));
		}

		cloudCount = _clouds.Count;
		_cameraWidth = cameraWidth();
	}

	void FixedUpdate ()
	{
		for(int i = 0; i < cloudCount; i++)
		{
			var sprite = _clouds[i].sprite;
			var width = _clouds[i].width;

			// move the cloud layer backwards
			_pos.x = sprite.gameObject.transform.position.x - speed * width * Time.fixedDeltaTime;
			_pos.y = sprite.gameObject.transform.position.y;
			_pos.z = sprite.gameObject.transform.position.z;
			sprite.gameObject.transform.position = _pos;
			
			// teleport object to end of layer now that it's offscreen
			if(sprite.gameObject.transform.position.x < 
			   mainCamera.transform.position.x - _cameraWidth - _layerWidth / 2.0f)
			{
				// Re-entry mirrors the exit threshold: a cloud leaving at camera x minus (view
				// width plus half layer) reappears at camera x plus the same amount.
				_pos.x = mainCamera.transform.position.x + (_layerWidth / 2.0f +  _cameraWidth);
				sprite.gameObject.transform.position = _pos;
			}
		}
	}
	
	float GetObjectWidth(GameObject go)
	{
		var s = go.GetComponent<tk2dSprite>().GetBounds().size;

		return s.x;
	}
	
	// helper function to get camera width/height
	float cameraHeight()
	{
		// Orthographic size is half the view height, hence the doubling.
		return 2f * mainCamera.orthographicSize;
	}
	
	float cameraWidth()
	{
		return cameraHeight() * mainCamera.aspect;
	}

	public class Cloud
	{
		public tk2dSprite sprite;
		public float width;

		public Cloud(tk2dSprite spr, float w) 
		{
			sprite = spr;
			width = w;
		}
	}
}
