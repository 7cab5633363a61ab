using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Filter used when printing coverages by name and type.
    /// </summary>
    public interface ICoveragePrintFilter
    {
        /// <summary>
        /// Retrieve the display name of the covereage filter.
        /// </summary>
        string CovName { get; }
        /// <summary>
        /// Retrieve the type of coverage of the coverage filter. 
        /// </summary>
        Pricelist.CovBaseType CovType { get; }
        /// <summary>
        /// Retrieve the type of additional coverage of the coverage filter.
        /// </summary>
        AdditionalCovType AdditionalCoverageType { get; }
    }//public interface ICoveragePrintFilter


}//namespace Jalterel.Core.Project.ProjDoc
