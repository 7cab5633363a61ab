using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Occupancy section of the preliminary report; it carries only the floor count as an enum.
    /// </summary>
    public interface IOccupancyDoc
    {
        /// <summary>
        /// Retrieve the number of floors of the property. 
        /// </summary>
        NumberOfFloorsEnum Floors { get; }
    }
}
