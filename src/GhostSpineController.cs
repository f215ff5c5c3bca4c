using UnityEngine;

/// <summary>
/// Both handlers are empty, so this component adds no behaviour.
/// </summary>
public class GhostSpineController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
