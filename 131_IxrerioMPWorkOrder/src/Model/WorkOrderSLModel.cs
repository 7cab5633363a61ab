/*
 * Backs a smart list of the project's work orders. The constructor builds three text columns,
 * trims the default buttons and options, fills rows from ConnectedEDPL.ED.ProjWorkOrders and sets
 * whether the bid-comparison option is enabled. A delete removes entries from that collection and
 * rebuilds the rows, while a duplicate asks the view for a new name through ShowDuplicateName and
 * adds the row it returns. Data transfer sends the selected rows to the network communication
 * object and then reloads the list. Bid comparison loads up to four selected work orders and
 * prints a landscape report through PrintTemplate; warnings, errors and busy changes reach the
 * view through the public delegate fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Core.Rpt.Data;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class WorkOrderSLModel : SmartListModel
    {
        private ContextMenuController _bidComparisonMenuItem;
        private ContextMenuController _dataTransferMenuItem;
        /// <summary>
        /// Hooks set by the view. ShowDuplicateName receives the current name and a callback that
        /// takes the new name, company and contact.
        /// </summary>
        public Action<string> ShowWarningMessage;
        public Action<string> ShowErrorMessage;
        public Action IsBusyChanged;
        public Action<string, Action<string, string, string>> ShowDuplicateName;
        public Action<ParseTemplate, string> PrintTemplate;
        private bool _isBusy;

        /// <summary>
        /// When flags is null, Flags keeps the base default. ConnectedEDPL must be assigned before
        /// PopulateData, because PopulateData reads its work-order collection.
        /// </summary>
        public WorkOrderSLModel(SLFlags? flags, EDPL connectedEDPL)
            : base(SmartListIDEnum.StateNotSavedID)
        {
            if (flags.HasValue)
                Flags = flags.Value;
            ConnectedEDPL = connectedEDPL;
            InitList();
            PopulateData();
            EnableDisableRowContextMenu();
        }

        private void InitList()
        {
            InitColumns();
            ShowGroupPanel = false;
            ShowButtonsPanel = true;
            ShowSearchPanel = true;
            ShowComboBox = false;
            InitButtonsAndOptions();
        }

        private void InitColumns()
        {
            SmartListColumn nameColumn = new SmartListColumn(WorkOrderSLRow.NAME_COL, RS.WO_UI_SL_COL_NAME, typeof(string), true, false, false, true, true, true) { AutoWidth = true };
            SmartListColumn companyColumn = new SmartListColumn(WorkOrderSLRow.COMPANY_COL, RS.WO_UI_SL_COL_COMPANY, typeof(string), true, false, false, true, true, true) { AutoWidth = true };
            SmartListColumn contactColumn = new SmartListColumn(WorkOrderSLRow.CONTACT_COL, RS.WO_UI_SL_COL_CONTACT, typeof(string), true, false, false, true, true, true) { AutoWidth = true };

            ColumnsList.Add(nameColumn);
            ColumnsList.Add(companyColumn);
            ColumnsList.Add(contactColumn);
        }

        private void InitButtonsAndOptions()
        {
            CancelButton.ButtonName = RS.CLOSE;
            ShowButtonsPanel = true;
            // Cancel is relabelled Close, and OK, Open and View are taken off the panel.
            List<ButtonController> okOpenViewButtons = new List<ButtonController>() { OkButton, OpenButton, ViewButton };
            RemoveButtons(okOpenViewButtons);

            List<ContextMenuController> notUsedOptions = new List<ContextMenuController>() { CopyMni, CutMni, PasteMni };
            RemoveOptions(notUsedOptions);

            // Reading these properties creates the controllers on first use, so both options exist
            // from construction on.
            OptionsMenu.Add(DataTransferMenuItem);
            OptionsMenu.Add(BidComparisonMenuItem);
        }

        public override void RowSelectionChanged()
        {
            EnableDisableRowContextMenu();
            base.RowSelectionChanged();
        }

        private void EnableDisableRowContextMenu()
        {
            // Bid comparison is enabled only when the list has rows and at least one of them is
            // selected. A null result from GetSelectedRows counts as zero selected, so three rows
            // with none selected gives false.
            bool any = ListData.Count > 0;
            int selectionCount = 0;
            List<SmartListRow> selectedRows = SysFunc.RunFunc(GetSelectedRows, null);
            if (selectedRows != null)
            {
                selectionCount = selectedRows.Count;
            }
            BidComparisonMenuItem.IsEnabled = any && selectionCount > 0;
        }

        protected override void OnDelete(List<SmartListRow> rows)
        {
            // Each selected work-order row is removed from ProjWorkOrders by name, and rows of
            // other types are skipped by OfType. The UI exchange is notified once after all
            // removals. The grid rows are then dropped and rebuilt from the collection, so the
            // list mirrors the data.
            foreach (WorkOrderSLRow row in rows.OfType<WorkOrderSLRow>())
            {
                ConnectedEDPL.ED.ProjWorkOrders.Remove(row.Name);
            }
            ConnectedEDPL.ED.UIExchange?.EDCommSetChanged();
            AgDeleteRows(rows);
            PopulateData();
        }

        protected override void OnDuplicate()
        {
            List<SmartListRow> selectedRows = SysFunc.RunFunc(GetSelectedRows, null);
            // Only the first selected row is duplicated. With an empty selection FirstOrDefault
            // gives null and Duplicate does nothing.
            SmartListRow selectedRow = selectedRows.FirstOrDefault();
            // The callback adds the new row to the grid and selects it. It runs when the view
            // supplies the new name, company and contact.
            Duplicate(selectedRow, (newName, company, contact) =>
            {
                var row = new WorkOrderSLRow(newName, company, contact);
                AddRow(row);
                SelectRow?.Invoke(row);
            });
        }

        /// <summary>
        /// Rebuilds every row from ProjWorkOrders and replaces the list contents through
        /// RefreshList, so it can be called after any change to the collection.
        /// </summary>
        public void PopulateData()
        {
            List<SmartListRow> rows = new List<SmartListRow>();
            foreach (ProjWorkOrderDoc projWorkOrder in ConnectedEDPL.ED.ProjWorkOrders)
            {
                WorkOrderSLRow slRow = new WorkOrderSLRow(projWorkOrder.Name, projWorkOrder.Company,
                    projWorkOrder.Contact);
                rows.Add(slRow);
            }

            RefreshList(rows);
        }

        private void Duplicate(SmartListRow toDuplicate, Action<string, string, string> onSuccess)
        {
            WorkOrderSLRow row = toDuplicate as WorkOrderSLRow;
            // Nothing happens when the row is not a work order or when the view has not set
            // ShowDuplicateName.
            if (row == null || ShowDuplicateName == null)
            {
                return;
            }
            ShowDuplicateName(row.Name, onSuccess);
        }

        private void DataTransferMenuItemClicked()
        {
            // Without a network communication object the option does nothing. The selected rows
            // are sent under the WorkOrder key, and the list is reloaded after the call so it
            // reflects ProjWorkOrders.
            if (ControlCenterSingleton.Instance.XnetCommunication != null)
            {
                List<SmartListRow> selectedRows = SysFunc.RunFunc(GetSelectedRows, null);
                var tranDir = new Dictionary<XfrDataType, IEnumerable<ISmartListRow>>();
                tranDir.Add(XfrDataType.WorkOrder, selectedRows);
                ControlCenterSingleton.Instance.XnetCommunication.DataTransfer(ConnectedEDPL.ED.Xm8State, tranDir,
                    TransferSelectionEnum.WorkOrder, ConnectedEDPL.ED.ProjWorkOrders, false);
                PopulateData();
            }
        }

        private void BidComparisonMenuItemClicked()
        {
            string templateToPrint = "WO_BC_REPORT";
            // The ED is cast to ProjectDoc to read its profile code, and profile "70" selects a
            // separate template name.
            if (((ProjectDoc)ConnectedEDPL.ED).Info.ProfileCode == "70")
            {
                templateToPrint = "WO_BC_REPORT_70";
            }
            PrintBidComparisonDesktop(templateToPrint);
        }

        private void PrintBidComparisonDesktop(string templateName)
        {
            List<SmartListRow> selectedRows = SysFunc.RunFunc(GetSelectedRows, null);

            int rowsCount = selectedRows.Count;
            if (rowsCount > 0)
            {
                // At most four work orders are compared. With 6 rows selected the array has 4
                // slots and only the first four selected rows are loaded; with 2 selected it has
                // 2.
                WorkOrderData[] wos = new WorkOrderData[rowsCount > 4 ? 4 : rowsCount];
                for (int i = 0; i < wos.Count(); i++)
                {
                    wos[i] = OpenWorkOrder((string)selectedRows[i].GetColVal(WorkOrderSLRow.NAME_COL));
                    // If any work order cannot be opened, the whole report is abandoned. When
                    // loading fails, OpenWorkOrder has already shown an error.
                    if (wos[i] == null)
                    {
                        return;
                    }
                }

                ReportTemplateRec templateRec;
                // If the template is not in the report-template table, nothing is printed and no
                // message is shown.
                if (ConnectedEDPL.ED.Xm8Tables.Core.ReportTemplate.Get(templateName, out templateRec))
                {
                    string culture = ConnectedEDPL.Translator.Culture;
                    // The bid-comparison data source wraps the loaded work orders. The template is
                    // run before it is handed to the view together with the translator's culture.
                    var template = new ParseTemplate(new BidComparisonAB(ConnectedEDPL.ED, wos), new ReportDocExt(templateRec.DocRec.Doc), culture, null);
                    template.Orientation = PaperOrientation.Landscape;
                    template.Run();
                    PrintTemplate(template, culture);
                }
            }
            else
            {
                // Reached when no row is selected.
                SysAction.RunAction(ShowWarningMessage, RS.WO_UI_WOSL_ONE_WO_SELECTED);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Returns null in two cases. If the name is not in ProjWorkOrders it does so silently; if
        /// loading the linked work order fails it first shows an error message.
        /// </summary>
        private WorkOrderData OpenWorkOrder(string name)
        {
            ProjWorkOrderDoc listWorkOrder;
            if (ConnectedEDPL.ED.ProjWorkOrders.Get(name, out listWorkOrder))
            {
                var woDoc = new WorkOrderProjDoc();
                if (woDoc.Load(listWorkOrder.WorkOrder, true))
                {
                    var wo = new WorkOrderData(ConnectedEDPL, woDoc);
                    return wo;
                }
                SysAction.RunAction(ShowErrorMessage, RS.WO_UI_WOSL_ERR_FIND_WO(name));
            }
            return null;
        }

        #region Properties

        public EDPL ConnectedEDPL { get; set; }

        /// <summary>
        /// Every set raises IsBusyChanged, even when the value is unchanged.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                SysAction.RunAction(IsBusyChanged);
            }
        }

        private ContextMenuController DataTransferMenuItem
        { 
            get
            {
                if (_dataTransferMenuItem == null)
                {
                    _dataTransferMenuItem = new ContextMenuController(RS.WO_UI_DATA_TRANSFER, RS.WO_UI_DATA_TRANSFER, DataTransferMenuItemClicked);
                }
                return _dataTransferMenuItem;
            }
        }

        private ContextMenuController BidComparisonMenuItem
        { 
            get
            {
                if (_bidComparisonMenuItem == null)
                {
                    _bidComparisonMenuItem = new ContextMenuController(RS.WO_UI_BID_COMPARISON, RS.WO_UI_BID_COMPARISON, BidComparisonMenuItemClicked);
                }
                return _bidComparisonMenuItem;
            }
        }

        #endregion
    }
}
