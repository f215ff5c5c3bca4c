/*
 * Picks a dust texture and gravity for the current world at startup. On each yak velocity update
 * it sets the particle start speed from the horizontal velocity and tilts the emitter to the
 * player body's rotation.
 */
using UnityEngine;

public class DustParticleSelector : MonoBehaviour
{
	[SerializeField]
	private Texture2D GrassParticle;

	[SerializeField]
	private Texture2D SandParticle;

	[SerializeField]
	private Texture2D SnowParticle;

	[SerializeField]
	private Texture2D MagmaParticle;

	[SerializeField]
	private ParticleSystem _ps;

	public float divider = 2.0f;
	public float gravity = 1.850f;
	private Vector3 _rot = Vector3.zero;

	void Awake ()
	{
		YakController.ON_YAK_VELOCITY_UPDATE_SIGNAL.Add(gameObject, "OnVelocityUpdate");

		// Grass uses gravity 1.9 and the other listed worlds use 3; an unlisted world keeps the
		// existing texture and default gravity.
		switch(ProgressModel.CurrentWorld)
		{
		case World.Grass:
			_ps.renderer.material.mainTexture = GrassParticle;
			gravity = 1.9f;
			break;
		case World.Snow:
			_ps.renderer.material.mainTexture = SnowParticle;
			gravity = 3f;
			break;
		case World.Sand:
			_ps.renderer.material.mainTexture = SandParticle;
			gravity = 3f;
			break;
		case World.Magma:
			_ps.renderer.material.mainTexture = MagmaParticle;
			gravity = 3f;
			break;
		}
	}

	void OnVelocityUpdate(Vector2 vel)
	{
		// With divider 2, a velocity x of 10 gives a start speed of 5.
		_ps.startSpeed = vel.x / divider;
		_ps.gravityModifier = gravity;

		_rot.z = PlayerPhysicsController.BodyRotation;

		gameObject.transform.eulerAngles = _rot;
	}
}
