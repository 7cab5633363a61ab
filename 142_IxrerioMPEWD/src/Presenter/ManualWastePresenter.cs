/*
 * Builds a six-column smart list of manual-waste rows from the model's waste items and rebuilds it
 * after each model action. It also passes the model's refresh requests on to the view through a
 * guard against re-entry. The constructor builds the list, and Initialized later hooks the model's
 * refresh callback to RefreshView.
 */
using System;
using System.ComponentModel;
using System.Linq;

using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.EWD.Presenter {
    public class ManualWastePresenter : Presenter<ManualWasteModel>, IInspectionPresenter {

        public VoidDelegate ViewRefresh = null;
        bool isRefreshing = false;
        #region AddWasteView

        public SmartListPresenter SLPresenter { get; [NotNull] set; }

        public string AddWasteText {
            get {
                return RS.WASTE_DEFAULT_FILL;
            }
        }

        public ManualWastePresenter([NotNull] ManualWasteModel model) : base(model) {
            // SLPresenter must exist before SetupSmartList runs, because columns, defaults and
            // rows are all written into it.
            this.SLPresenter = new SmartListPresenter(model, false);
            SetupSmartList();

            SLPresenter.ShowRemotePanel = false;
        }

        private void SetupSmartList() {
            CreateColumns();
            SetDefaults();
            FillRows();
        }

        /// <summary>
        /// There are five read-only text columns and an integer Waste column. The Waste column's
        /// ninth flag is false where the others pass true.
        /// </summary>
        private void CreateColumns() {
            SLPresenter.ColumnsList.Add(new SmartListColumn("ItemId", RS.IXRERIO_ITEMID, typeof(string), false, false, false, true, true, true));
            SLPresenter.ColumnsList.Add(new SmartListColumn("Room", RS.IXRERIO_ROOM, typeof(string), false, false, false, true, true, true));
            SLPresenter.ColumnsList.Add(new SmartListColumn("Description", RS.IXRERIO_DESC, typeof(string), false, false, false, true, true, true));
            SLPresenter.ColumnsList.Add(new SmartListColumn("Calc", RS.IXRERIO_CALC, typeof(string), false, false, false, true, true, true));
            SLPresenter.ColumnsList.Add(new SmartListColumn("Qty", RS.IXRERIO_QTY, typeof(string), false, false, false, true, true, true));
            SmartListColumn col = new SmartListColumn("Waste", RS.IXRERIO_WASTE, typeof(int), false, false, false, true, true, false);
            // "n0" shows whole numbers with group separators and no decimals: 1234 appears as
            // "1,234" under an en-US culture.
            col.FormatString = "n0";
            SLPresenter.ColumnsList.Add(col);
        }

        private void SetDefaults() {
            SLPresenter.ButtonList.IsVisible = false;
            // Casting through Int64 to UInt64 keeps the bit pattern of Flags, so the 2048 bit test
            // works even when Flags is negative. When that bit is set, any preselected rows are
            // cleared.
            if (SysMath.IsFlagOn((UInt64)(Int64)this._model.Flags, 2048ul)) {
                SLPresenter.SelectedKeys.Clear();
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<WasteXpertItem> WasteXpertItems {
            get { return _model.WasteXpertItems; }
        }

        private void FillRows() {
            // Clearing first lets FillRows be called again after each model change without
            // duplicating rows. A null item collection leaves the list empty.
            SLPresenter.ListData.Clear();
            if (WasteXpertItems != null) {
                foreach (WasteXpertItem wi in WasteXpertItems) {
                    WasteRow row = new WasteRow(wi.ItemID, wi.RoomName, wi.DisplayDesc, wi.DisplayCalc, wi.Qty, wi.NewWaste);
                    SLPresenter.ListData.Add(row);
                }
            }
        }

        public override void Initialized() {
            this._model.ViewRefresh = RefreshView;
        }

        public string GetInfoNote([NotNull] WasteXpertItem wi) {
            // A zero Waste puts the not-applied notice, two spaces, and then the enter-waste
            // prompt. Any other value gets the prompt alone.
            if (wi.Waste == 0) {
                return RS.WASTE_XPERT_WST_NOT_APPLIED + "  " + RS.WASTE_XPERT_ENTER_WST;
            } else {
                return RS.WASTE_XPERT_ENTER_WST;
            }
        }
        #endregion

        #region Respond to events from Model

        public void RefreshView() {
            VoidDelegate d = this.ViewRefresh;
            // Prevent re-entrancy.
            if (d != null && this.isRefreshing == false) {
                this.isRefreshing = true;
                d();
                this.isRefreshing = false;
            }
        }
        #endregion

        #region Manual Waste Controls

        ///<summary>clicked by user to add waste to lineItems</summary>
        public void AddWastePressed() {
            // The model applies the waste, then the rows are rebuilt so the list shows the new
            // NewWaste values.
            _model.AddWastePressed();
            FillRows();
        }

        public bool SaveData() {

            return _model.AddWasteToItems();
        }

        public bool ReloadData() {
            // Re-initialising the model with its own estimate data reloads its items. The rows are
            // then rebuilt and the view callback is called directly, outside the isRefreshing
            // guard. The method always returns true.
            EstData ed = _model.EstimateData;
            _model.Initialize(ed);
            FillRows();
            VoidDelegate d = this.ViewRefresh;
            if (d != null) {
                d();
            }
            return true;
        }
        #endregion
    }
}
