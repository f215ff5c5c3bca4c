using UnityEngine;

public class CheckPoint : MonoBehaviour
{
	private bool _checked;
	private tk2dSpriteAnimator _animator;
	
	public static Signal OnCheckPointCollisionSignal = new Signal(typeof(Vector3));
	public static Signal OnCheckPointReachedSignal = new Signal();

	void Awake()
	{
		_animator = gameObject.GetComponent<tk2dSpriteAnimator>();
	}

	// a player has collided with this checkpoint
	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.gameObject.tag == "Player")
		{
			// points for displaying "Checkpoint". position is relative to model
			OnCheckPointCollisionSignal.Dispatch(gameObject.transform.position);

			// dispatch event on first contact
			if (!_checked)
			{				
				OnCheckPointReachedSignal.Dispatch();
				Sound.PlayFX(FX.Horn, 1, false);
				Sound.PlayFX(FX.Checkpoint, 1, false);
				_animator.Play("Checkpoint");
				_checked = true;
			}
		}
	}
}
