/*
 * Holds one postal address and converts between full state names and abbreviations using the
 * country's state table. Construction goes through Init, which can take an abbreviation and store
 * the matching full name in State; StateAbbrev does the reverse lookup on read. CountryType and
 * CountryInfo are derived from the Country string on every access, so every state lookup depends
 * on Country already being set. ToString builds a multi-line display, and ValidateState checks
 * State against the same country.
 */
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;

namespace Shared.Data
{
    public class AddressData
    {
        public AddressData()
        {
            // Every string starts empty and both flags start false; County and Format are not set
            // by any constructor and keep their defaults.
            Init("", "", false, "", "", "", "", "", "", false);
        }

        public AddressData(string city, string state, bool stateIsAbbr, string street, string addressType, string postal, string country, bool isPrimary)
        {
            // The single street goes to StreetOne and the other two street lines become empty
            // strings, so StreetDisplay adds no extra lines.
            Init(city, state, stateIsAbbr, street, "", "", addressType, postal, country, isPrimary);
        }

        public AddressData(string city, string state, bool stateIsAbbr, string streetOne, string streetTwo, string streetThree, string addressType, string postal, string country, bool isPrimary)
        {
            Init(city, state, stateIsAbbr, streetOne, streetTwo, streetThree, addressType, postal, country, isPrimary);
        }

        private void Init(string city, string state, bool stateIsAbbr, string streetOne, string streetTwo, string streetThree, string addressType, string postal, string country, bool isPrimary)
        {
            City = city;
            // Country must be assigned before the state branch below, because SetStateFromAbbr
            // reads CountryInfo, which is computed from Country.
            Country = country;
            
            if (stateIsAbbr)
            {
                SetStateFromAbbr(state);
            }
            else
            {
                State = state;
            }
            
            StreetOne = streetOne;
            StreetTwo = streetTwo;
            StreetThree = streetThree;
            AddressType = addressType;
            Postal = postal;
            IsPrimary = isPrimary;
        }

        // State is the full name for states (Ex. "California"), while StateAbbrev is the abbreviation (Ex. "CA")
        public string City { get; set; }
        public string State { get; set; }
        public string StreetOne { get; set; }
        public string StreetTwo { get; set; }
        public string StreetThree { get; set; }
        public string AddressType { get; set; }
        public string Postal { get; set; }
        public string County { get; set; }
        public string Country { get; set; }
        public bool IsPrimary { get; set; }
        public int Format { get; set; }

        /// <summary>
        /// Nothing is cached, so changing Country immediately changes both values and every later
        /// state lookup.
        /// </summary>
        public CountryType CountryType => Jalterel.Core.Project.Busi.Country.GetFromName(Country);
        public CountryInfo CountryInfo => Jalterel.Core.Project.Busi.State.GetCountryInfo(CountryType);

        public string StateAbbrev
        {
            get
            {
                var abbrev = "";
                var info = CountryInfo;
                if (info != null)
                {
                    foreach (var stateInfo in info)
                    {
                        // An exact, case-sensitive comparison against each entry's DisplayName; no
                        // match, or a null CountryInfo, returns an empty string rather than null.
                        if(State == stateInfo.Value.DisplayName)
                        {
                            return stateInfo.Value.Abbreviation;
                        }
                    }
                }
                
                return abbrev;
            }
        }

        private void SetStateFromAbbr(string abbrev)
        {
            var info = CountryInfo;
            if(info != null)
            {
                foreach (var stateInfo in info)
                {
                    if (abbrev == stateInfo.Value.Abbreviation)
                    {
                        State = stateInfo.Value.DisplayName;
                        return;
                    }
                }
            }
            
            // An abbreviation that is not found for the country clears State to an empty string
            // instead of keeping the raw input.
            State = string.Empty;
        }

        /// <summary>
        /// Joins the street lines with newlines, skipping an empty second or third line; StreetOne
        /// is always included, even when it is empty.
        /// </summary>
        private string StreetDisplay
        {
            get
            {
                var street = StreetOne;
                if (!string.IsNullOrEmpty(StreetTwo))
                {
	                street = street + "\n" + StreetTwo;
                }
								
                if (!string.IsNullOrEmpty(StreetThree))
                {
	                street = street + "\n" + StreetThree;
                }

                return street;
            }
        }

        public override string ToString()
        {
            // Produces the street lines, then City, abbreviation and Postal on one line, then
            // Country; an unmatched state leaves two spaces between the comma and the postal code.
            return $"{StreetDisplay}\n{City}, {StateAbbrev} {Postal}\n{Country}";
        }

        public bool ValidateState()
        {
            // A null or empty State passes; only a non-empty name that the country's table does
            // not contain fails.
            if(!string.IsNullOrEmpty(State) && !Jalterel.Core.Project.Busi.State.IsStateInCountry(CountryType, State))
            {
                // The state is not valid for the given country
                return false;
            }

            return true;
        }
    }
}
