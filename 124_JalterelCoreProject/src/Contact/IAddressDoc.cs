/*
 * Describes one address with type, format, street lines, locality, country, primary flag and
 * coordinates.
 */
namespace Jalterel.Core.Project.Contact {
  public interface IAddressDoc {
    string Type { get; set; }
    
    string SameAsType { get; set; }
    
    AddressFormats Format { get; set; }
    
    string Street { get; set; }
    
    string Street2 { get; set; }
    
    string Street3 { get; set; }
    
    string City { get; set; }
    
    string County { get; set; }
    
    string State { get; set; }
    
    string Postal { get; set; }
    
    CountryType Country { get; set; }
    
    bool Primary { get; set; }
    
    /// <summary>
    /// Latitude and Longitude are strings, while the MsrRequested pair are doubles paired with
    /// HasMsrRequestedCoords, so a 0,0 pair is ambiguous without that flag.
    /// </summary>
    string Latitude { get; set; }
    
    string Longitude { get; set; }
    
    bool CoordinateChanged { get; set; }
    
    double MsrRequestedLat { get; set; }
    
    double MsrRequestedLon { get; set; }
    
    bool HasMsrRequestedCoords { get; set; }
  }
}
