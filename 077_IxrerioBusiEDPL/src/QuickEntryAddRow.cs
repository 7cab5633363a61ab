/*
 * Provides an insert row with the fixed ID ADD_ROW_ID. Choosing a Category fills the row's
 * selector list and enables selection, and choosing a different Selector from that list calls
 * SaveItem, which runs OnSavingItem. That override supplies a default selector and category if
 * either is missing, builds a TransferItemDoc through InsertItem, inserts it with
 * LineItemData.PreviousItemID and asks LineItemData.AcceptItem to commit it. When AcceptItem's
 * callback runs, LineItemSaved is raised with the new ids and the row resets for the next entry.
 * Most other row members return fixed values.
 */
namespace Ixrerio.Busi.EDPL {
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Core.Data;
    using EstimateData;
    using Core.Sys;
    using Transfer;
    using Ixrerio.Data;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Data.ProjPLShared;

    public class QuickEntryAddRow : QuickEntryRowBase, IQuickEntryRow {

        /// <summary>
        /// Raised only from AcceptItem's callback in OnSavingItem, always with EditMode.Insert and
        /// no old summary ids.
        /// </summary>
        public event EventHandler<LineItemSavedEventArgs> LineItemSaved;

        /// <summary>
        /// Reported by both ID and DisplayID, so the row keeps the same identity across every
        /// reset.
        /// </summary>
        public const int ADD_ROW_ID = -42;
        /// <summary>
        /// The same instance for the row's lifetime; it is cleared and refilled in place, so anyone
        /// holding SelectorCollection sees the new contents.
        /// </summary>
        private readonly ObservableCollection<SelectorInfo> _selectorCollection = new ObservableCollection<SelectorInfo>();
        private CategoryInfo _category;
        private SelectorInfo _selector;
        /// <summary>
        /// Set to true once the Category setter accepts a category.
        /// </summary>
        public bool _isSelectorEnabled;

        /// <summary>
        /// Passes a null dispatcher to the base, so _dispatcher is null for this row, including in
        /// GetNotesEditorPresenter. ResetAddRowForInsert supplies the first TransferItemDoc.
        /// </summary>
        public QuickEntryAddRow(LineItemData lineItemData, ObservableCollection<CategoryInfo> categoryCollection) : base(lineItemData, null) {
            Description = string.Empty;
            CategoryCollection = categoryCollection;
            ResetAddRowForInsert();
        }

        /// <summary>
        /// Returns the row to its blank state: a new TransferItemDoc, no category or selector, an
        /// empty description and an emptied selector list. It runs at construction and again after
        /// each save, and it notifies listeners once, after everything has been cleared.
        /// </summary>
        private void ResetAddRowForInsert() {
            TransferItemDoc = TransferItemDoc.Create();
            _category = null;
            _selector = null;
            Description = string.Empty;
            _selectorCollection.Clear();
            OnChange("");
        }

        #region IQuickEntryRow
        public bool IsSummary { get { return false; } }

        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Stored on the current TransferItemDoc. ResetAddRowForInsert replaces that document, so
        /// both formatting flags take the new document's values after each save.
        /// </summary>
        public bool IsBold {
            get { return TransferItemDoc.Bold; }
            set {
                TransferItemDoc.Bold = value;
                OnChange(PROPERTY_IS_BOLD);
            }
        }

        public bool IsUnderline {
            get { return TransferItemDoc.Underline; }
            set {
                TransferItemDoc.Underline = value;
                OnChange(PROPERTY_IS_UNDERLINE);
            }
        }

        public bool SavingItem {
            get; set;
        }

        /// <summary>
        /// Reached through SaveItem. A missing selector defaults to the misc selector display code,
        /// and a missing category defaults to a user category from PriceList.CreateUsrCategoryInfo;
        /// InsertItem reads both, so both must be non-null before it runs.
        /// </summary>
        protected override void OnSavingItem() {
            if (_selector == null) {
                _selector = new SelectorInfo(_translator.MiscSelCodeToDisplay);
            }
            if (_category == null) {
                _category  = Busi.PL.PriceList.CreateUsrCategoryInfo(Xm8Translator);
            }
            InsertItem();
            // SavingItem stays true from here until AcceptItem's callback runs.
            SavingItem = true;
            // Inside the callback, SavingItem is cleared before subscribers hear LineItemSaved,
            // and the reset comes last. Handlers therefore still see the row's category and
            // selector as they were at save time.
            LineItemData.AcceptItem(false, (newIds) => { 
                SavingItem = false;

                var handler = LineItemSaved;
                if (handler != null) {
                    handler(this, new LineItemSavedEventArgs(newIds, EditMode.Insert));
                }

                ResetAddRowForInsert();  
            }, false);
        }

