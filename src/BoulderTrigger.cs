/*
 * When a Player-layer collider enters this trigger, it sends its own GameObject on
 * OnCollisionSignal, which BoulderSpawnController uses to destroy it.
 */
using UnityEngine;

public class BoulderTrigger : MonoBehaviour 
{
    public static Signal OnCollisionSignal = new Signal(typeof(GameObject));

    private void Awake()
    {
    }

    private void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.gameObject.layer == LayerMask.NameToLayer("Player"))
            OnCollisionSignal.Dispatch(gameObject);
    }
}
