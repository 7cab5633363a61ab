using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Project.Busi
{
	/// <summary>
	/// Helper class used for country objects.
	/// Parallels C++ class CCountry.
	/// </summary>
	public class Countries : SysSortedList<CountryType, CountryInfo>
	{
		/// <summary>
		/// Gets to country Info.
		/// </summary>
		/// <param name="isGlobalBuild">isGlobalBuild</param>
		/// <param name="countryToStateMap">countryToStateMap</param>
		/// <param name="countryToDisplayNameMap">countryToDisplayNameMap</param>
		public static void GetCountryInfo(bool isGlobalBuild, out Dictionary<CountryType, List<StateInfo>> countryToStateMap,
			out Dictionary<CountryType, string> countryToDisplayNameMap)
		{
			countryToStateMap = new Dictionary<CountryType, List<StateInfo>>();

			// Global builds list every country; other builds list only the country-specific set.
			Countries countries = State.GetCountries(isGlobalBuild ? CountryProductType.Global : CountryProductType.CountrySpecific);
			// Add all the countries and states as the key.
			Dictionary<CountryType, string> countrySortMap = new Dictionary<CountryType, string>();
			foreach (CountryInfo ci in countries.Values)
			{
				List<StateInfo> states = new List<StateInfo>();
				countrySortMap.Add(ci.CountryType, Country.GetName(ci.CountryType));
				foreach (StateInfo si in ci.Values)
				{
					// Null states and repeated states (by Equals) are dropped before sorting.
					if ((si != null) && !states.Contains(si))
						states.Add(si);
				}

				// sort the list of states
				List<StateInfo> sortedStates = new List<StateInfo>();
				// States are sorted by abbreviation, not by name.
				foreach (StateInfo si in states.OrderBy(si => si.Abbreviation))
				{
					sortedStates.Add(si);
				}
				// Every country gets an entry, even one with no states, which gets an empty list.
				countryToStateMap.Add(ci.CountryType, sortedStates);
			}

			// sort the country names
			var sortedCountries = from keyValPair in countrySortMap
								  orderby keyValPair.Value
								  select keyValPair;
			countryToDisplayNameMap = new Dictionary<CountryType, string>();
			foreach (KeyValuePair<CountryType, string> keyValPair in sortedCountries)
			{
				countryToDisplayNameMap.Add(keyValPair.Key, keyValPair.Value);
			}
		}
	}
}
