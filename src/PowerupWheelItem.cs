/*
 * Exposes the powerup type set on a wheel segment in the editor.
 */
using UnityEngine;

public class PowerupWheelItem : MonoBehaviour 
{
	[SerializeField] private PowerupType Type;
	
	//	Public accessor
	public PowerupType type
	{
		get{ return Type; }
	}
}
