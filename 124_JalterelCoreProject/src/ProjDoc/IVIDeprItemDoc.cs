/*
 * One depreciation row, with age, life expectancy, an adjustment basis, percentages and RDF, and a
 * method that returns a copy.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIDeprItemDoc
    {
        /// <summary>
        /// Returns a new IVIDeprItemDoc; how deep the copy is the interface does not say.
        /// </summary>
        IVIDeprItemDoc CreateCopy();
        string Item { get; set; }
        double Age { get; set; }
        double LifeExp { get; set; }
        int BasisForDeprAdjustment { get; set; }
        double FinalDeprPct { get; set; }
        double DepreciationPct { get; set; }
        double RDF { get; set; }
    }
}
