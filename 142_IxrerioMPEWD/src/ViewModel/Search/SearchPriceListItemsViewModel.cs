/*
 * Feeds a price-list search grid and reacts to what the user selects in it. Each loader turns its
 * source into PriceListSearchResultRow objects against the model's EDPL and hands them to
 * PriceListSearchResultsViewModel through SetRows. The sources are palette search results, similar
 * or related item codes, a phase's palette items or a category listing. A handler on that view
 * model's SelectedRows collection acts when exactly one row is selected: it builds an item image
 * presenter if the image view is visible, then raises SelectionChanged. The constructor attaches
 * that handler and CleanUpMemory detaches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Core.Data;
using Core.Data.Search;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
    public class SearchPriceListItemsViewModel: ViewModelBase<ViewModelBaseEventArgs>
    {
        /// <summary>
        /// Raised with a newly built and refreshed presenter when a single row is selected while
        /// the image view is visible.
        /// </summary>
        public event Action<ItemImagePresenter> RefreshItemImage;
        /// <summary>
        /// Raised with the selected rows only when exactly one row is selected; other selection
        /// sizes raise nothing.
        /// </summary>
        public event Action<IEnumerable<PriceListSearchResultRow>> SelectionChanged;

        private SearchPriceListItemsModel _model;

        #region   Properties
        
        [NotNull]
        public PriceListSearchResultsViewModel PriceListSearchResultsViewModel { get; private set; }

        /// <summary>
        /// The flag is stored on the model, and the selection handler and OnRefreshItemImage read
        /// it at the moment a row is chosen.
        /// </summary>
        public bool ImageViewVisible
        {
            get
            {
                return _model.ImageViewVisible;
            }
            set
            {
                _model.ImageViewVisible = value;
                OnChange("ImageViewVisible");
            }
        }

        #endregion Properties
        #region   Construction / Destruction

        public SearchPriceListItemsViewModel(SearchPriceListItemsModel model, Dispatcher dispatcher)
        {
            _model = model;
            // The results view model receives the model's AddIsDefault, SketchMode and EDPL
            // values, read once here.
            PriceListSearchResultsViewModel = new PriceListSearchResultsViewModel(dispatcher, _model.AddIsDefault, _model.SketchMode, _model.EDPL);
            // This subscription is paired with the unsubscribe in CleanUpMemory; while it is
            // attached, the results view model keeps this instance reachable through the handler.
            PriceListSearchResultsViewModel.SelectedRows.CollectionChanged += SelectedRows_CollectionChanged;
        }

        #endregion Construction / Destruction
        #region   Functions Public

        public void SetShowHideMatchingVendorItemsMenuOptionHeader(bool value)
        {
            PriceListSearchResultsViewModel.IsMatchingVendorItemsHidden = value;
        }

        /// <summary>
        /// Every row source ends here. A lazy sequence from GetPriceListRows is passed on
        /// unevaluated, so its rows are built only when SetRows enumerates it.
        /// </summary>
        public void SetData([NotNull]IEnumerable<PriceListSearchResultRow> data)
        {
            PriceListSearchResultsViewModel.SetRows(data);
        }

        /// <summary>
        /// Null items are allowed and produce an empty row list.
        /// </summary>
        public void SetData([CanBeNull]List<PaletteSearchResult> items)
        {
            var startTime = DateTime.Now;
            TimeSpan timeoutTimeSpan = TimeSpan.FromSeconds(15);

            PLInfoDoc plInfoDoc;

            //textforXactLabel is filled out as part of the PL initialization, which may not have completed yet...
            //wait a little bit for this to be done, then move on...
            do
            {
                plInfoDoc = (_model != null && _model.EDPL != null &&
                             _model.EDPL.PL != null && 
                             _model.EDPL.PL.PLDoc != null) ? 
                            _model.EDPL.PL.PLDoc.PLInfo : 
                            null;

                // The sleep runs before the condition is checked, so even when PLInfo is ready at
                // once the call waits 100 ms. If the name never appears, the loop gives up after
                // about 150 passes (15 s / 100 ms) and the rows are built anyway.
                System.Threading.Thread.Sleep(100);
            }
            while (DateTime.Now - startTime <= timeoutTimeSpan && //timeout after 15 seconds...
                (plInfoDoc == null || string.IsNullOrEmpty(plInfoDoc.Name)));

            // GetPriceListRows returns a List of rows here, which binds to the
            // IEnumerable<PriceListSearchResultRow> overload instead of calling this one again.
            SetData(GetPriceListRows(items));
        }

        public void LoadSimilarItems(string itemCode)
        {
            // A null code list leaves the grid unchanged, because PopulateData skips it.
            PopulateData(_model.EDPL.PL.GetSimilarItems(itemCode));
        }

        public void LoadRelatedItems(string itemCode)
        {
            PopulateData(_model.EDPL.PL.GetRelatedItems(itemCode));
        }

        /// <summary>
        /// Shows the items of one phase under one ZENLELIX code, in the order the phase lists them.
        /// Returns without changing the grid when the phase is missing or has no items.
        /// </summary>
        public void LoadPhaseItems(int phaseID, int zenlelixCodeID)
        {
            // Palette data is read for the estimate's current phase hash and TAM flag and limited
            // to price-list items.
            var palettes = _model.EDPL.PL.GetPaletteData(false, _model.EDPL.ED.Xm8State.PhaseHash, PaletteItemDoc.ItemTypeEnum.PLItem, _model.EDPL.ED.IsTAM);

            ZENLELIXCodeDoc zenlelixCodeDoc;
            // The found flag is not checked here, so an unknown zenlelixCodeID leaves zenlelixCodeDoc as
            // whatever Get puts in its out value.
            palettes.ZENLELIXCodes.Get(zenlelixCodeID, out zenlelixCodeDoc);

            PhaseDoc phase;
            if (!zenlelixCodeDoc.Phases.Get(phaseID.ToString(), out phase))
                return;

            PaletteItemDoc pi;
            // A phase with no palette items returns before PopulateData is called, so the grid
            // keeps its previous rows.
            if (!phase.PaletteItems.GetFirst(out pi))
                return;

            var itemCodes = new List<string>();

            // GetFirst has already filled pi, so the do-while records that first item before
            // GetNext advances. Each code is built from the item's category and selector.
            do
            {
                itemCodes.Add(Item.BuildCode(pi.Category, pi.Selector));
            
            } while (phase.PaletteItems.GetNext(ref pi));

            PopulateData(itemCodes);
        }

        /// <summary>
        /// Each result is reduced to its category/selector code and its row is rebuilt through
        /// CreateRowFromCode, unlike SetData(List&lt;PaletteSearchResult&gt;), which builds rows
        /// from the results directly.
        /// </summary>
        public void LoadPLSearchResults(List<PaletteSearchResult> results)
        {
            var items = new List<string>();
            foreach (var i in results)
                items.Add(Item.BuildCode(i.PaletteItem.Category, i.PaletteItem.Selector));

            PopulateData(items);
        }

        public void LoadItemsByCat(string cat)
        {
            var ed = _model.EDPL;
            // Each entry loses its first three characters, so a six-character entry keeps its last
            // three as the selector. Null entries stay null and are skipped below.
            var items = ed.PL.GetItemListForCategory(null /*progress*/, cat).Select(item => { if (item != null) return item.Substring(3); else return null; });
            
            if(items == null)
                return;

            var newRows = new List<PriceListSearchResultRow>();
            PriceListSearchResultRow p;
            
            foreach (var c in items)
            {
                if (!string.IsNullOrEmpty(c))
                {
                    // Rows are built from the category argument plus the trimmed selector; entries
                    // for which CreateRowFromCatSel returns null are dropped.
                    p = PriceListSearchResultRow.CreateRowFromCatSel(cat, c, ed);

                    if (p != null)
                        newRows.Add(p);
                }
            }

            SetData(newRows);
        }

        #endregion Functions Public
        #region   Functions Private

        /// <summary>
        /// Null input is ignored rather than clearing the grid.
        /// </summary>
        private void PopulateData(IEnumerable<string> itemCodes)
        {
            if (itemCodes != null)
            {
                SetData(GetPriceListRows(itemCodes));
            }
        }

        [NotNull]
        private IEnumerable<PriceListSearchResultRow> GetPriceListRows([NotNull]IEnumerable<string> itemCodes)
        {
            var edpl = _model.EDPL;

            foreach (var itemCode in itemCodes)
            {
                if (!string.IsNullOrEmpty(itemCode))
                {
                    PriceListSearchResultRow row = PriceListSearchResultRow.CreateRowFromCode(itemCode, edpl);
                    if (row != null)
                        yield return row;
                }
            }

            yield break;
        }
        
        [NotNull]
        private List<PriceListSearchResultRow> GetPriceListRows([CanBeNull]List<PaletteSearchResult> items)
        {
            if (items == null)
                return new List<PriceListSearchResultRow>();

            var edpl = _model.EDPL;

            // Each result is paired with its built row, and results whose row is null are filtered
            // out, keeping the input order.
            var q = from r in items
                    select new { item = r, row = PriceListSearchResultRow.CreateRowFromPaletteSearchResult(r, edpl) }
                        into joinedItems
                        where (joinedItems.row != null)
                        select joinedItems.row;

            return q.ToList();
        }

        /// <summary>
        /// Runs on every change to SelectedRows, including each single add or remove, and acts only
        /// when the snapshot holds exactly one row.
        /// </summary>
        private void SelectedRows_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var selectedRows = PriceListSearchResultsViewModel.SelectedRows.ToList();

            if (selectedRows != null && selectedRows.Count == 1)
            {
                //get this each time, not when it was instantiated...
                var row = selectedRows[0];

                if (row != null)
                {
                    var edpl = _model.EDPL;
                    var ed = edpl.ED;

                    var xm8State = ed.Xm8State;

                    string cat, sel;
                    // The row code is split into category and selector, which pick both the
                    // default activity and the price-list item to load.
                    Item.ExtractCodePieces(row.Code, out cat, out sel);

                    var activity = edpl.GetDefaultActivity(cat, sel);
                    var tItem = TransferItemDoc.Create();
                    
                    // The transfer item is filled as the price-list item would be used in the
                    // estimate, with vendor and vendor-detail information and the keep, calculate
                    // and overwrite flags set.
                    tItem.GetFromPLAsUsedInEstimate(ed.Xm8State,
                                                    ed,
                                                    edpl.PL, 0,
                                                    cat, sel, activity,
                                                    Ixrerio.Busi.Transfer.ItemFlags.KeepItAndCalc |
                                                    Ixrerio.Busi.Transfer.ItemFlags.UseVendorInformation |
                                                    Ixrerio.Busi.Transfer.ItemFlags.UseVendorDetailInformation |
                                                    Ixrerio.Busi.Transfer.ItemFlags.OverwriteAll);

                    // Image work is done only while the image view is shown. When the view is
                    // hidden, no presenter is created, but SelectionChanged still fires.
                    if (ImageViewVisible)
                    {
                        var itemImageModel = new ItemImageModel(xm8State, ed, tItem, edpl);
                        var itemImagePresenter = new ItemImagePresenter(itemImageModel);

                        itemImagePresenter.Visible = true;
                        itemImagePresenter.Refresh();

                        OnRefreshItemImage(itemImagePresenter);
                    }
                }
                
                // Raised even when the single selected row is null.
                OnSelectionChanged(selectedRows);
           }
        }

        private void OnRefreshItemImage(ItemImagePresenter presenter)
        {
            if (ImageViewVisible)
            {
                // Copying the delegate first means an unsubscribe between the null check and the
                // call cannot lead to invoking null.
                var handler = RefreshItemImage;
                if (handler != null)
                    handler(presenter);
            }
        }
    
        private void OnSelectionChanged([NotNull] IEnumerable<PriceListSearchResultRow> selectedRows)
        {
            // Subscribers receive the list snapshot taken in the handler, not the live
            // SelectedRows collection.
            SysAction.RunAction(SelectionChanged, selectedRows);
        }

        #endregion Functions Private
        #region   My Subclasses

        #endregion My Subclasses
        #region   Cleanup

        public override void CleanUpMemory()
        {
            // Detached before the base cleanup, so no further selection changes reach this
            // instance.
            PriceListSearchResultsViewModel.SelectedRows.CollectionChanged -= SelectedRows_CollectionChanged;
            base.CleanUpMemory();
        }

        #endregion Cleanup
    }
}
