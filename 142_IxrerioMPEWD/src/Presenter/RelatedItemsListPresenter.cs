/*
 * Presents the items related to a chosen main item as quick-entry rows in the model's
 * TransferItemCollection. SetTransferItems rebuilds that collection only when the main item's code
 * differs from the last one loaded. For each related key it takes the price list's entry, reusing
 * an item already in LoadedRelatedItems or else creating one with its default variation. The
 * selected row feeds GetItemPropertiesPresenter, whose dialog writes edited options and SKU back
 * into that row's item when confirmed. Header texts and menu visibility are change-notifying
 * properties for binding.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.LinHelpers;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Sketch.Interface;

namespace Ixrerio.MP.EWD.Presenter
{
    public class RelatedItemsListPresenter : Presenter<RelatedItemsListModel>
    {
        /// <summary>
        /// Code of the main item whose related items are loaded; null until the first
        /// SetTransferItems call, which compares against it to skip rebuilding the same list.
        /// </summary>
        private string _currentCatSel;
        /// <summary>
        /// Passed to every RelatedItemsListRow that SetTransferItems creates.
        /// </summary>
        private readonly Dispatcher _dispatcher;
        private ObservableCollection<ContextMenuController> _sortByTagItems;

        private string _skipPricingHeader;
        private string _boldHeader;
        private string _underlineHeader;
        private bool _contentsMenusVisible;
        private bool _addNotesHintVisible;
        private IQuickEntryRow _selectedTransferItem;

        private EDPL EstDataPriceList
        {
            get { return _model.EstDataPriceList; }
        }

        public Busi.EstimateData.EstData EstData
        {
            get { return EstDataPriceList.ED; }
        }

        public ObservableCollection<IQuickEntryRow> TransferItemCollection
        {
            get { return _model.TransferItemCollection; }
        }

        public ObservableCollection<CategoryInfo> CategoryCollection
        {
            get { return _model.CategoryCollection; }
        }

        public ObservableCollection<ContextMenuController> SortByTagItems
        {
            get { return _sortByTagItems; }
            private set
            {
                _sortByTagItems = value;
                OnChange("SortByTagItems");
            }
        }

        public bool DepreciationAvailable
        {
            get;
            private set;
        }

        public string SkipPricingHeader
        {
            get { return _skipPricingHeader; }
            set
            {
                _skipPricingHeader = value;
                OnChange("SkipPricingHeader");
            }
        }

        public string BoldHeader
        {
            get { return _boldHeader; }
            set
            {
                _boldHeader = value;
                OnChange("BoldHeader");
            }
        }

        public string UnderlineHeader
        {
            get { return _underlineHeader; }
            set
            {
                _underlineHeader = value;
                OnChange("UnderlineHeader");
            }
        }

        public bool ContentsMenusVisible
        {
            get { return _contentsMenusVisible; }
            private set
            {
                _contentsMenusVisible = value;
                OnChange("ContentsMenusVisible");
            }
        }

        public bool AddNotesHintVisible
        {
            get { return _addNotesHintVisible; }
            set
            {
                _addNotesHintVisible = value;
                OnChange(() => AddNotesHintVisible);
            }
        }

        public RelatedItemsListPresenter(
            RelatedItemsListModel model,
            Dispatcher dispatcher)
            : base(model)
        {
            _dispatcher = dispatcher;
            // A static on QuickEntryRowBase is assigned, so from here on every row uses this
            // LinGetPresenter, not only the rows of this presenter.
            QuickEntryRowBase.LinGet = new LinGetPresenter();

            // Read once at construction; a later change to this availability does not update the
            // property.
            DepreciationAvailable =
                ((ICoreState)EstData.Xm8State).IsAvailable(AvailableEnum.DEPRECIATION_ADD_RM);
        }

        public override void Initialized()
        {

        }

        public ItemPropertiesPresenter GetItemPropertiesPresenter()
        {
            // Callers must handle null when no row is selected.
            if (SelectedTransferItem == null)
            {
                return null;
            }
            TransferItemDoc transferItem = SelectedTransferItem.TransferItemDoc;
            List<string> options = new List<string>();
            // The dialog model takes a list of options, but only the first slot is filled here and
            // read back as ItemOptions[0] on close.
            options.Add(transferItem.SketchOptions);
            string lineItemAct = transferItem.Act;
            string lineItemSKU = transferItem.SKU;
            bool isAddNotesRow = SelectedTransferItem is QuickEntryAddRow;
            // An "&" item whose options are editable and exclude remove-action options is shown to
            // the dialog as "+" when the row is the add-notes row. Only the value passed to the
            // dialog changes; transferItem.Act stays as it was.
            if (lineItemAct == "&" && transferItem.ItemDef.HasItemEditableOptions &&
                transferItem.ItemDef.ExcludeRemoveActOptions)
            {
                if (isAddNotesRow)
                {
                    lineItemAct = "+";
                }
            }
            IXm8State xm8State = _model.EstDataPriceList.ED.Xm8State;
            ItemPropertiesModel model = new ItemPropertiesModel(options,
                transferItem.ItemDef.ItemOptionsData, lineItemAct,
                lineItemSKU, _model.IsReadOnly, xm8State.IsGlobalVersion, xm8State.Translator);

            ItemPropertiesPresenter presenter = new ItemPropertiesPresenter(model);
            // Runs when the dialog closes. A null or false DialogResult leaves the item untouched.
            // True copies the first option string and the SKU into the item and flags LineItemData
            // so the change is picked up.
            presenter.EventCloseWindow += () =>
            {
                if (presenter.DialogResult != null)
                {
                    if (presenter.DialogResult.Value)
                    {
                        transferItem.SketchOptions = presenter.ItemOptions[0];
                        transferItem.SKU = presenter.SKU;
                        _model.LineItemData.ChangedSketchOptions = true;
                    }
                }
            };
            return presenter;
        }

        public IQuickEntryRow SelectedTransferItem
        {
            get { return _selectedTransferItem; }
            set
            {
                _selectedTransferItem = value;
                OnChange("SelectedTransferItem");
            }
        }

        /// <summary>
        /// Rebuilt on each read from the rows whose IsSelected is true, in collection order; empty
        /// when none are selected.
        /// </summary>
        public List<TransferItemDoc> SelectedTransferItems
        {
            get
            {
                return TransferItemCollection.Where(quickEntryRow => quickEntryRow.IsSelected).
                    Select(quickEntryRow => quickEntryRow.TransferItemDoc).ToList();
            }
        }

        public IQuickEntryRow SelectedQuickEntryModifyRow
        {
            get { return SelectedTransferItem; }
        }

        public void SetNoSelection()
        {
            SelectedTransferItem = null;
        }

        public void SetTransferItems(TransferItemDoc mainItem)
        {
            // Example: two calls with main code X load the list once, and the second call returns
            // without touching it. A new code clears the old rows before reloading.
            if (_currentCatSel == null || _currentCatSel != mainItem.Code)
            {
                _model.TransferItemCollection.Clear();
                // Null means there are no related items; the collection stays empty, but the code
                // is still recorded below so the next call with it is skipped.
                KeyList relatedItems = EstDataPriceList.PL.GetRelatedItems(mainItem.Code);
                if (relatedItems != null)
                {
                    foreach (string key in relatedItems)
                    {
                        TransferItemDoc relatedItem = FindLoadedItem(key);
                        bool isAlreadyPriced = false;
                        // The key is not among the loaded items. It is split into group and
                        // detail, and the data exchange is asked to fill a new item with its
                        // default variation; if that fails, the key is skipped.
                        if (relatedItem == null)
                        {
                            string group, detail;
                            Core.Data.Item.ExtractCodePieces(key, out group, out detail);
                            relatedItem = TransferItemDoc.Create();
                            if (EstDataPriceList.ED.DataExchange.GetDefaultVariation(
                                relatedItem, 0, group, detail, 0))
                            {
                                relatedItem.Calc = RS.DEFAULT;
                            }
                            else
                            {
                                relatedItem = null;
                            }
                        }
                        else
                        {
                            // Items found in LoadedRelatedItems are flagged so their row knows
                            // they are already priced.
                            isAlreadyPriced = true;
                        }
                        if (relatedItem != null)
                        {
                            // The display form is written onto the item object itself, so a reused
                            // loaded item has its CoverageName changed as well.
                            relatedItem.CoverageName = EstDataPriceList.ED.Xm8State.Translator.
                                CoverageDescToDisplay(relatedItem.CoverageName);
                            _model.TransferItemCollection.Add(new RelatedItemsListRow(
                                _model.LineItemData, _model.CategoryCollection, _model.ExtendedPriceCalculator,
                                relatedItem, _dispatcher, isAlreadyPriced));
                        }
                    }
                }
                _currentCatSel = mainItem.Code;
            }
        }

        /// <summary>
        /// Linear search by exact code; returns the first match, or null when the list is null or
        /// nothing matches. Each loaded entry must be a TransferItemDoc for the cast to succeed.
        /// </summary>
        private TransferItemDoc FindLoadedItem(string code)
        {
            if (_model.LoadedRelatedItems != null)
            {
                foreach (ISketchTransferItemDoc loaded in _model.LoadedRelatedItems)
                {
                    if (loaded.Code == code)
                    {
                        return (TransferItemDoc)loaded;
                    }
                }
            }
            return null;
        }

        public QuickEntryAddRow AddRow { get; private set; }
    }
}
