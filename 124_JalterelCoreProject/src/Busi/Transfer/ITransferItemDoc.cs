/*
 * Declares the full settable record for one transferred estimate line item. Besides pricing,
 * quantity, depreciation, coverage and sketch values, it carries audit pairs of user name and XID,
 * source and vendor values, and flags recording which values were edited. Several parts are
 * exposed read-only: search results, statuses, history, restored materials, notes, image, sound,
 * activities and two nested item collections through which items can hold further items. One
 * property is write-only and two numeric values can only be read.
 */
using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.AnswerBase;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferItemDoc
    {
        /// <summary>
        /// These reference IDs and coverage names tie the item to other records; all are settable
        /// and none is checked by the interface.
        /// </summary>
        string                      PricelistEvolutionItemId { get; set; }
        int                         RefItemID { get; set; }
        int                         RefSumItemID { get; set; }
        int                         RefGrpID { get; set; }
        string                      CoverageName { get; set; }
        string                      SubLimitCoverageName { get; set; }
        CovBaseType                 CoverageBaseType { get; set; }
        AdditionalCovType           AdditionalCoverageType { get; set; }
        string                      HeaderName { get; set; }

        /// <summary>
        /// Cat, Sel, Act, Calc and Unit are plain strings with no format enforced at this level.
        /// </summary>
        string                      Cat { get; set; }
        string                      Sel { get; set; }
        string                      Act { get; set; }
        string                      Calc { get; set; }
        string                      Unit { get; set; }
        string                      Desc { get; set; }
        string                      SKU { get; set; }
        double                      Qty { get; set; }
        /// <summary>
        /// Deprec is a bare double; DeprecType is stored beside it and both need setting together.
        /// </summary>
        double                      Deprec { get; set; }
        DeprecType                  DeprecType { get; set; }
        string                      CustomScheduleCode { get; set; }
        SalvageType                 SalvageType { get; set; }
        double                      SalvageAmount { get; set; }
        bool                        PaidIfIncurred { get; set; }
        bool                        Taxable { get; set; }
        bool                        RawOPable { get; set; }
        bool                        Homeowner { get; set; }
        bool                        CreditItem { get; set; }
        bool                        Green { get; set; }
        bool                        DontApplyBSC { get; set; }
        bool                        MarkedForReplacement { get; set; }
        int                         SketchClass { get; set; }
        int                         SketchGroup { get; set; }
        int                         SketchAlgorithmType { get; set; }
        string                      SketchOptions { get; set; }
        string                      PriceNote { get; set; }
        /// <summary>
        /// Get-only while MILRetiredInfo of the same type is settable, so only the latter can be
        /// replaced through this interface.
        /// </summary>
        ISearchResultItem           SearchResultItem { get; }
        ISearchResultItem           MILRetiredInfo { get; set; }
        TransferItemType            Type { get; set; }   
        int                         CustomItemID { get; set; }
        ItemAvailabilityType        Availability { get; set; }
        TagCollection               Tags { get; set; }
        int                         KnownCoverageID { get; set; }
        int                         KnownSubLimitCoverageID { get; set; }
        /// <summary>
        /// DateTime is a value type, so an item never holds null here; an unset stamp shows up as a
        /// DateTime value such as default.
        /// </summary>
        DateTime                    DateTimeStamp { get; set; }
        /// <summary>
        /// User and XID form one of three name-and-XID pairs, with AddedBy and LastPriceModified,
        /// that should be updated as pairs.
        /// </summary>
        string                      User { get; set; }
        string                      XID { get; set; }
        string                      AddedByUser { get; set; }
        string                      AddedByXID { get; set; }
        bool                        Bold { get; set; }
        bool                        Underline { get; set; }
        string                      Scenario { get; set; }
        /// <summary>
        /// The set type is read-only, so changing which IDs an item replaces means assigning a new
        /// set rather than adding to the current one.
        /// </summary>
        IReadOnlySet<int>           Replaces { get; set; }
        bool                        FilterExcluded { get; set; }
        bool                        Attached { get; set; }
        ItemAutoCreatedType         ItemAutoCreated { get; set; }
        bool                        CanBeReplaced { get; set; }
        bool                        ManagementInformationReviewed { get; set; }
        string                      TaskProjectGUID { get; set; }
        DateTime                    RecievedStamp { get; set; }
        string                      LastPriceModifiedUser { get; set; }
        string                      LastPriceModifiedXID { get; set; }
        string                      Owner { get; set; }
        string                      SkippedUser { get; set; }
        bool                        Skipped { get; set; }
        /// <summary>
        /// Statuses and History are get-only and are worked on through the returned objects.
        /// </summary>
        ICustomStatusDocContainer   Statuses { get; }
        IHistoryDoc                 History { get; }
        int                         LastModifiedSessionID { get; set; }
        int                         LineNumber { get; set; }
        /// <summary>
        /// Get-only; the symbol tree is owned by the item and reached only through this property.
        /// </summary>
        IABSymbolTree3Doc           LinXpertVars { get; }
        double                      Age { get; set; }
        DeprecCondition             DeprecCondition { get; set; }
        bool                        Recoverable { get; set; }
        IRestoredMaterialsDoc       RestoredMaterials { get; }
        /// <summary>
        /// Tags can be swapped wholesale; TagsEdited is a separate flag and is not changed by the
        /// interface when Tags is set.
        /// </summary>
        bool                        TagsEdited { get; set; }
        bool                        FromComponent { get; set; }
        bool                        ApplyFactor { get; set; }
        int                         LanneraID { get; set; }
        string                      XactInfoID { get; set; }
        string                      WebURL { get; set; }
        /// <summary>
        /// Source and ItemAddedSource share an enum but are separate values.
        /// </summary>
        SourceEnum                  Source { get; set; }
        SourceEnum                  ItemAddedSource { get; set; }
        string                      ImageURL { get; set; }
        /// <summary>
        /// Vendor and OriginalVendor are separate strings, as are Desc and OriginalItemDesc further
        /// down.
        /// </summary>
        string                      Vendor { get; set; }
        string                      OriginalVendor { get; set; }
        double                      ReportedCost { get; set; }
        bool                        OldSketchCreated { get; set; }
        /// <summary>
        /// DescModified, UnitModified, UnitPriceModified and SoftCostsModified are independent
        /// flags; the last two mirror those on ITransferItemActivityDoc.
        /// </summary>
        bool                        DescModified { get; set; }
        bool                        UnitModified { get; set; }
        bool                        UnitPriceModified { get; set; }
        bool                        SoftCostsModified { get; set; }
        bool                        EnteredThruConversion { get; set; }
        bool                        WrittenBackToPL { get; set; }
        int                         TaxJobType { get; set; }
        bool                        SubContractor { get; set; }
        int                         SearchFactor { get; set; }
        double                      LifeExpectancy { get; set; }
        double                      MaxDeprecPercent { get; set; }
        bool                        XVACV { get; set; }
        bool                        ShowPrefix { get; set; }
        double                      CorrosionMititgationRemoveRC { get; set; }
        double                      CorrosionMititgationReplaceRC { get; set; }
        bool                        BidItem { get; set; }
        /// <summary>
        /// Items and ChildItems both return ITransferItemsDoc, so an item can hold nested item
        /// collections.
        /// </summary>
        ITransferItemsDoc           Items { get; }
        ITransferItemActivitiesDoc  ItemActivities { get; }
        int                         ReplacesCoverageID { get; set; }
        int                         MinimumID { get; set; }
        IItemNoteDoc                ItemNote { get; }
        IItemImageDoc               ItemImage { get; }
        IItemSoundDoc               ItemSound { get; }
        ITransferItemsDoc           ChildItems { get; }
        string                      DefinitionNotes { get; set; }
        string                      DefinitionGraphic { get; set; }
        string                      CustomGraphic { get; set; }
        string                      PLItemTags { get; set; }
        string                      SourceDescription { get; set; }
        int                         RefLabMinID { get; set; }
        string                      OriginalItemDesc { get; set; }
        /// <summary>
        /// Readable only; callers can't assign it through this interface.
        /// </summary>
        double                      NonComponentNonContractorSuppliedMaterial { get; }
        /// <summary>
        /// Write-only: the value can be set but never read back through this interface.
        /// </summary>
        bool                        AdditionalZeroDecimalTest { set; }
        /// <summary>
        /// Readable only, like NonComponentNonContractorSuppliedMaterial.
        /// </summary>
        double                      AnnualDeprecPercent { get; }
        bool                        IsFromWeb { get; set; }
		string                      Note { get; set; }
    } // ITransferItemDoc
}
