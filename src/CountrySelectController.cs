using System;
using UnityEngine;

/// <summary>
/// The country panel: the arrows step through the countries, showing the flag and name; select
/// sends the shown country on ON_COUNTRY_SELECTED, close sends ON_COUNTRY_PANEL_CLOSED. Showing and
/// hiding the panel is left to its listener.
/// </summary>
public class CountrySelectController : MonoBehaviour
{
	public Signal ON_COUNTRY_SELECTED = new Signal(typeof(Country));
	public Signal ON_COUNTRY_PANEL_CLOSED = new Signal();

	[SerializeField]
	private ClickButton PreviousCountryButton;
	[SerializeField]
	private ClickButton NextCountryButton;
	[SerializeField]
	private ClickButton SelectCountryButton;
	[SerializeField]
	private ClickButton CloseCountryButton;
	[SerializeField]
	private CountryIndicatorView CountryFlag;
	[SerializeField]
	private tk2dTextMesh CountryName;

	private Array _countries;
	private int _index;

	private void Awake()
	{
		_countries = Enum.GetValues(typeof(Country));
		_index = Array.IndexOf(_countries, Country.Yaktopia);

		PreviousCountryButton.ON_CLICK.Add(gameObject, "OnPreviousCountry");
		NextCountryButton.ON_CLICK.Add(gameObject, "OnNextCountry");
		SelectCountryButton.ON_CLICK.Add(gameObject, "OnSelectCountry");
		CloseCountryButton.ON_CLICK.Add(gameObject, "OnCloseCountry");

		ShowCountry();
	}

	private void OnPreviousCountry()
	{
		_index = (_index + _countries.Length - 1) % _countries.Length;
		ShowCountry();
	}

	private void OnNextCountry()
	{
		_index = (_index + 1) % _countries.Length;
		ShowCountry();
	}

	private void OnSelectCountry()
	{
		ON_COUNTRY_SELECTED.Dispatch((Country)_countries.GetValue(_index));
	}

	private void OnCloseCountry()
	{
		ON_COUNTRY_PANEL_CLOSED.Dispatch();
	}

	private void ShowCountry()
	{
		Country country = (Country)_countries.GetValue(_index);
		CountryFlag.SetCountry(country);
		CountryName.text = CountryConstants.GetCountryName(country);
	}
}
