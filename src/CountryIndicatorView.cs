using UnityEngine;

/// <summary>
/// Shows a country's flag; flag sprites are named after the Country value.
/// </summary>
public class CountryIndicatorView : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite FlagSprite;

	public void SetCountry(Country country)
	{
		FlagSprite.SetSprite(country.ToString());
	}
}
