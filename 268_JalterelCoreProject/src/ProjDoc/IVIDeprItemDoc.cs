/*
 * A depreciation item with read-only age, life expectancy and final percentage, a settable
 * depreciation percentage and a write-only RDF.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIDeprItemDoc
    {
        double Age { get; }
        double LifeExp { get; }
        double FinalDeprPct { get; }
        double DepreciationPct { get; set; }
        double RDF { set; }
    }
}
