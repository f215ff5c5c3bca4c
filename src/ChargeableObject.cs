/*
 * Makes an obstacle that either kills the player or bursts on contact. It tracks the yak's charge
 * state through the charge signal. Player contact while charging, or with the Shield powerup
 * before impact, runs DoImpact: it spawns an explosion, knocks nearby NonDestructable objects
 * loose with spin and force, blows up nearby Destructable objects, and destroys itself. Any other
 * contact before impact dispatches a box-collision death.
 */
using UnityEngine;
using System;
using Model;

public class ChargeableObject : MonoBehaviour {

	// references
	private Rigidbody2D body;
	[SerializeField]
	private GameObject ExplosionPrefab;

	// Detecting being charged on
	private bool _playerIsCharging = false;

	// Use this for initialization
	void Awake () {
		body = GetComponent<Rigidbody2D>();
		// Starts kinematic, so it stays fixed in place until an impact turns physics on.
		body.isKinematic = true;
	}

	void Start() {
		YakController.ON_YAK_CHARGE_SIGNAL.Add(gameObject, "OnYakCharge");
	}

	private void OnYakCharge(bool status) {
		_playerIsCharging = status;
	}

	// Events
	private bool _impacted;

	public void DoImpact() {
		// The _impacted flag stops a second contact from running the blast again, because Destroy
		// only takes effect at the end of the frame.
		if (!_impacted) {
			body.isKinematic = false;
			BoxCollider2D[] boxes = gameObject.GetComponents<BoxCollider2D>();
			gameObject.layer = LayerMask.NameToLayer("NonDestructable");
			_impacted = true;

			ApplyForceToSurroundingBoulders();

			// Create the Explosion
			GameObject ChargeBlast = Instantiate(ExplosionPrefab) as GameObject;
			ChargeBlast.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, ChargeBlast.transform.position.z);

			// Unsubscribing before Destroy means the charge signal no longer holds this object.
			YakController.ON_YAK_CHARGE_SIGNAL.Remove(gameObject, "OnYakCharge");
			Destroy(gameObject);
		}
	}

	private Vector2 _pos;
	private static Collider2D[] blastColliders;

	private void ApplyForceToSurroundingBoulders() {
		_pos.x = transform.position.x;
		_pos.y = transform.position.y;
		// Gathers every collider within a 30-unit radius, and that includes this object's own
		// colliders.
		blastColliders = Physics2D.OverlapCircleAll(_pos, 30f);

		foreach (Collider2D collider in blastColliders) {
			// Adding the explosion force to any nearby boulders
			if (collider.gameObject.tag == "NonDestructable") {
				Rigidbody2D body = collider.gameObject.GetComponent<Rigidbody2D>();
				body.isKinematic = false;
				body.AddTorque(UnityEngine.Random.Range(-250, 250));

				// The blast point is this object's position moved 10 units to the left, with
				// strength 130 and radius 200.
				body.AddExplosionForce(130f, new Vector3(gameObject.transform.position.x - 10f, gameObject.transform.position.y, gameObject.transform.position.z), 200f);

				collider.gameObject.layer = LayerMask.NameToLayer("NonDestructableDestroyed");
				YakController.ON_YAK_CHARGE_SIGNAL.Remove(collider.gameObject, "OnYakCharge");
				// remove charging reference
			}

			// Destroying the surrounding weak boulders
			if (collider.gameObject.tag == "Destructable" && collider.gameObject.GetInstanceID() != gameObject.GetInstanceID()) {
				// The instance-ID test above skips this object, which DoImpact destroys itself.
				GameObject ChargeBlast = Instantiate(ExplosionPrefab) as GameObject;
				ChargeBlast.transform.position = new Vector3(collider.gameObject.transform.position.x, collider.gameObject.transform.position.y, ChargeBlast.transform.position.z);
				YakController.ON_YAK_CHARGE_SIGNAL.Remove(collider.gameObject, "OnYakCharge");
				Destroy(collider.gameObject);
				// remove charging reference
			}
		}
	}

	// Player has touched
	void OnTriggerEnter2D(Collider2D collision) {
		if (collision.gameObject.tag == "Player") {
			// A charging player reaches DoImpact even after impact, where the _impacted guard
			// makes it do nothing. The Shield case is checked only before impact.
			if (_playerIsCharging || (PlayerPowerupController.ActivePowerup == PowerupType.Shield && !_impacted)) {
				DoImpact();
			} else if (!_impacted) {
				GameController.ON_DEATH_SIGNAL.Dispatch(Death.BoxCollision);
			}
		}
	}

}
