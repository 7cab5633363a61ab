/*
 * A view-model row for the inventory grid that wraps one TransferItemDoc and reads and writes its
 * fields through properties, raising change notifications for the columns that depend on each
 * edit. Price columns (RCV, tax, depreciation, ACV) come from a ProjExtendedPriceData that is
 * built lazily from the item and the shared price calculator, and is dropped by Refresh, EndAdd
 * and EndEdit. New items go through BeginAdd then EndAdd, and existing items through BeginEdit
 * then EndEdit. In both cases the row hands its item to the shared LineItemData and takes back the
 * document that LineItemData holds afterwards. Changing the category resets the selector to MISC,
 * and a new selector can rebuild the item from the price list's default variation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.XactNet;
using Core.Sys;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using ItemType = Jalterel.Core.Project.TransferItemType;

namespace Ixrerio.MP.EWD.Model.XactContents
{
    public class InventoryGridRow : BasePropertyChanged
    {
        /// <summary>
        /// Rounding passed to GetUnitPrice, both when UnitCost is read and when its old value is
        /// compared in the setter.
        /// </summary>
        private const int PRICE_DECIMAL_PLACES = 2;

        [NotNull]
        private readonly ProjExtendedPriceCalculator _priceCalculator;

        [NotNull]
        private readonly LineItemData _lineItemData;

        private bool _showStatusIndicator;

        private bool _isAddRow;
        private bool _isSelected;

        [NotNull]
        private ObservableCollection<QuickEntryNote> _notesCollection;

        /// <summary>
        /// ThreadStatic, so every row on the same thread shares one unit list. It is created on the
        /// first read of UnitCollection on that thread.
        /// </summary>
        [CanBeNull]
        [ThreadStatic]
        private static ObservableCollection<UnitOfMeasureInfo> _unitCollection;

        [CanBeNull]
        private Note _originalDescription;

        /// <summary>
        /// Set only through ExternalItemSource. AddExternalItemSourceNoteIfNeeded also reads it for
        /// the host shown in the note text.
        /// </summary>
        private Uri _externalItemSource;

        /// <summary>
        /// Raised when ExternalItemSource changes. AddExternalItemSourceNoteIfNeeded acts on it and
        /// then clears it.
        /// </summary>
        private bool _addNote;

        /// <summary>
        /// Backing value for the DisplayCatAndSel setter. It is consulted only while the row is the
        /// add row, and Refresh resets it to false.
        /// </summary>
        private bool _isCatOrSelSetForAddRow;

        /// <summary>
        /// Price data cached by GetExtendedPriceData. Null means it is rebuilt from TransferItem on
        /// the next access.
        /// </summary>
        private ProjExtendedPriceData _extendedPriceData;

        /// <summary>
        /// Stored search state. The SearchStatus getter hides it behind ADD_ROW for rows that are
        /// not modify rows.
        /// </summary>
        private SEARCH_STATUS _searchStatus;

        public InventoryGridRow([NotNull] TransferItemDoc trItem, [NotNull] LineItemData lineItemData, [NotNull] ProjExtendedPriceCalculator priceCalculator, bool showStatusIndicator)
        {
            TransferItem = trItem;
            _priceCalculator = priceCalculator;
            _lineItemData = lineItemData;
            _showStatusIndicator = showStatusIndicator;

            NotesCollection = new ObservableCollection<QuickEntryNote>();
        }

        #region Properties

        [NotNull]
        public LineItemData LineItemData
        {
            get { return _lineItemData; }
        }

        [NotNull]
        public EstData EstData
        {
            get { return _lineItemData.EstDataPriceList.ED; }
        }

        [NotNull]
        private Ixrerio.Interface.ITables.Translator Translator
        {
            get { return EstData.Xm8State.Translator; }
        }

        public bool IsAddRow
        {
            get { return _isAddRow; }
            set
            {
                _isAddRow = value;
                // An empty name is passed instead of a single property because the add state feeds
                // IsModifyRow, DisplayCatAndSel, SearchStatus and StatusIndicator.
                OnChange("");
            }
        }

        public bool IsModifyRow
        {
            // A row is a modify row only when it is neither the add row nor an image, note or
            // sound item. BeginEdit and SearchStatus depend on this.
            get { return !IsAddRow && !IsDetachedNote; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnChange(() => IsSelected);
            }
        }

        public bool IsDetachedNote
        {
            get
            {
                return TransferItem.Type == ItemType.Image || TransferItem.Type == ItemType.Note ||
                       TransferItem.Type == ItemType.Sound;
            }
        }

        public bool IsStructural
        {
            get { return !_lineItemData.EstDataPriceList.IsContentsItem(TransferItem); }
        }

        [NotNull]
        public TransferItemDoc TransferItem { get; set; }

        public int LineNumber
        {
            get { return TransferItem.LineNumber; }
        }

        public int Id
        {
            get { return TransferItem.RefItemID; }
        }

        public bool IsChecked
        {
            // Checked state lives in the estimate's SelectedEstimateItems keyed by RefItemID, not
            // on the row, so rows with the same Id share it.
            get { return EstData.SelectedEstimateItems.Contains(Id); }
            set
            {
                IDRefList selectedEstimateItems = EstData.SelectedEstimateItems;
                // Acts only when the requested state differs from current membership, so setting
                // the same value twice sends no message and no notification.
                if ((value && !selectedEstimateItems.Contains(Id)) || (!value && selectedEstimateItems.Contains(Id)))
                {
                    if (!value)
                    {
                        selectedEstimateItems.Remove(Id);
                    }
                    else
                    {
                        selectedEstimateItems.Add(Id);
                    }

                    // Sent through the messenger that EstimateMessenger returns for this estimate.
                    Messenger.Send(new CheckedItemMessage { IsChecked = value });
                    OnChange(() => IsChecked);
                }
            }
        }

        private Messenger Messenger
        {
            get { return EstimateMessenger.GetMessenger(EstData); }
        }

        public bool IsPricingTaskItem
        {
            // Distributed items are split by project type: PricingTask projects count here, and
            // all others count under IsDistributed, so at most one of the two is true.
            get { return TransferItem.Distributed && (EstData.Info.ProjType == ProjectType.PricingTask); }
        }

        public bool IsDistributed
        {
            get { return TransferItem.Distributed && !(EstData.Info.ProjType == ProjectType.PricingTask); }
        }

        [NotNull]
        public IEnumerable<QuickEntryNote> LimitedNotesCollection
        {
            get
            {
                // With ten or fewer notes the collection is returned as it is. With more, the
                // first ten are followed by one truncation marker note; for example, 14 notes give
                // 11 entries.
                if (NoteCount <= 10)
                {
                    return _notesCollection;
                }
                return _notesCollection.Take(10).Concat(
                    new[] { new QuickEntryNote(RS.TRUNCATED_NOTES_LIST) });
            }
        }

        [NotNull]
        public ObservableCollection<QuickEntryNote> NotesCollection
        {
            get { return _notesCollection; }
            set
            {
                // Replacing the collection notifies only NotesCollection. The count properties are
                // raised separately through RefreshNotesCount.
                _notesCollection = value;
                OnChange(() => NotesCollection);
            }
        }

        public int NoteCount
        {
            get { return _notesCollection.Count; }
        }

        public bool HasImageNote
        {
            get { return _notesCollection.Any(note => note.ItemDoc.Type == Ixrerio.Data.ProjDoc.ItemType.Image); }
        }

        public string NoteCountDisplay
        {
            get { return NoteCount > 0 ? NoteCount.ToString() : string.Empty; }
        }

        /// <summary>
        /// Raises only NoteCount and NoteCountDisplay. AddNotesHintVisible, HasImageNote and
        /// LimitedNotesCollection are not raised here.
        /// </summary>
        public void RefreshNotesCount()
        {
            OnChange(() => NoteCount);
            OnChange(() => NoteCountDisplay);
        }

        public bool AddNotesHintVisible
        {
            get { return _notesCollection.Count <= 0; }
        }

        [NotNull]
        public string Description
        {
            get
            {
                if (IsDetachedNote)
                {
                    // Image, note and sound items take their text from their attached payload
                    // instead of the translated item description.
                    switch (TransferItem.Type)
                    {
                        case ItemType.Note:
                            return TransferItem.ItemNote.Text;

                        case ItemType.Image:
                            return TransferItem.ItemImage.Desc;

                        case ItemType.Sound:
                            return TransferItem.ItemSound.Desc;
                    }
                }
                return Translator.ItemDescToDisplay(TransferItem.Cat, TransferItem.Sel, TransferItem.Desc);
            }
            set
            {
                // The incoming display text is compared with the stored code-form Desc before it
                // is translated back for storage.
                if (value != TransferItem.Desc)
                {
                    TransferItem.Desc = Translator.ItemDescFromDisplay(TransferItem.Cat, TransferItem.Sel, value);

                    // On existing rows, a description edit resets the search status. It also sets
                    // DescModified unless the selector is MISC, and DescModified turns
                    // RowForegroundColor green.
                    if (!IsAddRow)
                    {
                        SearchStatus = SEARCH_STATUS.NO_SEARCH_STARTED;
                        if (string.CompareOrdinal(Selector.DisplaySelector, "MISC") != 0)
                        {
                            TransferItem.DescModified = true;
                        }
                    }
                    OnChange(() => Description);
                }
            }
        }

        public double Age
        {
            get { return TransferItem.Age; }
            set
            {
                // The value is assigned and the change raised only when SysMath.CompareDoubles
                // reports a difference from the stored age.
                if (SysMath.CompareDoubles(value, TransferItem.Age) != 0)
                {
                    TransferItem.Age = value;
                    OnChange(() => Age);
                }
            }
        }

        public DeprecUse Use
        {
            get { return TransferItem.DeprecUse; }
            set
            {
                if (value != TransferItem.DeprecUse)
                {
                    TransferItem.DeprecUse = value;
                    OnChange(() => Use);
                }
            }
        }

        public double Qty
        {
            get { return TransferItem.Qty; }
            set
            {
                if (SysMath.CompareDoubles(value, TransferItem.Qty) != 0)
                {
                    TransferItem.Qty = value;
                    // Calc is kept as the string form of the new quantity, for example 2.5 becomes
                    // "2.5" under the current culture. The price-derived columns are then raised
                    // as well.
                    TransferItem.Calc = TransferItem.Qty.ToString();

                    OnChange(() => Qty);
                    OnChange(() => Depreciation);
                    OnChange(() => TotalRCV);
                    OnChange(() => ACV);
                }
            }
        }

        public double ReportedCost
        {
            get { return TransferItem.ReportedCost; }
            set
            {
                if (SysMath.CompareDoubles(value, TransferItem.ReportedCost) != 0)
                {
                    TransferItem.ReportedCost = value;
                    OnChange(() => ReportedCost);
                }
            }
        }

        public double UnitCost
        {
            // Unit price of the item's current activity (Act), rounded to PRICE_DECIMAL_PLACES.
            get { return TransferItem.GetUnitPrice(TransferItem.Act, PRICE_DECIMAL_PLACES); }
            set
            {
                // The rounded old price is compared first. The change itself goes through
                // EstData.ChangeUnitCost instead of a field on the item.
                double oldUnitCost = TransferItem.GetUnitPrice(TransferItem.Act, PRICE_DECIMAL_PLACES);
                if (SysMath.CompareDoubles(oldUnitCost, value) != 0)
                {
                    EstData.ChangeUnitCost(TransferItem, value);

                    OnChange(() => UnitCost);
                    OnChange(() => Depreciation);
                    OnChange(() => TotalRCV);
                    OnChange(() => ACV);
                }
            }
        }

        public string Unit
        {
            get { return Translator.UnitCodeToDisplay(TransferItem.Unit); }
            set
            {
                // Stores the unit code translated from the display text. UnitOfMeasure's setter
                // routes through here.
                TransferItem.Unit = Translator.UnitCodeFromDisplay(value);
                OnChange("Unit");
            }
        }

        public ObservableCollection<UnitOfMeasureInfo> UnitCollection
        {
            get
            {
                // On first use per thread, an empty collection is returned at once.
                // LinActions.GetUnitOfMeasuresAsyn receives it along with a callback that replaces
                // the static field with the collection it delivers.
                if (_unitCollection == null)
                    FillUnitCollectionAsync();

                return _unitCollection;
            }
        }

        private void FillUnitCollectionAsync()
        {
            _unitCollection = new ObservableCollection<UnitOfMeasureInfo>();
            LinActions.GetUnitOfMeasuresAsyn(EstData.Xm8State, _unitCollection, delegate(ObservableCollection<UnitOfMeasureInfo> infos) { _unitCollection = infos; });
        }

        public UnitOfMeasureInfo UnitOfMeasure
        {
            get
            {
                // A new info object is built on each read from the stored unit code and its
                // display form. The setter ignores null and any value whose display code already
                // matches.
                var result = new UnitOfMeasureInfo(TransferItem.Unit, Unit, "");
                return result;
            }
            set
            {
                if (value != null && value.DisplayCode != Unit)
                    Unit = value.DisplayCode;
            }
        }


        public CoverageDataRow Coverage
        {
            get { return EstData.GetCoverageasUsedByItem(TransferItem); }
            set
            {
                // A null coverage is ignored. Other values are applied through
                // LinActions.ChangeCoverage against the estimate.
                if (value != null)
                {
                    LinActions.ChangeCoverage(TransferItem, EstData, value);
                    OnChange(() => Coverage);
                }
            }
        }

        [NotNull]
        public List<CoverageDataRow> CoverageCollection
        {
            // Coverage choices are filtered by the item's availability and by whether the item is
            // not a credit item.
            get { return LinActions.GetCoverages(EstData, TransferItem.Availability, !TransferItem.CreditItem); }
        }

        public bool HasPriceNote
        {
            get
            {
                return !String.IsNullOrEmpty(TransferItem.PriceNote);
            }
        }

        public double RCVDouble
        {
            get { return GetExtendedPriceData().GetRcvTotal(); }
        }

        public string TotalRCV
        {
            get
            {
                // A price note replaces the formatted RCV text. In that case SalesTax and ACV
                // report 0.
                return HasPriceNote ? TransferItem.PriceNote : RCVDouble.ToString("C");
            }            
        }

        public double SalesTax
        {
            get { return HasPriceNote ? 0.0 : GetExtendedPriceData().GetTaxTotal(); }
        }

        public double LifeExpectancy
        {
            get { return TransferItem.LifeExpectancy; }
            set
            {
                if (SysMath.CompareDoubles(value, TransferItem.LifeExpectancy) != 0)
                {
                    TransferItem.LifeExpectancy = value;
                    OnChange(() => LifeExpectancy);
                }
            }
        }

        [NotNull]
        public string Depreciation
        {
            get
            {
                // Depreciation is shown in angle brackets, or in parentheses when recoverable.
                // With en-US culture, 12.5 becomes "<$12.50>" or "($12.50)".
                string format = "<{0:c2}>";

                if (TransferItem.Recoverable)
                {
                    format = "({0:c2})";
                }
                string result = string.Format(format, GetExtendedPriceData().GetDeprecTotal());
                return result;
            }
            set {}
        }

        public double ACV
        {
            get
            {
                // ACV comes from Calculate.Acv using the RCV and the depreciation total, with 2 as
                // its last argument.
                return HasPriceNote ? 0.0 : Calculate.Acv(RCVDouble, GetExtendedPriceData().GetDeprecTotal(), 2); 
            }
        }

        public bool IsTaxable
        {
            get { return TransferItem.Taxable; }
            set
            {
                if (value != TransferItem.Taxable)
                {
                    // The toggle is wrapped in BeginEdit and EndEdit(null) so it is committed
                    // through LineItemData like any item edit. For non-modify rows BeginEdit does
                    // nothing, but EndEdit still runs.
                    BeginEdit();
                    TransferItem.Taxable = value;
                    EndEdit(null);
                }
            }
        }

        public bool IsMarkedForReplacement
        {
            get { return TransferItem.MarkedForReplacement; }
            set
            {
                if (value != TransferItem.MarkedForReplacement)
                {
                    BeginEdit();
                    TransferItem.MarkedForReplacement = value;
                    EndEdit(null);
                }
            }
        }

        public bool ReplaceColumnEnabled
        {
            // The replace column is enabled only for contents items whose every component is in
            // division "M".
            get { return !IsStructural && IsMaterialOnly; }
        }

        public bool IsMaterialOnly
        {
            get
            {
                // Walks every activity and each of its assemblies, returning false at the first
                // component whose Div is not "M". An item with no activities or no components
                // counts as material only.
                TransferItemActivitiesDoc activities = TransferItem.ItemActivities;
                TransferItemActivityDoc activity;
                if (activities.GetFirst(out activity))
                {
                    do
                    {
                        TransferItemAssembliesDoc components = activity.ItemAssemblies;
                        TransferItemAssemblyDoc component;
                        if (components.GetFirst(out component))
                        {
                            do
                            {
                                if (component.Component.Div != "M")
                                {
                                    return false;
                                }
                            } while (components.GetNext(ref component));
                        }
                    } while (activities.GetNext(ref activity));
                }
                return true;
            }
        }

        public DateTime? Date
        {
            // Keeps only the date part of the stamp. A missing stamp gives null.
            get { return TransferItem.DateTimeStamp == null ? (DateTime?)null : TransferItem.DateTimeStamp.Date; }
        }

        public double Salvage
        {
            get { return TransferItem.SalvageAmount; }
        }

        public string StatusIndicatorToolTip
        {
            get; private set;
        }

        /// <summary>
        /// The count of entries already added decides the separator: the first call gives "A", and
        /// a second call with count 1 gives "A, B".
        /// </summary>
        private string buildToolTipText(string tip, string addlText, int count)
        {
            if (count > 0) { tip += ", "; }
            tip += addlText;
            return tip;
        }

        public StatusColorEnum StatusIndicator
        {
            get
            {
                // Reading this property also sets StatusIndicatorToolTip, so the tooltip is
                // current only after the indicator has been read.
                var c = StatusColorEnum.Valid;

                // The add row, and rows built with showStatusIndicator false, report Valid with an
                // empty tooltip.
                if (IsAddRow || !_showStatusIndicator)
                {
                    StatusIndicatorToolTip = string.Empty;
                    return c;
                }

                string tip = string.Empty;

                int n = 0;
                // Each condition ORs in its flag and appends its label, and n++ passes the number
                // of labels added so far.
                if (TransferItem.AdditionalInformationRequested())
                {
                    c |= StatusColorEnum.AdditionalInformationRequested;
                    tip = buildToolTipText(tip, RS.EWD2_ADDL_INFO_REQ, n++);
                }
                if (TransferItem.Distributed)
                {
                    c |= StatusColorEnum.Distributed;
                    tip = buildToolTipText(tip, RS.EWD2_DISTRIBUTRED, n++);
                }
                // The zero-total flag is set when either the unit cost or the quantity compares
                // equal to zero.
                if (SysMath.CompareDoubles(UnitCost, 0) == 0 || SysMath.CompareDoubles(Qty, 0) == 0)
                {
                    c |= StatusColorEnum.ZeroTotal;
                    tip = buildToolTipText(tip, RS.EWD2_ZERO_TOTAL, n++);
                }
                if (TransferItem.Uncategorized)
                {
                    c |= StatusColorEnum.Uncategorized;
                    tip = buildToolTipText(tip, RS.EWD2_UNCATEGORIZED, n++);
                }
                if (TransferItem.Custom1)
                {
                    c |= StatusColorEnum.Custom1;
                    tip = buildToolTipText(tip, RS.EWD2_CUSTOM_1, n++);
                }
                if (TransferItem.Custom2)
                {
                    c |= StatusColorEnum.Custom2;
                    tip = buildToolTipText(tip, RS.EWD2_CUSTOM_2, n++);
                }
                if (TransferItem.Custom3)
                {
                    c |= StatusColorEnum.Custom3;
                    tip = buildToolTipText(tip, RS.EWD2_CUSTOM_3, n++);
                }
                if (TransferItem.Custom4)
                {
                    c |= StatusColorEnum.Custom4;
                    tip = buildToolTipText(tip, RS.EWD2_CUSTOM_4, n++);
                }

                StatusIndicatorToolTip = tip;
                return c;
            }
        }

        public void SetStatusIndicator(StatusColorEnum status, bool enable)
        {
            var e = status;
            // Valid sets all four custom flags at once. Any other value changes nothing on the
            // item but still raises StatusIndicator.
            switch (e)
            {
                case StatusColorEnum.Custom1:
                    TransferItem.Custom1 = enable;
                    break;
                case StatusColorEnum.Custom2:
                    TransferItem.Custom2 = enable;
                    break;
                case StatusColorEnum.Custom3:
                    TransferItem.Custom3 = enable;
                    break;
                case StatusColorEnum.Custom4:
                    TransferItem.Custom4 = enable;
                    break;
                case StatusColorEnum.Valid:
                    TransferItem.Custom1 = enable;
                    TransferItem.Custom2 = enable;
                    TransferItem.Custom3 = enable;
                    TransferItem.Custom4 = enable;
                    break;
            }
            OnChange(() => StatusIndicator);
        }

        [CanBeNull]
        public Note OriginalDescription
        {
            get { return _originalDescription; }
            set
            {
                // Uses reference comparison, so an equal but distinct Note still counts as a
                // change.
                if (!ReferenceEquals(value, _originalDescription))
                {
                    _originalDescription = value;
                    OnChange(() => OriginalDescription);
                }
            }
        }

        [CanBeNull]
        public Uri ExternalItemSource
        {
            get { return _externalItemSource; }
            set
            {
                // Null values and URIs equal by case-insensitive absolute comparison are ignored.
                // A real change stamps the source, URL, host as vendor and common tags, and queues
                // a source note.
                if (value != null && Uri.Compare(_externalItemSource, value, UriComponents.AbsoluteUri, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    _externalItemSource = value;
                    TransferItem.Source = SearchResultItem.SourceEnum.XPredict_Website;
                    TransferItem.WebURL = _externalItemSource.AbsoluteUri;
                    TransferItem.Vendor = _externalItemSource.Host;
                    TransferItem.AddCommonTags(EstData.Xm8State, SearchResultItem.SourceEnum.XPredict_Website);
                    _addNote = true;
                }
            }
        }

        public void AddExternalItemSourceNoteIfNeeded()
        {
            // The note text combines the host and today's short date. Any existing XPredictSource
            // note is deleted, and the new one is attached to the InventoryItemSource note if one
            // exists, otherwise to the item itself.
            if (_addNote)
            {
                var estData = EstData;
                string message = RS.ITEM_FOUND(_externalItemSource.Host, DateTime.Now.ToShortDateString());
                ItemDoc itemDoc;
                int refItemID;
                if (!string.IsNullOrEmpty(message) && estData.Get(TransferItem.RefItemID, out itemDoc))
                {
                    estData.LIN_DeleteAttachedNote(itemDoc, ItemAutoCreatedType.XPredictSource);

                    if (!estData.LIN_DoesNoteTypeExist(itemDoc, ItemAutoCreatedType.InventoryItemSource, out refItemID))
                    {
                        refItemID = TransferItem.RefItemID;
                    }
                    estData.AttachNote(itemDoc, refItemID, ItemAutoCreatedType.XPredictSource, message);
                }
                // Cleared even when the item is not found, so the note is attempted once per
                // change of source.
                _addNote = false;
            }
        }

        public void Refresh([CanBeNull] TransferItemDoc trItem = null)
        {
            // Clears the add-row display flag and the price cache, optionally swaps in a new item,
            // and then raises every property.
            DisplayCatAndSel = false;
            if (trItem != null)
            {
                TransferItem = trItem;
            }
            _extendedPriceData = null;
            OnChange("");
        }

        private bool IsValidCatSel(string cat, string sel)
        {
            // MISC is accepted for any category. Other selectors must appear in the price list's
            // complete item list as category followed by selector, for example "ABC" and "XY" are
            // checked as "ABCXY".
            if (sel != "MISC" && !_lineItemData.EstDataPriceList.PL.GetCompleteItemList().Contains(cat + sel))
                return false;

            return true;
        }

        [NotNull]
        public string DisplayCategory
        {
            // The add row shows blank category and selector until one of them has been set.
            get { return DisplayCatAndSel ? Translator.CatCodeToDisplay(TransferItem.Cat) : string.Empty; }
            set
            {
                string cat = Translator.CatCodeFromDisplay(value);
                SetCategory(cat);
                DisplayCatAndSel = true;
            }
        }

        /// <summary>
        /// Unlike SetCategory, this leaves Sel unchanged and does not raise the selector
        /// properties.
        /// </summary>
        public void SetDisplayCategoryWithoutRebindingSelector(string dispCat)
        {
            var cat = Translator.CatCodeFromDisplay(dispCat);
            if (!string.IsNullOrEmpty(cat) && cat != TransferItem.Cat)
            {
                TransferItem.Cat = cat;
                OnChange(() => Category);
                OnChange(()=>DisplayCategory);
            }
            DisplayCatAndSel = true;
        }

        public bool DisplayCatAndSel
        {
            // Existing rows always show category and selector. The add row shows them only after
            // one has been set.
            get { return !IsAddRow || _isCatOrSelSetForAddRow; }
            set { _isCatOrSelSetForAddRow = value;  }
        }

        [CanBeNull]
        public string Category
        {
            get { return TransferItem.Cat; }
            set
            {
                SetCategory(value);
                DisplayCatAndSel = true;
            }
        }

        [CanBeNull]
        public string DisplaySelector
        {
            get
            {
                return DisplayCatAndSel ? Translator.SelCodeToDisplay(TransferItem.Cat, TransferItem.Sel) : string.Empty;
            }
            set
            {
                // The display text is translated using the current category and upper-cased before
                // use.
                string sel = Translator.SelCodeFromDisplay(TransferItem.Cat, value);
                if (!string.IsNullOrWhiteSpace(sel))
                {
                    sel = sel.ToUpper();
                    SetSelector(sel);
                }
                else
                {
                    // A blank translation passes the current category and displayed selector back
                    // through the SelectorInfo overload of SetSelector.
                    SetSelector(new SelectorInfo(Category, Selector == null ? "MISC" : Selector.DisplaySelector, "", -1));
                }
            }
        }

        [NotNull]
        public SelectorInfo Selector
        {
            // A new SelectorInfo is built from DisplaySelector on every read.
            get { return new SelectorInfo(DisplaySelector, "", -1); }
            set
            {
                // A null value is replaced by the current category and selector, but only when
                // that pair passes IsValidCatSel.
                if (value == null && IsValidCatSel(Category, DisplaySelector))
                    value = new SelectorInfo(Category, Selector == null ? "MISC" : Selector.DisplaySelector, "", -1);

                SetSelector(value);
                DisplayCatAndSel = true;
            }
        }

        private void SetCategory([CanBeNull] string newCategory)
        {
            // Empty or unchanged categories are ignored. A real change resets the selector to MISC
            // and raises both the category and selector properties.
            if (!string.IsNullOrEmpty(newCategory) && newCategory != TransferItem.Cat)
            {
                TransferItem.Cat = newCategory;
                TransferItem.Sel = "MISC";

                OnChange(() => Category);
                OnChange(() => DisplayCategory);
                OnChange(() => Selector);
                OnChange(() => DisplaySelector);
                OnChange(() => ReplaceColumnEnabled);
            }
        }

        private void SetSelector([CanBeNull] string newSelector)
        {
            // Acts only for a non-blank selector that differs from the current one and is valid
            // for the current category.
            if (!string.IsNullOrWhiteSpace(newSelector) && newSelector != TransferItem.Sel && IsValidCatSel(Category, newSelector))
            {
                var defaultTI = TransferItemDoc.Create();
                // When the price list has a default variation, the item is rebuilt from it,
                // carrying over the description, DescModified, IDs and components. The unit is
                // copied first, and PrepareAndUpdateTrItemDoc replaces the item through ref.
                if (_lineItemData.EstDataPriceList.GetDefaultVariation(defaultTI, _lineItemData.GetGroupIDForCoverageDefault(), TransferItem.Cat, newSelector, TransferItem.Act, 0))
                {
                    defaultTI.Desc = TransferItem.Desc;
                    defaultTI.DescModified = TransferItem.DescModified;
                    TransferItem.Unit = defaultTI.Unit;
                    defaultTI.CombineItemsFromSel(TransferItem);
                    defaultTI.RefItemID = TransferItem.RefItemID;
                    defaultTI.RefSumItemID = TransferItem.RefSumItemID;

                    var newItemDoc = TransferItem;
                    _lineItemData.PrepareAndUpdateTrItemDoc(ref newItemDoc, defaultTI, null, Translator, GetExtendedPriceData());
                    // The item stays taxable only if both the default variation and the previous
                    // item were taxable.
                    newItemDoc.Taxable = newItemDoc.Taxable && TransferItem.Taxable;
                    TransferItem = newItemDoc;
                }
                // Sel is stored even when no default variation was found.
                TransferItem.Sel = newSelector;

                OnChange(() => IsTaxable);
                OnChange(() => Selector);
                OnChange(() => DisplaySelector);
                OnChange(() => ReplaceColumnEnabled);
            }
        }

        private void SetSelector([CanBeNull] SelectorInfo newSelector)
        {
            if (newSelector != null)
            {
                // The category is set first so that the selector is translated and validated
                // against the new category.
                SetCategory(newSelector.Category);
                SetSelector(Translator.SelCodeFromDisplay(newSelector.Category, newSelector.DisplaySelector));
            }
        }

        [NotNull]
        public ProjExtendedPriceData GetExtendedPriceData()
        {
            // Built once from the item and the calculator. RefreshData runs on every call, even
            // when the data is cached.
            if (_extendedPriceData == null)
            {
                _extendedPriceData = new ProjExtendedPriceData();
                string unused;
                _extendedPriceData.GetFromTransferItem(_priceCalculator, TransferItem, out unused);
            }
            _priceCalculator.RefreshData();

            return _extendedPriceData;
        }

        public SEARCH_STATUS SearchStatus
        {
            get
            {
                // Rows that are not modify rows always report ADD_ROW, whatever value is stored.
                if (!IsModifyRow)
                {
                    return SEARCH_STATUS.ADD_ROW;
                }
                return _searchStatus;
            }
            set
            {
                if (_searchStatus != value)
                {
                    _searchStatus = value;
                    OnChange(() => SearchStatus);
                }
            }
        }

        public void UpdateSearchStatus()
        {
            // A search in progress is left alone. Otherwise the description's presence in the
            // search cache chooses completed or not started.
            if(_searchStatus == SEARCH_STATUS.SEARCHING)
            {
                return;
            }
            if (!IsModifyRow)
            {
                SearchStatus = SEARCH_STATUS.ADD_ROW;
                return;
            }

            var isCached = XactContentsSearchProcessor.CheckCache(Description, _lineItemData.EstDataPriceList);
            if (isCached)
            {
                SearchStatus = SEARCH_STATUS.SEARCH_COMPLETED;
                return;
            }
            SearchStatus = SEARCH_STATUS.NO_SEARCH_STARTED;
        }

        #endregion

        #region Item Editing Properties

        public bool IsGreen
        {
            get { return TransferItem.Green; }
            set
            {
                if (value != TransferItem.Green)
                {
                    TransferItem.Green = value;
                    OnChange(() => IsGreen);
                }
            }
        }

        public string Owner
        {
            get { return TransferItem.Owner; }
        }

        public bool IsBold
        {
            get { return TransferItem.Bold; }
            set
            {
                if (value != TransferItem.Bold)
                {
                    TransferItem.Bold = value;
                    OnChange(() => IsBold);
                }
            }
        }

        public bool IsUnderline
        {
            get { return TransferItem.Underline; }
            set
            {
                if (value != TransferItem.Underline)
                {
                    TransferItem.Underline = value;
                    OnChange(() => IsUnderline);
                }
            }
        }

        public bool IsHighlighted
        {
            get { return TransferItem.Skipped; }
            set
            {
                if (value != TransferItem.Skipped)
                {
                    TransferItem.Skipped = value;
                    OnChange(() => IsHighlighted);
                }
            }
        }

        /// <summary>
        /// Colour used by RowForegroundColor for unattached upgrade items.
        /// </summary>
        public static Color Sienna = Color.FromArgb(255, 160, 82, 45);

        public Color RowForegroundColor
        {
            get
            {
                // The order sets priority: distributed gray, then modified-description green, Id
                // -1 or 0 black, unattached upgrade Sienna, sketch purple, credit red,
                // non-accumulating gray, and otherwise black.
                if (IsDistributed) { return Colors.Gray; }

                if (TransferItem.DescModified) { return Colors.Green; }

                int itemId = Id;
                if ((itemId == -1) || (itemId == 0))
                {
                    return Colors.Black;
                }

                var trItem = TransferItem;

                if ((ItemDoc.IsUpgradeItem(trItem.Availability)) || ((EstData.QuickLookup != null) && EstData.QuickLookup.IsUpgradedItem(itemId)))
                {
                    if (!(trItem.Attached))
                    {
                        return Sienna;
                    }
                }
                if (trItem.SketchAlgorithmType != 0)
                    return Colors.Purple;

                if (trItem.CreditItem)
                    return Colors.Red;

                if (!EstData.LIN_DoesItemAccumulateInInitialSettlement(itemId))
                {
                    return Colors.Gray;
                }

                return Colors.Black;
            }
        }

        #endregion

        #region Add/Edit Methods

        public void BeginAdd(int prevItemId)
        {
            // Only the add row inserts. prevItemId is recorded as the insert position with no
            // attachment, and the row then adopts LineItemData's item.
            if (IsAddRow)
            {
                _lineItemData.PreviousItemID = prevItemId;
                _lineItemData.PreviousAttachmentID = 0;
                _lineItemData.InsertItem(EstData.EstItemsGroupMarks, prevItemId, TransferItem);

                TransferItem = _lineItemData.TransferItem;
            }
        }

        public void EndAdd(bool commitChanges, Action commited)
        {
            // Keeps the accept prompt.
            EndAdd(commitChanges, commited, false);
        }

        public void EndAdd(bool commitChanges, Action commited, bool acceptWithoutPrompt)
        {
            // The price cache is dropped on both commit and cancel.
            _extendedPriceData = null;

            if (commitChanges)
            {
                GroupingDoc groupingDoc;
                // When the default-coverage group's CoverageID is -2, the item takes the coverage
                // and sub-limit IDs that GetDefaultCoverage returns for that group.
                bool usedDefaultCoverage = EstData.Get(LineItemData.GetGroupIDForCoverageDefault(), out groupingDoc) && (groupingDoc.CoverageID == -2);
                if (usedDefaultCoverage)
                {
                    int defaultCoverageID;
                    int defaultSubLimitCoverageID;

                    EstData.GetDefaultCoverage(groupingDoc, out defaultCoverageID, out defaultSubLimitCoverageID);
                    TransferItem.KnownCoverageID = defaultCoverageID;
                    TransferItem.KnownSubLimitCoverageID = defaultSubLimitCoverageID;
                }

                _lineItemData.AcceptItem(false, delegate(List<int> newItems)
                                                    {
                                                        // After the accept, the row stays the add row only
                                                        // while its Id is still 0. The commited callback
                                                        // runs afterwards.
                                                        IsAddRow = (Id == 0);

                                                        SysAction.RunAction(commited);
                                                    }, false, acceptWithoutPrompt, false, true);
            }
            else if (!commitChanges)
            {
                // Cancelling clears the description through its setter, which also raises
                // Description.
                Description = string.Empty;
            }
        }

        public bool BeginEdit()
        {
            // Only modify rows can be edited. The item is handed to LineItemData for ModifyItem,
            // the row takes back the resulting document, and true is returned.
            if (IsModifyRow)
            {
                _lineItemData.TransferItem = TransferItem;
                _lineItemData.ModifyItem(Id, EstData.EstItemsGroupMarks, true);
                TransferItem = _lineItemData.TransferItem;

                return true;
            }
            return false;
        }

        public void EndEdit(Action<InventoryGridRow> finished, bool commitChanges = true, bool skipRetainQuestion = false)
        {
            _extendedPriceData = null;

            if (commitChanges)
            {
                // Taxable is recorded before the commit and compared after AcceptItem returns.
                bool oldTaxable = TransferItem.Taxable;

                // The current unit cost is re-applied before any rebuild.
                EstData.ChangeUnitCost(TransferItem, UnitCost);
                // Switching from a non-MISC selector to MISC rebuilds the item as a misc item that
                // keeps its activities, DescModified and Calc. A null category falls back to
                // MILCategoryCode.
                if ((string.CompareOrdinal(Selector.DisplaySelector, "MISC") == 0) && (string.CompareOrdinal(_lineItemData.OldTransferItem.Sel, "MISC") != 0))
                {
                    var miscItem = TransferItemDoc.Create();
                    string lastModifiedUser = EstData.Info.LastModifiedUser;
                    string user = EstData.Info.User;

                    TransferItemDoc.MiscItem(lastModifiedUser, user, miscItem, delegate(TransferItemDoc doc)
                                                                                   {
                                                                                       EstData.FillMiscTransferItem(doc,
                                                                                                                    EstData.
                                                                                                                        EstItemsGroupMarks[
                                                                                                                            0],
                                                                                                                    false);
                                                                                       doc.ItemActivities = TransferItem.ItemActivities;
                                                                                   }, _lineItemData.EstDataPriceList.PL, Category ?? MiscStrings.MILCategoryCode, "MISC");

                    miscItem.DescModified = TransferItem.DescModified;

                    var newItemDoc = TransferItem;
                    _lineItemData.PrepareAndUpdateTrItemDoc(ref newItemDoc, miscItem, null, Translator, GetExtendedPriceData());
                    newItemDoc.Calc = TransferItem.Calc;
                    TransferItem = newItemDoc;
                }
                _lineItemData.AcceptItem(false, delegate(List<int> newIds)
                                                    {
                                                        // When the accept produces IDs, the item is reopened
                                                        // through ModifyItem and any queued source note is
                                                        // added. The finished callback and Refresh run
                                                        // either way.
                                                        if (newIds != null)
                                                        {
                                                            _lineItemData.TransferItem = TransferItem;
                                                            _lineItemData.ModifyItem(Id, EstData.EstItemsGroupMarks, true);
                                                            TransferItem = _lineItemData.TransferItem;
                                                            AddExternalItemSourceNoteIfNeeded();
                                                        }
                                                        SysAction.RunAction(finished, this);
                                                        Refresh();
                                                    }, false, skipRetainQuestion, false, false);

                // If the item was not taxable before and is taxable once AcceptItem returns,
                // Taxable is set back to false and IsTaxable is raised.
                if ((!oldTaxable) && TransferItem.Taxable)
                {
                    TransferItem.Taxable = false;
                    OnChange(() => IsTaxable);   
                }
            }
            else
            {
                // Cancelling restores a clone of LineItemData's starting item, refreshes every
                // column, and then calls finished.
                _lineItemData.TransferItem = _lineItemData.StartingTransferItem.Clone();
                TransferItem = _lineItemData.TransferItem;
                Refresh();
                SysAction.RunAction(finished, this);
            }
        }

        #endregion
    }
}
