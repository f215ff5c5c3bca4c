using UnityEngine;


public class Shaker : MonoBehaviour
{    
    private  GameObject        _obj;

    private float _shakeIntensity;
    private float _shakeDuration;

    private Vector2 _shakeOffset   = new Vector2(0,0);
    private Vector2 _appliedOffset = new Vector2(0,0);
    private Vector3 _Vec3          = new Vector3(0,0,0);

    public void Shake(GameObject obj, float Intensity=0.05f, float Duration=0.5f, bool Force=true)
    {
         // Without Force, a shake already in progress keeps running, because its offset is
         // nonzero.
         if( !Force )
         {
           if( (_shakeOffset.x != 0) || (_shakeOffset.y != 0) )
           {
              // shaking already. abort.
              return;
           } 
         }
       
         _obj = obj;

         _shakeIntensity = Intensity;
         _shakeDuration = Duration;

         // The offset stays zero until the next FixedUpdate picks a new one.
         _shakeOffset.Set(0,0);
     }


     void FixedUpdate()
     {
           if(_shakeDuration > 0) 
           {
               _shakeDuration -= Time.fixedDeltaTime;

               if(_shakeDuration <= 0)
               {
                   _shakeOffset.Set(0,0);
               }
               else
               {
                   // Offsets run from -intensity to intensity, either side of where the object stood.
                   _shakeOffset.x = Random.Range(-_shakeIntensity, _shakeIntensity);
                   _shakeOffset.y = Random.Range(-_shakeIntensity, _shakeIntensity);
               }
          }

          // Shake must have set _obj before any nonzero offset appears. The last step's offset is
          // taken back as the new one is added, so the object shakes in place and is back where it
          // stood at the end. Duration 0.5 at a 0.02 fixed step gives about 24 offset steps.
          if( (_shakeOffset.x != _appliedOffset.x) || (_shakeOffset.y != _appliedOffset.y) )
          {
          _Vec3 = _obj.transform.position;
          _Vec3.x += _shakeOffset.x - _appliedOffset.x;
          _Vec3.y += _shakeOffset.y - _appliedOffset.y;
          _obj.transform.position = _Vec3;
          _appliedOffset = _shakeOffset;
          }
     }
}
