/*
 * A filter that picks coverages to print by name, base type and additional coverage type.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface ICoveragePrintFilter
    {
        string CovName { get; set; }
        CovBaseType CovType { get; set; }
        AdditionalCovType AdditionalCoverageType { get; set; }
    }
}
