/*
 * Defines collectable kinds and a pickup component. On first contact with a Player-tagged object
 * it dispatches an instance signal and a static signal carrying its type, then plays a coin or
 * munch sound. Awake adds a type-specific component for apple kinds and registers for the death
 * signal, which clears the collected flag so the item can be picked up again. About every 11
 * physics steps it pauses or resumes its animation based on distance to the player body.
 */
using UnityEngine;

public enum CollectableType
{
	Coin = 0,
	Apple = 1,
	BadApple = 2,
	DiscoApple = 3
};

[RequireComponent(typeof(tk2dSpriteAnimator))]

public class Collectable : MonoBehaviour
{
	#region Inspector Bits

	[SerializeField] private CollectableType type;

	#endregion

	/// <summary>
	/// World-unit distance beyond which the animation is paused.
	/// </summary>
	private static float COLLECTABLE_DEAD_ZONE = 100.0f;
	
	#region Public Vars

	public static Signal ON_COLLECTED = new Signal(typeof(CollectableType));
	public Signal OnCollected = new Signal();

	#endregion
	
	#region Private Properties
	
	private bool _collected;

	public static Vector3 playerPosition;
	/// <summary>
	/// Counts physics steps; the distance check runs once it exceeds 10 and then resets it.
	/// </summary>
	private int _posCounter;

	tk2dSpriteAnimator _animator;

	#endregion
	private void Awake()
	{
		_animator = GetComponent<tk2dSpriteAnimator>();
		GameController.ON_DEATH_SIGNAL.Add(gameObject, "OnPlayerDeath");

		SetupType(type);
	}

	private void SetupType(CollectableType t)
	{
		// Coin has no case, so coins get no extra component.
		switch(t)
		{
		case CollectableType.Apple:
			gameObject.AddComponent<AppleCollectable>();
			break;
		case CollectableType.BadApple:
			gameObject.AddComponent<BadAppleCollectable>();
			break;
		case CollectableType.DiscoApple:
			gameObject.AddComponent<DiscoAppleCollectable>();
			break;
		}
	}

	private void OnYakPositionUpdate(Vector3 pos)
	{
	}

	void FixedUpdate()
	{
		if(_posCounter > 10)
		{
			// only update animation if player is close
			if(Vector3.Distance(PlayerPhysicsController.BodyPosition, gameObject.transform.position) >= COLLECTABLE_DEAD_ZONE)
			{
				_animator.Pause();
			} else
			{
				_animator.Resume();
			}
			
			_posCounter = 0;
		}
		
		_posCounter++;
	}
	
	void OnPlayerDeath(Death d)
	{
		Reset();
	}
	
	private void Reset()
	{
		_collected = false;
	}
	
	// trigger when player collides with collectable
	private void OnTriggerEnter2D (Collider2D collider)
	{
		// _collected blocks repeat pickups until a death resets it.
		if(collider.gameObject.tag == "Player" && !_collected)
		{
			_collected = true;
			OnCollected.Dispatch();
			ON_COLLECTED.Dispatch(type);

			if(type == CollectableType.Coin)
			{
				Sound.PlayFX(FX.Coin, 0.2f, false);
			} else
			{
				Sound.PlayFX(FX.AppleMunch, 1, false);
			}
		}
	}
}
