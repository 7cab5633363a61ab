/*
 * Describes one activity of a transfer item: its activity code, factor and phase, definition
 * texts, the unit price split into material, labor, equipment and adjustment parts, modification
 * flags, tags, consumption rate and assemblies.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferItemActivityDoc
    {
        string Act { get; set; }
        /// <summary>
        /// Factor is nullable, so an activity can have no factor at all, which is distinct from a
        /// factor of zero.
        /// </summary>
        int? Factor { get; set; }
        int PhaseID { get; set; }

        string DefinitionIncluded { get; set; }
        string DefinitionExcluded { get; set; }
        string DefinitionQuality { get; set; }
        string DefinitionReference { get; set; }
        string DefinitionGreen { get; set; }
        string DefinitionNotes { get; set; }



        double MatCS { get; set; }
        double MatNCS { get; set; }
        double LabBase { get; set; }
        double LabMarkup { get; set; }
        double LabBurden { get; set; }
        double Equipment { get; set; }
        double MarketConditions { get; set; }
        double HomeownerAdjustment { get; set; }
        bool UnitPriceModified { get; set; }
        bool SoftCostsModified { get; set; }
        bool TradeModified { get; set; }
        string Tags { get; set; }
        double ConsumptionRate { get; set; }
        /// <summary>
        /// ItemAssemblies has no setter; assemblies are changed through the returned collection,
        /// never by replacing it.
        /// </summary>
        ITransferItemAssembliesDoc ItemAssemblies { get; }
    }
}
