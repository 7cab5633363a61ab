using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Preliminary report. BodyOfWater and Distance are free text, not parsed numbers. Each
    /// structure section is a read-only child doc.
    /// </summary>
    public interface IPreliminaryRptDoc
    {
        /// <summary>
        /// Retrieve the date the report was made. 
        /// </summary>
        DateTime ReportDate { get; }
        /// <summary>
        /// Retrieve a string representation of a lake or river that the building may be possibly on.
        /// </summary>
        string BodyOfWater { get; }
        /// <summary>
        /// Retrieve the distance away from the building.
        /// </summary>
        string Distance { get; }

        /// <summary>
        /// Retrieve a reference to a collection of information about the basement.
        /// </summary>
        IBasementDoc Basement { get; }
        /// <summary>
        /// Retrieve a reference to a collection of information about the building.
        /// </summary>
        IBuildingDoc Building { get; }
        /// <summary>
        /// Retrieve a reference to a collection of information about the contents of the building. 
        /// </summary>
        IContentsDoc Contents { get; }
        /// <summary>
        /// Retrieve a reference to a collection of information about the exterior structure of the building. 
        /// </summary>
        IExtStructDoc ExteriorStructure { get; }
        /// <summary>
        /// Retrieve a reference to a collection of information about the exterior walls of the building. 
        /// </summary>
        IExtWallsDoc ExteriorWalls { get; }
        /// <summary>
        /// Retrieve a reference to a collection of information about the building's foundation. 
        /// </summary>
        IFoundationDoc Foundation { get; }
        /// <summary>
        /// Retrieve a reference to a collection of information about the occupancy of the building.
        /// </summary>
        IOccupancyDoc Occupancy { get; }
        /// <summary>
        /// Retrieve a reference to a collection of information about the origin of the flooding. 
        /// </summary>
        IOriginDoc Origin { get; }
    }
}
