using UnityEngine;

public static class Rigidbody2DExtension
{
	/// <summary>
	/// Explosive force for 2D bodies.
	/// </summary>
	public static void AddExplosionForce (this Rigidbody2D body, float explosionForce, Vector3 explosionPosition , float explosionRadius)
	{
		var dir = (body.transform.position - explosionPosition);
		
		// Falloff is linear: at half the radius the force is halved, and beyond the radius it
		// turns negative and pulls inward.
		float wearoff = 1 - (dir.magnitude / explosionRadius);
		body.AddForce(dir.normalized * explosionForce * wearoff, ForceMode2D.Impulse);
	}
}
