/*
 * Wraps LineItemData for the line item editor, passing most of its fields straight through and
 * also exposing the estimate, price list and state reached through it. The constructor needs
 * LineItemData's price list and transfer item, because it builds the extra-pane and depreciation
 * models from them. The setters for category, unit, selector and description keep the empty flags
 * in LinStates up to date, and the category and description setters also write the chosen code or
 * real description onto the transfer item. Descriptions are held in two forms, the display text
 * and the real text, and the translator converts between them.
 */
using System;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using System.Linq;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.MP.EWD.Model
{
	public class LineItemPadModel : IModel
	{
        public LineItemData LineItemData { get; private set; }

        /// <summary>
        /// LinStates must exist before DepreciationEditModel is initialised with it; the extra
        /// model and the depreciation model both act on the same TransferItem.
        /// </summary>
        public LineItemPadModel(LineItemData lineItemData, ObservableCollection<CategoryInfo> categoryCollection, bool isContinousAddMode = false)
        {
            IsContinousAddMode = isContinousAddMode;
            LineItemData = lineItemData;
            DepreciationAvailable = EstData.Xm8State.IsAvailable(AvailableEnum.Depreciation);
            CategoryCollection = categoryCollection;
            LinStates = new LinStates();
            LineItemPadExtraModel = new LineItemPadExtraModel(Xm8State, EstData, TransferItem, EstDataPriceList, LineItemData.IsReadOnly, LineItemData.ItemEditMode);
            DepreciationEditModel = new DepreciationEditModel(TransferItem, null);
            DepreciationEditModel.InitializeForLineItemEdit(EstData, LinStates, LineItemData.IsReadOnly, IsSummary, AllDeprSame, AllAgeSame);
            SetUpCollections();
        }

        public void SetUpCollections()
        {
            CoverageItems = new ObservableCollection<CoverageDataRow>();
        }

        public void ClearCollections()
        {
            CoverageItems.Clear();
        }

        /// <summary>
        /// In Modify mode, after LineItemData resets the transfer item, the image URL, reference
        /// IDs, replaces list, paid-if-incurred and availability are copied back from
        /// OldTransferItem so they survive the reset.
        /// </summary>
        internal void ResetGenItem()
        {
            LineItemData.ResetTransferItemDoc();
            if (Mode == EditMode.Modify)
            {
                TransferItem.ImageURL = OldTransferItem.ImageURL;
                TransferItem.RefItemID = OldTransferItem.RefItemID;
                TransferItem.RefSumItemID = OldTransferItem.RefSumItemID;
                TransferItem.Replaces = OldTransferItem.Replaces;
                TransferItem.PaidIfIncurred = OldTransferItem.PaidIfIncurred;
                TransferItem.Availability = OldTransferItem.Availability;
            }
        }

        public bool ChangedSketchOptions { get; set; }

        private bool _isReadOnly;
        /// <summary>
        /// The setter passes the value on to DepreciationEditModel; the backing field starts false
        /// whatever LineItemData.IsReadOnly holds.
        /// </summary>
        public bool IsReadOnly 
        { 
            get { return _isReadOnly; }
            internal set 
            { 
                _isReadOnly = value;
                DepreciationEditModel.IsReadOnly = _isReadOnly;
            }
        }

        public bool SketchAlgorithmCreated { get; set; }
        public bool SketchNoSave { get; set; }
        public bool SketchAddMode { get; set; }
        public bool IsContinousAddMode { get; private set; }

        /// <summary>
        /// Tags are used only when the tag-editing feature is available and the estimate has not
        /// turned tags off.
        /// </summary>
        public bool UseTags
        {
            get
            {
                return Xm8State.IsAvailable(AvailableEnum.ModifyItemTags) &&
                       EstData.Prm.TagsOffForEstimate == false;

            }
        }

        public bool PreventUpgradeAssociations { get; set; }
        public bool DepreciationAvailable { get; private set; }

        public int CatSLSelectedFilter { get; set; }

        public TransferItemDoc OldTransferItem
        {
            get
            {
                return LineItemData.OldTransferItem;
            }
            set
            {
                LineItemData.OldTransferItem = value;
            }
        }

        public LinStates LinStates { get; private set; }

        public EstData EstData
        {
            get
            {
                return EstDataPriceList.ED;
            }
        }

        public EDPL EstDataPriceList
        {
            get
            {
                return LineItemData.EstDataPriceList;
            }
        }

        public IXm8State Xm8State
        {
            get
            {
                return EstDataPriceList.ED.Xm8State;
            }
        }

        public LineItemPadExtraModel LineItemPadExtraModel { get; private set; }

        public LinFlags LinFlags
        {
            get { return LineItemData.Flags; }
        }

        public EditMode Mode 
        {
            get { return LineItemData.ItemEditMode; }
            set { LineItemData.ItemEditMode = value; }
        }

        public bool AllDeprSame 
        {
            get { return LineItemData.AllDeprSame; }
            set { LineItemData.AllDeprSame = value; }
        }

        public bool AllCalcSame
        {
            get { return LineItemData.AllCalcSame; }
            set { LineItemData.AllCalcSame = value; }
        }

        public bool AllAgeSame
        {
            get { return LineItemData.AllAgeSame; }
            set { LineItemData.AllAgeSame = value; }
        }

        public bool CreatedFromSketch
        {
            get { return LineItemData.CreatedFromSketch; }
        }

        public bool IsSummary
        {
            get { return LineItemData.IsSummary; }
        }

        public int ItemID
        {
            get { return LineItemData.ItemID; }
            set { LineItemData.ItemID = value; }
        }

        public int PreviousItemID
        {
            get { return LineItemData.PreviousItemID; }
            set { LineItemData.PreviousItemID = value; }
        }

        public TransferItemDoc TransferItem
        {
            get { return LineItemData.TransferItem; }
            set { LineItemData.TransferItem = value; }
        }

        public TransferItemDoc StartingTransferItem
        {
            get { return LineItemData.StartingTransferItem; }
            set { LineItemData.StartingTransferItem = value; }
        }

        public SysSortedList<int, IDRefList> SummaryReplacesIDs
        {
            get
            {
                return LineItemData.SummaryReplacesSortedList;
            }
            set
            {
                LineItemData.SummaryReplacesSortedList = value;
            }
        }

        public int PLCodeLength
        {
            get { return EstDataPriceList.ED.PLCode.Length; }
        }

        public string ProjCode
        {
            get { return EstDataPriceList.ED.Info.ProjCode; }
        }

        public bool SummarySaveAnyway { get; set; }

        internal IDRefList GetReplacesIDs()
        {
            return LineItemData.GetReplacesIDs(EstData);
        }

        internal SysSortedList<int, IDRefList> GetSummaryReplacesIDs()
        {
            return LineItemData.GetSummaryReplacesIDs();
        }

        public GroupMarks GroupMarks
        {
            get { return LineItemData.GroupMarks; }
            set { LineItemData.GroupMarks = value; }
        }

        public ObservableCollection<CoverageDataRow> CoverageItems { get; private set; }

        public CoverageDataRow SelectedCoverageItem { get; set; }

        public string CalcUnitText { get; set; }

        private CategoryInfo _selectedCategory;
        /// <summary>
        /// Accepts null, or a category whose code is in CategoryCollection; any other value clears
        /// the selection, so a category whose code is not listed becomes null instead of being
        /// kept.
        /// </summary>
        public CategoryInfo SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                if (value == null || CategoryCollection.FirstOrDefault(i => i.Code == value.Code) != null)
                    SetCategory(value);
                else
                    SetCategory(null);
            }
        }

        /// <summary>
        /// Clearing the category leaves TransferItem.Cat as it was; only CatIsEmpty records that it
        /// is empty.
        /// </summary>
        private void SetCategory(CategoryInfo value)
        {
            _selectedCategory = value;

            if (_selectedCategory != null)
            {
                TransferItem.Cat = _selectedCategory.Code;
            }

            LinStates.CatIsEmpty = !(_selectedCategory != null);
        }

        public ObservableCollection<CategoryInfo> CategoryCollection { get; private set; }

        public void SetSelectedCategory()
        {
            // Matches the item's current category code against the collection; if there is no
            // match, the selection becomes null.
            SelectedCategory = CategoryCollection.FirstOrDefault(i => i.Code == TransferItem.Cat);  
        }

        private string _realUnit = null;
        public string RealUnit
        {
            get
            {
                // Taken from TransferItem.Unit the first time it is read while null; setting null
                // marks the unit empty, and the next read loads it from the item again.
                return _realUnit ?? (_realUnit = TransferItem.Unit);
            }
            set
            {
                _realUnit = value;
                LinStates.UnitIsEmpty = string.IsNullOrEmpty(_realUnit);
            } 
        }

        private string _realSelector = string.Empty;
        public string RealSelector
        {
            get
            {
                return _realSelector;
            }
            set
            {
                // Null is stored as an empty string, so SelIsEmpty becomes true for both null and
                // "".
                _realSelector = value ?? string.Empty;
                LinStates.SelIsEmpty = _realSelector.Length == 0;
            }
        }

        private string _legalActivities = string.Empty;
        public string LegalActivities
        {
            get { return _legalActivities; }
            set { _legalActivities = value; }
        }

        public void UpdateLegalActivities(bool fromComponent)
        {
            // Legal activities depend on the item's category and the current real selector, so
            // this must be called again after either one changes.
            LegalActivities = EstDataPriceList.GetLegalActivities(TransferItem.Cat, RealSelector, fromComponent);
        }

        private string _description = string.Empty;
        /// <summary>
        /// Ignored while no category is selected. Otherwise the display text is turned into a
        /// category description, both forms are stored, and DescIsEmpty follows the display text;
        /// _realDescription is not changed here.
        /// </summary>
        public string DisplayDescription
        {
            get { return _description; }
            set
            {
                if (SelectedCategory == null)
                    return;

                string realDesc = Xm8State.Translator.CatDescFromDisplay(SelectedCategory.Code, value);
                ChangeDescription(realDesc, value);

                LinStates.DescIsEmpty = _description.Length == 0;
            }
        }

        private string _realDescription = string.Empty;
        internal string RealDescription
        {
            get {
                if (SelectedCategory == null) return string.Empty;
                // If the stored real description still matches the category description for the
                // current display text, it is returned; otherwise the display text is turned into
                // an item description using the selector.
                return _realDescription == Xm8State.Translator.CatDescFromDisplay(SelectedCategory.Code, DisplayDescription) ? _realDescription : Xm8State.Translator.ItemDescFromDisplay(SelectedCategory.Code, RealSelector, DisplayDescription);
            }
        }

        /// <summary>
        /// Also saves the real description so RealDescription can recognise it later as the
        /// category's own text.
        /// </summary>
        internal void ChangeDescriptionToCategory([NotNull] TransferCategoryDoc catDoc)
        {
            string realDesc = catDoc.Desc;
            string displayDesc = Xm8State.Translator.CatDescToDisplay(catDoc.Code, realDesc);
            ChangeDescription(realDesc, displayDesc);

            _realDescription = realDesc;
        }

        internal void ChangeDescription([NotNull] string realDesc, [NotNull] string dispDesc)
        {
            _description = dispDesc;
            TransferItem.Desc = realDesc;
        }
        
        /// <summary>
        /// Items with the SUM flag count as upgraded only when the summary item is found, the
        /// estimate reports it as upgraded or an upgrade, and the item's availability is Existing;
        /// if the summary item is not found, the result is false. Other items are looked up by
        /// RefItemID in QuickLookup.
        /// </summary>
        internal bool IsUpgraded()
        {
            if ((LinFlags & LinFlags.SUM) != 0)
            {
                SumItemDoc itemDoc;
                if (this.EstData.Get(TransferItem.RefSumItemID, out itemDoc))
                    return EstData.IsSummaryItemUpgradedOrUpgrade(GroupMarks, itemDoc.ID, false) && TransferItem.Availability == Core.Data.Estimation.ItemAvailabilityType.Existing;
            }
            else if (EstData.QuickLookup.IsUpgradedItem(TransferItem.RefItemID))
                return true;

            return false;
        }

        public int GetGroupIDForCoverageDefault()
        {
            return LineItemData.GetGroupIDForCoverageDefault();
        }

        [NotNull]
        internal DepreciationEditModel DepreciationEditModel { get; set; }
    }
}
