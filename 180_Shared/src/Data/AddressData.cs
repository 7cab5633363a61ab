/*
 * Holds one postal address and renders it as label text. All constructors go through Init, which
 * takes the state as a full name or, when stateIsAbbr is set, as an abbreviation. An abbreviation
 * is resolved through the country's state table from CountryInfo, and StateAbbrev runs that table
 * backwards for ToString. CountryType and CountryInfo are recomputed from Country on every read.
 */
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;

namespace Shared.Data
{
    public class AddressData
	{
		public AddressData()
		{
		    Init("", "", false, "", "", "", "", "", "", false);
		}

        public AddressData(string city, string state, bool stateIsAbbr, string street, string addressType, string postal, string country, bool isPrimary)
		{
		    // Single-street form: StreetTwo and StreetThree become empty strings, not null.
		    Init(city, state, stateIsAbbr, street, "", "", addressType, postal, country, isPrimary);
		}

        public AddressData(string city, string state, bool stateIsAbbr, string streetOne, string streetTwo, string streetThree, string addressType, string postal, string country, bool isPrimary)
        {
            Init(city, state, stateIsAbbr, streetOne, streetTwo, streetThree, addressType, postal, country, isPrimary);
        }
        
        private void Init(string city, string state, bool stateIsAbbr, string streetOne, string streetTwo, string streetThree, string addressType, string postal, string country, bool isPrimary)
        {
            City = city;
            // Country is assigned before the state is handled because SetStateFromAbbr reads
            // CountryInfo, which derives from Country. In any other order the abbreviation would
            // be looked up against the wrong country.
            Country = country;

            if ( stateIsAbbr ) {
                SetStateFromAbbr( state );
            } else {
                State = state;
            }

            StreetOne = streetOne;
            StreetTwo = streetTwo;
            StreetThree = streetThree;

            AddressType = addressType;
            Postal = postal;
            IsPrimary = isPrimary;
        }

        public string City { get; set; }
        public string State { get; set; }
        public string StreetOne { get; set; }
        public string StreetTwo { get; set; }
        public string StreetThree { get; set; }
        public string AddressType { get; set; }
        public string Postal { get; set; }
        /// <summary>
        /// County and Format are not set by Init and stay null and 0 until assigned.
        /// </summary>
        public string County { get; set; }
        public string Country { get; set; }
        public bool IsPrimary { get; set; }
        public int Format { get; set; }

        public CountryType CountryType {
            get { return Jalterel.Core.Project.Busi.Country.GetFromName(Country); }
        }

        public CountryInfo CountryInfo {
            get { return Jalterel.Core.Project.Busi.State.GetCountryInfo(CountryType); }
        }

        public string StateAbbrev {
            get {
                string stateAbbrev = "";
                var countryInfo = CountryInfo;
                if (countryInfo != null) {
                    // State must match an entry's DisplayName exactly. With no table or no match
                    // the result is an empty string.
                    foreach ( var kvp in countryInfo ) {
                        if ( this.State == kvp.Value.DisplayName ) {
                            stateAbbrev = kvp.Value.Abbreviation;
                            break;
                        }
                    }
                }
                return stateAbbrev;
            }
        }

        private void SetStateFromAbbr( string abbrev ) {
            var countryInfo = CountryInfo;
            if ( countryInfo != null )
            {
                
                foreach ( var kvp in countryInfo )
                {
                    // The first matching Abbreviation wins. An unknown abbreviation, or a country
                    // without a table, leaves State empty rather than keeping the abbreviation.
                    if ( abbrev == kvp.Value.Abbreviation )
                    {
                        this.State = kvp.Value.DisplayName;
                        return;
                    }
                }
            }
            State = string.Empty;
        }

        private string StreetDisplay
        {
            get
            {
                // StreetOne is always the first line, even when empty. The others are added on new
                // lines only when non-empty, so "1 Main", "", "Apt 2" gives "1 Main\nApt 2".
                string display = this.StreetOne;

                if ( !string.IsNullOrEmpty( this.StreetTwo ) )
                {
                    display = display + "\n" + this.StreetTwo;
                }

                if ( !string.IsNullOrEmpty( this.StreetThree ) )
                {
                    display = display + "\n" + this.StreetThree;
                }

                return display;
            }
        }        

        /// <summary>
        /// Formatted for display in labels
        /// </summary>
        public override string ToString() {
            return $"{StreetDisplay}\n{City}, {StateAbbrev} {Postal}\n{Country}";
        }
        
        public bool ValidateState() {
            // A null or empty State counts as valid; otherwise the full State name is checked
            // against CountryType.
            if (!string.IsNullOrEmpty(State) && !Jalterel.Core.Project.Busi.State.IsStateInCountry(CountryType, State)) {
                return false;
            }
            return true;
        }
    }
}
