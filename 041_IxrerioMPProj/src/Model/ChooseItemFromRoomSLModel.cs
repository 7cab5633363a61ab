/*
 * Builds the list for picking line items. For each candidate item ID it loads a TransferItemDoc
 * from the estimate, translates its codes into display text, cuts the description short and
 * computes an extended price, making one ChooseItemFromRoomRow. The constructor sets up panels,
 * columns, flags and buttons, fills the list, preselects any given IDs and defaults DialogResult
 * to Cancel. Afterwards, GetSelectedIDs turns the selected rows back into an IDRefList.
 */
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model {
    public class ChooseItemFromRoomSLModel : SmartListModel {
        /// <summary>
        /// GetSLData cuts longer descriptions to this many characters.
        /// </summary>
        private const int MaxDescLength = 300;

        public Result DialogResult { get; set; }

        // construction
        //
        public ChooseItemFromRoomSLModel(EstData ed, IDRefList selVals, bool multiSel, bool readOnly, bool noSelection, [NotNull] IDRefList selectableItemIDs, bool excludesWaste) {
            // ED must be set before GetSLData runs below, because every row is loaded and priced
            // through it.
            this.ED = ed;
            // The plural resource is used when multiSel is true, and the waste-excluded text is
            // appended after a space only when excludesWaste is true.
            this.ChooseItemWindowTitle = (multiSel ? Ixrerio.Data.Res.RS.SELECT_ITEMS : Ixrerio.Data.Res.RS.SELECT_ITEM) + (excludesWaste ? " " + Ixrerio.Data.Res.RS.WASTE_EXCLUDED : string.Empty);

            // basic setup of model
            //
            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowRowIndicator = true;
            ShowComboBox = false;
            // There are five visible columns, whose names match the row's constants for GetColVal;
            // ID has no column but still serves as the row key.
            ColumnsList = CreateColumnList();

            // set up behaviors based on passed-in flags
            //
            AllowMultipleSelection = multiSel;
            if (multiSel) {
                Flags |= SLFlags.SL_NONE; // StayOpenAfterModify: no such flag in 196, nothing reads it
            }
            if (readOnly) {
                Flags |= SLFlags.SL_READ_ONLY;
            }
            if (noSelection) {
                Flags |= SLFlags.SL_NO_SELECT;
            }

            // figure out what the initial row data will be, and add it
            //
            SetButtonsAndOptions();
            // All rows are built first and then passed to RefreshList in one call, after the
            // buttons and options are trimmed.
            IEnumerable<ChooseItemFromRoomRow> data = GetSLData(selectableItemIDs);
            RefreshList(data);
            // A null selVals leaves the selection as is; otherwise each ID becomes a one-element
            // key array that matches ColumnKeys, so IDs 7 and 9 become {7} and {9}.
            if (selVals != null) {
                // we need to convert the "id list" into "list of object array of key columns"
                List<object[]> initSelection = new List<object[]>();
                int cnt = selVals.Count;
                for (int i = 0; i < cnt; ++i) {
                    initSelection.Add(new object[] { selVals[i] });
                }
                SelectedKeys = initSelection;
            }

            // default dialog result of Cancel (i.e., if window closes w/o explicit setting otherwise, then
            // we'll default to cancel)
            DialogResult = Result.Cancel;

        }

        private void SetButtonsAndOptions() {
            // Removes the edit, add, delete and open buttons and the cut, copy, paste and
            // duplicate menu items from the inherited sets.
            RemoveButtons(new List<ButtonController> { EditButton, AddButton, DeleteButton, OpenButton });
            RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni, DuplicateMni });
        }

        /// <summary>
        /// Price is typed double and right-aligned; the other four columns are strings, and all
        /// except Cat size their width automatically.
        /// </summary>
        private static List<SmartListColumn> CreateColumnList() {
            List<SmartListColumn> cols = new List<SmartListColumn> {
                new SmartListColumn("Cat", Ixrerio.Data.Res.RS.CH_CAT, typeof(string), true, false, false, true, true, true){},
                new SmartListColumn("Sel", Ixrerio.Data.Res.RS.SEL_COL, typeof(string), true, false, false, true, true, true){AutoWidth=true},
                new SmartListColumn("Act", Ixrerio.Data.Res.RS.PLC_CH_ACT, typeof(string), true, false, false, true, true, true){AutoWidth=true},
                new SmartListColumn("Description", Ixrerio.Data.Res.RS.PLC_CH_DESC, typeof(string), true, false, false, true, true, true){AutoWidth=true},
                new SmartListColumn("Price", Ixrerio.Data.Res.RS.PLC_CH_PRICE, typeof(double), true, false, false, true, true, true){TextAlignment=System.Windows.TextAlignment.Right},
            };

            return cols;
        }

        private IEnumerable<ChooseItemFromRoomRow> GetSLData([NotNull] IDRefList selectableItemIDs) {
            List<ChooseItemFromRoomRow> data = new List<ChooseItemFromRoomRow>();
            // IDs whose document fails to load are skipped without error, so the list can hold
            // fewer rows than selectableItemIDs, and an empty ID list gives no rows.
            foreach (int refItemID in selectableItemIDs) {
                TransferItemDoc doc = TransferItemDoc.Create();
                // Loads with the line-item fill, GetFromLinObj's own default (091's ItemFlags has no
                // Default or Propagate).
                if (doc.GetFromLinObj(ED, refItemID, null, ItemFlags.LinFill) == ErrorStatus.Success) {
                    int validID = doc.RefItemID;
                    string cat = doc.Cat;
                    string sel = doc.Sel;
                    double qty = doc.Qty;

                    // do colum inits
                    //
                    Ixrerio.Interface.ITables.Translator xlt = ED.Xm8State.Translator;
                    string displayCat = xlt.CatCodeToDisplay(cat);
                    string displaySel = xlt.SelCodeToDisplay(cat, sel);
                    string displayAct = xlt.ActCodeToDisplay(doc.Act);
                    string desc = null;
                    ED.ExpandDescAndTranslate(doc, out desc);
                    // A 450-character description keeps its first 300 characters; one of 300 or
                    // fewer is kept whole.
                    if (desc.Length > MaxDescLength)
                        desc = desc.Substring(0, MaxDescLength);
                    // The extended price uses the document's activity and quantity, rounded to the
                    // estimate's unit price decimal places.
                    double ePrice = doc.GetExtendedPrice(doc.Act, qty, ED.QuickLookup.UnitPriceDecPlaces);

                    data.Add(new ChooseItemFromRoomRow(validID, displayCat, displaySel, displayAct, desc, ePrice));
                }
            }
            return data;
        }

        /// <summary>
        /// This returns a properly typed "id only" list of selected ids
        /// </summary>
        public IDRefList GetSelectedIDs() {
            IDRefList idList = new IDRefList();
            // Cast throws if a selected row is not a ChooseItemFromRoomRow; the result keeps the
            // order that GetSelectedRows returns.
            IEnumerable<ChooseItemFromRoomRow> sel = GetSelectedRows().Cast<ChooseItemFromRoomRow>();
            foreach (var row in sel) {
                idList.Add(row.ID);
            }
            return idList;
        }

        public EstData ED { get; set; }
        public string ChooseItemWindowTitle { get; set; }
    }
}
