/*
 * Makes every child Rigidbody2D kinematic at Awake. After five seconds of physics time, it checks
 * each body every physics step and destroys any whose y is below YKillThreshold.
 */
using UnityEngine;

public class PhysicalObjectManager : MonoBehaviour {

	private const float KILL_CHECK_TIME = 5f;

	private Rigidbody2D[] bodies;
	private int bodyCount;

	[SerializeField]
	private float YKillThreshold = -700f;

	private float _killCounter;

	void Awake() {
		bodies = GetComponentsInChildren<Rigidbody2D>();
		bodyCount = bodies.Length;
		foreach (Rigidbody2D body in bodies) {
			body.isKinematic = true;
		}
	}

	void FixedUpdate() {
		if (_killCounter > KILL_CHECK_TIME) {
			for (int i=0; i<bodyCount; i++) {
				// Unity treats destroyed objects as null here, so bodies already removed are
				// skipped.
				if (bodies[i] != null) {
					if (bodies[i].transform.position.y < YKillThreshold) {
						Destroy(bodies[i].gameObject);
					}
				}
			}
		} else {
			_killCounter += Time.fixedDeltaTime;
		}
	}
}
