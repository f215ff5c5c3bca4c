/*
 * Exposes a static signal; the component's own Awake and Update are empty.
 */
using UnityEngine;

public class LastParallaxObject : MonoBehaviour
{
	public LastParallaxObject() { }

	public static Signal OnInvisibleSignal = new Signal();

	private void Awake()
	{

	}

	private void Update()
	{
	}
}
