/*
 * Chooses and names countries for address and price-list use. An instance holds one CountryType;
 * when that value is zero at construction, it falls back to the best match for the user's
 * preferred country and culture. It also caches the country names read from price-list data.
 * Static helpers convert between country types, display names, ISO codes and price-list codes
 * through the Countries and CountryCode tables, whose contents depend on RegionUtil.IsGlobal.
 * Several lookups return an empty string or the zero CountryType on no match, while
 * GetFullCountryNameFromIsoCode can return null.
 */
using System.Collections.Generic;
using System.Linq;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;

using Shared.Data;
using Shared.Extensions;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Util;

using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
// Countries, codes and product types here are Jalterel.Core.Project's (CountryCode.GetFromCode, State.GetCountries).
using CountryType = Jalterel.Core.Project.CountryType;
using CountryInfo = Jalterel.Core.Project.Busi.CountryInfo;
using CountryProductType = Jalterel.Core.Pricelist.Busi.CountryProductType;
using CountryCode = Jalterel.Core.Project.Busi.CountryCode;
using State = Jalterel.Core.Project.Busi.State;
using StateInfo = Jalterel.Core.Project.Busi.StateInfo;
using Countries = Jalterel.Core.Project.Busi.Countries;

namespace Shared.Models
{
    public class CountryModel
    {
        /// <summary>
        /// Filled on the first GetCountries call and reused afterwards. An empty result is cached
        /// too, so later calls do not query again.
        /// </summary>
        private List<string> _countryNames;

        /// <summary>
        /// Zero means no country chosen, so SetCountryType replaces it with a preference-based
        /// match.
        /// </summary>
        public CountryModel()
        {
            Country = 0;
            SetCountryType();
        }

        public CountryModel(CountryType country)
        {
            Country = country;
            SetCountryType();
        }

        public CountryModel(string countryStr)
        {
            // If the code converts to zero, the same preference fallback applies as in the
            // parameterless constructor.
            Country = CountryCode.GetFromCode(countryStr);
            SetCountryType();
        }

        [NotNull]
        public CountryType Country { get; set; }

        [NotNull]
        public CountryInfo CountryInfo { get { return State.GetCountryInfo(Country); } }

        public List<string> GetCountries()
        {
            if (_countryNames != null) return _countryNames;

            _countryNames = GetCountryNames();
            return _countryNames;
        }

        public static string GetFullCountryName(CountryType countryType)
        {
            Dictionary<CountryType, List<StateInfo>> statesList;
            Dictionary<CountryType, string> countriesList;

            Countries.GetCountryInfo(RegionUtil.IsGlobal, out statesList, out countriesList);

            if (countriesList == null || countriesList.Count == 0)
                return string.Empty;

            // Returns the display name only when the type appears in the region's country table.
            if (countriesList.ContainsKey(countryType))
                return countryType.GetDisplayName();

            return string.Empty;
        }

        public static string GetFullCountryNameFromIsoCode(string isoCountryCode)
        {
            // In global mode the ISO code goes through CountryCode.GetFromCode and GetCode2 before
            // the price-list search; otherwise it is searched as given. When "GB" finds nothing,
            // the search is repeated with "UK".
            string priceListCode = RegionUtil.IsGlobal ? CountryCode.GetCode2(CountryCode.GetFromCode(isoCountryCode)) : isoCountryCode;
            string ret = PriceListModel.FindCountryNameOrCode(priceListCode);
            if (ret == null && priceListCode == "GB")
                ret = PriceListModel.FindCountryNameOrCode("UK");
            
            return ret;
        }

        public static string GetIsoCodeFromFullCountryName(string fullCountryName)
        {
            // The price-list lookup result is turned into a CountryType and then into GetCode2's
            // form. Unlike the reverse helper, there is no GB/UK retry.
            return CountryCode.GetCode2(CountryCode.GetFromCode(PriceListModel.FindCountryNameOrCode(fullCountryName, true)));
        }

