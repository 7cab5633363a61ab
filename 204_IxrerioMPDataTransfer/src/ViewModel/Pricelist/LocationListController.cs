/*
 * Supplies the country, state and city choices for price-list selection from a price-list catalog
 * that loads asynchronously from global data, plus the user's current country read from the
 * Windows region setting. The nested catalog wrapper starts the load in the constructor and hands
 * out the catalog only after the load callback succeeds, so until then every lookup returns an
 * empty list, false or a pair of nulls. Each level is resolved by a keyed Get on its parent's
 * collection and then walked with GetFirst/GetNext. The public list methods copy the lazy helper
 * iterators into lists while holding the catalog lock.
 */
namespace Ixrerio.MP.DataTransfer.ViewModel.Pricelist
{
    #region Using Directives

    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys.NoRes;
    using Core.Sys.XactDocs;
    using Shared.Networking.Api;

    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Busi;
    using Ixrerio.Interface.ITables;

    #endregion

    public class LocationListController
    {
        #region Private Fields

        /// <summary>
        /// Held only while the list methods copy helper results and during construction; the
        /// default lookups and ValidateCity read the catalog without it.
        /// </summary>
        private readonly object _catalogLock = new object();
        private readonly LocationCatalog _catalog;
        /// <summary>
        /// Filled lazily by GetCurrentCountry while it still equals Unknown; GetCurrentCountryType
        /// reads the registry without storing the result here.
        /// </summary>
        private CountryType _currentCountry;

        #endregion

        #region Construction & Destruction

