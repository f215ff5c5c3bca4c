using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Display names for the Country values. A value's name is its enum name with spaces for
/// underscores, except for the names listed here that need punctuation or a spelling fix.
/// </summary>
public static class CountryConstants
{
	private static readonly Dictionary<Country, string> Names = new Dictionary<Country, string>()
	{
		{ Country.Aland, "Aland Islands" },
		{ Country.Burma_Myanmar, "Burma (Myanmar)" },
		{ Country.Columbia, "Colombia" },
		{ Country.Democratic_Republic_of_Congo, "Democratic Republic of the Congo" },
		{ Country.Guinea_Bissau, "Guinea-Bissau" },
		{ Country.Nagarno_Karabakh_Republic, "Nagorno-Karabakh Republic" },
		{ Country.New_Zeland, "New Zealand" },
		{ Country.Republic_of_Congo, "Republic of the Congo" },
		{ Country.Swizerland, "Switzerland" },
		{ Country.Virgin_Islands_US, "US Virgin Islands" },
	};

	public static string GetCountryName(Country country)
	{
		string name;
		if (Names.TryGetValue(country, out name))
			return name;
		return country.ToString().Replace('_', ' ');
	}
}
