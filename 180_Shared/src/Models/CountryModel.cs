using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Shared.Managers;
using Shared.Util;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Shared.Data;
using Shared.Extensions;

namespace Shared.Models
{
    /// <summary>
    /// Holds one country, defaulting to the best match from the user's preferences whenever it is
    /// constructed as Unknown, plus helpers that map between display names, ISO codes and price
    /// list country names.
    /// </summary>
    public class CountryModel
    {
        /// <summary>
        /// Filled on the first GetCountries call and reused after; a list that comes back empty is
        /// still cached and never rebuilt.
        /// </summary>
        private List<string> _countryNames;

        #region Model Properties
        [NotNull]
        public CountryType Country { get; set; }

        [NotNull]
        public CountryInfo CountryInfo
        {
            get { return State.GetCountryInfo(Country); }
        }
        #endregion

        #region Constructors
        public CountryModel()
        {
            Country = CountryType.Unknown;
            // Runs after the assignment so an Unknown value, whether given or defaulted, is
            // swapped for the preferred country.
            SetCountryType();
        }

        public CountryModel(CountryType country)
        {
            Country = country;
            SetCountryType();
        }

        public CountryModel(string countryStr)
        {
            // A code that does not resolve is expected to come back as Unknown, which
            // SetCountryType then replaces.
            Country = CountryCode.GetFromCode(countryStr);
            SetCountryType();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the same list instance on every call, so a caller that changes it changes the
        /// cached copy.
        /// </summary>
        public List<string> GetCountries()
        {
            if (_countryNames != null)
            {
                return _countryNames;
            }

            _countryNames = GetCountryNames();

            return _countryNames;
        }
        public static string GetFullCountryName(CountryType countryType)
        {
            Dictionary<CountryType, List<StateInfo>> _;
            Dictionary<CountryType, string> fullCountryNamesByCountryType;

            // Only the name dictionary is used here; the state lists are discarded.
            Countries.GetCountryInfo(RegionUtil.IsGlobal, out _, out fullCountryNamesByCountryType);

            if (fullCountryNamesByCountryType == null || fullCountryNamesByCountryType.Count == 0)
            {
                return string.Empty;
            }

            // The dictionary is used only as a membership test; the returned text comes from the
            // enum's display name, not the stored value.
            if (fullCountryNamesByCountryType.ContainsKey(countryType))
            {
                return countryType.GetDisplayName();
            }

            return string.Empty;
        }

        /// <summary>
        /// Used to set the Display of the Country Button on the UI.
        /// </summary>
        /// <param name="isoCountryCode"></param>
        /// <returns></returns>
        public static string GetFullCountryNameFromIsoCode(string isoCountryCode)
        {
            // In global mode the input may be any form CountryCode accepts and is normalised to
            // two letters first; otherwise it is passed through unchanged.
            var code2 = RegionUtil.IsGlobal ? CountryCode.GetCode2(CountryCode.GetFromCode(isoCountryCode)) : isoCountryCode;
            var fullCountryName = PriceListModel.FindCountryNameOrCode(code2);

            // small hacks for small amount of missing code 3's in the PL
            if (fullCountryName == null && code2 == "GB") //we return UK code and not GB
            {
                fullCountryName = PriceListModel.FindCountryNameOrCode("UK");
            }

            return fullCountryName;
        }

        /// <summary>
        /// Used to get the country of the estimate for Estimate Details and the address editor.
        /// </summary>
        /// <param name="fullCountryName"></param>
        /// <returns></returns>
        public static string GetIsoCodeFromFullCountryName(string fullCountryName)
        {
            // The true flag asks the lookup for a code rather than a name; that code is then
            // reduced to the two-letter form.
            var code3 = PriceListModel.FindCountryNameOrCode(fullCountryName, true);
            return CountryCode.GetCode2(CountryCode.GetFromCode(code3));
        }

        public static CountryType GetCountryType(string countryDisplayName)
        {
            Dictionary<CountryType, List<StateInfo>> _;
            Dictionary<CountryType, string> fullCountryNamesByCountryType;

            Countries.GetCountryInfo(RegionUtil.IsGlobal, out _, out fullCountryNamesByCountryType);
            
            if (fullCountryNamesByCountryType == null || fullCountryNamesByCountryType.Count == 0)
            {
                return CountryType.Unknown;
            }

            foreach (var fullCountryName in fullCountryNamesByCountryType)
            {
                // Case-insensitive, so "canada" and "Canada" both match, and the first match in
                // dictionary order wins.
                if (string.Compare(fullCountryName.Value, countryDisplayName, true) == 0)
                {
                    return fullCountryName.Key;
                }
            }

            return CountryType.Unknown;
        }
        public static string GetCountryCode(string countryDisplayName)
        {
            XactDoc catalog;
            // Without a price list catalog in global data there is nothing to match against, so
            // the result is empty.
            if (!((ICoreState)GlobalXm8StateWrapper.Xm8State).CoreTables.GlobalData.Get(GlobalDataType.PriceListCatalog, out catalog))
            {
                return string.Empty;
            }

            var plCatalog = new PLCatalogDoc();
            // The catalog is read through a PLCatalogDoc view so that its Countries list can be
            // walked.
            plCatalog.CloneReferenceFrom(catalog);

            foreach (var country in plCatalog.Countries)
            {
                // An exact, case-sensitive match on the name derived from each catalog code;
                // unlike GetCountryType, a difference in case gives no match.
                if (Jalterel.Core.Project.Busi.Country.GetNameFromCode(country.Code) == countryDisplayName)
                {
                    return country.Code;
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Returns EN display names for countries which contain PL for specified product type or all coutnries.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAddressCountryNames(CountryProductType productType)
        {
            Countries countries = State.GetCountries(productType);
            var countryNames = new List<string>();

            foreach (CountryType countryType in countries.Keys)
            {
                countryNames.Add(countryType.GetDisplayName());
            }

            return countryNames;
        }

        /// <summary>
        /// Returns a CountryType for the specified name. Iterates through Countries
        /// and uses the typeOfProduct. Pass CountryProductType.All as the productType if you
        /// want all possible countries.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="productType"></param>
        /// <returns></returns>
        public CountryType NameToCountryType(string name, CountryProductType productType)
        {
            var countries = State.GetCountries(productType);
            foreach (var key in countries.Keys)
            {
                string countryDisplayName = key.GetDisplayName();
                // Exact ordinal comparison, so a difference in case or surrounding spaces returns
                // Unknown.
                if (name == countryDisplayName)
                {
                    return key;
                }
            }

            return CountryType.Unknown;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Index of the first address country whose display name appears inside the current
        /// culture's native name, or 0 when none does.
        /// </summary>
        public int GetDefaultCountryPosition(CountryProductType productType)
        {
            List<string> countries = GetAddressCountryNames(productType);
            int defaultIndex = 0;

            for (int i = 0; i < countries.Count; i++)
            {
                var element = countries[i];
                // A substring test, so a native name such as "English (Canada)" matches "Canada";
                // the list order decides which of several matches is chosen.
                if (Core.Sys.Cultures.CurrentInfo.NativeName.Contains(element))
                {
                    defaultIndex = i;
                    break;
                }
            }

            return defaultIndex;
        }

        private void SetCountryType()
        {
            if (Country == CountryType.Unknown)
            {
                var preferences = FactoryManager.PreferenceFactory.Create();
                var country = RegionUtil.GetBestMatchCountryType(preferences.CurrentCountryCode, preferences.CultureCode);

                Country = country;
            }
        }

        private List<string> GetCountryNames()
        {
            Dictionary<string, string[]> countryData = PriceListModel.GetCountryNamesAndCodes(GlobalXm8StateWrapper.Xm8State);
            var countryNames = new List<string>();

            if (countryData != null)
            {
                foreach (var element in countryData)
                {
                    // Only the entry whose key matches "CountryNameKey", ignoring case, supplies
                    // names; every other entry is skipped.
                    if (string.Compare(element.Key, "CountryNameKey", true) == 0)
                    {
                        foreach (var countryName in element.Value)
                        {
                            countryNames.Add(countryName);
                        }
                    }
                }
            }

            return countryNames;
        }
        #endregion
    }
}
