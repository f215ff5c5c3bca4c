/*
 * Makes a kinematic box that explodes when a charging or shielded player touches it, and otherwise
 * reports a player death. Exploding makes the body dynamic, flings nearby NonDestructable bodies,
 * spawns the prefab at the box, and broadcasts its GameObject on a static signal before destroying
 * itself. Every other box checks that broadcast and explodes too if its own collider lies within
 * blastradius of the exploded box on the Interactive layer, so explosions chain through nearby
 * boxes.
 */
using System.Security.Permissions;
using UnityEngine;

public class Destructable : MonoBehaviour
{
	public GameObject prefab;
	public float blastradius = 10f;
	
	private bool _playerIsCharging;
	private Rigidbody2D _body;
	private bool _exploded;
	private Vector2 _pos;
	
	/// <summary>
	/// Scratch array shared by every instance for overlap results.
	/// </summary>
	private static Collider2D[] blastColliders;

	public static Signal OnBoxDestroySignal = new Signal(typeof(GameObject));
	public static Signal ON_PLAYER_COLLIDE_DEATH = new Signal();

	void Awake()
	{
		_pos = new Vector2(0, 0);
		_body = GetComponent<Rigidbody2D>();

		// static for all
		_body.isKinematic = true;
		OnBoxDestroySignal.Add(gameObject, "OnNeighbouringBoxExplode");
	}

	void Start ()
	{
		YakController.ON_YAK_CHARGE_SIGNAL.Add(gameObject, "OnYakCharge");
	}

	void OnYakCharge(bool status)
	{
		_playerIsCharging = status;
	}

	void OnNeighborExplode()
	{
		ExplodeBox();
	}

	void ExplodeBox()
	{
		// _exploded stops re-entry, since chained broadcasts can reach a box that is already
		// exploding.
		if(!_exploded)
		{
			_body.isKinematic = false;
			_exploded = true;
			
			ApplyForceToSurroundingBoxes();
			
			var explosion = Instantiate(prefab) as GameObject;
			explosion.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, explosion.transform.position.z);

			// Listeners are removed before dispatching, so this box does not handle its own
			// broadcast.
			YakController.ON_YAK_CHARGE_SIGNAL.Remove(gameObject, "OnYakCharge");
			OnBoxDestroySignal.Remove(gameObject, "OnNeighbouringBoxExplode");

			OnBoxDestroySignal.Dispatch(gameObject);

			Destroy(gameObject);
		}
	}
	
	void ApplyForceToSurroundingBoxes()
	{
		_pos.x = transform.position.x;
		_pos.y = transform.position.y;
		
		blastColliders = Physics2D.OverlapCircleAll(_pos, blastradius);
		
		foreach(Collider2D nearbyObject in blastColliders)
		{
			if(nearbyObject.gameObject.tag == "NonDestructable")
			{
				var rigidbody = nearbyObject.gameObject.GetComponent<Rigidbody2D>();
				// Each NonDestructable body found is made dynamic, given random torque, pushed
				// outward and moved to the NonDestructableDestroyed layer.
				rigidbody.isKinematic = false;
				rigidbody.AddTorque(Random.Range(-150, 150));
				rigidbody.AddExplosionForce(140f, gameObject.transform.position, blastradius);
				nearbyObject.gameObject.layer = LayerMask.NameToLayer("NonDestructableDestroyed");
			}
		}
	}
	
	void OnNeighbouringBoxExplode(GameObject box)
	{
		// Skips the broadcast about this box itself.
		if(box.GetInstanceID() != gameObject.GetInstanceID())
		{
			// check surrounding boxes
			_pos.x = box.transform.position.x;
			_pos.y = box.transform.position.y;
			
			blastColliders = Physics2D.OverlapCircleAll(_pos, blastradius, 1 << LayerMask.NameToLayer("Interactive"));
			
			foreach(Collider2D nearbyObject in blastColliders)
			{
				// check if it's us!
				if(nearbyObject.GetInstanceID() == gameObject.collider2D.GetInstanceID()) 
				{
					// our neighbour must have went poof
					ExplodeBox();
				}
			}
		}
	}
	
	// Collide Player, go boom
	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			// charging or shielded player? the box explodes
			if (_playerIsCharging || PlayerPowerupController.ActivePowerup == PowerupType.Shield && !_exploded)
			{
				// && binds before ||, so a charging player always reaches ExplodeBox, where the
				// _exploded check makes a repeat call do nothing.
				ExplodeBox();
			}
			// otherwise, it's a kill
			else if (!_exploded)
			{
				// Both the box-specific signal and the game-wide death signal fire for a player
				// who is neither charging nor shielded.
				ON_PLAYER_COLLIDE_DEATH.Dispatch();
				GameController.ON_DEATH_SIGNAL.Dispatch(Death.BoxCollision);
			}
		}
	}
}
