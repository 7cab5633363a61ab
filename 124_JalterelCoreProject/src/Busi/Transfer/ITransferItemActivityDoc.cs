/*
 * Declares one activity of a transferred item: its activity code, optional factor, phase,
 * definition texts, cost parts and modification flags. The activity owns a read-only set of item
 * assemblies, and tags are held as a single string rather than a collection.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferItemActivityDoc
    {
        string                      Act { get ; set; }
        /// <summary>
        /// Nullable, so an activity can carry no factor, which is distinct from a factor of zero.
        /// </summary>
        int?                        Factor { get ; set; }
        int                         PhaseID { get ; set; }
        /// <summary>
        /// The six Definition strings are independent settable texts.
        /// </summary>
        string                      DefinitionIncluded { get ; set; }
        string                      DefinitionExcluded { get ; set; }
        string                      DefinitionQuality { get ; set; }
        string                      DefinitionReference { get ; set; }
        string                      DefinitionGreen { get ; set; }
        string                      DefinitionNotes { get ; set; }
        /// <summary>
        /// The cost parts below are separate doubles; the interface itself does not combine them.
        /// </summary>
        double                      MatCS { get ; set; }
        double                      MatNCS { get ; set; }
        double                      LabBase { get ; set; }
        double                      LabMarkup { get ; set; }
        double                      LabBurden { get ; set; }
        double                      Equipment { get ; set; }
        double                      MarketConditions { get ; set; }
        double                      HomeownerAdjustment { get ; set; }
        /// <summary>
        /// Three independent flags, each settable on its own.
        /// </summary>
        bool                        UnitPriceModified { get ; set; }
        bool                        SoftCostsModified { get ; set; }
        bool                        TradeModified { get ; set; }
        /// <summary>
        /// A string here, while ITransferItemDoc uses a TagCollection and components use a list, so
        /// tags need conversion when moved between them.
        /// </summary>
        string                      Tags { get ; set; }
        /// <summary>
        /// Get-only; assemblies are changed through the returned collection, not by replacing it.
        /// </summary>
        ITransferItemAssembliesDoc  ItemAssemblies { get; }
        
    } // ITransferItemActivityDoc
} // namespace
