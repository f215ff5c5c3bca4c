using UnityEngine;

public class Boulder : MonoBehaviour
{
    private bool _playerIsCharging;

    private void Awake()
    {
        // The Player and Enemies layers collide, so a spawned boulder hears the player in
        // OnCollisionEnter2D. This applies to the whole physics scene, and it runs on every
        // boulder's Awake.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemies"), false);
    }

    private void Start()
    {
        YakController.ON_YAK_CHARGE_SIGNAL.Add(gameObject, "OnPlayerChargeUpdate");
    }

    private void OnDestroy()
    {
        // Unregister so the static signal does not call back into a destroyed object.
        YakController.ON_YAK_CHARGE_SIGNAL.Remove(gameObject, "OnPlayerChargeUpdate");
    }

    private void OnPlayerChargeUpdate(bool isCharging)
    {
        _playerIsCharging = isCharging;
    }

    private void OnCollisionEnter2D(Collision2D collider)
    {
        if(collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (_playerIsCharging)
                Destroy(gameObject);
            else
                Destroy(gameObject);
        }
    }
}
