namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Holds the coverage print filters.
    /// </summary>
    public interface ICoverageTypeSetting
    {
        /// <summary>
        /// Retreive a reference to the collection of Coverage Print filers
        /// </summary>
        ICoveragePrintFilters CoveragePrintFilters { get; }

    }

}   // End namespace Jalterel.Core.Project.ProjDoc