        public static CountryType GetCountryType(string countryDisplayName)
        {
            Dictionary<CountryType, List<StateInfo>> statesList;
            Dictionary<CountryType, string> countriesList;

            Countries.GetCountryInfo(RegionUtil.IsGlobal, out statesList, out countriesList);

            if (countriesList == null || countriesList.Count == 0)
                return 0;

            foreach (KeyValuePair<CountryType, string> pair in countriesList)
            {
                // Case-insensitive, so "france" and "France" resolve alike; the first matching
                // entry wins.
                if (string.Compare(pair.Value, countryDisplayName, true) == 0)
                    return pair.Key;
            }

            return (CountryType)0;
        }

        public static string GetCountryCode(string countryDisplayName)
        {

            XactDoc catalogLinkingCountries;
            // Without the catalog-linking country document in global data, no code can be found.
            if (!Shared.Data.GlobalXm8StateWrapper.Xm8State.CoreTables.GlobalData.Get(GlobalDataType.CatalogLinkingCountry, out catalogLinkingCountries))
                return string.Empty;

            var catalogLinkingData = new PLCatalogDoc();
            catalogLinkingData.CloneReferenceFrom(catalogLinkingCountries);
            foreach(PLCatalogCountryDoc country in catalogLinkingData.Countries)
            {
                // Exact, case-sensitive comparison against the name derived from each catalog
                // code.
                if(Jalterel.Core.Project.Busi.Country.GetNameFromCode(country.Code) == countryDisplayName)
                {
                    return country.Code;
                }
            }
            return string.Empty;
        }

        public List<string> GetAddressCountryNames(CountryProductType productType)
        {
            // Names come out in the iteration order of State.GetCountries, so
            // GetDefaultCountryPosition's index refers to this same list.
            var list = State.GetCountries(productType);

            var names = new List<string>();
            foreach (var item in list)
            {
                var countryType = item.Key;
                string name = countryType.GetDisplayName();
                names.Add(name);
            }

            return names;
        }

        public CountryType NameToCountryType(string name, CountryProductType productType)
        {
            var list = State.GetCountries(productType);

            foreach (var item in list)
            {
                var countryType = item.Key;
                string itemName = countryType.GetDisplayName();
                // Exact, case-sensitive match, unlike GetCountryType.
                if (name == itemName)
                {
                    return countryType;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the index of the first name contained in the current culture's native name. For
        /// example, "français (France)" contains "France", so that index is returned; with no match
        /// the result is 0.
        /// </summary>
        public int GetDefaultCountryPosition(CountryProductType productType)
        {
            int defaultPosition = 0;
            List<string> names = GetAddressCountryNames(productType);

            for (int i = 0; i < names.Count; ++i)
            {
                var name = names[i];

                if (Cultures.CurrentInfo.NativeName.Contains(name))
                {
                    defaultPosition = i;
                    break;
                }
            }

            return defaultPosition;
        }

        private void SetCountryType()
        {
            if (Country == 0)
            {
                IPreferences pref = FactoryManager.PreferenceFactory.Create();

                var bestMatchCountryType = RegionUtil.GetBestMatchCountryType(pref.CurrentCountryCode, pref.CultureCode);

                Country = bestMatchCountryType;
            }
        }

        /// <summary>
        /// Keeps only the values stored under the "CountryNameKey" entry, matched
        /// case-insensitively; a null result gives an empty list.
        /// </summary>
        private List<string> GetCountryNames()
        {
            var result = PriceListModel.GetCountryNamesAndCodes(GlobalXm8StateWrapper.Xm8State);

            var countryNameList = new List<string>();
            if (result != null)
            {
                foreach (KeyValuePair<string, string[]> pair in result)
                {
                    if (string.Compare(pair.Key, "CountryNameKey", true) == 0)
                    {
                        foreach (string countryName in pair.Value)
                        {
                            countryNameList.Add(countryName);
                        }
                    }
                }
            }

            return countryNameList;
        }

    }
}
