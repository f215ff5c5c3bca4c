/*
 * Moves each layer's camera by the main camera's offset from a stored root position, scaled by the
 * layer's speed, to produce parallax. Start records the root and caches the layer camera
 * transforms; Update then repositions those cameras every frame.
 */
using UnityEngine;

using System.Collections.Generic;

[System.Serializable]
public class tk2dParallaxLayer
{
	public Camera camera = null;
	[System.NonSerialized, HideInInspector]
	public Transform transform = null;
	public float speed = 1.0f;
}

public class tk2dParallaxCamera : MonoBehaviour
{
	public List<tk2dParallaxLayer> layers;
    public Vector3 rootPosition;

	void Start()
	{
		// The root is the camera's starting position, and every later offset is measured from it.
		rootPosition = transform.position;
		if (layers == null) {
			layers = new List<tk2dParallaxLayer>();
		}
		int numLayers = layers.Count;
		for (int i = 0; i < numLayers; ++i) {
			tk2dParallaxLayer l = layers[i];
			if (l.camera != null) {
				l.transform = l.camera.transform;
			}
		}
	}

	public void ResetOffsets()
	{
        rootPosition = transform.position;
        // Always zero, because the root was just set to the current position, so every layer snaps
        // to the root.
        Vector3 campos = transform.position - rootPosition;
		int numLayers = layers.Count;
		for (int i = 0; i < numLayers; ++i) {
			tk2dParallaxLayer l = layers[i];
			if (l.transform != null) {
				// Propagate position through
				l.transform.position = rootPosition + campos * l.speed;
			}
		}
	}

    private Vector3 TotalPosition = new Vector3(0.0f,0.0f,0.0f);
	void Update()
	{
		Vector3 campos;
		int numLayers = layers.Count;
		for (int i = 0; i < numLayers; ++i) {
			tk2dParallaxLayer l = layers[i];
            // Every speed takes the camera's offset from root.
            campos = transform.position - rootPosition;
			if (l.transform != null) {
                // Camera at (10, 4, -10) with root (0, 0, -10) and speed 0.5 puts the layer at (5,
                // 1, -10); y moves at half the rate of x and z.
                TotalPosition.z = rootPosition.z + campos.z * l.speed;
                TotalPosition.x = rootPosition.x + campos.x * l.speed;
                TotalPosition.y = rootPosition.y + campos.y * l.speed / 2.0f;
                
                l.transform.position = TotalPosition;
			}
		}
	}
}
