/*
 * Lists a price list's equipment or material components as tick-sheet rows, with the quantity
 * starting at zero. Rows with a positive quantity are then appended to the estimate as line items
 * in the model's current group. Changing CurrentLabel first writes the rows for the previous
 * filter and then rebuilds the list, so switching filters loses no entered quantities. FillList
 * keeps a second list of the same rows, and UpdateItems walks that list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

using Core.Data;
using Core.Sys;


using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter {
    public class TicksheetPresenter : Presenter<TicksheetModel> {
        #region private members

        private List<TicksheetRow> _baseItemList;
        private LabelFilters _currentLabel;
        private int _selectedTickIndex;
        #endregion

        public TicksheetPresenter([NotNull] TicksheetModel model, LabelFilters initialFilterLabel)
            : base(model) {
            // Both collections must exist before CurrentLabel is set, because its setter calls
            // UpdateItems and FillList. UpdateItems returns early here because the grid is still
            // empty.
            TicksheetItems = new ObservableCollection<TicksheetRow>();
            _baseItemList = new List<TicksheetRow>();
            CurrentLabel = initialFilterLabel;
        }

        public override void Initialized() {
        }

        #region pubic member

        /// <summary>
        /// item soucre for tick sheet grid
        /// </summary>
        [NotNull]
        public ObservableCollection<TicksheetRow> TicksheetItems { get; private set; }

        /// <summary>
        /// Updatets the tick sheet items with the Groups in PL.
        /// </summary>
        public LabelFilters CurrentLabel {
            get { return _currentLabel; }
            set {
                if (_currentLabel != value) {
                    // Rows from the old filter are written out while _currentLabel still names
                    // their division, and only then is the list replaced.
                    UpdateItems();
                    _currentLabel = value;
                    FillList();
                }
            }
        }

        /// <summary>
        /// The current seleced tict sheet item index
        /// </summary>
        public int SelectedTicksheetIndex {
            get { return _selectedTickIndex; }
            set {
                if (value != _selectedTickIndex) {
                    _selectedTickIndex = value;
                    OnChange(() => SelectedTicksheetIndex);
                }
            }
        }

        /// <summary>
        /// Update items to EWD
        /// </summary>
        public void UpdateItems() {
            // Only Materials maps to "M" and Equipment to "E". Any other filter, or an empty grid,
            // writes nothing.
            string divType = "";
            if (_currentLabel == LabelFilters.Materials) {
                divType = "M";
            }
            else if (_currentLabel == LabelFilters.Equipment) {
                divType = "E";
            }
            if (divType.Length == 0 || TicksheetItems.Count == 0) {
                return;
            }

            int activeGrpId = _model.GroupID;
            foreach (TicksheetRow item in _baseItemList) {
                // Rows left at zero quantity are skipped. An exception on one row is caught so the
                // remaining rows are still processed.
                if (item != null && item.ColQty > 0) {
                    try {
                        UpdateEwd(item, divType, activeGrpId);
                    }
                    catch {
                    }
                }
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Fills the tick sheet item with the eqipemnt and material comopnents in PL
        /// </summary>
        private void FillList() {
            PLDoc plDoc = _model.EdPL.PL.PLDoc;
            // Both lists are cleared together so _baseItemList always mirrors the grid just built.
            TicksheetItems.Clear();
            _baseItemList.Clear();
            var ql = _model.ED.QuickLookup;
            int pl_dp = ql.UnitPriceDecPlaces;
            Ixrerio.Interface.ITables.Translator xlate = _model.Xm8State.Translator;
            if (plDoc != null && _currentLabel == LabelFilters.Equipment) {
                // EQ items
                bool isFirst = true;
                var eqCmps = plDoc.Components.EquipmentComponents;
                EquipmentComponentDoc eqCmp;
                if (eqCmps.GetFirst(out eqCmp)) {
                    do {
                        string unitCode = eqCmp.Unit;
                        // Only the first component's row is built with true. Codes, descriptions
                        // and units are converted to display form, and the unit price is rounded
                        // to the price list's unit-price decimal places.
                        TicksheetItems.Add(new TicksheetRow(isFirst) {
                            ColID = TicksheetRow.NextID,
                            ColCode = xlate.CmpCodeToDisplay("E", eqCmp.Code),
                            ColDesc = xlate.CmpDescToDisplay("E", eqCmp.Code, eqCmp.Desc),
                            ColUnitCost = eqCmp.UnitPrice.Round(pl_dp),
                            ColUnit = xlate.UnitCodeToDisplay(unitCode),
                            ColQty = 0u,
                            ColTotalRCV = 0d,
                        });
                        isFirst = false;
                    } while (eqCmps.GetNext(ref eqCmp));
                }
            }
            else if (plDoc != null && _currentLabel == LabelFilters.Materials) {
                //Mat items
                var matCmps = plDoc.Components.MaterialComponents;
                MaterialComponentDoc matCmp;
                bool isFirst = true;
                if (matCmps.GetFirst(out matCmp)) {
                    do {
                        string unitCode = matCmp.Unit;
                        TicksheetItems.Add(new TicksheetRow(isFirst) {
                            ColID = TicksheetRow.NextID,
                            ColCode = xlate.CmpCodeToDisplay("M", matCmp.Code),
                            ColDesc = xlate.CmpDescToDisplay("M", matCmp.Code, matCmp.Desc),
                            ColUnitCost = matCmp.UnitPrice.Round(pl_dp),
                            ColUnit = xlate.UnitCodeToDisplay(unitCode),
                            ColQty = 0u,
                            ColTotalRCV = 0d,
                        });
                        isFirst = false;
                    } while (matCmps.GetNext(ref matCmp));
                }
            }
            // The copy is taken after the grid is filled, so UpdateItems sees the same row objects
            // whose quantities the grid edits.
            _baseItemList.AddRange(TicksheetItems);
        }

        /// <summary>
        /// Update a tick sheet item to the EWD
        /// </summary>
        /// <param name="row">Takcsheet item</param>
        /// <param name="divType">Type of the Tiscksheet item (E/M)</param>
        /// <param name="_grpID">Selcte dgorup id</param>
        private void UpdateEwd([CanBeNull] TicksheetRow row, [NotNull] string divType, int _grpID) {
            Ixrerio.Busi.EDPL.EDPL edpl = _model.EdPL;
            Ixrerio.Busi.PL.PriceList pl = edpl.PL;

            if (pl == null || row == null) {
                //avoids null reference exceptions
                return;
            }
            //Gets the comopnet form the price list
            ComponentDoc plCmp;
            // The display code is converted back to a price-list code. If the price list has no
            // such component, no line item is added.
            if (pl.GetComponent(divType, _model.Xm8State.Translator.CmpCodeFromDisplay(divType, row.ColCode), out plCmp)) {
                //Creates the tarnsfer item doc.
                string dispQty = row.ColQty.ToString(System.Globalization.CultureInfo.InvariantCulture);
                dispQty = edpl.ED.Translator.CalcFromDisplay(dispQty);
                int newItemLineNum;
                // The new item goes into the given group. The returned line number is not used.
                edpl.LIN_AppendItemIgnoreSplit(GetTransferItemDoc(edpl.ED, pl, _grpID, plCmp, dispQty), out newItemLineNum, _grpID);
            }
        }

     
        [NotNull]
        private TransferItemDoc GetTransferItemDoc(
            [NotNull] EstData ed, [NotNull] Ixrerio.Busi.PL.PriceList pl, int grpId, [NotNull] ComponentDoc plCmp, [CanBeNull] string dispCalc) {
            var transferItem = TransferItemDoc.Create();
            transferItem.GetFromComponent(_model.Xm8State, ed, pl, grpId, plCmp, ItemFlags.ForWizards, ed.IsTAM);
            // A null calc is stored as an empty string.
            transferItem.Calc = dispCalc ?? "";
            return transferItem;
        }
        #endregion
    }
}
