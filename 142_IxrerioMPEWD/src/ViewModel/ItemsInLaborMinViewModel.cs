/*
 * Shows a read-only smart list of line items, one row per entry of the dictionary passed in, and
 * lets the user open a line item pad to edit the selected rows. The constructor builds the list
 * model, its columns and rows, and then the presenter, whose Edit button click leads to
 * EditSelectedSmartListItem. That method reads the hidden Key column of each selected row, reloads
 * that item from the estimate data, and shows one pad per item through ShowLineItemsEvent. When a
 * pad closes, the inspection is told that violations may have changed, and the list is rebuilt
 * from the dictionary after every edit request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using InterfaceTranslator = Ixrerio.Interface.ITables.Translator;
using Core.Interface.ITables;

namespace Ixrerio.MP.EWD.ViewModel
{
    public class ItemsInLaborMinViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        private readonly Ixrerio.Busi.EDPL.EDPL EdPl;
        /// <summary>
        /// Keyed by item id; the key becomes each row's hidden Key value and is used to reload the
        /// item when editing.
        /// </summary>
        private readonly Dictionary<int, TransferItemDoc> ItemDocs;
        
        private LineItemPadDialogPresenter _lineItemPadDialogPresenter;
        /// <summary>
        /// Passed on to each line item pad presenter.
        /// </summary>
        private readonly Dispatcher _dispatcher;
        private SmartListModel SmartListModel { get; set; }
        
        public SmartListPresenter SmartListPresenter { get; set; }
        /// <summary>
        /// Supplied by the view; while it is unset, no rows count as selected.
        /// </summary>
        public Func<List<SmartListRow>> GetSelectedSLRows { get; set; }
        public Action<LineItemPadDialogPresenter> ShowLineItemsEvent { get; set; }

        // Columns
        private SmartListColumn _itemNumCol;
        private SmartListColumn _catCol;
        private SmartListColumn _selCol;
        private SmartListColumn _actCol;
        private SmartListColumn _descCol;
        private SmartListColumn _qtyCol;
        private SmartListColumn _keyCol;
        private SmartListColumn _roomCol;
        

        public ItemsInLaborMinViewModel(Ixrerio.Busi.EDPL.EDPL edpl, Dictionary<int, TransferItemDoc> itemDocs, Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            EdPl = edpl;
            ItemDocs = itemDocs;
            // The model is built before the presenter because the presenter is constructed around
            // SmartListModel.
            SetupSL();
        }

        #region Smart List Methods.

        private void SetupSL()
        {
            SetupSLModel();
            SetupSLPresenter();
        }

        private void SetupSLModel()
        {
            // The null check makes setup run once; a second call leaves the existing model and its
            // rows untouched.
            if (SmartListModel == null)
            {
                SmartListModel = new SmartListModel();
                SmartListModel.SmartListID = SmartListModel.SmartListIDEnum.PartIInspectionSelectItemsForMaximumAmounts;

                // For ReadOnly
                SmartListModel.ButtonList.RemoveButtons(new[] { SmartListModel.OkButton, SmartListModel.OpenButton,
                    SmartListModel.ViewButton, SmartListModel.CancelButton, SmartListModel.AddButton, SmartListModel.DeleteButton });

                SmartListModel.RemoveCutCopyPasteDuplicate();

                SmartListModel.ShowSearchPanel = true;
                SmartListModel.ShowGroupPanel = false;

                AddSLColumns();
                // Loads the initial rows.
                RefreshData();
            }
        }

        private void RefreshData()
        {
            // The list is cleared first, so repeated calls rebuild it instead of appending
            // duplicates.
            SmartListModel.ClearSmartList();

            if(ItemDocs != null)
            {
                InterfaceTranslator tr = this.EdPl.ED.Xm8State.Translator;
                
                foreach (KeyValuePair<int, TransferItemDoc> kvp in ItemDocs)
                {
                    TransferItemDoc itemDoc;

                    // Loads into the dictionary's own TransferItemDoc; entries that fail to load
                    // are left out of the list.
                    if (kvp.Value.GetFromLinObj(this.EdPl.ED, kvp.Key, null, ItemFlags.All) == ErrorStatus.Success)
                    {
                        itemDoc = kvp.Value;

                        GroupingDoc gd;
                        // The room column shows the description of the group the item refers to.
                        EdPl.ED.Get(itemDoc.RefGrpID, out gd);

                        string act = tr.ActCodeToDisplay(itemDoc.Act);
                        string roomDisplay = tr.GrpDescToDisplay(gd.Desc);

                        // The quantity is rounded to two places, and the Sketch flag is true for
                        // any nonzero sketch algorithm type; the Key value is the dictionary key,
                        // not the line number.
                        ItemsLaborMinSLRow row = new ItemsLaborMinSLRow(
                            roomDisplay,
                            kvp.Key,
                            itemDoc.LineNumber,
                            tr.CatCodeToDisplay(itemDoc.Cat),
                            tr.SelCodeToDisplay(itemDoc.Cat,itemDoc.Sel),
                            act,
                            tr.ItemDescToDisplay(itemDoc.Cat, itemDoc.Sel, itemDoc.Desc),
                            itemDoc.Qty.Round(2),
                            itemDoc.SketchAlgorithmType != 0
                            );
                        SmartListModel.AddRow(row);
                    }
                }
            }
        }

        private void SetupSLPresenter()
        {
            if (SmartListPresenter == null)
            {
                SmartListPresenter = new SmartListPresenter(SmartListModel, true);
                // Edit clicks from the list run EditSelectedSmartListItem.
                SmartListPresenter.EditButtonClick += new SmartListModel.SelectedRowEventHandler(EditSelectedSmartListItem);
            }
        }

        public override void CleanUpMemory()
        {
            SmartListPresenter.CleanUpMemory();
            // A new delegate instance still removes the earlier handler, because delegates compare
            // equal when they wrap the same method on the same target.
            SmartListPresenter.EditButtonClick -= new SmartListModel.SelectedRowEventHandler(EditSelectedSmartListItem);

            // Ptr is null for SL Model, therefore nothing to cleanup there.
            base.CleanUpMemory();
        }

        /// <summary>
        /// Invoked upon closing of Line Item Pad Dialog. Notifies the inspection that violations may have changed.
        /// </summary>
        private void LineItemPadDialogClosed(LineItemPadModel _model)
        {
            // Detaches first, so this handler runs once per pad.
            _lineItemPadDialogPresenter.WindowClosedEvent -= LineItemPadDialogClosed;

            Ixrerio.Busi.ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
        }

        /// <summary>
        /// Creates Line Items pad for Selected Row in Smart List.
        /// </summary>
        private void EditSelectedSmartListItem()
        {
            // Empty when the view supplied no selection delegate; nothing is edited then, but the
            // list is still refreshed.
            List<SmartListRow> gridRows = GetSLRows();

            if (gridRows.Count > 0)
            {
                // Find the transfer item documents related to the selected rows
                Dictionary<int, TransferItemDoc> transferItemDocs;
                // GetItems returns false when none of the selected rows could be reloaded, and the
                // error below is shown.
                if (GetItems(gridRows, out transferItemDocs))
                {
                    // Create the line item padModel for each item doc that needs to be edited
                    foreach (KeyValuePair<int, TransferItemDoc> kvp in transferItemDocs)
                    {
                        TransferItemDoc transferItemDoc = kvp.Value;

                        GroupMarks gms = new GroupMarks();
                        gms.Mark(transferItemDoc.RefGrpID);

                        LineItemData lid = new LineItemData(EdPl);
                        lid.Flags = LinFlags.NONE;
                        lid.ModifyItem(kvp.Key, gms, true);

                        ObservableCollection<CategoryInfo> categories = new ObservableCollection<CategoryInfo>();
                        // Categories valid under the StdProtItemCat filter are copied into the
                        // collection the pad is given.
                        EdPl.GetValidCategoriesList(Core.Data.LabelFilters.StdProtItemCat).ForEach(categories.Add);

                        LineItemPadModel lineItemPadModel = new LineItemPadModel(lid, categories, false);
                        lineItemPadModel.SetSelectedCategory();
                        // Each pad replaces the presenter held in this field.
                        _lineItemPadDialogPresenter = new LineItemPadDialogPresenter(lineItemPadModel, LineItemPadDialogPresenter.LineItemPadMode.Edit, _dispatcher);
                        _lineItemPadDialogPresenter.WindowClosedEvent += LineItemPadDialogClosed;
                        if (ShowLineItemsEvent != null)
                        {
                            ShowLineItemsEvent(_lineItemPadDialogPresenter);
                        }
                    }
                }
                else
                {
                    ShowError(Ixrerio.Data.InspRes.RS.PI_SKT_ITM_ONE_OR_MORE);
                }
            }
            // Runs whether or not any pad was shown.
            RefreshData();
        }

        private void EditSelectedSmartListItem(object sender, EventArgs e)
        {
            this.EditSelectedSmartListItem();
        }
        #endregion

        /// <summary>
        /// Reads each row's Key through a string into an int, so a key of 42 becomes "42" and then
        /// 42. A non-numeric key makes Convert.ToInt32 throw, and two rows with the same key make
        /// Add throw. Returns true only when at least one item was found.
        /// </summary>
        public bool GetItems(List<SmartListRow> rows, out Dictionary<int, TransferItemDoc> lineItems)
        {
            lineItems = new Dictionary<int, TransferItemDoc>();

            foreach (var row in rows)
            {
                string str = Convert.ToString(row.GetColVal("Key"));
                int id = Convert.ToInt32(str);
                TransferItemDoc tid = GetItemToModify(id);
                
                if (tid != null)
                {
                    lineItems.Add(id, tid);
                }
            }
            return lineItems.Count > 0;
        }
        /// <summary>
        /// Column names have to match ItemsLaborMinSLRow's column constants, because its GetColVal
        /// throws on any other name.
        /// </summary>
        private void AddSLColumns()
        {
            _itemNumCol = new SmartListColumn("ItemNum", RS.PMT_TRACKER_EXCEL_EXPORT_HDR_ITEMNUM, typeof(int), true, false, false, true, true, true);
            _itemNumCol.AutoWidth = true;
            SmartListModel.ColumnsList.Add(_itemNumCol);

            _catCol = new SmartListColumn("Cat", RS.EWD2_CAT, typeof(string), true, false, false, true, true, true);
            _catCol.Width = 60;
            SmartListModel.ColumnsList.Add(_catCol);

            _selCol = new SmartListColumn("Sel", RS.EWD2_SEL, typeof(string), true, false, false, true, true, true);
            _selCol.Width = 60;
            SmartListModel.ColumnsList.Add(_selCol);

            _actCol = new SmartListColumn("Act", RS.EWD2_ACT, typeof(string), true, false, false, true, true, true);
            _actCol.Width = 40;
            SmartListModel.ColumnsList.Add(_actCol);

            _descCol = new SmartListColumn("Desc", RS.IXRERIO_DESC, typeof(string), true, false, false, true, true, true);
            _descCol.Width = 100;
            SmartListModel.ColumnsList.Add(_descCol);

            _qtyCol = new SmartListColumn("Qty", RS.EWD2_QTY, typeof(double), true, false, false, true, true, true);
            _qtyCol.Width = 40;
            SmartListModel.ColumnsList.Add(_qtyCol);

            // ***Hidden columns, key column is needed for getting model id to find original transfer doc
            _keyCol = new SmartListColumn("Key", Ixrerio.Data.InspRes.RS.KEY, typeof(string), false, false, false, false, false, true);
            SmartListModel.ColumnsList.Add(_keyCol);

            _roomCol = new SmartListColumn("Room", RS.EW2_ROOM, typeof(string), true, false, false, true, true, true);
            _roomCol.Width = 80;
            SmartListModel.ColumnsList.Add(_roomCol);

            _roomCol = new SmartListColumn("Sketch", RS.SKETCH, typeof(bool), true, false, false, false, true, true);
            _roomCol.Width = 50;
            SmartListModel.ColumnsList.Add(_roomCol);
        }

        /// <summary>
        /// Returns null when the estimate holds no item with this id; otherwise returns a new
        /// TransferItemDoc filled from that item with all flags.
        /// </summary>
        [CanBeNull]
        private TransferItemDoc GetItemToModify(int itemId)
        {
            ItemDoc itmDoc;
            var tree = TransferItemDoc.Create();

            if(this.EdPl.ED.Get(itemId, out itmDoc))
            {
                tree.GetFromLinObj(this.EdPl.ED, itmDoc, null, Ixrerio.Busi.Transfer.ItemFlags.All);
                return tree;
            }

            return null;
        }

        private List<SmartListRow> GetSLRows()
        {
            // The delegate is copied to a local so the null test and the call use the same value.
            Func<List<SmartListRow>> getSelectedSLRows = this.GetSelectedSLRows;
            if (getSelectedSLRows != null)
            {
                return getSelectedSLRows();
            }
            return new List<SmartListRow>();
        }
    }
}
