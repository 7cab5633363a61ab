/*
 * Shows every price-list item as a selectable smart-list row and turns the user's choice into
 * either a category result or a set of transfer items. GetData builds rows with only code,
 * description and unit. Activity, unit price and green flag are filled per row in Grid_RowLoaded
 * through GetActivityAndUnitPrice, so those values are computed only as the grid loads rows. OnOk
 * records the selected categories in Params._markedCats when that list exists. It then either adds
 * transfer items (several rows) or one CategoryResult (one row) before closing. OnView opens an
 * item-definition form through the DisplayItemDefGraphicForm event.
 */
namespace Ixrerio.MP.Proj.Model.CategorySL
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.IO;

    using Core.Sys;
    using Core.Data;
    using Core.MP.Model;

    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Interface.ITables;
    using Core.Rpt.Print;

    using Ixrerio.Data.SystemDoc;
    using Ixrerio.Data;
    using Ixrerio.MP.Proj.Presenter;
    using Ixrerio.Busi.EstimateData;
    using Core.Rpt.Data;
    using Ixrerio.Rpt.ProjAB;

    using Res = Ixrerio.Data.Res;

    #endregion Using Directives

    public sealed class SelModel : CompSelModel
    {
        #region Public Member Variables

        public delegate void DisplayItemDefGraphicFormDelegate(ItemDefGraphicFormPresenter itemDefGraphicFormPresenter);

        internal event DisplayItemDefGraphicFormDelegate DisplayItemDefGraphicForm;

        /// <summary>
        /// Extra boolean column for each row's green flag; it is created and appended in
        /// InitColumn.
        /// </summary>
        private SmartListColumn GreenCol { get; set; }

        #endregion

        #region Constructors

        public SelModel(IXm8State xm8State, CategorySLParams param, string name, SLFlags flags, bool isDefaultSL)
            : base(xm8State, param, name, flags, isDefaultSL, SmartListIDEnum.XM8CategoryAllID)
        {
            InitSmartList();
        }

        #endregion Constructors

        #region Delegates

        public delegate void DisplayGreenDelegate(object sender, EventArgs e, string colName);

        #endregion Delegates

        #region Member Functions

        protected override void InitColumn()
        {
            // The base columns go in first, so the green column is appended after them at the end
            // of ColumnsList.
            base.InitColumn();

            // Keyed by SelRow.GREEN_COL, which matches the GREEN_COL case in SelRow.GetColVal that
            // returns the row's IsGreen flag; the cell uses a custom template.
            GreenCol = new SmartListColumn(
                SelRow.GREEN_COL,
                Res.RS.EWD2_GREEN,
                typeof(bool),
                false,
                false,
                false,
                false,
                true,
                true) { HasCustomTemplate = true };

            GreenCol.Width = 40;

            ColumnsList.Add(GreenCol);
        }

        /// <summary>
        /// Looks up the item behind a displayed item code. It returns the item's default activity
        /// in display form, its unit price formatted to the estimate's unit-price decimal places,
        /// and whether it is green for that activity. If the price list has no such item, all
        /// outputs stay empty strings and false, so the row shows blanks.
        /// </summary>
        private void GetActivityAndUnitPrice(string dispCode, out string dispAct, out string dispUnitPrice,
            out bool isGreen)
        {
            string dispCat;
            string sel;
            // The display code is turned into an internal item code before it is split into the
            // category and selector pieces used for the price-list lookup.
            string itmCode = Xm8State.Translator.ItemCodeFromDisplay(dispCode);
            Item.ExtractCodePieces(itmCode, out dispCat, out sel);

            dispUnitPrice = string.Empty;
            dispAct = string.Empty;
            isGreen = false;

            ItemDoc itemDoc;
            if (Params._pl.GetItem(dispCat, sel, out itemDoc))
            {
                // Price and green flag both depend on the activity, so the default activity is
                // resolved first.
                string activity = Params._EDPL.GetDefaultActivity(itemDoc);
                decimal unitPrice = Params._EDPL.GetUnitPrice(itemDoc, activity);
                isGreen = itemDoc.IsGreen(activity);
                dispAct = Xm8State.Translator.ActCodeToDisplay(activity);
                dispUnitPrice = SysString.FormatNumber((double)unitPrice, Params._EDPL.ED.QuickLookup.UnitPriceDecPlaces);
            }
        }

        private void AddToTransferItem(ItemDoc itemDoc)
        {
            // Params._tr is created on first use, so repeated calls from OnOk gather every
            // selected item into the same transfer container.
            if (Params._tr == null)
                Params._tr = new TransferContainerDoc();

            string activity = Params._EDPL.GetDefaultActivity(itemDoc);

            // Step 2: Fill some transfer information based on the estimate. The info requires that we
            // go outside the scope of this doc.
            EstData ed = Params._EDPL.ED;
            TransferItemDoc trItm = TransferItemDoc.Create();
            // Fills the transfer item from the price-list item as the estimate would use it, with
            // the item's default activity and the current group ID.
            trItm.GetFromPLAsUsedInEstimate(ed.Xm8State, ed, Params._pl, Params._grpID,
                itemDoc, activity, ItemFlags.PLItem /* the full price-list item fill; 091 has no IsFlatPLData */);
            Params._tr.AddItem(trItm);
        }

        /// <summary>
        /// Builds a transfer item for the price-list item and wraps it in an item-definition model
        /// and presenter, but only when that fill returns Success. It then raises
        /// DisplayItemDefGraphicForm; with no subscriber the presenter is built but nothing shows
        /// it.
        /// </summary>
        private void ShowInfoAllItemsView(ItemDoc itemDoc)
        {
            TransferItemDoc trItmDoc = TransferItemDoc.Create();
            EstData ed = Params._EDPL.ED;
            ErrorStatus err = trItmDoc.GetFromPLAsUsedInEstimate(ed.Xm8State, ed, Params._pl, Params._grpID,
                itemDoc, Params._EDPL.GetDefaultActivity(itemDoc),
                ItemFlags.PLItem /* the full price-list item fill; 091 has no IsFlatPLData */);

            // WO 18962 Change Variation display in InfoAllItems
            SetPLVariationDefaults(trItmDoc);

            if (err == ErrorStatus.Success)
            {
                ItemDefGraphicFormModel itemDefGraphicFormModel = new ItemDefGraphicFormModel(Xm8State, Params._EDPL, trItmDoc);
                ItemDefGraphicFormPresenter itemDefGraphicFormPresenter = new ItemDefGraphicFormPresenter(itemDefGraphicFormModel);

                if (DisplayItemDefGraphicForm != null)
                    DisplayItemDefGraphicForm(itemDefGraphicFormPresenter);
            }
        }

        /// <summary>
        /// Walks the complete item list of Params._pl and skips codes whose item cannot be fetched.
        /// It makes one row per item with display code, display description and display unit.
        /// Activity and price start empty and green starts false until Grid_RowLoaded fills them.
        /// </summary>
        protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            List<string> itemCodes = Params._pl.GetCompleteItemList();
            ItemDoc itmDoc;
            List<SmartListRow> rows = new List<SmartListRow>();

            string dispCat;
            string sel;
            foreach (string itemCode in itemCodes)
            {
                Item.ExtractCodePieces(itemCode, out dispCat, out sel);
                if (Params._pl.GetItem(dispCat, sel, out itmDoc))
                {
                    Translator xlator = Xm8State.Translator;
                    string dispCode = xlator.ItemCodeToDisplay(itemCode);
                    string activity = Params._EDPL.GetDefaultActivity(itmDoc);
                    string unit = itmDoc.Unit;
                    SelRow row = new SelRow(dispCode,
                        xlator.ItemDescToDisplay(dispCat, sel, itmDoc.Description),
                        xlator.UnitCodeToDisplay(unit),
                        string.Empty, string.Empty, false);
                    rows.Add(row);
                }
            }

            // Sorted by display code with the default string comparer; the query is deferred, so
            // it runs when the callback enumerates it.
            IEnumerable<SmartListRow> sortedRows = from display in rows
                                                   orderby ((SelRow)display).Code
                                                   select display;
            OnGetDataComplete(sortedRows);
        }

        /// <summary>
        /// With no selected rows, or no GetSelectedRows delegate, the results are cleared and the
        /// method returns without closing.
        /// </summary>
        protected override void OnOk()
        {
            List<SmartListRow> rows = null;

            int rowCount = 0;
            if (GetSelectedRows != null) {
                rows = GetSelectedRows();
                rowCount = rows.Count;
            }

            if (rows == null || rowCount == 0)
            {
                Params.CatResults.Clear();
                return;
            }

            Translator translator = Xm8State.Translator;

            if (Params._markedCats != null)
            {
                Params._markedCats.Clear();

                // The foreach cast requires every selected row to be a SelRow. Several items of
                // one category each add that category again, so the sorted list can hold repeats.
                foreach (SelRow row in rows)
                {
                    // Only the category piece of the row's item code is marked.
                    string dispCat;
                    string sel;
                    Item.ExtractCodePieces(row.Code, out dispCat, out sel);
                    string code = translator.CatCodeFromDisplay(dispCat);

                    Params._markedCats.Add(code);
                }

                Params._markedCats.Sort();
            }

            // Rows whose item is not found in the price list are skipped. Example: three selected
            // rows give rowCount 3, so each found item is appended to Params._tr and CatResults
            // gains nothing. One selected row gives a single CategoryResult holding the item's
            // category, description and selector.
            foreach (SelRow row in rows)
            {
                string dispCat;
                string sel;
                Item.ExtractCodePieces(row.Code, out dispCat, out sel);

                string cat = translator.CatCodeFromDisplay(dispCat);
                string itemCode = translator.SelCodeFromDisplay(cat, sel);
                ItemDoc itemDoc;

                if (Params._pl != null && Params._pl.GetItem(cat, itemCode, out itemDoc))
                {
                    if (rowCount > 1)
                    {
                        AddToTransferItem(itemDoc);
                    }
                    else
                    {
                        CategoryResult catResult = new CategoryResult()
                        {
                            CatResult = itemDoc.Category,
                            CatDesc = itemDoc.Description,
                            SelResult = itemDoc.Selector
                        };
                        Params.CatResults.Add(catResult);
                    }
                }
            }

            // Closes with OK even when none of the selected items was found.
            Close(Result.OK);
        }

        /// <summary>
        /// Only the first selected row is shown. An empty selection, a row that is not a SelRow, or
        /// an item missing from the price list does nothing.
        /// </summary>
        protected override void OnView()
        {
            List<SmartListRow> rows;
            if (GetSelectedRows != null)
            {
                rows = GetSelectedRows();
                if (rows != null && rows.Count > 0)
                {
                    SelRow row = rows[0] as SelRow;
                    if (row != null)
                    {
                        string dispCode = row.Code;
                        string dispCat;
                        string sel;
                        Item.ExtractCodePieces(dispCode, out dispCat, out sel);

                        Translator xlator = Xm8State.Translator;
                        string cat = xlator.CatCodeFromDisplay(dispCat);
                        string code = xlator.SelCodeFromDisplay(cat, sel);
                        ItemDoc itemDoc;
                        if (Params._pl.GetItem(cat, code, out itemDoc))
                            ShowInfoAllItemsView(itemDoc);
                    }
                }
            }
        }

        /// <summary>
        /// Called for each loaded row to fill the columns GetData leaves blank; the cast requires
        /// the row to be a SelRow. A row with an empty code keeps its blank values. Each setter
        /// notifies only when the value differs, so reloading the same row raises no changes.
        /// </summary>
        public override void Grid_RowLoaded(object sender, EventArgs e, SmartListRow row)
        {
            SelRow myRow = (SelRow)row;

            if (!String.IsNullOrEmpty(myRow.Code))
            {
                string dispAct;
                string dispUnitPrice;
                bool isGreen;
                GetActivityAndUnitPrice(myRow.Code, out dispAct, out dispUnitPrice, out isGreen);

                myRow.Act = dispAct;
                myRow.UnitPrice = dispUnitPrice;
                myRow.IsGreen = isGreen;
            }
        }

        private void SetPLVariationDefaults(TransferItemDoc genItem)
        {
        }

        #endregion Member Functions

    }
}
