/*
 * Holds one serialized string field and has empty Start and Update methods.
 */
using UnityEngine;

public class EffectSpawner : MonoBehaviour
{
    [SerializeField]
    private string explosionAnimation = "BoxExplosionPrefab";
	
	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
}