        /// <summary>
        /// Setting IsSelected is ignored, and this property and most read-only members that follow
        /// report fixed values.
        /// </summary>
        public bool IsSelected {
            get { return false; }
            set { ;}
        }
        public int ID { get { return ADD_ROW_ID; } }

        public int DisplayID { get { return ADD_ROW_ID; } }

        public bool IsNotesVisible { get { return false; } }

        public int NoteCount { get { return 0; } }

        public ObservableCollection<QuickEntryNote> NotesCollection { get { return null; } }

        public DateTime? Date { get { return null; } }

        public bool UseDummy { get; set; }

        public ObservableCollection<CategoryInfo> CategoryCollection { get; private set; }
        /// <summary>
        /// Only a category whose Code is found in CategoryCollection is accepted, and the
        /// collection's own instance is stored. Example: with Cat at "A", setting a category with
        /// Code "B" found in the collection stores it, sets Cat to "B", refills the selector list
        /// and enables the selector. Setting "A" again, or a code not in the collection, changes
        /// nothing but still raises the Category change. A null value returns without any
        /// notification.
        /// </summary>
        public CategoryInfo Category {
            get { return _category; }
            set {
                if (value == null) {
                    return;
                }
                var selectedItem = CategoryCollection.FirstOrDefault(i => i.Code == value.Code);
                if (selectedItem != null && selectedItem.Code != TransferItemDoc.Cat) {
                    _category = selectedItem;
                    TransferItemDoc.Cat = selectedItem.Code;
                    // Refills _selectorCollection in place for the chosen code, using the label
                    // filters given here.
                    LinActions.SetSelectorCollection(
                        _selectorCollection,
                        EstDataPriceList,
                        selectedItem.Code,
                        LabelFilters.Valid | LabelFilters.MiscVisible | LabelFilters.SuppUsr | LabelFilters.SuppACC,
                        false
                    );
                    _isSelectorEnabled = true;
                }
                OnChange(PROPERTY_CATEGORY);
            }
        }

        /// <summary>
        /// A value is accepted only when a Category is set and SelectorCollection contains the
        /// value. It is stored, and the row is saved, only when its DisplaySelector differs from
        /// the current one, so picking the same DisplaySelector again does nothing. This setter
        /// raises no PropertyChanged itself.
        /// </summary>
        public SelectorInfo Selector {
            get { return _selector; }
            set {
                if (Category != null && _selectorCollection.Contains(value)) {
                    if (_selector == null || value.DisplaySelector != _selector.DisplaySelector) {
                        _selector = value;
                        SaveItem();
                    }
                }
            }
        }

        /// <summary>
        /// Fills the defaults of a new item: user and time stamps, owner, Cat, Sel, Act "+",
        /// taxable, quantity 1, and then EstData.FillMiscTransferItem with the first group mark. An
        /// empty cat is replaced by Data.MiscStrings.MILCategoryCode. When sel is not passed, as in
        /// InsertItem's call, it is "MISC".
        /// </summary>
        private void SetTransferItemDefaultsForInsert([NotNull]TransferItemDoc trItem, [NotNull] string cat="", [NotNull] string sel="MISC") {
            if(cat==""){
                cat = Data.MiscStrings.MILCategoryCode;
            }
            trItem.User = EstData.Info.LastModifiedUser;
            trItem.LastPriceModifiedUser = trItem.User;
            trItem.DateTimeStamp = new XWDateTime(true);
            trItem.RecievedStamp = trItem.DateTimeStamp;
            trItem.Owner = EstData.Info.User;
            trItem.Cat = cat;
            trItem.Sel = sel;
            trItem.Act = "+";
            trItem.SetActList();
            trItem.Taxable = true;
            trItem.Qty = 1.0;
            EstData.FillMiscTransferItem(trItem, EstData.EstItemsGroupMarks[0], false);
        }

