/*
 * Turns a touched trigger into a pooled boulder at this spawner's position, with a random rotation
 * and a spin from a fixed torque.
 */
using UnityEngine;

public class BoulderSpawnController : MonoBehaviour 
{
    public Boulder prefab;

    private void Awake()
    {
        ObjectPool.CreatePool<Boulder>(prefab);
        BoulderTrigger.OnCollisionSignal.Add(gameObject, "OnBoulderTriggered");
    }

    private void OnBoulderTriggered(GameObject obj)
    {
        Destroy(obj);
        Boulder b = prefab.Spawn(gameObject.transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
        // Boulder.Awake enables Player–Enemies collisions, so this layer lets the player hit the
        // boulder.
        b.gameObject.layer = LayerMask.NameToLayer("Enemies");
        b.rigidbody2D.AddTorque(-500f);
    }
}
