/*
 * Describes one line of a transfer, which by Type may be an item, note, image, sound, header or
 * top-level header. It carries price-list references, coverage and category selection, quantity,
 * depreciation and salvage settings, sketch links, audit data about who added or changed it,
 * pricing sources and modification flags. Nested structure comes through read-only sub-documents:
 * child items, activities, statuses, history, attached note, image and sound, restored materials
 * and the xpert variable tree. Read-only members are set by the implementation; write-only members
 * accept values that cannot be read back here.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.PriceAdjustments;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using System;
using static Jalterel.Core.Communication.SearchResult;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferItemDoc
    {
        string PriceListID { get; set; }
        int RefItemID { get; set; }
        int RefSumItemID { get; set; }
        int RefGrpID { get; set; }
        string CoverageName { get; set; }
        string SubLimitCoverageName { get; set; }
        CovBaseType CoverageBaseType { get; set; }
        AdditionalCovType AdditionalCoverageType { get; set; }
        string HeaderName { get; set; }
        string Cat { get; set; }
        string Sel { get; set; }
        string Act { get; set; }
        string Calc { get; set; }
        string Unit { get; set; }
        string Desc { get; set; }
        string SKU { get; set; }
        /// <summary>
        /// Qty, Deprec and SalvageAmount are plain doubles; how Deprec is applied depends on
        /// DeprecType, and salvage depends on SalvageType.
        /// </summary>
        double Qty { get; set; }
        double Deprec { get; set; }
        DeprecType DeprecType { get; set; }
        string CustomScheduleCode { get; set; }
        SalvageType SalvageType { get; set; }
        double SalvageAmount { get; set; }
        bool PaidIfIncurred { get; set; }
        bool Taxable { get; set; }
        bool RawOPable { get; set; }
        bool Homeowner { get; set; }
        bool CreditItem { get; set; }
        bool Green { get; set; }
        bool DontApplyBSC { get; set; }
        bool MarkedForReplacement { get; set; }
        int SketchClass { get; set; }
        int SketchGroup { get; set; }
        int SketchAlgorithmType { get; set; }
        string SketchOptions { get; set; }
        string PriceNote { get; set; }
        /// <summary>
        /// SearchResultItem has only a getter, while MILRetiredInfo, of the same type, can also be
        /// assigned.
        /// </summary>
        ISearchResultItem SearchResultItem { get; }
        ISearchResultItem MILRetiredInfo { get; set; }

        /// <summary>
        /// Type takes a TransferItemType value; a Note, Image or Sound line pairs with ItemNote,
        /// ItemImage or ItemSound below.
        /// </summary>
        TransferItemType Type { get; set; }

        int CustomItemID { get; set; }
        ItemAvailabilityType Availability { get; set; }
        TagCollection Tags { get; set; }
        int KnownCoverageID { get; set; }
        int KnownSubLimitCoverageID { get; set; }
        DateTime DateTimeStamp { get; set; }
        string User { get; set; }
        string XID { get; set; }
        string AddedByUser { get; set; }
        string AddedByXID { get; set; }
        bool Bold { get; set; }
        bool Underline { get; set; }
        string Scenario { get; set; }
        /// <summary>
        /// Replaces is read-only through IReadOnlySet, so changing it means assigning a whole new
        /// set.
        /// </summary>
        IReadOnlySet<int> Replaces { get; set; }

        bool FilterExcluded { get; set; }
        bool Attached { get; set; }
        ItemAutoCreatedType ItemAutoCreated { get; set; }
        bool CanBeReplaced { get; set; }
        bool ManagementInformationReviewed { get; set; }
        string TaskProjectGUID { get; set; }
        DateTime RecievedStamp { get; set; }
        string LastPriceModifiedUser { get; set; }
        string LastPriceModifiedXID { get; set; }
        string Owner { get; set; }
        string SkippedUser { get; set; }
        bool Skipped { get; set; }

        /// <summary>
        /// Statuses, History, LinXpertVars and RestoredMaterials have getters only, so callers edit
        /// their contents instead of swapping them out.
        /// </summary>
        ICustomStatusDocContainer Statuses { get; }
        IHistoryDoc History { get; }
        int LastModifiedSessionID { get; set; }
        int LineNumber { get; set; }
        IABSymbolTree3Doc LinXpertVars { get; }
        double Age { get; set; }
        DeprecCondition DeprecCondition { get; set; }
        bool Recoverable { get; set; }
        IRestoredMaterialsDoc RestoredMaterials { get; }

        bool TagsEdited { get; set; }
        bool FromComponent { get; set; }
        bool ApplyFactor { get; set; }
        int LanneraID { get; set; }
        string XactInfoID { get; set; }
        string WebURL { get; set; }
        /// <summary>
        /// Source and ItemAddedSource both use SourceEnum; that enum has no member with value 3, so
        /// casting 3 gives an unnamed value.
        /// </summary>
        SourceEnum Source { get; set; }
        SourceEnum ItemAddedSource { get; set; }
        string ImageURL { get; set; }
        string Vendor { get; set; }
        string OriginalVendor { get; set; }
        double ReportedCost { get; set; }
        bool OldSketchCreated { get; set; }
        bool DescModified { get; set; }
        bool UnitModified { get; set; }
        bool UnitPriceModified { get; set; }
        bool SoftCostsModified { get; set; }
        bool EnteredThruConversion { get; set; }
        bool WrittenBackToPL { get; set; }
        int TaxJobType { get; set; }
        bool SubContractor { get; set; }
        int SearchFactor { get; set; }
        double LifeExpectancy { get; set; }
        double MaxDeprecPercent { get; set; }
        bool XVACV { get; set; }
        bool ShowPrefix { get; set; }
        double CorrosionMititgationRemoveRC { get; set; }
        double CorrosionMititgationReplaceRC { get; set; }

        // For Pricing Task
        bool BidItem { get; set; }

        /// <summary>
        /// Items and ChildItems are both ITransferItemsDoc, which is how one item can hold further
        /// items beneath it.
        /// </summary>
        ITransferItemsDoc Items { get; }
        ITransferItemActivitiesDoc ItemActivities { get; }
        int ReplacesCoverageID { get; set; }
        int MinimumID { get; set; }
        IItemNoteDoc ItemNote { get; }
        IItemImageDoc ItemImage { get; }
        IItemSoundDoc ItemSound { get; }
        ITransferItemsDoc ChildItems { get; }
        string DefinitionNotes { get; set; }
        string DefinitionGraphic { get; set; }
        string CustomGraphic { get; set; }
        string PLItemTags { get; set; }
        string SourceDescription { get; set; }
        int RefLabMinID { get; set; }
        string OriginalItemDesc { get; set; }
        string Note { get; set; }
        /// <summary>
        /// AdditionalZeroDecimalTest is write-only; nothing here reads it back.
        /// </summary>
        bool AdditionalZeroDecimalTest { set; }
        /// <summary>
        /// AnnualDeprecPercent has only a getter, so the implementation supplies or derives it and
        /// callers cannot assign it.
        /// </summary>
        double AnnualDeprecPercent { get; }
        bool IsFromWeb { get; set; }
    }
}
