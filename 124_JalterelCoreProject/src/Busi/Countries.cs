using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Gets all the countries and their state lists. There is a instance of this class on the State class that can be get
    /// using the appropriate method.
    /// </summary>
    public class Countries : SysSortedList<CountryType, CountryInfo>
    {
        /// <summary>
        /// Given just the abbriviation of a state find the full state object.  This will work for each supported country, but what if we want to work
        /// in multiple countries at once? is there any overlap of state abbreviations?
        /// </summary>
        /// <remarks>This method should only be used with extreme caution since it is only a guess</remarks>
        /// <param name="abbreviation">The abbreviation of the state</param>
        /// <param name="ct">If found the country that contains the State</param>
        /// <returns>The state info.  Returned null if not found.</returns>
        [Obsolete("This method should only be used with extreme caution since it is only a guess", false)]
        public StateInfo GuessState(string abbreviation, out CountryType ct)
        {
            // The first country whose list holds the abbreviation wins, so the result depends on
            // the order of Values when countries share an abbreviation.
            foreach (CountryInfo item in Values)
            {
                StateInfo stInfo;
                if (item.TryGetValue(abbreviation, out stInfo))
                {
                    ct = item.CountryType;
                    return stInfo;
                }
            }
            // When nothing matches, ct is Unknown and the result is null.
            ct = CountryType.Unknown;
            return null;
        }

        /// <summary>
        /// Extracts: 
        /// - A dictionary where the KEY is the CountryType AND 
        ///              the VALUE is a list of StateInfo objects
        /// - A dictionary where the KEY is the CountryType AND 
        ///              the VALUE is the Display name of that Country
        /// </summary>
        public static void GetCountryInfo(bool isGlobalBuild, out Dictionary<CountryType, List<StateInfo>> countryToStateMap, out Dictionary<CountryType, string> countryToDisplayNameMap)
        {
            //Extract the Countries and their State lists
            countryToStateMap = new Dictionary<CountryType, List<StateInfo>>();
            // The global build reads a different product list than the standard build.
            Countries countriesStatesList = State.GetCountries(isGlobalBuild ? Pricelist.Busi.CountryProductType.Global : Pricelist.Busi.CountryProductType.USACAN);

            //Extract the countries
            Dictionary<CountryType, string> countryNames = new Dictionary<CountryType, string>();
            foreach (CountryInfo item in countriesStatesList.Values)
            {
                List<StateInfo> stateInfoList = new List<StateInfo>();
                //Add the country to the countryNames collection
                countryNames.Add(item.CountryType, Country.GetName(item.CountryType));

                //Loop thru the states of the country
                foreach (StateInfo stateInfo in item.Values)
                {
                    // Null entries and repeated StateInfo objects under different keys are
                    // dropped, so each state appears once.
                    if (stateInfo != null && !stateInfoList.Contains(stateInfo))
                    {
                        stateInfoList.Add(stateInfo);
                    }
                }

                //Add items to it
                List<StateInfo> sic = new List<StateInfo>();
                // States are ordered by abbreviation, not by display name.
                foreach (var sorted in stateInfoList.OrderBy(si => si.Abbreviation))
                {
                    sic.Add(sorted);
                }
                countryToStateMap.Add(item.CountryType, sic);
            }

            //Sort the country names
            var sortedCountryNames = countryNames.OrderBy(keyValPair => keyValPair.Value);
            // The names are added in display-name order, but Dictionary enumeration order is not
            // guaranteed, so callers that need sorted output should sort again.
            countryToDisplayNameMap = new Dictionary<CountryType, string>();
            foreach (KeyValuePair<CountryType, string> item in sortedCountryNames)
            {
                countryToDisplayNameMap.Add(item.Key, item.Value);
            }
        }
    }
}
