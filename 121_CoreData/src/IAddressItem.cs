using Core.Sys;
using System.Collections.Generic;

namespace Core.Data
{
    /// <summary>
    /// An address with lookup lists of countries and states, and with two separate pairs of
    /// coordinates.
    /// </summary>
    public interface IAddressItem
    {
        string Street1 { get; set; }
        string Street2 { get; set; }
        string Street3 { get; set; }
        string City { get; set; }

        StateInfo State { get; set; }

        string PostCode { get; set; }

        CountryType Country { get; set; }

        /// <summary>
        /// These are read-only lookup tables for choosing a country and state.
        /// </summary>
        IDictionary<CountryType, string> CountryItems { get; }

        IList<StateInfo> StateItems { get; }

        /// <summary>
        /// Latitude of the address obtained from a generic location provider (likely Google).
        /// </summary>
        double Latitude { get; set; }

        /// <summary>
        /// Longitude of the address obtained from a generic location provider (likely Google).
        /// </summary>
        double Longitude { get; set; }

        /// <summary>
        /// Latitude of the address obtained from Property In Sight.
        /// </summary>
        double MsrRequestedLat { get; set; }

        /// <summary>
        /// Longitude of the address obtained from Property In Sight.
        /// </summary>
        double MsrRequestedLon { get; set; }

        /// <summary>
        /// Whether there are property measurements are associated with the address.
        /// </summary>
        bool HasMsrRequestedCoords { get; set; }

        /// <summary>
        /// Called once the view that shows this address is ready.
        /// </summary>
        void OnViewReady();
    }
}
