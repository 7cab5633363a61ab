/*
 * One activity on a summary item. It has a get-only assemblies child, an activity code, an
 * optional factor, labor, material, equipment and market cost doubles, a phase ID, flags for
 * modified values, and tags.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface ISumActivityDoc
    {
        ISumAssembliesDoc SumAssemblies { get; }
        string Act { get; set; }
        /// <summary>
        /// Nullable, so an absent factor stays separate from every int value, zero included.
        /// </summary>
        int? Factor { get; set; }
        double LabBase { get; set; }
        double LabMarkup { get; set; }
        double LabBurden { get; set; }
        double MatCS { get; set; }
        double MatNCS { get; set; }
        double Equ { get; set; }
        double Mkt { get; set; }
        double HomeAdj { get; set; }
        int PhaseID { get; set; }
        bool UnitPriceModified { get; set; }
        bool SoftCostsModified { get; set; }
        bool TradeModified { get; set; }
        string Tags { get; set; }
    }
}