        public LocationListController(IXm8State state)
        {
            lock (_catalogLock)
            {
                // Only starts the load, so results stay empty until the callback marks the catalog
                // loaded.
                _catalog = new LocationCatalog(state.CoreTables.GlobalData);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// True only when the keyed lookup succeeds and also yields a non-null document.
        /// </summary>
        private bool ValidateCountry(PLCatalogDoc catalog, string countryName, out PLCatalogCountryDoc country)
        {
            return catalog.Countries.Get(countryName, out country) && country != null;
        }

        public IEnumerable<string> GetAllCountries()
        {
            var results = new List<string>();
            // The helper is an iterator, so its body runs during AddRange, inside the lock;
            // returning the iterator itself would let enumeration run after the lock is released.
            lock(_catalogLock)
                results.AddRange(GetAllCountriesHelper());
            return results;
        }

        private IEnumerable<string> GetAllCountriesHelper()
        {
            PLCatalogDoc catalog;
            PLCatalogCountryDoc country;

            // Yields nothing when the catalog is not loaded yet or holds no countries.
            if (!_catalog.ValidateCatalog(out catalog) || !catalog.Countries.GetFirst(out country))
                yield break;

            // A do-while is used because GetFirst has already fetched the first entry; GetNext
            // advances by ref and returns false past the end, and entries with a null Code are
            // skipped.
            do
            {
                if (country.Code != null)
                    yield return country.Code;
            }
            while (catalog.Countries.GetNext(ref country));
        }

        public string GetCurrentCountry()
        {
            if (_currentCountry == CountryType.Unknown)
                _currentCountry = GetWindowsRegion();

            // US and Canada use GetCode, UK is returned as the literal "UK", and every other
            // country, including Unknown, goes through GetCode2.
            switch (_currentCountry)
            {
                case CountryType.US:
                case CountryType.Canada:
                    return CountryCode.GetCode(_currentCountry);
                case CountryType.UK:
                    return "UK";
                default:
                    return CountryCode.GetCode2(_currentCountry);
            }
        }

        public CountryType GetCurrentCountryType()
        {
            return _currentCountry == CountryType.Unknown ? GetWindowsRegion() : _currentCountry;
        }

        private CountryType GetWindowsRegion()
        {
            // The Nation value is read as a string holding the Windows geographic ID.
            var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Control Panel\International\Geo");
            var geoID = (string)key.GetValue("Nation");

            // Builds a RegionInfo for every specific culture and keeps the two-letter ISO region
            // name of the first whose GeoId equals the parsed Nation value.
            var region = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(x => new RegionInfo(x.ToString()))
                .FirstOrDefault(r => r.GeoId == int.Parse(geoID))?.TwoLetterISORegionName;

            // No matching culture yields Unknown, so GetCurrentCountry will retry the registry on
            // its next call.
            return region != null ? CountryCode.GetFromCode2(region) : CountryType.Unknown;
        }

        private bool ValidateState(PLCatalogCountryDoc country, string stateName, out PLCatalogStateDoc state)
        {
            return country.States.Get(stateName, out state) && state != null;
        }

        public IEnumerable<KeyValuePair<string, string>> GetAllStates(string countryName)
        {
            List<KeyValuePair<string, string>> results = new List<KeyValuePair<string, string>>();
            lock (_catalogLock)
                results.AddRange(GetAllStatesHelper(countryName));
            return results;
        }

        private IEnumerable<KeyValuePair<string, string>> GetAllStatesHelper(string countryName)
        {
            PLCatalogDoc catalog;
            PLCatalogCountryDoc country;
            PLCatalogStateDoc state;
            // Any missing level (catalog, country or its first state) ends the sequence empty.
            if (!_catalog.ValidateCatalog(out catalog) || !ValidateCountry(catalog, countryName, out country) || !country.States.GetFirst(out state))
                yield break;

            do
            {
                if (state.Code != null)
                    yield return new KeyValuePair<string, string>(state.Code, state.Description);
            }
            while (country.States.GetNext(ref state));
        }

        public KeyValuePair<string, string> GetDefaultState(string countryName, UserLastUsedDoc lastUsedDoc)
        {
            PLCatalogStateDoc state = null;
            PLCatalogDoc catalog;
            PLCatalogCountryDoc country;
            // The state named by lastUsedDoc.PLState wins; if the country resolves but that state
            // does not, the country's first state is used instead, e.g. a PLState missing from the
            // catalog gives the first listed state. A catalog or country that fails leaves state
            // null and the pair holds two nulls.
            if (_catalog.ValidateCatalog(out catalog) && ValidateCountry(catalog, countryName, out country)
                && !ValidateState(country, lastUsedDoc.PLState, out state))
                country?.States.GetFirst(out state);
            return new KeyValuePair<string, string>(state?.Code, state?.Description);
        }

        /// <summary>
        /// True only when catalog, country, state and a non-null city all resolve along the chain.
        /// </summary>
        public bool ValidateCity(string countryName, string stateName, string cityName)
        {
            PLCatalogDoc catalog;
            PLCatalogCountryDoc country;
            PLCatalogStateDoc state;
            PLCatalogCityDoc city;
            return _catalog.ValidateCatalog(out catalog) && ValidateCountry(catalog, countryName, out country)
                   && ValidateState(country, stateName, out state) && state.Cities.Get(cityName, out city) 
                   && city != null;
        }

        public IEnumerable<KeyValuePair<string, string>> GetAllCities(string countryName, string selectedState)
        {
            List<KeyValuePair<string, string>> results = new List<KeyValuePair<string, string>>();
            lock (_catalogLock)
                results.AddRange(GetAllCitiesHelper(countryName, selectedState));
            return results;
        }

        /// <summary>
        /// Being public, this iterator can also be enumerated without the lock that GetAllCities
        /// takes.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> GetAllCitiesHelper(string countryName, string selectedState)
        {
            PLCatalogDoc catalog;
            PLCatalogCountryDoc country;
            PLCatalogStateDoc state;
            PLCatalogCityDoc city;
            if (!_catalog.ValidateCatalog(out catalog) || !ValidateCountry(catalog, countryName, out country)
                || !ValidateState(country, selectedState, out state) || !state.Cities.GetFirst(out city))
                yield break;

            do
            {
                if (city.Code != null)
                    yield return new KeyValuePair<string, string>(city.Code, city.Description);
            } while (state.Cities.GetNext(ref city));
        }

        public KeyValuePair<string, string> GetDefaultCity(string countryName, string stateName)
        {
            PLCatalogCityDoc city = null;
            PLCatalogDoc catalog;
            PLCatalogCountryDoc country;
            PLCatalogStateDoc state;
            // Returns the first city of the named state, or a pair of nulls when any level fails
            // to resolve.
            if (_catalog.ValidateCatalog(out catalog) && ValidateCountry(catalog, countryName, out country)
                && ValidateState(country, stateName, out state) && state.Cities.GetFirst(out city))
                state.Cities.GetFirst(out city);
            return new KeyValuePair<string, string>(city?.Code, city?.Description);
        }

        public string GetDefaultZip(UserLastUsedDoc lastUsedDoc)
        {
            // Returns the last-used zip exactly as stored, with no catalog check.
            return lastUsedDoc.PLZip;
        }

        #endregion

        private class LocationCatalog
        {
            #region Private Fields

            /// <summary>
            /// Written only by the load callback; false until bytes arrive and Load succeeds.
            /// </summary>
            private bool _catalogLoaded;
            private readonly PLCatalogDoc _catalog = new PLCatalogDoc();

            #endregion

            #region Construction & Destruction

            public LocationCatalog(IGlobalData data)
            {
                // Null bytes or a failed Load leave the flag false, and nothing in this class
                // requests the data again.
                data.GetAsync(GlobalDataType.PriceListCatalog, 
                    bytes => _catalogLoaded = bytes != null && _catalog.Load(bytes, true));
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// Hands out null and false until loaded, so callers can chain it with &amp;&amp; and
            /// stop early.
            /// </summary>
            public bool ValidateCatalog(out PLCatalogDoc catalog)
            {
                catalog = null;
                if (!_catalogLoaded || _catalog == null)
                    return false;

                catalog = _catalog;
                return true;
            }

            #endregion
        }
    }
}
