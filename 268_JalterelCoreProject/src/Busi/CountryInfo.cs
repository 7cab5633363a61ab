using System.Collections.Generic;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi 
{     
    /// <summary>
    /// States of one country, keyed by abbreviation, with a cached list of display names.
    /// </summary>
    public class CountryInfo : SysSortedList<string, StateInfo>
    {
        private readonly CountryType _countryType;
        private List<string> _valList;

        public CountryInfo(CountryType country)
        {
            _countryType = country;
        }

        public CountryType CountryType => _countryType;

        /// <summary>
        /// Hides the base Add so every insertion also invalidates the display-name cache; adding
        /// through a base-typed reference would skip that reset.
        /// </summary>
        new public void Add(string stateAb, string rcName)
        {
            base.Add(stateAb, new StateInfo(stateAb, rcName));

            // reset the DisplayName list - needs to be repopulated next time
            _valList = null;
        }

        /// <summary>
        /// The returned list is the cached instance itself, so a caller that modifies it changes
        /// what later callers receive until the next Add.
        /// </summary>
        public List<string> GetValues()
        {
            if (_valList == null)
            {
                _valList = new List<string>();

                // (only) Needed so that Application/Domain can get a list of DisplayNames on any CountryType without Locking issues
                //   since Application should only use IDataSource.StateAbbrevToDisplayNameAsXml.
                foreach (var item in this)
                {
                    _valList.Add(item.Value.DisplayName);
                }
            }

            return _valList;
        }

        /// <summary>
        /// Builds a fresh list on every call, in the collection's key order.
        /// </summary>
        public List<string> GetAbbreviatedStates()
        {
            var states = new List<string>();
            
            foreach (var item in this)
            {
                states.Add(item.Value.Abbreviation);
            }

            return states;
        }
    }
}