        /// <summary>
        /// Builds the item to insert from the current Category and Selector. The misc selector
        /// display code takes the first branch. Any other selector is translated back with
        /// SelCodeFromDisplay and looked up in the price list, and the item is built from that
        /// entry with its default activity. If the lookup fails, trItem stays null and nothing is
        /// inserted.
        /// </summary>
        private void InsertItem() {
            var cat = Category.Code;
            var sel = Selector.DisplaySelector;
            var mark = EstDataPriceList.ED.EstItemsGroupMarks[0];
            TransferItemDoc trItem = null;
            ItemDoc itemDoc;
            if (sel == _translator.MiscSelCodeToDisplay) {
                //NSPs need one to pass the sel filter, or one doesn't show at all.
                //so obtain a user category and create a dummy selector to facilitate.
                trItem = TransferItemDoc.Create();
                // Works on a fresh TransferItemDoc rather than the row's own, and runs
                // ChangeCategoryForNonStandardMiscSelector on it before the defaults are applied.
                EstDataPriceList.ChangeCategoryForNonStandardMiscSelector(cat, trItem, mark, false);
                SetTransferItemDefaultsForInsert(trItem, Category.Code);
                
                //since they are user cats, there will be no Desc.
                trItem.Desc = Category.Desc;

            } else if (EstDataPriceList.PL.GetItem(cat, _translator.SelCodeFromDisplay(cat, sel), out itemDoc)) {
                trItem = EstDataPriceList.ED.GetFromPLAsUsedInEstimate(EstDataPriceList.PL, mark, itemDoc, EstDataPriceList.GetDefaultActivity(itemDoc), ItemFlags.LinFill);
            }
            if (trItem != null) {
                LineItemData.InsertItem(EstDataPriceList.ED.EstItemsGroupMarks, LineItemData.PreviousItemID, trItem);
            }
        }

        public int PreviousID { get; set; }

        /// <summary>
        /// Creates a detached TransferItemDoc whose RefItemID is LineItemData.PreviousItemID and
        /// asks the static LinGet for an unattached notes editor presenter for it, so LinGet must
        /// be assigned first.
        /// </summary>
        public object GetNotesEditorPresenter() {
            var notesItem = Transfer.TransferItemDoc.Create();
            notesItem.RefItemID = LineItemData.PreviousItemID;
            return LinGet.GetPresenter(LinPresenters.NotesEditorUnattached, LineItemData, notesItem, _dispatcher);
        }

        public bool IsSelectorEnabled {
            get { return _isSelectorEnabled; }
        }

        public ObservableCollection<SelectorInfo> SelectorCollection {
            get { return _selectorCollection; }
        }

        /// <summary>
        /// This member and those below return fixed values such as false, zero, empty or null,
        /// except the auto-properties SelectedActivity and Description. ReportedCost's setter
        /// ignores its input.
        /// </summary>
        public ObservableCollection<LegalActivity> ActivityCollection { get { return null; } }
        public LegalActivity SelectedActivity { get; set; }

        /// <summary>
        /// Held only on the row; InsertItem does not read it.
        /// </summary>
        [CanBeNull]
        public string Description { get; set; }

        public bool IsDescriptionModified { get { return false; } }

        public string RefreshImageSource { get { return null; } }

        public double Age { get { return 0; } }

        public string Use { get { return string.Empty; } }

        public ObservableCollection<CoverageDataRow> CoverageCollection { get { return null; } }
        public CoverageDataRow Coverage { get { return null; } }
        public bool IsCoverageEnabled { get { return false; } }

        public ObservableCollection<LaborMinimumOptionRow> LaborMinimumOptions { get { return null; } }
        public LaborMinimumOptionRow LaborMinimum { get { return null; } }
        public bool IsLaborMinimumEnabled { get { return false; } }

        public string Associations { get { return null; } }
        public void SetAssociationReplacesIDs(IDRefList replacesIDs){ }

        public double ItemTotal { get { return 0.0; } }
        public double RealItemTotal { get { return 0.0; } }

        public double ReportedCost {
            get { return 0.0; }
            set { ; }
        }

        public double LifeExpectancy { get { return 0.0; } }

        public double SalesTax { get { return 0.0; } }
        public string RCV { get { return "0.0"; } }
        public double ACV { get { return 0.0; } }

        public bool CanSalvage { get { return false; } }
        public double Salvage { get { return 0.0; } }

        public bool PWI { get { return false; } }
        public bool IsPWIEnabled { get { return false; } }
        public double Tax { get { return 0.0; } }

        public bool IsStrikeOut { get { return false; } }

        public string Calc { get { return string.Empty; } }

        public double Quantity { get { return 0.0; } }

        public bool IsMarkedForReplacement { get { return false; } }

        public string Unit { get { return string.Empty; } }

        public double UnitPrice { get { return 0.0; } }

        public bool IsUnitPriceModified { get { return false; } }

        public string Depreciation {
            get {
                return string.Empty;
            }
        }

        public bool IsDepreciationEnabled { get { return false; } }

        public bool IsGreen { get { return false; } }

        public bool IsCreditItem { get { return false; } }

        public string Owner { get { return null; } }

        [CanBeNull]
        public string User { get { return null; } }

        public bool IsHighlighted {
            get { return false; } 
        }

        public bool IsUpgrade { get { return false; } }

        public bool DoesItemAccumulateInInitialSettlement { get { return false; } }

        public bool IsTaxIncluded { get { return false; } }
        #endregion


    }
}
