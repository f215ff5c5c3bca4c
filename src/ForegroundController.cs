using UnityEngine;
using System.Collections;

/// <summary>
/// Recycles a fixed set of foreground elements. On a timer the leftmost one is moved to the spawn
/// point, so no elements are created at runtime.
/// </summary>
public class ForegroundController : MonoBehaviour
{
	[SerializeField]
	private GameObject layer;

	private Transform[] foregroundElements;

	[SerializeField]
	private Camera parallaxCamera;

	[SerializeField]
	private Transform spawnChecker;

	[SerializeField]
	private Transform spawnPoint;

	public float frequency;

	private Vector3 _pos;
	private Vector2 _checkStart;
	private Vector2 _checkEnd;

	void Awake()
	{
		_pos = new Vector3(0, 0, 0);

		_checkEnd = new Vector2(0,0);
		_checkStart = new Vector2(0, 0);

		// GetComponentsInChildren also returns the layer's own Transform; it is left out, so moving
		// an element never drags the others with the layer root.
		foregroundElements = System.Array.FindAll(layer.GetComponentsInChildren<Transform>(), t => t != layer.transform);
	}

	public void OnPlayerDeath()
	{
		// teleport currently active foregrounds out
		for(int i = 0; i < foregroundElements.Length; i++)
		{
			Transform item = foregroundElements[i];
			// Sends each element to an x between -4990 and -4001 (the int Random.Range excludes
			// its max), which puts it first in line for GetFurthestLeft.
			_pos.x = -5000f + Random.Range(10, 1000);
			_pos.y = item.position.y;
			_pos.z = item.position.z;
			item.position = _pos;
		}
	}

	void Start ()
	{
		StartCoroutine("SpawnDelay");
	}

	private void SpawnForegroundElement()
	{
		// cast a ray and get the point
		_checkStart.x = spawnChecker.position.x;
		_checkStart.y = spawnChecker.position.y;
		_checkEnd.x = _checkStart.x;
		_checkEnd.y = _checkStart.y + 1000; // this is kinda arbitrary...

		// do a raycast on the ground layer and get their position...
		var ray = Physics2D.Raycast(_checkStart, -Vector2.up, 2000, 1 << LayerMask.NameToLayer("Ground"));
		var dist = Mathf.Abs(ray.point.y - spawnChecker.position.y);

		// choose the foreground element that is furthest to the left
		var element = GetFurthestLeft();

		GameObject go = element.transform.gameObject;

		// move item to spawnpoint
		_pos.x = spawnPoint.position.x;
		// Height follows the parallax camera, with a random downward offset rather than the ground
		// hit found above.
		_pos.y = parallaxCamera.transform.position.y + Random.Range(-5, -15);
		_pos.z = go.transform.position.z;
		go.transform.position = _pos;
	}

	private GameObject GetFurthestLeft()
	{
		GameObject best = foregroundElements[0].gameObject;
		// The start value is larger than any expected x, so the first element left of it wins. On
		// a tie the earlier element is kept.
		float closest = 100000000;

		for(int i = 0; i < foregroundElements.Length; i++)
		{
			Transform t = foregroundElements[i];

			if(t.position.x < closest)
			{
				closest = t.position.x;
				best = t.gameObject;
			}
		}

		return best;
	}

	// helper function to get camera width/height
	float cameraHeight()
	{
		return 2f * parallaxCamera.orthographicSize;
	}
	
	float cameraWidth()
	{
		return cameraHeight() * parallaxCamera.aspect;
	}

	IEnumerator SpawnDelay()
	{
		// The wait is random, from frequency to twice frequency seconds. For example, frequency 3
		// gives 3 to 6 s.
		var ranged = Random.Range(frequency, frequency * 2);
		var counter = 0f;

		while(counter <= ranged)
		{
			yield return 0;
			counter += Time.deltaTime;
		}

		SpawnForegroundElement();
		// Restarts itself by name, so spawning repeats for the life of the object.
		// StopCoroutine("SpawnDelay") ends the loop.
		StartCoroutine("SpawnDelay");
	}
}
