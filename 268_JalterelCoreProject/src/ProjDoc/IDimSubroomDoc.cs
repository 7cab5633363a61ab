using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// A subroom with its measurements and missing walls.
    /// </summary>
    public interface IDimSubroomDoc
    {
        /// <summary>
        /// Retrieve/Set the name to what the current subroom is going to be. 
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Retrieve/Set the type of the subroom.
        /// </summary>
        SubroomTypeEnum Type { get; set; }
        /// <summary>
        /// Retrieve/Set another method of formatting the current dimensions.
        /// </summary>
        string PrintableDimensions { get; set; }
        /// <summary>
        /// Retreive a reference to a collection viable dimension variables.
        /// </summary>
        IDimSubroomVarsDoc DimVars { get; }
        /// <summary>
        /// Retreive a reference to a collection of the measurements of different walls inside the placed subroom.
        /// </summary>
        IDimSubroomVarsIXVIVANDoc DimVarsIXVIVAN { get; }
        /// <summary>
        /// Retrieve a reference to a collection of the missing walls. 
        /// </summary>
        IDimMissingWallsDoc MissingWalls { get; }
        /// <summary>
        /// Retrieve a reference to a collection of the subroom extended information. 
        /// </summary>
        IABSymbolTree3Doc XpertVars { get; }
    }
}
