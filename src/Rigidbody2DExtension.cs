/*
 * Extension methods push a 2D body away from an explosion point with a strength that falls off
 * linearly with distance, scaled by the radius. The second overload adds a separate upward push.
 */
using UnityEngine;

public static class Rigidbody2DExtension {
    /// <summary>
    /// Explosive force for 2D bodies.
    /// </summary>
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius) {
        var dir = (body.transform.position - explosionPosition);
        // Linear falloff: at distance 2 with radius 4 the factor is 0.5. The factor is not
        // clamped, so at distance 6 it becomes -0.5.
        float wearoff = 1 - (dir.magnitude / explosionRadius);


        Vector3 baseForce = dir.normalized * explosionForce * wearoff;
        // The Vector3 is converted to a Vector2 for AddForce, so z is dropped.
        body.AddForce(baseForce, ForceMode2D.Impulse);
    }

    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier) {
        var dir = (body.transform.position - explosionPosition);
        float wearoff = 1 - (dir.magnitude / explosionRadius);
        Vector3 baseForce = dir.normalized * explosionForce * wearoff;
        // Uses the default ForceMode2D.Force here, not Impulse as in the first overload.
        body.AddForce(baseForce);

        // Depends only on upliftModifier, not on distance: an upliftModifier of 1 with radius 4
        // gives 0.75.
        float upliftWearoff = 1 - upliftModifier / explosionRadius;
        Vector3 upliftForce = Vector2.up * explosionForce * upliftWearoff;
        body.AddForce(upliftForce);
    }
}
