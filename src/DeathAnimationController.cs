/*
 * Holds a rider and a yak that stay hidden and kinematic until Init releases them as free physics
 * bodies, and Reset puts them back. Awake records both start positions so Reset can restore them.
 * Start dresses both figures with the player's skin and colors. Init and Reset undo each other's
 * body and renderer changes, and Reset also restores position and rotation.
 */
using UnityEngine;

public class DeathAnimationController : MonoBehaviour 
{
	[SerializeField] private GameObject Player;
	[SerializeField] private GameObject Yak;
	
	/// <summary>
	/// Captured in Awake, before any Init can move the bodies; Reset moves the figures back to
	/// these.
	/// </summary>
	private Vector3 _initialPlayerPos;
	private Vector3 _initialYakPos;
	
	public GameObject rider
	{
		get { return Player; }
	}
	
	public GameObject yak
	{
		get { return Yak; }
	}
	
	private void Awake()
	{
		_initialPlayerPos = Player.transform.position;
		_initialYakPos = Yak.transform.position;
	}
	
	private void Start()
	{
		ApplySkin();
	}
	
	//
	//	Apply the skin for the rider and the yak
	//
	private void ApplySkin()
	{	
		// With no player model instance, both figures keep the skeleton's default attachments.
		if(PlayerModel.instance == null)
			return;
	
		SpineSkinController skinController = Player.GetComponent<SpineSkinController>();
		skinController.ApplySkin(PlayerModel.skin, 
									PlayerModel.hairColor, 
									PlayerModel.skinColor, 
									PlayerModel.furColor, 
									PlayerModel.boneColor,
									SpineSkinController.SkinType.Full);
		
		// Both eyes start on their blink attachments; the skin controller's blink update later
		// puts back a recorded open-eye attachment when the skeleton has one by that name.
		skinController.UpdateSlot("slot_rider_eye", "rider_eye_BLINK");	
		
		skinController = Yak.GetComponent<SpineSkinController>();
		skinController.ApplySkin(PlayerModel.skin, 
									PlayerModel.hairColor, 
									PlayerModel.skinColor, 
									PlayerModel.furColor, 
									PlayerModel.boneColor,
									SpineSkinController.SkinType.Full);
		
		skinController.UpdateSlot("slot_eye", "blink");						
	}

	//
	//	Physics
	//
	public void Init(Rigidbody2D InherentBody)
	{
		// InherentBody only supplies the starting velocity, so both figures carry on with that
		// body's motion.
		Rigidbody2D yakbody = Yak.GetComponent<Rigidbody2D>();
		Rigidbody2D riderbody = Player.GetComponent<Rigidbody2D>();
		
		//	Make them all dynamic
		riderbody.isKinematic = false;
		yakbody.isKinematic = false;
		
		//	Assign inherent velocity
		riderbody.velocity = InherentBody.velocity;
		yakbody.velocity = InherentBody.velocity;
		
		//	Add some spin..		
		riderbody.AddTorque(Random.Range(-250, 250));
		// Integer Random.Range leaves out its upper bound, so the yak's torque lies in -100..99
		// and the rider's in -250..249.
		yakbody.AddTorque(Random.Range(-100, 100));
		
		//	Add some explosion force to them
		riderbody.AddExplosionForce(150, riderbody.transform.position, 100);
		yakbody.AddExplosionForce(150, yakbody.transform.position, 100);
		
		// Init turns the renderers on and Reset turns them off, so the figures are only visible
		// between the two calls.
		Player.renderer.enabled = true;
		Yak.renderer.enabled = true;
		
		Sound.PlayFX(FX.Yak_Ravine);
		Sound.PlayFX(FX.Yak_Impact_Stone);
		Sound.PlayFX(FX.Land);
	}
	
	public void Reset()
	{
		Rigidbody2D yakbody = Yak.GetComponent<Rigidbody2D>();
		Rigidbody2D riderbody = Player.GetComponent<Rigidbody2D>();
		
		// Linear and angular velocity are cleared and the bodies made kinematic so they stay put
		// at the restored position until the next Init.
		riderbody.velocity = Vector2.zero;
		yakbody.velocity = Vector2.zero;
		riderbody.angularVelocity = 0.0f;
		yakbody.angularVelocity = 0.0f;
		
		riderbody.isKinematic = true;
		yakbody.isKinematic = true;
		
		Player.renderer.enabled = false;
		Yak.renderer.enabled = false;
	
		Player.transform.rotation = Quaternion.identity;
		Player.transform.position = _initialPlayerPos;
		
		Yak.transform.position = _initialYakPos;
		Yak.transform.rotation = Quaternion.identity;
	}
}
