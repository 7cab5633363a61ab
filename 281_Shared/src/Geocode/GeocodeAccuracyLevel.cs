/*
 * Lists geocode accuracy levels from Point through Country, with None as the final value.
 */
namespace Shared.Geocode
{
    public enum GeocodeAccuracyLevel
    {
        Point,        
        Number,
        Address,
        Intersection,
        Street,
        City,
        PostalCode,
        County,
        State,
        Country,       
        None    
    }
}
