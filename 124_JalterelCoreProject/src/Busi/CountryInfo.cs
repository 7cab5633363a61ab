using System.Collections.Generic;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Contains state info and meta data for a given country
    /// </summary>
    public class CountryInfo : SysSortedList<string, StateInfo>
    {
        #region Private Fields

        /// <summary>
        /// Fixed at construction. The state list is keyed by abbreviation.
        /// </summary>
        private readonly CountryType _countryType;
        /// <summary>
        /// Cached display names; Add(stateAb, rcName) sets this back to null.
        /// </summary>
        private List<string> _valList;

        #endregion Private Fields

        #region Constructors

        public CountryInfo(CountryType country)
        {
            _countryType = country;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets the type of the country.
        /// </summary>
        public CountryType CountryType
        {
            get
            {
                return _countryType;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Adds the specified state ab.
        /// </summary>
        /// <param name="stateAb">The state ab.</param>
        /// <param name="rcName">Name of the rc.</param>
        public void Add(string stateAb, string rcName)
        {
            // Throws if the abbreviation is already present. Adding through the base Add(key,
            // value) does not clear the cache.
            Add(stateAb, new StateInfo(stateAb, rcName));
            _valList = null;
        }

        /// <summary>
        /// Determines whether [contains value] [the specified val].
        /// </summary>
        /// <param name="val">The val.</param>
        /// <returns><c>true</c> if [contains value] [the specified val]; otherwise, <c>false</c>.</returns>
        public bool HasValue(string val)
        {
            foreach (KeyValuePair<string, StateInfo> pair in this)
            {
                // Exact, case-sensitive match on the display name.
                if (pair.Value.DisplayName == val)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <returns></returns>
        public List<string> GetValues()
        {
            // Callers get the cached list itself, so changing it changes what later callers see.
            if (_valList == null)
            {
                _valList = new List<string>();
                foreach (KeyValuePair<string, StateInfo> pair in this)
                {
                    _valList.Add(pair.Value.DisplayName);
                }
            }
            return _valList;
        }

        /// <summary>
        /// Gets a LIST of Abbreviated states/territories not full names. EXAMPLE: AK, GA, etc
        /// </summary>
        /// <returns>a LIST of Abbreviated states/territories.</returns>
        public List<string> GetAbbreviatedStates()
        {
            List<string> abrevStatesList = new List<string>();
            foreach (KeyValuePair<string, StateInfo> pair in this)
            {
                abrevStatesList.Add(pair.Value.Abbreviation);
            }
            return abrevStatesList;
        }
        #endregion Public Methods
    }
}
