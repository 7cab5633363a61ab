/*
 * Occupant kinds for the property; Unknown is the zero default.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum OccupancyEnum
    {
        Unknown,
        Owner,
        Tenant,
        StateGovernment,
        Unoccupied,
    }

    
}
