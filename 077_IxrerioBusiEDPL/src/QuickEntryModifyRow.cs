/*
 * A quick-entry grid row that shows one existing estimate line item and edits it in place. Reads
 * come from the row's current TransferItemDoc. Most setters first call SetItemForModify, which
 * hands that item to the shared LineItemData and takes back the working copy; they then write the
 * change, call SaveItem and raise OnChange. OnSavingItem accepts the edit through LineItemData,
 * reloads the saved item and raises RowSaved. RCV, ACV, tax and depreciation come from a lazily
 * built ProjExtendedPriceData cache that is cleared whenever the item is replaced. A category
 * change is only staged in _newCat/_newSel until the Selector setter commits it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections.ObjectModel;

using Core.Interface.ITables;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.Estimation;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Busi.EDPL
{
    public class QuickEntryModifyRow : QuickEntryRowBase, IQuickEntryModifyRow
    {
        /// <summary>
        /// Supplied by the host; the Description getter calls it to choose between the raw editable
        /// text and the expanded display text.
        /// </summary>
        public delegate bool DoesDescriptionHaveFocusDelegate();

        /// <summary>
        /// Backing delegate for RowSaved, updated without locks by the accessors below.
        /// </summary>
        private Action _rowSaved;

        public event Action RowSaved
        {
            add
            {
                // Compare-and-swap loop: build the combined delegate from a snapshot, and store it
                // only if the field still holds that snapshot; otherwise retry with the value
                // CompareExchange returned, so concurrent subscriptions are not lost.
                var fireAct = _rowSaved;
                Action act;
                do
                {
                    act = fireAct;
                    var combinedAct = (Action) Delegate.Combine(act, value);
                    fireAct = Interlocked.CompareExchange(ref _rowSaved, combinedAct, act);
                } while (fireAct != act);
            }
            remove
            {
                // Mirrors the add accessor; Delegate.Remove yields null once the last handler
                // goes, which OnSavingItem's null check relies on.
                var fireAct = _rowSaved;
                Action act;
                do
                {
                    act = fireAct;
                    var combinedAct = (Action) Delegate.Remove(act, value);
                    fireAct = Interlocked.CompareExchange(ref _rowSaved, combinedAct, act);
                } while (fireAct != act);
            }
        }

        /// <summary>
        /// Always false for this row type; it is passed into the EstData checks behind
        /// IsCoverageEnabled, IsPWIEnabled and IsDepreciationEnabled.
        /// </summary>
        public bool IsSummary
        {
            get { return false; }
        }

        /// <summary>
        /// Starting image path for RefreshImageSource; the setter replaces it and raises a change
        /// notification.
        /// </summary>
        private string _refreshImageSource = "/Ixrerio.UI.EWD;component/Resources/search_btn.png";
        /// <summary>
        /// When left null, Description always returns the expanded display text.
        /// </summary>
        public DoesDescriptionHaveFocusDelegate DoesDescriptionHaveFocus;

        /// <summary>
        /// Filled only by AttachNotes; NoteCount and AddNotesHintVisible read its count.
        /// </summary>
        private ObservableCollection<QuickEntryNote> _notesCollection = new ObservableCollection<QuickEntryNote>();

        [NotNull]
        private ProjExtendedPriceCalculator _extendedPriceCalculator;

        /// <summary>
        /// Price cache; null means stale. OnSavingItem and UpdateTransferItem set it to null, and
        /// GetExtendedPriceData rebuilds it on the next read.
        /// </summary>
        private ProjExtendedPriceData _extendedPriceData;
        private ObservableCollection<CategoryInfo> _categoryCollection;
        /// <summary>
        /// Staged category and selector from the Category setter; while _newCat is set it overrides
        /// TransferItemDoc.Cat in Category, SelectorCollection and UpdateSelectorCollection.
        /// </summary>
        private CategoryInfo _newCat;
        private SelectorInfo _newSel;

        [CanBeNull, ThreadStatic]
        private static ObservableCollection<SelectorInfo> _selectorCollection;

        [CanBeNull, ThreadStatic]
        private static string _selCollectionCat;

        private ObservableCollection<LegalActivity> _activityCollection;
        private ObservableCollection<CoverageDataRow> _coverageCollection;
        private ObservableCollection<LaborMinimumOptionRow> _laborMinimumOptions;
        /// <summary>
        /// True only while LaborMinimumOptions is rebuilding; during that time the LaborMinimum
        /// setter raises its notification without applying a change.
        /// </summary>
        private bool _updatingLaborMinimumOptions;

        /// <summary>
        /// Keeps the price calculator and category list for later use and turns on the
        /// item-properties button of the base row.
        /// </summary>
        public QuickEntryModifyRow([NotNull] LineItemData lineItemData,
                                   [NotNull] ObservableCollection<CategoryInfo> categoryCollection,
                                   [NotNull] ProjExtendedPriceCalculator extendedPriceCalculator,
                                   [NotNull] TransferItemDoc transferItem,
                                   [CanBeNull] System.Windows.Threading.Dispatcher dispatcher)
            : base(lineItemData, transferItem, dispatcher)
        {
            _extendedPriceCalculator = extendedPriceCalculator;
            _categoryCollection = categoryCollection;
            ShowItemPropertiesBtn = true;
        }

        public void RefreshData()
        {
            // The empty name is the same form OnSavingItem uses to refresh the whole row;
            // IsCoverageEnabled is also raised by name.
            OnChange(string.Empty);
            OnChange("IsCoverageEnabled");
        }

        [NotNull]
        public object GetPresenter(LinPresenters presenter)
        {
            // Loads this row's item into LineItemData first, so the presenter is built over this
            // row and not whichever item was edited last.
            SetItemForModify();
            return LinGet.GetPresenter(presenter, LineItemData, TransferItemDoc, _dispatcher, -1, NotesCollection);
        }

        /// <summary>
        /// Builds the cache on first use from the current TransferItemDoc; the cached description
        /// returned through the out parameter is discarded.
        /// </summary>
        ProjExtendedPriceData GetExtendedPriceData()
        {
            if (_extendedPriceData == null)
            {
                _extendedPriceData = new ProjExtendedPriceData();
                {
                    string cachedDesc;
                    _extendedPriceData.GetFromTransferItem(_extendedPriceCalculator, TransferItemDoc, out cachedDesc);
                }
            }
            return _extendedPriceData;
        }

        /// <summary>
        /// Must run before an edit: it gives LineItemData this row's item, switches it to
        /// ModifyItem for this ID, then reads TransferItem back so the row keeps whatever object
        /// LineItemData now holds.
        /// </summary>
        public void SetItemForModify()
        {
            LineItemData.TransferItem = TransferItemDoc;
            LineItemData.ModifyItem(ID);
            TransferItemDoc = LineItemData.TransferItem;
        }

        protected override void OnSavingItem()
        {
            // LineItemData is shared, so a save is ignored when it currently holds a different
            // item than this row.
            if (LineItemData.ItemID != ID)
                return;

            _extendedPriceData = null;
            // A null id list from AcceptItem means nothing was accepted, so the row is neither
            // refreshed nor RowSaved raised. Otherwise the item is reloaded from EstData under the
            // first new id, the cache is cleared again for the reloaded item, and a clone becomes
            // OldTransferItem.
            LineItemData.AcceptItem(false, newIds =>
                                               {
                                                   if (newIds == null)
                                                       return;
                                                   OnChange(string.Empty);
                                                   // Copying to a local means a handler removed on
                                                   // another thread cannot null the field between the
                                                   // check and the call.
                                                   var myAct = _rowSaved;
                                                   if (myAct != null)
                                                       myAct();
                                                   TransferItemDoc.GetFromLinObj(EstData, newIds[0]);
                                                   _extendedPriceData = null;
                                                   LineItemData.OldTransferItem = TransferItemDoc.Clone();
                                               });
            // Runs after AcceptItem returns, whether or not the callback got ids.
            HasCategoryChanged = false;
        }

        /// <summary>
        /// Swaps in an item supplied by the caller without saving; the price cache is dropped so
        /// figures are recomputed for the new item.
        /// </summary>
        public void UpdateTransferItem(TransferItemDoc newTransferItem)
        {
            TransferItemDoc = newTransferItem;
            _extendedPriceData = null;
            OnChange(string.Empty);
        }

        public bool IsBold
        {
            get { return TransferItemDoc.Bold; }
            // Only changes the in-memory item and notifies; no SetItemForModify or SaveItem here,
            // and the same holds for IsUnderline.
            set
            {
                TransferItemDoc.Bold = value;
                OnChange(PROPERTY_IS_BOLD);
            }
        }

        public bool IsUnderline
        {
            get { return TransferItemDoc.Underline; }
            set
            {
                TransferItemDoc.Underline = value;
                OnChange(PROPERTY_IS_UNDERLINE);
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsHighlighted
        {
            get { return TransferItemDoc.Skipped; }
        }

        public bool IsUpgrade
        {
            // True when the availability is an upgrade kind or the quick lookup marks this ID as
            // upgraded, but never for attached items.
            get { return (ItemDoc.IsUpgradeItem(TransferItemDoc.Availability) || EstData.QuickLookup.IsUpgradedItem(ID)) && !TransferItemDoc.Attached; }
        }

        public bool DoesItemAccumulateInInitialSettlement
        {
            get { return EstData.LIN_DoesItemAccumulateInInitialSettlement(ID); }
        }

        /// <summary>
        /// RefItemID is the key used by SetItemForModify, OnSavingItem,
        /// DoesItemAccumulateInInitialSettlement and IsStrikeOut.
        /// </summary>
        public int ID
        {
            get { return TransferItemDoc.RefItemID; }
        }

        public int DisplayID
        {
            get { return TransferItemDoc.LineNumber; }
        }

        public DateTime? Date
        {
            get { return TransferItemDoc.DateTimeStamp.Date; }
        }

        public bool UseDummy { get; set; }

        public ObservableCollection<CategoryInfo> CategoryCollection
        {
            get { return _categoryCollection; }
        }

        /// <summary>
        /// Set by the Category setter and cleared in OnSavingItem.
        /// </summary>
        public bool HasCategoryChanged { get; protected set; }

        /// <summary>
        /// Commits a staged category by passing the staged selector to the Selector setter, which
        /// writes _newCat.Code into the item and clears both staged values; without a staged change
        /// it does nothing.
        /// </summary>
        public void ApplyCatChange()
        {
            if (HasCategoryChanged)
            {
                Selector = _newSel;
            }
        }

        public CategoryInfo Category
        {
            get
            {
                // Returns the staged category if there is one; otherwise builds a fresh
                // CategoryInfo from the item on each read.
                return _newCat != null
                           ? _newCat
                           : new CategoryInfo
                                 {
                                     Code = TransferItemDoc.Cat,
                                     DisplayCode = Xm8Translator.CatCodeToDisplay(TransferItemDoc.Cat),
                                     Desc = TransferItemDoc.CatDoc.Desc,
                                     DisplayDesc = Xm8Translator.CatDescToDisplay(TransferItemDoc.Cat, TransferItemDoc.CatDoc.Desc)
                                 };
            }
            set
            {
                // Null is ignored, and so is the category already in effect (the staged one if
                // present, else the item's). Example: item Cat "A", nothing staged: setting "A"
                // returns here, while setting "B" stages B with a new SelectorInfo and raises
                // Category and Selector.
                if (value == null ||
                    (_newCat == null ? TransferItemDoc.Cat == value.Code : _newCat.Code == value.Code))
                    return;

                _newCat = value;
                _newSel = new SelectorInfo(_newCat.Code, "MISC", _newCat.Desc, 0);
                HasCategoryChanged = true;
                OnChange(PROPERTY_CATEGORY);
                OnChange(PROPERTY_SELECTOR);
            }
        }

        public int NoteCount
        {
            get { return _notesCollection.Count; }
        }

        public ObservableCollection<QuickEntryNote> NotesCollection
        {
            get { return _notesCollection; }
        }

        public bool IsNotesVisible
        {
            get { return true; }
        }

        public bool AddNotesHintVisible
        {
            get
            {
                return NotesCollection.Count <= 0;
            }
        }

        /// <summary>
        /// Does nothing, leaving current notes in place, when there is no item or EstData has no
        /// ItemDoc for its RefItemID.
        /// </summary>
        private void AttachNotes()
        {
            ItemDoc doc;
            if ((TransferItemDoc != null) && EstData.Get(TransferItemDoc.RefItemID, out doc))
            {
                AttachNotes(doc);
            }
        }

        /// <summary>
        /// Rebuilds the notes list: it walks as many next siblings as GetNumAttachments reports,
        /// reusing attachedDoc as the cursor so each call moves one further. A failed step adds
        /// nothing but still counts down. Notes are then numbered from 1 in invariant culture, e.g.
        /// "1.  ", "2.  ". The returned doc is the last position the cursor reached.
        /// </summary>
        public ItemDoc AttachNotes([NotNull] ItemDoc attachedDoc)
        {
            _notesCollection.Clear();
            var numOfAttachments = attachedDoc.GetNumAttachments();
            if (numOfAttachments > 0)
            {
                for (; numOfAttachments > 0; numOfAttachments--)
                {
                    if (attachedDoc.GetNextSibling(out attachedDoc))
                    {
                        _notesCollection.Add(new QuickEntryNote(EstData) {ItemDoc = attachedDoc});
                    }
                }
                for (var i = 1; i <= _notesCollection.Count; ++i)
                {
                    _notesCollection[i - 1].NoteNumberForDisplay = i.ToString(System.Globalization.CultureInfo.InvariantCulture) + ".  ";
                }
            }
            return attachedDoc;
        }

        private void UpdateSelectorCollection()
        {
            // Fills the shared static list in place for the effective category, with the Public,
            // Own and Other label filters.
            LinActions.SetSelectorCollection(_selectorCollection, EstDataPriceList, _newCat == null ? TransferItemDoc.Cat : _newCat.Code,
                LabelFilters.Public | LabelFilters.Own | LabelFilters.Other, false);
        }

        public ObservableCollection<SelectorInfo> SelectorCollection
        {
            // The list is refilled when no category was recorded, the category differs from the
            // recorded one, or the list is empty. Because the list is shared, each row on the
            // thread that reads it gets the list for the latest category requested.
            get
            {
                if (_selectorCollection == null)
                    _selectorCollection = new ObservableCollection<SelectorInfo>();

                var cat = _newCat == null ? TransferItemDoc.Cat : _newCat.Code;

                if (string.IsNullOrEmpty(_selCollectionCat) || _selCollectionCat != cat || _selectorCollection.Count == 0)
                {
                    _selCollectionCat = cat;
                    UpdateSelectorCollection();
                }
                return _selectorCollection;
            }
        }

        public SelectorInfo Selector
        {
            get
            {
                // The staged selector wins; a stored "MISC" selector shows the translator's own
                // display text, and anything else is translated from category and selector.
                if (_newSel != null)
                    return _newSel;

                if (TransferItemDoc.Sel == "MISC")
                    return new SelectorInfo(_translator.MiscSelCodeToDisplay, string.Empty, 0);

                var displayVal = Xm8Translator.SelCodeToDisplay(TransferItemDoc.Cat, TransferItemDoc.Sel);
                return new SelectorInfo(displayVal, string.Empty, 0);
            }
            set
            {
                // Any missing translator, item or value makes the setter a no-op.
                if (_translator == null || TransferItemDoc == null || value == null)
                    return;

                var oldCat = TransferItemDoc.Cat;
                // Commits a staged category before resolving the selector, so the display selector
                // is looked up under the new category; the staged values are cleared here.
                if (_newCat != null)
                {
                    TransferItemDoc.Cat = _newCat.Code;
                    _newCat = null;
                    _newSel = null;
                }

                var selCode = _translator.SelCodeFromDisplay(TransferItemDoc.Cat, value.DisplaySelector);

                // Returns only when both selector and category are unchanged; a freshly committed
                // category always goes on.
                if (TransferItemDoc.Sel == selCode && TransferItemDoc.Cat == oldCat)
                    return;

                // The misc choice builds a new document through MiscItem, using the value's
                // category or MILCategoryCode when that is null, and a fill callback into EstData.
                if (value.DisplaySelector == _translator.MiscSelCodeToDisplay)
                {
                    var newDoc = TransferItemDoc.Create();
                    var modifiedUser = EstData.Info.LastModifiedUser;
                    string timeStamp = EstData.Info.User;
                    TransferItemDoc.MiscItem(modifiedUser, timeStamp,
                        newDoc, doc => EstData.FillMiscTransferItem(doc, EstData.EstItemsGroupMarks[0], false), EstDataPriceList.PL,
                        value.Category ?? Ixrerio.Data.MiscStrings.MILCategoryCode, "MISC");
                    PrepareAndUpdateTrItemDoc(newDoc);
                }
                else if (PriceList != null)
                {
                    var sel = Xm8Translator.SelCodeFromDisplay(TransferItemDoc.Cat, value.DisplaySelector);

                    Ixrerio.Data.PLDoc.ItemDoc itemDoc;
                    // Otherwise the item is taken from the price list, keeping the current group
                    // ID and activity; when GetItem finds nothing, nothing is merged or saved.
                    if (PriceList.GetItem(TransferItemDoc.Cat, sel, out itemDoc))
                    {
                        var trItemDoc = EstData.GetFromPLAsUsedInEstimate(EstDataPriceList.PL, TransferItemDoc.RefGrpID, itemDoc,
                                                                                   TransferItemDoc.Act, ItemFlags.LinFill);
                        PrepareAndUpdateTrItemDoc(trItemDoc);
                    }
                }
            }
        }

        /// <summary>
        /// LineItemData merges doc into the current item through a ref argument, so the property is
        /// copied to a local and then written back before SaveItem.
        /// </summary>
        private void PrepareAndUpdateTrItemDoc(TransferItemDoc doc)
        {
            var trItemDocTemp = TransferItemDoc;
            LineItemData.PrepareAndUpdateTrItemDoc(ref trItemDocTemp, doc, ActivityCollection, Xm8Translator, GetExtendedPriceData());
            TransferItemDoc = trItemDocTemp;
            SaveItem();
        }

        private PriceList PriceList
        {
            get { return EstDataPriceList.PL; }
        }

        public ObservableCollection<LegalActivity> ActivityCollection
        {
            // Every read recomputes the legal activities for the current category and selector,
            // refills the same collection instance and calls SetActList on the item, so reading
            // has side effects.
            get
            {
                SetActivityForCurrentSelector();
                return _activityCollection;
            }
        }

        private void SetActivityForCurrentSelector()
        {
            if (_activityCollection == null)
            {
                _activityCollection = new ObservableCollection<LegalActivity>();
            }
            var legalActivity = EstDataPriceList.GetLegalActivities(TransferItemDoc.Cat, TransferItemDoc.Sel, false);
            LinActions.SetActivityCollection(_activityCollection, legalActivity, Xm8Translator);
            TransferItemDoc.SetActList();
        }

        public LegalActivity SelectedActivity
        {
            get
            {
                // A new LegalActivity is built on every read, holding the translated activity
                // code.
                var activity = Xm8Translator.ActCodeToDisplay(TransferItemDoc.Act);
                var myActivity = new LegalActivity(activity, "");
                return myActivity;
            }
            set
            {
                // A change applies only when the value is one of the freshly recomputed legal
                // activities and its display text differs from the current one.
                if (value != null && ActivityCollection.Contains(value) && value.Activity != SelectedActivity.Activity)
                {
                    SetItemForModify();
                    LinActions.ChangeActivity(TransferItemDoc, EstData, Xm8Translator.ActCodeFromDisplay(value.Activity));
                    SaveItem();
                    OnChange(PROPERTY_ACTIVITY);
                }
            }
        }

        public bool IsDescriptionModified
        {
            get
            {
                return TransferItemDoc.DescModified;
            }
        }

        public string Description
        {
            get
            {
                // While the host reports focus, the raw description is shown so it can be edited;
                // otherwise the expanded, translated text is shown.
                if (DoesDescriptionHaveFocus != null && Convert.ToBoolean(DoesDescriptionHaveFocus()))
                {
                    return Xm8Translator.ItemDescToDisplay(TransferItemDoc.Cat, TransferItemDoc.Sel, TransferItemDoc.Desc);
                }
                string desc;
                EstData.ExpandDescAndTranslate(TransferItemDoc, out desc);
                return desc;
            }
            set
            {
                // The display text is converted back to a stored description, and the item is
                // saved only when that description differs.
                var curDesc = Xm8Translator.ItemDescFromDisplay(TransferItemDoc.Cat, TransferItemDoc.Sel, value);
                if (TransferItemDoc.Desc != curDesc)
                {
                    SetItemForModify();
                    TransferItemDoc.Desc = curDesc;
                    SaveItem();
                }
            }
        }

        public string Use
        {
            get { return DeprecUseMethods.GetName(TransferItemDoc.DeprecUse); }
            set
            {
                var oldUse = TransferItemDoc.DeprecUse;
                var newUse = DeprecUseMethods.GetEnum(value);
                // Saves and notifies only when the mapped enum value changes.
                if (oldUse != newUse)
                {
                    SetItemForModify();
                    TransferItemDoc.DeprecUse = DeprecUseMethods.GetEnum(value);
                    SaveItem();
                    OnChange(PROPERTY_USE);
                }
            }
        }

        public double Age
        {
            get { return TransferItemDoc.Age; }
            set
            {
                var newValue = value;
                // Values above 999.99 are clamped, e.g. 1200 becomes 999.99; there is no lower
                // bound. The tolerant compare then skips saving an unchanged age.
                if (SysMath.CompareDoubles(newValue, 999.99) > 0)
                {
                    newValue = 999.99;
                }
                if (SysMath.CompareDoubles(Age, newValue) == 0)
                {
                    return;
                }
                SetItemForModify();
                TransferItemDoc.Age = newValue;
                SaveItem();
            }
        }

        public ObservableCollection<CoverageDataRow> CoverageCollection
        {
            get
            {
                // A new collection is built on every read; credit items pass false for the flag.
                // IsCoverageEnabled reads it only for its count.
                _coverageCollection = new ObservableCollection<CoverageDataRow>();
                LinActions.SetCoverageCollection(_coverageCollection, EstData, TransferItemDoc.Availability, !IsCreditItem, false);
                return _coverageCollection;
            }
        }

        public CoverageDataRow Coverage
        {
            get { return EstData.GetCoverageasUsedByItem(TransferItemDoc); }
            set
            {
                if (value == null)
                {
                    return;
                }
                SetItemForModify();

                // The coverage ID in place before the change is kept so the FEMA flood defaults
                // can be applied relative to it.
                var cur = TransferItemDoc.KnownCoverageID;

                LinActions.ChangeCoverage(TransferItemDoc, EstData, value);

                if (EstData.Info.IsFemaFlood)
                {
                    EstData.UpdateTransferItemForFemaFloodDefaults(this.EstDataPriceList.PL, TransferItemDoc, cur);
                }

                SaveItem();

                // Notes are reloaded from EstData after the save.
                AttachNotes();
                OnChange(PROPERTY_COVERAGE);
            }
        }

        public bool IsCoverageEnabled
        {
            get
            {
                return EstData.IsCoverageComboEnabled(IsReadOnly, IsSummary, EstData.EstItemsGroupMarks, TransferItemDoc, CoverageCollection.Count,
                    LineItemData.GetReplacesIDs(EstData).Count);
            }
        }

        public UnitOfMeasureInfo SelectedUnit
        {
            get
            {
                var unitOfMeasured = Xm8Translator.UnitCodeToDisplay(TransferItemDoc.Unit);
                var displayInfo = new UnitOfMeasureInfo(TransferItemDoc.Unit, unitOfMeasured, "");
                return displayInfo;
            }
            set
            {
                if (value != null && value.DisplayCode != SelectedUnit.DisplayCode)
                {
                    SetItemForModify();
                    TransferItemDoc.Unit = Xm8Translator.UnitCodeFromDisplay(value.DisplayCode);
                    SaveItem();
                    OnChange(PROPERTY_UNIT);
                }
            }
        }

        public string Associations
        {
            get
            {
                return EstData.GetAssociationsDisplayValue(TransferItemDoc, TransferItemDoc.Replaces);
            }
        }

        public void SetAssociationReplacesIDs(IDRefList replacesIDs)
        {
            SetItemForModify();
            TransferItemDoc.Replaces = replacesIDs;
            // For paid-if-incurred items the availability follows the association count: more than
            // zero gives UpgradePwiWithAssociations, zero gives UpgradePwiNoAssociations.
            if (TransferItemDoc.PaidIfIncurred)
            {
                TransferItemDoc.Availability = replacesIDs.Count > 0
                                                   ? ItemAvailabilityType.UpgradePwiWithAssociations
                                                   : ItemAvailabilityType.UpgradePwiNoAssociations;
            }
            SaveItem();
            OnChange(PROPERTY_ASSOCIATIONS);
        }

        public ObservableCollection<LaborMinimumOptionRow> LaborMinimumOptions
        {
            get
            {
                if (_laborMinimumOptions == null)
                {
                    _laborMinimumOptions = new ObservableCollection<LaborMinimumOptionRow>();
                }
                // The flag guards the rebuild: LaborMinimum changes that come in while the list
                // refills are not applied. The same instance is refilled on each read and the
                // selected index is discarded.
                _updatingLaborMinimumOptions = true;
                int indexOfSelected;
                EstData.BuildLaborMinimumOptions(_laborMinimumOptions, TransferItemDoc, TransferItemDoc.Minimum, LineItemData.EstDataPriceList.PL, out indexOfSelected, true);
                _updatingLaborMinimumOptions = false;
                return _laborMinimumOptions;
            }
        }

        public LaborMinimumOptionRow LaborMinimum
        {
            get
            {
                // Null when the item has no minimum or EstData cannot find it; the coverage name
                // stays empty when the coverage lookup yields null.
                TransferMinimumDoc tfrMinimumDoc = TransferItemDoc.Minimum;
                if (tfrMinimumDoc != null)
                {
                    MinimumDoc minDoc;
                    if (EstData.Get(tfrMinimumDoc.RefID, out minDoc))
                    {
                        CoverageDoc covDoc;
                        string coverageName = "";
                        EstData.Get(minDoc.CoverageID, out covDoc);
                        if (covDoc != null)
                        {
                            coverageName = covDoc.Name;
                        }
                        var labourMinimumOption = new LaborMinimumOptionRow(minDoc.CatSelCode, minDoc.LineNumber, minDoc.ID, true, coverageName);
                        return labourMinimumOption;
                    }
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Each read of LaborMinimumOptions rebuilds the list, so the match by Equals runs
                // against freshly built rows, and the first match's index is applied. The
                // notification is raised even if nothing matched or the change was skipped.
                if (!_updatingLaborMinimumOptions)
                {
                    for (var index = 0; index < LaborMinimumOptions.Count; index++)
                    {
                        var item = LaborMinimumOptions[index];
                        if (item.Equals(value))
                        {
                            SetItemForModify();
                            EstData.SetLaborMinimumToTransferItem(index, LaborMinimumOptions,
                                LineItemData.EstDataPriceList.PL, TransferItemDoc);
                            SaveItem();
                            break;
                        }
                    }
                }
                OnChange(PROPERTY_LABOR_MINIMUM);
            }
        }

        public bool IsLaborMinimumEnabled
        {
            // Enabled only for non-credit items without a price note that EstData does not mark as
            // default no-labor-minimum under FEMA flood.
            get { return !TransferItemDoc.CreditItem && string.IsNullOrEmpty(TransferItemDoc.PriceNote) && !EstData.IsDefaultNoLaborMinForFemaFlood(TransferItemDoc); }
        }

        public double ItemTotal
        {
            get
            {
                // Extended price for the current activity and quantity; RealItemTotal returns the
                // same figure.
                return TransferItemDoc.GetExtendedPrice(TransferItemDoc.Act, TransferItemDoc.Qty, 3);
            }
        }

        public string FormattedItemTotal
        {
            get { return ItemTotal.ToString("C"); }
        }

        public double RealItemTotal
        {
            get { return ItemTotal; }
        }

        public double ReportedCost
        {
            get { return TransferItemDoc.ReportedCost; }
            // No equality check, so every assignment saves.
            set
            {
                SetItemForModify();
                TransferItemDoc.ReportedCost = value;
                SaveItem();
            }
        }

        public string FormattedReportedCost
        {
            get { return TransferItemDoc.ReportedCost.ToString("C"); }
            // Parses currency text in the current culture, e.g. "$1,234.50" under en-US gives
            // 1234.5; text that double.Parse rejects throws instead of saving.
            set { ReportedCost = double.Parse(value, System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture); }
        }

        public bool IsStrikeOut
        {
            get
            {
                // Struck out when the item does not accumulate in the initial settlement, or when
                // it is paid-if-incurred and EstData reports IsNonSFPWI.
                return !EstData.LIN_DoesItemAccumulateInInitialSettlement(ID) || ((TransferItemDoc != null)
                    && TransferItemDoc.PaidIfIncurred
                    && EstData.IsNonSFPWI());
            }
        }

        public string RCV
        {
            // A price note replaces the amount; ACV and SalesTax likewise return 0 when a price
            // note is present.
            get { return (!string.IsNullOrEmpty(TransferItemDoc.PriceNote)) ? TransferItemDoc.PriceNote : RCVAsDouble.ToString("C"); }
        }

        public double RCVAsDouble
        {
            get { return GetExtendedPriceData().GetRcvTotal(); }
        }

        public double ACV
        {
            get
            {
                if (!string.IsNullOrEmpty(TransferItemDoc.PriceNote))
                {
                    return 0;
                }
                // ACV is computed from the cached RCV total and depreciation total, with 2 passed
                // as the final argument.
                return Calculate.Acv(RCVAsDouble, GetExtendedPriceData().GetDeprecTotal(), 2);
            }
        }

        public double SalesTax
        {
            get
            {
                if (!string.IsNullOrEmpty(TransferItemDoc.PriceNote))
                {
                    return 0;
                }
                return GetExtendedPriceData().GetTaxTotal();
            }
        }

        public string FormattedSalesTax
        {
            get { return SalesTax.ToString("C"); }
        }

        public bool IsSelected
        {
            // Selection lives in EstData's shared set keyed by RefItemID, not in the row; with no
            // item it reads false and writes are ignored.
            get
            {
                if (TransferItemDoc == null)
                {
                    return false;
                }
                return EstData.SelectedEstimateItems.Contains(TransferItemDoc.RefItemID);
            }
            set
            {
                if (TransferItemDoc == null)
                {
                    return;
                }
                if (value)
                {
                    EstData.SelectedEstimateItems.Add(TransferItemDoc.RefItemID);
                }
                else
                {
                    EstData.SelectedEstimateItems.Remove(TransferItemDoc.RefItemID);
                }
                OnChange("IsSelected");
            }
        }

        public bool IsTaxIncluded
        {
            get { return TransferItemDoc.Taxable; }
            set
            {
                if (TransferItemDoc.Taxable != value)
                {
                    SetItemForModify();
                    TransferItemDoc.Taxable = value;
                    SaveItem();
                    // RCV, ACV and tax are derived from the taxable flag, so their bindings are
                    // refreshed along with it.
                    OnChange(PROPERTY_SALES_TAX);
                    OnChange(PROPERTY_IS_TAX_INCLUDED);
                    OnChange(PROPERTY_RCV);
                    OnChange(PROPERTY_ACV);
                }
            }
        }

        public bool IsLifeExpectancyVisible
        {
            get { return IsDepreciationAvailable; }
        }

        public double LifeExpectancy
        {
            get { return TransferItemDoc.LifeExpectancy; }
            // Writes straight to the item with no SetItemForModify, save or notification.
            set { TransferItemDoc.LifeExpectancy = value; }
        }

        public bool CanSalvage
        {
            get
            {
                // Salvage is allowed only when the activity code is neither "-" nor "I" and the
                // item is not paid-if-incurred; the PWI setter raises CanSalvage for that reason.
                var act = Xm8Translator.ActCodeFromDisplay(SelectedActivity.Activity);
                return (act != "-" && act != "I" && !PWI);
            }
        }

        public double Salvage
        {
            get { return TransferItemDoc.SalvageAmount; }
        }

        public string FormattedSalvage
        {
            get { return TransferItemDoc.SalvageAmount.ToString("C"); }
        }

        public bool PWI
        {
            get { return TransferItemDoc.PaidIfIncurred; }
            set
            {
                if (value != TransferItemDoc.PaidIfIncurred)
                {
                    SetItemForModify();
                    // The flag is set before ResetDeprecForNonSFPaidIfIncurredIfNeeded, which
                    // reads it, and notes are reloaded after the save.
                    TransferItemDoc.PaidIfIncurred = value;
                    ResetDeprecForNonSFPaidIfIncurredIfNeeded();
                    SaveItem();
                    AttachNotes();
                    OnChange(PROPERTY_PWI);
                    OnChange(PROPERTY_CAN_SALVAGE);
                }
            }
        }

        public bool IsPWIEnabled
        {
            get { return EstData.IsPWIEnabled(IsSummary, LineItemData.GetSummaryReplacesIDs(), LineItemData.GetReplacesIDs(EstData), TransferItemDoc); }
        }

        public double Tax
        {
            get { return 0; }
        }

        [NotNull]
        public object GetPopupCalculatorPresenter()
        {
            return LinGet.GetPresenter(LinPresenters.PopupCalculatorPresenter, LineItemData, TransferItemDoc, _dispatcher, -1, null);
        }

        public string Calc
        {
            get { return _translator.CalcToDisplay(TransferItemDoc.Calc); }
            set
            {
                // The translated value is computed first, but the check compares display text;
                // unchanged text returns without evaluating.
                string trCalcValue = _translator.CalcFromDisplay(value);
                if (Calc == value)
                {
                    return;
                }
                UpdateCalcAndQuantity(trCalcValue);
            }
        }

        public double Quantity
        {
            get { return TransferItemDoc.Qty; }
            set
            {
                if (SysMath.CompareDoubles(TransferItemDoc.Qty, value) == 0)
                {
                    return;
                }
                // A typed quantity is turned into invariant text, e.g. 12.5 becomes "12.5", and
                // goes through the same evaluation as a calc entry.
                UpdateCalcAndQuantity(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public void UpdateCalcAndQuantity(string value)
        {
            SetItemForModify();
            bool ret;
            string text;
            double quantity;
            // If evaluation fails, only Calc is raised so the display reverts to the stored calc;
            // nothing is written or saved.
            if (
                !EstDataPriceList.ED.EvaluateCalculationAndFormula(null, TransferItemDoc, value, TransferItemDoc.RefGrpID, ID, out quantity,
                    out ret, true, true, out text, false)
                )
            {
                OnChange(PROPERTY_CALC);
                return;
            }

            // Calc and quantity are stored and notified before SaveItem runs.
            TransferItemDoc.Calc = value;
            TransferItemDoc.Qty = quantity;
            OnChange(PROPERTY_CALC);
            OnChange(PROPERTY_QUANTITY);
            SaveItem();
        }

        public string Unit
        {
            get { return TransferItemDoc.Unit; }
            set
            {
                // Stores the unit code as given, unlike SelectedUnit, which converts from display
                // text.
                if (TransferItemDoc.Unit != value)
                {
                    SetItemForModify();
                    TransferItemDoc.Unit = value;
                    SaveItem();
                }
            }
        }

        public double UnitPrice
        {
            get { return TransferItemDoc.GetUnitPrice(TransferItemDoc.Act, 3); }
            set
            {
                // Unit price for the current activity, compared with tolerance so an unchanged
                // value does not save.
                var current = TransferItemDoc.GetUnitPrice(TransferItemDoc.Act, 3);
                if (SysMath.CompareDoubles(current, value) == 0)
                {
                    return;
                }
                SetItemForModify();
                EstData.ChangeUnitCost(TransferItemDoc, value);
                SaveItem();
            }
        }

        public string FormattedUnitPrice
        {
            get { return UnitPrice.ToString("C"); }
        }

        public bool IsUnitPriceModified
        {
            get
            {
                return TransferItemDoc.UnitPriceModified;
            }
        }

        public bool IsRemoveAndReplace
        {
            get
            {
                // True only for the activity code "&".
                return TransferItemDoc.Act == "&";
            }
        }

        public bool IsDepreciationAvailable
        {
            get { return EstDataPriceList.ED.Xm8State.IsAvailable(AvailableEnum.tbMisc_chkEXPERTdepreciation); }
        }

        public string Depreciation
        {
            get
            {
                // Two-decimal currency wrapped in angle brackets, or in parentheses when
                // recoverable; e.g. 12.5 shows "($12.50)" under en-US when recoverable and
                // "<$12.50>" otherwise.
                var format = "<{0:c2}>";
                if (TransferItemDoc.Recoverable)
                {
                    format = "({0:c2})";
                }
                var results = string.Format(format, GetExtendedPriceData().GetDeprecTotal());
                return results;
            }
        }

        public bool IsDepreciationEnabled
        {
            get { return !EstData.LIN_ShouldDisableDepreciationOptions(TransferItemDoc, IsSummary); }
        }

        private void ResetDeprecForNonSFPaidIfIncurredIfNeeded()
        {
            // For paid-if-incurred items under IsNonSFPWI, depreciation is zeroed and marked
            // recoverable; it does not save itself, so callers save afterwards.
            if (TransferItemDoc != null && TransferItemDoc.PaidIfIncurred && EstData.IsNonSFPWI())
            {
                TransferItemDoc.Deprec = 0;
                TransferItemDoc.Recoverable = true;
                OnChange(PROPERTY_DEPRECIATION);
            }
        }

        [NotNull]
        public string RefreshImageSource
        {
            get { return _refreshImageSource; }
            set
            {
                _refreshImageSource = value;
                OnChange(PROPERTY_REFRESH_IMAGE_SOURCE);
            }
        }

        public bool IsMarkedForReplacement
        {
            get { return TransferItemDoc.MarkedForReplacement; }
            set
            {
                if (TransferItemDoc.MarkedForReplacement != value)
                {
                    SetItemForModify();
                    TransferItemDoc.MarkedForReplacement = value;
                    SaveItem();
                }
            }
        }

        public bool IsReplVisible
        {
            get { return EstDataPriceList.ED.Xm8State.IsAvailable(AvailableEnum.tbMain_colREPL); }
        }

        public bool IsGreen
        {
            get { return TransferItemDoc.Green; }
        }

        public bool IsCreditItem
        {
            get { return TransferItemDoc.CreditItem; }
        }

        public string Owner
        {
            get { return TransferItemDoc.Owner; }
        }

        [CanBeNull]
        public string User
        {
            get { return TransferItemDoc.User; }
        }

        public void UpdateTags([NotNull]TagCollection tags)
        {
            // Saves only when the tag set differs, marking TagsEdited before the new tags are
            // assigned.
            if (!TransferItemDoc.Tags.Equals(tags))
            {
                SetItemForModify();
                TransferItemDoc.TagsEdited = true;
                TransferItemDoc.Tags = tags;
                SaveItem();
            }
        }
    }
}
