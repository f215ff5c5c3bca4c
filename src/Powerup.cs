using UnityEngine;

/// <summary>
/// This component currently has no behaviour.
/// </summary>
public class Powerup : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
