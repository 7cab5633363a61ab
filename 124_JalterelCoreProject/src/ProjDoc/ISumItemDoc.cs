/*
 * Describes one summary line item. It holds item codes and text, pricing and tax flags, source and
 * vendor data, sketch and coverage ints, and review and skip state. Get-only children hold its
 * history, activities and recons. All scalar fields are settable independently. Which of them must
 * agree, such as Skipped with SkippedUser or Source with SourceDescription, is not enforced by the
 * type.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface ISumItemDoc
    {
        string ItemId { get; set; }
        string CatId { get; set; }
        string Cat { get; set; }
        string Sel { get; set; }
        string Act { get; set; }
        bool ApplyFactor { get; set; }
        string Sku { get; set; }
        string Desc { get; set; }
        /// <summary>
        /// The type is the IReadOnlyList from Jalterel.Core.Collections; the setter lets the whole
        /// list be replaced.
        /// </summary>
        Jalterel.Core.Collections.IReadOnlyList<Tag> SketchTags { get; set; }
        string Unit { get; set; }
        string Div { get; set; }
        /// <summary>
        /// SearchResultItem is get-only, while MILRetiredInfo of the same type can be reassigned.
        /// </summary>
        ISearchResultItem SearchResultItem { get; }
        ISearchResultItem MILRetiredInfo { get; set; }
        int CustomItemID { get; set; }
        string XactInfoID { get; set; }
        string WebURL { get; set; } //Used for FIELDSKETCH ONLY
        /// <summary>
        /// The two Source/Description pairs are separate, so an item can record one origin for its
        /// source and another for how it was added.
        /// </summary>
        SourceEnum Source { get; set; }
        string SourceDescription { get; set; }
        SourceEnum ItemAddedSource { get; set; }
        string ItemAddedSourceDescription { get; set; }
        string ImageURL { get; set; }
        string Vendor { get; set; }
        string OriginalVendor { get; set; }
        double ReportedCost { get; set; }
        /// <summary>
        /// Both values are plain doubles, and the type checks no range.
        /// </summary>
        double DepreciationMaxPercent { get; set; }
        double LifeExpectancy { get; set; }
        bool XVACV { get; set; }
        bool ShowPrefix { get; set; }
        bool Taxable { get; set; }
        int TaxJobType { get; set; }
        bool OPable { get; set; }
        bool BSCDontApply { get; set; }
        bool IsHomeowner { get; set; }
        bool IsCredit { get; set; }
        bool IsSubContractor { get; set; }
        bool IsGreen { get; set; }
        int SketchClass { get; set; }
        int SketchGroup { get; set; }
        bool ManagementInformationReviewed { get; set; }
        string TaskProjectGUID { get; set; } //XMCopy
        string Owner { get; set; }
        /// <summary>
        /// Skipped and SkippedUser are set independently.
        /// </summary>
        bool Skipped { get; set; }
        string SkippedUser { get; set; }
        int SketchAlgorithmType { get; set; }
        bool OldSketchCreated { get; set; }
        string PriceNote { get; set; }
        bool DescModified { get; set; }
        bool UnitModified { get; set; }
        bool EnteredThruConversion { get; set; }
        bool WrittenBackToPL { get; set; }
        bool PaidIfIncurred { get; set; }
        int CoverageID { get; set; }
        int LanneraID { get; set; }
        bool FromComponent { get; set; }
        int SublimitCoverage { get; set; }
        int ID { get; set; }
        /// <summary>
        /// These three children are get-only and can only be changed through their own members.
        /// </summary>
        IHistoryDoc History { get; }
        ISumActivitiesDoc SumActivities { get; }
        IPCAReconsDoc PCARecons { get; }
        double CorrosionMititgationRemoveRC { get; set; } //K10
        double CorrosionMititgationReplaceRC { get; set; } //K10
        bool BidItem { get; set; } //K10
        int LaborMinimumID { get; set; }
    }
}
