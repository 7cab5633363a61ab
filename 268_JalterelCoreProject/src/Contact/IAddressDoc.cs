using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// Read and write address record. Latitude and Longitude are strings, while the MsrRequested
    /// coordinates are doubles. Those doubles have meaning only when HasMsrRequestedCoords is true,
    /// because 0,0 is itself a valid coordinate. SameAsType names another address Type that this
    /// one mirrors.
    /// </summary>
    public interface IAddressDoc
    {
        /// <summary>
        /// Retrieve the string representation of what type of address this is.
        /// </summary>
        string Type { get; set; }
        /// <summary>
        /// Retrieve the string representation of the address type this address is the same as.
        /// </summary>
        string SameAsType { get; set; }
        /// <summary>
        /// Retrieve the enum representation of how the address is structured and formatted.
        /// </summary>
        AddressFormats Format { get; set; }
        /// <summary>
        /// Retrieve the string representation of the street name and number. 
        /// </summary>
        string Street { get; set; }
        /// <summary>
        /// Retrieve the string representation of the apartment number.
        /// </summary>
        string Street2 { get; set; }
        /// <summary>
        /// Retrieve the string representation of the nearest intersection. 
        /// </summary>
        string Street3 { get; set; }
        /// <summary>
        /// Retrieve the name of the city where the user lives. 
        /// </summary>
        string City { get; set; }
        /// <summary>
        /// Retrieve the name of the county where the user lives.
        /// </summary>
        string County { get; set; }
        /// <summary>
        /// Retrieve the name of the state/province where the user lives.
        /// </summary>
        string State { get; set; }
        /// <summary>
        /// Retrieve the written representation of the zip code/postal code where the user lives.
        /// </summary>
        string Postal { get; set; }
        /// <summary>
        /// Retrieve the name of the country where the user lives.
        /// </summary>
        CountryType Country { get; set; }
        /// <summary>
        /// Retrieve whether this is the primary address.
        /// </summary>
        bool Primary { get; set; }
        /// <summary>
        /// Retrieve the string representation of the latitude (for lookup purposes) of where the user lives.
        /// </summary>
        string Latitude { get; set; }
        /// <summary>
        /// Retrieve the string representation of the longitude (for lookup purposes) of where the user lives.
        /// </summary>
        string Longitude { get; set; }
        /// <summary>
        /// Retrieve whether the coordinates were moved through movement handles. 
        /// </summary>
        bool CoordinateChanged { get; set; }
        /// <summary>
        /// Retrieve the requested latitude of the measurement request.
        /// </summary>
        double MsrRequestedLat { get; set; }
        /// <summary>
        /// Retrieve the requested longitude of the measurement request.
        /// </summary>
        double MsrRequestedLon { get; set; }
        /// <summary>
        /// Retrieve whether requested coordinates of the measurement request are set.
        /// </summary>
        bool HasMsrRequestedCoords { get; set; }

    }
}
