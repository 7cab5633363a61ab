/*
 * Code-behind for the payment tracker window. It connects a PaymentTrackerFormPresenter, received
 * in OnInitialize, to three Telerik grids (worksheet, payments, history), to modal dialogs and to
 * report printing. The presenter raises events, and this view handles them by opening dialogs,
 * printing or changing grid state; every handler attached in OnInitialize is detached again in
 * OnClosedCleanUp. The worksheet is grouped by one member chosen by the presenter, and the user
 * cannot remove that grouping. Each group header row holds number boxes and check boxes that this
 * class lines up with the column widths, fills with totals computed from the group's rows, and
 * turns user edits into presenter calls for the whole group. Column widths and visibility, the
 * filter and the window bounds are read from the presenter when the window opens and written back
 * by SaveUIState when it closes with a true result.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Reporting;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.PrintLib;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
using GridViewColumnCollection = Telerik.Windows.Controls.GridViewColumnCollection;

namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// Interaction logic for PaymentTrackerFormView.xaml
    /// </summary>
    public partial class PaymentTrackerFormView : PaymentTrackerFormViewWrapper
    {
        /// <summary>
        /// Holds the check state of the subtotals toggle. Each time the worksheet row menu opens,
        /// this instance is replaced by a new item that carries the old IsChecked forward, and
        /// ShowSubtotals() flips it. It starts as true, so the first menu shown displays subtotals
        /// as on.
        /// </summary>
        private RadMenuItem _radMenuItemPTWorksheetShowSubtotalOptions = new RadMenuItem { IsChecked = true };
        /// <summary>
        /// The member the worksheet is grouped by, copied from the presenter in SetGroupings. The
        /// Grouping handler compares removed descriptors against this value and cancels the removal
        /// when they match.
        /// </summary>
        string _groupBy;

        /// <summary>
        /// Kept from the moment OnShowRecordPayment opens the dialog until the view model's
        /// CloseDialog event fires. The close handler reads the outcome flags from it and then sets
        /// it back to null; the ALE field below follows the same pattern.
        /// </summary>
        private RecordPaymentsViewModel _recordPaymentsViewModel;
        private ALEPaymentViewModel _alePaymentViewModel;

        /// <summary>
        /// One-shot timer created by ShowSubtotals(). Its Tick handler stops it, detaches itself
        /// and sets this field back to null, so each timer fires once.
        /// </summary>
        DispatcherTimer _onShowSubTotalsTimer = null;
        /// <summary>
        /// Kept so that the search and log close handlers can detach exactly the handlers that were
        /// attached when the dialogs opened.
        /// </summary>
        private PaymentTrackerSearchPresenter _searchPresenter;
        PaymentTrackerLogFormPresenter _logFormPresenter;

        /// <summary>
        /// Number box values captured when a group header box gets focus. The matching LostFocus
        /// handler sends an edit to the presenter only when the box's value then differs from the
        /// value stored here, so tabbing through a box without typing changes nothing.
        /// </summary>
        private double _groupHeaderRowARC = 0;
        private double _groupHeaderRowARCTax = 0;
        private double _groupHeaderRowARCWithTax = 0;

        /// <summary>
        /// True only while SetGroupHeaderValues assigns IsChecked on the header check boxes. The
        /// Checked and Unchecked handlers test it and do nothing in that window, so refreshing a
        /// header does not write Selected or Partial back onto every row of the group.
        /// </summary>
        private bool _settingGroupHeaderCheckBoxes;

        public PaymentTrackerFormView()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the element tree built from XAML already exists
            // when this window is passed in.
            LanguageReplacer.Replace(this);
        }
              
        /// <summary>
        /// The close path depends on three presenter flags. With PromptOnCancel set and neither
        /// CloseFromSaveAnd nor CloseFromCancel, a click on the window's close button is handled as
        /// a cancel through OnCancel(null) before the base runs. A save-and close or a cancel close
        /// goes straight to the base. When none of the three conditions holds, base.OnClosing is
        /// not called at all.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // If we get this event because the user has pushed the close button on the
            // window and we have PromptOnCancel as true, then treat this as a cancel action.

            if (_presenter.PromptOnCancel && !_presenter.CloseFromSaveAnd && !_presenter.CloseFromCancel)
            {
                _presenter.OnCancel(null);
                base.OnClosing(e);
                return;
            }

            // If we get this event because of SaveAndClose or Cancel, don't do anything Cancel related
            if (_presenter.CloseFromSaveAnd)
            {
                base.OnClosing(e);
                return;
            }

            if (_presenter.CloseFromCancel)
            {
                base.OnClosing(e);
            }
        }

        /// <summary>
        /// Order matters here: the presenter must be stored and set as DataContext before SetTitle
        /// and InitializePaymentTrackerGrid run, because both read presenter properties such as the
        /// insured name, the grouping member, the column widths and the saved window bounds. The
        /// handlers attached below are how the presenter asks this view for dialogs, printing,
        /// messages and grid changes. OnClosedCleanUp detaches each of them, so any handler added
        /// here needs a matching removal there.
        /// </summary>
        protected override void OnInitialize(PaymentTrackerFormPresenter presenter)
        {
            _presenter = presenter;
            _presenter.WaitingOnData = true;

            DataContext = _presenter;

            SetTitle();

            InitializePaymentTrackerGrid();

            _presenter.ShowRecordPayments += OnShowRecordPayment;
            _presenter.ShowALEPayments += OnShowALE;
            _presenter.ShowAdvancePayments += OnShowAdvancePayments;
            _presenter.ViewCoveragePaymentInfo += OnViewCoveragePaymentInfo;
            _presenter.ShowItemAssociationInfo += OnShowItemAssociationInfo;
            _presenter.ShowRCOverride += OnShowRCOverride;
            _presenter.ShowReIssuePayment += OnShowReIssuePayment;

            _presenter.PrintPaymentSummary += PrintPaymentSummary;
            _presenter.SupplementDetails += SupplementDetails;
            _presenter.PrintWorksheet += PrintWorksheet;

            _presenter.ShowYesNoMessage += ShowYesNoMessage;
            _presenter.ShowInfoMessage += ShowInfoMessage;
            _presenter.ShowWarningMessage += ShowWarningMessage;

            _presenter.ShowSearch += ShowSearch;

            _presenter.ShowExcelImportLogForm += ShowExcelImportLog;

            _presenter.ShowGroupingTool += _presenter_ShowGroupingTool;

            _presenter.ShowGroupReceiptSL += PresenterShowGroupReceiptSL;
            _presenter.ShowReceiptSL += ShowReceiptSL;

            _presenter.PayRCBenefits += PayRCBenefits;
            _presenter.AfterPayAllRCBenefits += AfterPayAllRCBenefits;

            _presenter.ViewItemAssociationInfo += ViewItemAssociationInfo;

            _presenter.OverrideDeferredAmount += OverrideDeferredAmount;

            _presenter.OnPrintWorksheet += OnPrintWorksheet;
            _presenter.SelectAll += SelectAll;
            _presenter.UnselectAll += UnselectAll;
            _presenter.ShowSubtotals += ShowSubtotals;
            _presenter.CollapseAll += CollapseAll;
            _presenter.ExpandAll += ExpandAll;
            _presenter.ShowSearchDialog += ShowSearchDialog;
            _presenter.RestoreColumnDefaults += RestoreColumnDefaults;
            _presenter.HideThisColumn += HideThisColumn;
            _presenter.ShowThisColumn += ShowThisColumn;

            _presenter.EventCloseView += EventCloseView;

            _presenter.VoidPayment += VoidPayments;
            _presenter.ReissuePayment += ReissuePayment;

            _presenter.PrintPaymentSummaryAction += PrintPaymentSummaryAction;
            _presenter.ShowPaymentPreview += ShowPaymentPreview;

            // The presenter's error, info, preview and print requests go straight to PrintLibUI's
            // static handlers rather than to methods of this view.
            _presenter.ErrorMessage += PrintLibUI.ErrorMessage;
            _presenter.InfoMessage += PrintLibUI.InfoMessage;
            _presenter.PrintPreview += PrintLibUI.PrintPreview;
            _presenter.PrintToPrinter += PrintLibUI.PrintToPrinter;
        }

        /// <summary>
        /// Restores the saved window position and size. A left or top value of -1 means no position
        /// was stored, and the window keeps its default placement. Otherwise the bounds and the
        /// maximized state go to the base with the second argument true. Example: left 120 and top
        /// 80 restore the window; left -1 leaves it untouched even when a width and height were
        /// stored.
        /// </summary>
        public void SetWindowInfo()
        {
            var left = Convert.ToInt32(_presenter.WindowInfoLeft);
            var top = Convert.ToInt32(_presenter.WindowInfoTop);
            var width = Convert.ToInt32(_presenter.WindowInfoWidth);
            var height = Convert.ToInt32(_presenter.WindowInfoHeight);

            var state = _presenter.WindowInfoMaximized ? WindowInfo.WindowInfoState.Maximized : WindowInfo.WindowInfoState.Normal;

            if (left != -1 && top != -1)
            {
                base.SetWindowInfo(new WindowInfo(left, top, width, height, state), true);
            }

        }

        private void SetTitle()
        {
            // Builds the caption as "<tracker title> - <insured name> (<claim number>)", with the
            // tracker title taken from the localized resources.
            Title = string.Format("{0} - {1} ({2})", RS.EWD2_STATWIN_PMT_TRKR, _presenter.InsuredName, _presenter.ClaimNumber);
        }

        /// <summary>
        /// Shows the receipt dialog modally over this window with the view model the presenter
        /// supplies.
        /// </summary>
        private void ShowReceiptSL(ReceiptSLViewModel obj)
        {
            ReceiptSLDialog.ShowDialog(this, obj);
        }

        #region Display Properties

        /// <summary>
        /// Reads and writes pass straight through to the presenter, so the presenter, not this
        /// view, holds the value.
        /// </summary>
        public double GroupHeaderRowTitleWidth
        {
            get { return _presenter.GroupHeaderRowTitleWidth; }
            set { _presenter.GroupHeaderRowTitleWidth = value; }
        }

        /// <summary>
        /// Each text property below returns a localized string from the RS resource class and reads
        /// it again on every get; none of them caches a value. Several pairs return the same
        /// resource, for example the two outstanding ACV texts and the two
        /// deferred-payments-pending texts.
        /// </summary>
        public string QtyText
        {
            get { return RS.EWD2_QTY; }
        }

        public string SubtotalsText
        {
            get { return RS.GLOBAL_SUBTOTALS; }
        }

        public string ExcelExportText
        {
            get { return RS.EXCEL_EXPORT; }
        }

        public string ExcelImportText
        {
            get { return RS.EXCEL_IMPORT; }
        }

        public string GroupPaymentText
        {
            get { return RS.GROUP_PAYMENT; }
        }

        public string PrintWorksheetText
        {
            get { return RS.PRINT_WORKSHEET; }
        }

        public string PrintPaymentSummaryText
        {
            get { return RS.PRINT_PAYMENT_SUMMARY; }
        }

        public string UploadText
        {
            get { return RS.UPLOAD_REPORTS; }
        }

        public string ShowItemsText
        {
            get { return RS.SHOW_ITEMS_COLON; }
        }

        public string GroupedByText
        {
            get { return RS.GROUPED_BY_COLON; }
        }

        public string DragAColumnHeaderAndDropItHereToGroupByThatColumnText
        {
            get { return RS.DRAG_A_COLUMN_HEADER_AND_DROP_IT_HERE_TO_GROUP_BY_THAT_COLUMN; }
        }

        public string FilterAllText
        {
            get { return RS.ALL; }
        }

        public string RemainingRCBenefitsText
        {
            get { return RS.REMAINING_RC_BENEFITS; }
        }

        public string PendingText
        {
            get { return RS.PENDING; }
        }

        public string SearchText
        {
            get { return RS.XC_UI_CV_SEARCH; }
        }

        public string CtrlFText
        {
            get { return RS.PT_CTRL_F; }
        }

        public string GoToItemText
        {
            get { return RS.PT_GO_TO_ITEM; }
        }

        public string CtrlGText
        {
            get { return RS.PT_CTRL_G; }
        }

        public string SelectAllText
        {
            get { return RS.DIM_UI_SELECT_ALL; }
        }

        public string CtrlAText
        {
            get { return RS.PT_CTRL_A; }
        }

        public string EditGroupPaymentText
        {
            get { return RS.EDIT_GROUP_PAYMENT; }
        }

        public string AddToGroupPaymentText
        {
            get { return RS.ADD_TO_GROUP_PAYMENT; }
        }

        public string PayRCBenefitsText
        {
            get { return RS.PAY_RC_BENEFITS; }
        }

        public string PayAllRCBenefitsText
        {
            get { return RS.PAY_ALL_RC_BENEFITS; }
        }

        public string ViewCoveragePaymentInfoText
        {
            get { return RS.VIEW_COVERAGE_PAYMENT_INFO; }
        }

        public string ViewItemAssociationInfoText
        {
            get { return RS.VIEW_ITEM_ASSOCIATION_INFO; }
        }

        public string MakeAdvancePaymentText
        {
            get { return RS.MAKE_ADVANCE_PAYMENT; }
        }

        public string MakeLossOfUsePaymentText
        {
            get { return RS.MAKE_LOSS_OF_USE_PAYMENT; }
        }

        public string OverrideDeferredAmountText
        {
            get { return RS.OVERRIDE_DEFERRED_AMOUNT; }
        }

        public string ShowSubtotalsText
        {
            get { return RS.PT_SHOW_SUBTOTALS; }
        }

        public string UnselectAllText
        {
            get { return RS.PT_UNSELECT_ALL; }
        }

        public string CollapseAllText
        {
            get { return RS.PT_COLLAPSE_ALL; }
        }

        public string ExpandAllText
        {
            get { return RS.PT_EXPAND_ALL; }
        }

        /// <summary>
        /// Unlike its neighbours, this property and HideThisColumnText read from the
        /// Core.Data.Res.RS class instead of the Ixrerio RS class.
        /// </summary>
        public string RestorColumnDefaultsText
        {
            get { return Core.Data.Res.RS.CUI_RESTORE_COL_DEF; }
        }

        public string HideThisColumnText
        {
            get { return Core.Data.Res.RS.CUI_HIDE_COL; }
        }

        public string VoidPaymentText
        {
            get { return RS.PT_MENU_VOID_PAYMENT; }
        }

        public string ReissuePaymentText
        {
            get { return RS.PT_MENU_REISSUE_PAYMENT; }
        }

        public string ResetPaymentText
        {
            get { return RS.PT_MENU_RESET_PAYMENTS; }
        }

        public string DepreciationGroupHeaderText
        {
            get { return RS.PT_GH_DEPRECIATION; }
        }

        public string ActualReplacementCostGroupHeaderText
        {
            get { return RS.PT_GH_ARC; }
        }

        public string ReplacementCostBenefitsGroupHeaderText
        {
            get { return RS.PT_GH_RC_BENEFITS; }
        }

        public string ActualCashValueBenefitsText
        {
            get { return RS.PTD_ACV_BEN; }
        }

        public string EstimateAmountText
        {
            get { return RS.PTD_EST_AMT; }
        }

        public string BSCText
        {
            get { return RS.PTD_BSC; }
        }

        public string OandPText
        {
            get { return RS.PTD_ONP; }
        }

        public string TaxesText
        {
            get { return RS.PTD_TAX; }
        }

        public string ReplacementCostTotalText
        {
            get { return RS.PTD_RCT; }
        }

        public string PermitsAndFeesText
        {
            get { return RS.PTD_PERM_FEE; }
        }

        public string LessRecDeprText
        {
            get { return RS.PTD_RD; }
        }

        public string LessNonRecDeprText
        {
            get { return RS.PTD_NRD; }
        }

        public string ACVSubtotalText
        {
            get { return RS.PTD_ACV_SUB; }
        }

        public string LessInsuredToValueText
        {
            get { return RS.PTD_TOT_ITV; }
        }

        public string LessDeductibleText
        {
            get { return RS.PTD_DED; }
        }

        public string LessAmountOverLimitText
        {
            get { return RS.PTD_TOT_OVERLIMIT; }
        }

        public string LessSalvageRetainedByInsuredText
        {
            get { return RS.PTD_SALVAGE; }
        }

        public string LessDirectReplacementText
        {
            get { return RS.SOL_LESS_DIRECT_REPL; }
        }

        public string InsuredsAmountOwedText
        {
            get { return RS.SOL_OWED_FOR_REPLACEMENT; }
        }

        public string LessAdvancePayments
        {
            get { return RS.PTD_ADV_PAY; }
        }

        public string LessACVPaymentsMade
        {
            get { return RS.PTD_ACV_PAY; }
        }

        public string LessRCBenefitsOverpayment
        {
            get { return RS.PTD_RCBEN_OP; }
        }

        public string OutstandingACVText
        {
            get { return RS.PTD_OUT_ACV; }
        }

        /// <summary>
        /// Returns the same resource as ReplacementCostBenefitsGroupHeaderText.
        /// </summary>
        public string ReplacementCostBenefitsHeaderText
        {
            get { return RS.PT_GH_RC_BENEFITS; }
        }

        public string EstimatedTotalRCBenefitsText
        {
            get { return RS.PTD_TOT_RCBEN; }
        }

        public string LessDeferredPaymentsMadeText
        {
            get { return RS.PTD_DEF_PAY; }
        }

        public string LessDeferredPaymentsPendingText
        {
            get { return RS.PTD_DEF_PAY_PEND; }
        }

        public string EstimatedRemainingRCBenefitsText
        {
            get { return RS.PTD_EST_REM_RC; }
        }

        public string ReplacedAmountOverLimitsText
        {
            get{ return RS.PTD_REPLACED_AMOUNT_OVER_LIMITS;}
        }

        public string SummaryOfPaymentsText
        {
            get { return RS.PTD_SUM_PAYMENTS; }
        }

        /// <summary>
        /// Returns the same resource as OutstandingACVText.
        /// </summary>
        public string OutstandingACVSettlementText
        {
            get { return RS.PTD_OUT_ACV; }
        }

        public string LessOverpaymentText
        {
            get { return RS.PTD_LESS_OP; }
        }

        public string TotalAdditionsText
        {
            get { return RS.PTD_TOTAL_ADDITIONS; }
        }

        public string TotalDeletionsText
        {
            get { return RS.PTD_TOTAL_DELETIONS; }
        }

        /// <summary>
        /// Returns the same resource as LessDeferredPaymentsPendingText.
        /// </summary>
        public string DeferredPaymentsPendingText
        {
            get { return RS.PTD_DEF_PAY_PEND; }
        }

        public string ClaimSummaryGroupHeaderText
        {
            get { return RS.PTD_CLM_SUM_PMTS; }
        }

        public string LossOfUseText
        {
            get { return RS.PTD_LOU; }
        }

        public string CoverageText
        {
            get { return RS.PT_CH_PAYCOV; }
        }

        public string TotalText
        {
            get { return RS.PTD_TOT; }
        }

        public string ReceiptsText
        {
            get { return RS.PMT_TRACKER_REC_PR_TITLE; }
        }

        public string GroupedText
        {
            get { return RS.PTD_GROUPED; }
        }

        public string UngroupedText
        {
            get { return RS.PTD_UNGROUPED; }
        }

        public string TotalPaymentsPendingText
        {
            get { return RS.PTD_PAY_PEND; }
        }

        /// <summary>
        /// Returns a new Thickness on each get; the -3 top value pulls the content up by three
        /// device-independent units.
        /// </summary>
        public Thickness TextBoxPadding
        {
            get { return new Thickness(0, -3, 0, 0); }
        }

        public Thickness ShowItemsMargin
        {
            get { return new Thickness(4, 0, 4, 0); }
        }

        #endregion

        /// <summary>
        /// Routes the presenter's yes/no prompt to a modal question box owned by this window; the
        /// presenter's callback is handed on unchanged and runs when the box closes.
        /// </summary>
        private void ShowYesNoMessage(string message, MessageBoxModel.MessageBoxDialogClosed callback)
        {
            MessageBoxNew.YesNoQuestion(this, message, callback);
        }


        /// <summary>
        /// Marks the presenter as having unsaved changes; the edit handlers further down set
        /// Changed on the presenter directly instead of calling this.
        /// </summary>
        private void SetChanged()
        {
            _presenter.Changed = true;
        }


        #region Worksheet

        /// <summary>
        /// Prepares the worksheet grid once, from OnInitialize: grouping, keyboard handling, column
        /// widths and window bounds all come from the presenter, so it must already be set. Both
        /// handlers are added with handledEventsToo set to true, so they still run when the grid
        /// has already marked the mouse-down or the double-click as handled. Aggregate functions
        /// are attached last, once the grouping exists.
        /// </summary>
        private void InitializePaymentTrackerGrid()
        {
            SetGroupings();
            SetWorksheetGridKeyboardCommandProvider();
            SetColumnWidths();
            SetWindowInfo();

            AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(MouseDownOnHeaderCell), true);
            AddHandler(GridViewCellBase.CellDoubleClickEvent, new EventHandler<RadRoutedEventArgs>(OnCellDoubleClick), true);

            SetAggregateFunctions();

        }

        /// <summary>
        /// Attaches one sum function to each of seventeen money columns, so group footers and
        /// collapsed group headers show totals. The format " {0:C2}" writes a currency value with
        /// two decimals after a leading space, for example 1234.5 as " $1,234.50" in a US culture.
        /// The ARC tax column instead gets a TaxRateFunction that reads ARCTax, with no format
        /// string. Calling this twice would add a second function to each column;
        /// ClearAggregateFunctions empties the same seventeen columns.
        /// </summary>
        private void SetAggregateFunctions()
        {
            GridViewColumnCollection gvc = _radGridViewPTWorksheet.Columns;

            gvc["BaseAmount"].AggregateFunctions.Add(new BaseAmountSumFunction { ResultFormatString = " {0:C2}" });
            gvc["BSC"].AggregateFunctions.Add(new BSCSumFunction { ResultFormatString = " {0:C2}" });
            gvc["AddOns"].AggregateFunctions.Add(new AddOnsSumFunction { ResultFormatString = " {0:C2}" });
            gvc["SalesTax"].AggregateFunctions.Add(new SalesTaxSumFunction { ResultFormatString = " {0:C2}" });
            gvc["RepCost"].AggregateFunctions.Add(new ReplacementCostSumFunction { ResultFormatString = " {0:C2}" });
            gvc["RecDep"].AggregateFunctions.Add(new RecDepSumFunction { ResultFormatString = " {0:C2}" });
            gvc["NonRecDep"].AggregateFunctions.Add(new NonRecDepSumFunction { ResultFormatString = " {0:C2}" });
            gvc["ACV"].AggregateFunctions.Add(new ACVSumFunction { ResultFormatString = " {0:C2}" });
            gvc["SalRetIns"].AggregateFunctions.Add(new SalRetInsSumFunction { ResultFormatString = " {0:C2}" });
            gvc["AdjTot"].AggregateFunctions.Add(new AdjTotSumFunction { ResultFormatString = " {0:C2}" });
            gvc["ARCBaseStr"].AggregateFunctions.Add(new ARCBaseStrSumFunction { ResultFormatString = " {0:C2}" });
            gvc["ARCTaxStr"].AggregateFunctions.Add(new TaxRateFunction { SourceField = "ARCTax" });
            gvc["ActRepCostStr"].AggregateFunctions.Add(new ActRepCostStrSumFunction { ResultFormatString = " {0:C2}" });
            gvc["EstTot"].AggregateFunctions.Add(new EstTotSumFunction { ResultFormatString = " {0:C2}" });
            gvc["Paid"].AggregateFunctions.Add(new PaidSumFunction { ResultFormatString = " {0:C2}" });
            gvc["EstRem"].AggregateFunctions.Add(new EstRemSumFunction { ResultFormatString = " {0:C2}" });
            gvc["PendPay"].AggregateFunctions.Add(new PendPaySumFunction { ResultFormatString = " {0:C2}" });
        }

        /// <summary>
        /// Removes every aggregate function from the same seventeen columns that
        /// SetAggregateFunctions fills, so the pair can rebuild the aggregates without stacking
        /// duplicates.
        /// </summary>
        private void ClearAggregateFunctions()
        {
            GridViewColumnCollection gvc = _radGridViewPTWorksheet.Columns;

            gvc["BaseAmount"].AggregateFunctions.Clear();
            gvc["BSC"].AggregateFunctions.Clear();
            gvc["AddOns"].AggregateFunctions.Clear();
            gvc["SalesTax"].AggregateFunctions.Clear();
            gvc["RepCost"].AggregateFunctions.Clear();
            gvc["RecDep"].AggregateFunctions.Clear();
            gvc["NonRecDep"].AggregateFunctions.Clear();
            gvc["ACV"].AggregateFunctions.Clear();
            gvc["SalRetIns"].AggregateFunctions.Clear();
            gvc["AdjTot"].AggregateFunctions.Clear();
            gvc["ARCBaseStr"].AggregateFunctions.Clear();
            gvc["ARCTaxStr"].AggregateFunctions.Clear();
            gvc["ActRepCostStr"].AggregateFunctions.Clear();
            gvc["EstTot"].AggregateFunctions.Clear();
            gvc["Paid"].AggregateFunctions.Clear();
            gvc["EstRem"].AggregateFunctions.Clear();
            gvc["PendPay"].AggregateFunctions.Clear();
        }

        /// <summary>
        /// Handles left clicks anywhere in the window, including clicks already handled elsewhere.
        /// It walks up from the clicked element to a grid header cell, and clicks outside a header
        /// cell have no effect. Only the two upload column headers react; each tells the presenter
        /// that its header check box was clicked.
        /// </summary>
        private void MouseDownOnHeaderCell(object sender, MouseEventArgs args)
        {
            var cell = ((FrameworkElement)args.OriginalSource).ParentOfType<GridViewHeaderCell>();

            if (cell != null)
            {
                var columnUniqueName = cell.Column.UniqueName;

                if (columnUniqueName == "PTPaymentsUpload")
                {
                    _presenter.PaymentsUploadHeaderChecked();
                }
                else if (columnUniqueName == "PTHistoryUpload")
                {
                    _presenter.HistoryUploadHeaderChecked();
                }
            }
        }

        /// <summary>
        /// Double-clicks are handled per column. On the ARC with tax column the override dialog
        /// opens only for a row whose ARC cannot be changed in the normal way, either by itself or
        /// through a selected group, that has no receipts, and that is neither deleted nor a direct
        /// replacement. On the payment notes column a payment row that is not deleted opens the
        /// note editor. Any other column does nothing.
        /// </summary>
        void OnCellDoubleClick(object sender, RadRoutedEventArgs args)
        {
            var gridViewCellBase = args.OriginalSource as GridViewCellBase;
            if (gridViewCellBase != null)
            {
                string columnUniqueName = gridViewCellBase.Column.UniqueName;

                // do double click stuff here for cells
                switch (columnUniqueName)
                {
                    case "ActRepCostStr":
                        var row = ((FrameworkElement)gridViewCellBase.ParentRow).DataContext as PTRow;
                        if (row != null)
                        {
                            var ptRow = (PTRow)((FrameworkElement)gridViewCellBase.ParentRow).DataContext;
                            if (ptRow != null && ptRow.CanChangeARC == false && ptRow.CanChangeARCIncludingGroupSelected == false && ptRow.HasReceipts == false && ptRow.Deleted == false && ptRow.IsDirectReplacement == false)
                            {
                                // The callback ignores the row the dialog passes back and applies
                                // the entered amount to the row captured here, through the
                                // presenter.
                                ARCOverrideDialog.ShowDialog(this,ptRow, (amount, returnPTRow) =>
                                    {
                                        // do callback after user "submits"                                        
                                        _presenter.SetARCOverrideForRow(ptRow, amount);
                                    });
                            }
                        }
                        break;
                    case "PTPaymentsNotes":
                        var payRow = ((FrameworkElement)gridViewCellBase.ParentRow).DataContext as PTPayRow;
                        if (payRow != null && payRow.Deleted == false)
                        {
                            // AttemptEditNote runs after the edit and rebinds the payments grid so
                            // the changed note is shown.
                            EditNoteDialog.ShowDialog(payRow, this, AttemptEditNote);
                        }
                        break;
                    default:
                        // do nothing
                        break;
                }
            }
        }

        private void AttemptEditNote(EditNoteDialog dlg)
        {
            _radGridViewPTPayments.Rebind();
        }

        /// <summary>
        /// Mirrors OnInitialize: each handler attached there is removed here, so the presenter no
        /// longer calls into this closed view. The history context menu's Opened handler is also
        /// detached, and the base cleanup runs last.
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            if (_presenter != null)
            {
                _presenter.ShowRecordPayments -= OnShowRecordPayment;
                _presenter.ShowALEPayments -= OnShowALE;
                _presenter.ShowAdvancePayments -= OnShowAdvancePayments;
                _presenter.ViewCoveragePaymentInfo -= OnViewCoveragePaymentInfo;
                _presenter.ShowItemAssociationInfo -= OnShowItemAssociationInfo;
                _presenter.ShowRCOverride -= OnShowRCOverride;
                _presenter.ShowReIssuePayment -= OnShowReIssuePayment;

                _presenter.PrintPaymentSummary = null;
                _presenter.SupplementDetails = null;
                _presenter.PrintWorksheet = null;

                _presenter.ShowYesNoMessage -= ShowYesNoMessage;
                _presenter.ShowGroupReceiptSL -= PresenterShowGroupReceiptSL;
                _presenter.ShowGroupingTool -= _presenter_ShowGroupingTool;
                _presenter.ShowInfoMessage -= ShowInfoMessage;
                _presenter.ShowWarningMessage -= ShowWarningMessage;

                _presenter.ShowSearch -= ShowSearch;
                _presenter.ShowExcelImportLogForm -= ShowExcelImportLog;
                _presenter.ShowReceiptSL -= ShowReceiptSL;

                _presenter.PayRCBenefits -= PayRCBenefits;
                _presenter.AfterPayAllRCBenefits -= AfterPayAllRCBenefits;

                _presenter.ViewItemAssociationInfo -= ViewItemAssociationInfo;

                _presenter.OverrideDeferredAmount -= OverrideDeferredAmount;

                _presenter.OnPrintWorksheet -= OnPrintWorksheet;
                _presenter.SelectAll -= SelectAll;
                _presenter.UnselectAll -= UnselectAll;
                _presenter.ShowSubtotals -= ShowSubtotals;
                _presenter.CollapseAll -= CollapseAll;
                _presenter.ExpandAll -= ExpandAll;
                _presenter.ShowSearchDialog -= ShowSearchDialog;
                _presenter.RestoreColumnDefaults -= RestoreColumnDefaults;
                _presenter.HideThisColumn -= HideThisColumn;
                _presenter.ShowThisColumn -= ShowThisColumn;

                _presenter.EventCloseView -= EventCloseView;

                _presenter.VoidPayment -= VoidPayments;
                _presenter.ReissuePayment -= ReissuePayment;

                _presenter.PrintPaymentSummaryAction -= PrintPaymentSummaryAction;
                _presenter.ShowPaymentPreview -= ShowPaymentPreview;

                _presenter.ErrorMessage -= PrintLibUI.ErrorMessage;
                _presenter.InfoMessage -= PrintLibUI.InfoMessage;
                _presenter.PrintPreview -= PrintLibUI.PrintPreview;
                _presenter.PrintToPrinter -= PrintLibUI.PrintToPrinter;
            }

            _radContextMenuPTHistory.Opened -= _radContextMenuPTHistory_Opened;

            base.OnClosedCleanUp();
        }

        /// <summary>
        /// A null view model is ignored; otherwise the group receipt dialog opens modally with this
        /// window as owner. The grouping tool handler below follows the same rule.
        /// </summary>
        private void PresenterShowGroupReceiptSL(GroupReceiptSLViewModel viewModel)
        {
            if (viewModel != null)
            {
                GroupReceiptSLDialog.ShowDialog(viewModel, this);
            }
        }

        void _presenter_ShowGroupingTool(GroupingToolViewModel viewModel)
        {
            if (viewModel != null)
            {
                GroupingToolDialog.ShowDialog(viewModel, this);
            }
        }

        /// <summary>
        /// Replaces any existing grouping with a single descriptor built from the presenter's
        /// GroupBy member and display content. The member is stored in _groupBy so the Grouping
        /// handler can stop the user from removing this grouping.
        /// </summary>
        private void SetGroupings()
        {
            _radGridViewPTWorksheet.GroupDescriptors.Clear();

            _groupBy = _presenter.GroupBy;

            var gd = new GroupDescriptor();
            gd.Member = _groupBy;
            gd.DisplayContent = _presenter.GroupByDisplayContent;

            _radGridViewPTWorksheet.GroupDescriptors.Add(gd);
        }

        /// <summary>
        /// Gives the worksheet grid a keyboard command provider built from the grid and the
        /// presenter, replacing the grid's own provider.
        /// </summary>
        private void SetWorksheetGridKeyboardCommandProvider()
        {
            _radGridViewPTWorksheet.KeyboardCommandProvider = new CustomKeyboardCommandProvider(_radGridViewPTWorksheet, _presenter);
        }

        /// <summary>
        /// Applies the presenter's stored width to 25 worksheet columns; SaveUIState writes the
        /// same 25 widths back. PTNotes and PTReceiptImages are not among them, so their widths
        /// come only from the XAML.
        /// </summary>
        private void SetColumnWidths()
        {
            GridViewColumnCollection gvc = _radGridViewPTWorksheet.Columns;

            gvc["Cat"].Width = _presenter.CategoryColumnWidth;
            gvc["Sup"].Width = _presenter.SupplementColumnWidth;
            gvc["Desc"].Width = _presenter.DescriptionColumnWidth;
            gvc["Sublimit"].Width = _presenter.SublimitColumnWidth;
            gvc["Quantity"].Width = _presenter.QtyColumnWidth;
            gvc["BaseAmount"].Width = _presenter.BaseAmountColumnWidth;
            gvc["BSC"].Width = _presenter.BscColumnWidth;
            gvc["AddOns"].Width = _presenter.OAndPColumnWidth;
            gvc["SalesTax"].Width = _presenter.SalesTaxColumnWidth;
            gvc["RepCost"].Width = _presenter.ReplacementCostColumnWidth;
            gvc["RecDep"].Width = _presenter.RecoverableDepreciationColumnWidth;
            gvc["NonRecDep"].Width = _presenter.NonrecoverableDepreciationColumnWidth;
            gvc["ACV"].Width = _presenter.AcvColumnWidth;
            gvc["SalRetIns"].Width = _presenter.SalvageRetainedByInsuredColumnWidth;
            gvc["AdjTot"].Width = _presenter.AdjustedTotalColumnWidth;
            gvc["ARCBaseStr"].Width = _presenter.ActualReplacementCostColumnWidth;
            gvc["ARCTaxStr"].Width = _presenter.ArcTaxColumnWidth;
            gvc["ActRepCostStr"].Width = _presenter.ArcWithTaxColumnWidth;
            gvc["Selected"].Width = _presenter.GroupColumnWidth;
            gvc["Partial"].Width = _presenter.PartialColumnWidth;
            gvc["QtyButton"].Width = _presenter.QtyButtonColumnWidth;
            gvc["EstTot"].Width = _presenter.RcbEstimatedTotalColumnWidth;
            gvc["Paid"].Width = _presenter.RcbPaidColumnWidth;
            gvc["EstRem"].Width = _presenter.RcbEstimatedRemainingColumnWidth;
            gvc["PendPay"].Width = _presenter.RcbPendingColumnWidth;
        }

        /// <summary>
        /// Used only by RestoreColumnDefaults. Desc and ActRepCostStr are always made visible;
        /// every other listed column takes the matching Show flag from the presenter. PTNotes and
        /// PTReceiptImages are left as they are.
        /// </summary>
        private void SetDefaultColumnVisibilities()
        {
            GridViewColumnCollection gvc = _radGridViewPTWorksheet.Columns;

            gvc["Cat"].IsVisible = _presenter.ShowCategoryColumn;
            gvc["Sup"].IsVisible = _presenter.ShowSupplementColumn;
            gvc["Desc"].IsVisible = true;
            gvc["Sublimit"].IsVisible = _presenter.ShowSublimitColumn;
            gvc["Quantity"].IsVisible = _presenter.ShowQuantityColumn;
            gvc["BaseAmount"].IsVisible = _presenter.ShowEstimateAmountColumn;
            gvc["BSC"].IsVisible = _presenter.ShowBSCColumn;
            gvc["AddOns"].IsVisible = _presenter.ShowAddOnColumn;
            gvc["SalesTax"].IsVisible = _presenter.ShowSalesTaxColumn;
            gvc["RepCost"].IsVisible = _presenter.ShowReplacementCostTotalColumn;
            gvc["RecDep"].IsVisible = _presenter.ShowRecoverableDepreicationColumn;
            gvc["NonRecDep"].IsVisible = _presenter.ShowNonRecoverableDepreicationColumn;
            gvc["ACV"].IsVisible = _presenter.ShowACVColumn;
            gvc["SalRetIns"].IsVisible = _presenter.ShowSalvageRetainedByInsuredColumn;
            gvc["AdjTot"].IsVisible = _presenter.ShowAdjustedTotalColumn;
            gvc["ARCBaseStr"].IsVisible = _presenter.ShowActualReplacementCostColumn;
            gvc["ARCTaxStr"].IsVisible = _presenter.ShowARCTaxColumn;
            gvc["ActRepCostStr"].IsVisible = true;
            gvc["Selected"].IsVisible = _presenter.ShowGroupColumn;
            gvc["Partial"].IsVisible = _presenter.ShowPartialColumn;
            gvc["QtyButton"].IsVisible = _presenter.ShowQtyButtonColumn;
            gvc["EstTot"].IsVisible = _presenter.ShowEstimatedTotalColumn;
            gvc["Paid"].IsVisible = _presenter.ShowPaidColumn;
            gvc["EstRem"].IsVisible = _presenter.ShowEstimatedRemainingColumn;
            gvc["PendPay"].IsVisible = _presenter.ShowPendingPaymentColumn;
        }

        /// <summary>
        /// Called from EventCloseView only when the view closes with a true result. It sets
        /// PTStateDontUseDefaults and then copies each column's width and visibility, the filter
        /// choice and the window bounds into the presenter. Width.Value is the numeric part of the
        /// column length. Because every filter state other than All is written as
        /// RCBenefitsRemaining, an active Pending filter is also saved as RCBenefitsRemaining.
        /// </summary>
        private void SaveUIState()
        {
            _presenter.PTStateDontUseDefaults = true;

            GridViewColumnCollection gvc = _radGridViewPTWorksheet.Columns;

            _presenter.CategoryColumnWidth = gvc["Cat"].Width.Value;
            _presenter.SupplementColumnWidth = gvc["Sup"].Width.Value;
            _presenter.DescriptionColumnWidth = gvc["Desc"].Width.Value;
            _presenter.SublimitColumnWidth = gvc["Sublimit"].Width.Value;
            _presenter.QtyColumnWidth = gvc["Quantity"].Width.Value;
            _presenter.BaseAmountColumnWidth = gvc["BaseAmount"].Width.Value;
            _presenter.BscColumnWidth = gvc["BSC"].Width.Value;
            _presenter.OAndPColumnWidth = gvc["AddOns"].Width.Value;
            _presenter.SalesTaxColumnWidth = gvc["SalesTax"].Width.Value;
            _presenter.ReplacementCostColumnWidth = gvc["RepCost"].Width.Value;
            _presenter.RecoverableDepreciationColumnWidth = gvc["RecDep"].Width.Value;
            _presenter.NonrecoverableDepreciationColumnWidth = gvc["NonRecDep"].Width.Value;
            _presenter.AcvColumnWidth = gvc["ACV"].Width.Value;
            _presenter.SalvageRetainedByInsuredColumnWidth = gvc["SalRetIns"].Width.Value;
            _presenter.AdjustedTotalColumnWidth = gvc["AdjTot"].Width.Value;
            _presenter.ActualReplacementCostColumnWidth = gvc["ARCBaseStr"].Width.Value;
            _presenter.ArcTaxColumnWidth = gvc["ARCTaxStr"].Width.Value;
            _presenter.ArcWithTaxColumnWidth = gvc["ActRepCostStr"].Width.Value;
            _presenter.GroupColumnWidth = gvc["Selected"].Width.Value;
            _presenter.PartialColumnWidth = gvc["Partial"].Width.Value;
            _presenter.QtyButtonColumnWidth = gvc["QtyButton"].Width.Value;
            _presenter.RcbEstimatedTotalColumnWidth = gvc["EstTot"].Width.Value;
            _presenter.RcbPaidColumnWidth = gvc["Paid"].Width.Value;
            _presenter.RcbEstimatedRemainingColumnWidth = gvc["EstRem"].Width.Value;
            _presenter.RcbPendingColumnWidth = gvc["PendPay"].Width.Value;

            _presenter.CategoryColumnIsVisible = gvc["Cat"].IsVisible;
            _presenter.SupplementColumnIsVisible = gvc["Sup"].IsVisible;
            _presenter.DescriptionColumnIsVisible = gvc["Desc"].IsVisible;
            _presenter.SublimitColumnIsVisible = gvc["Sublimit"].IsVisible;
            _presenter.QtyColumnIsVisible = gvc["Quantity"].IsVisible;
            _presenter.BaseAmountColumnIsVisible = gvc["BaseAmount"].IsVisible;
            _presenter.BscColumnIsVisible = gvc["BSC"].IsVisible;
            _presenter.OAndPColumnIsVisible = gvc["AddOns"].IsVisible;
            _presenter.SalesTaxColumnIsVisible = gvc["SalesTax"].IsVisible;
            _presenter.ReplacementCostColumnIsVisible = gvc["RepCost"].IsVisible;
            _presenter.RecoverableDepreciationColumnIsVisible = gvc["RecDep"].IsVisible;
            _presenter.NonrecoverableDepreciationColumnIsVisible = gvc["NonRecDep"].IsVisible;
            _presenter.AcvColumnIsVisible = gvc["ACV"].IsVisible;
            _presenter.SalvageRetainedByInsuredColumnIsVisible = gvc["SalRetIns"].IsVisible;
            _presenter.AdjustedTotalColumnIsVisible = gvc["AdjTot"].IsVisible;
            _presenter.ActualReplacementCostColumnIsVisible = gvc["ARCBaseStr"].IsVisible;
            _presenter.ArcTaxColumnIsVisible = gvc["ARCTaxStr"].IsVisible;
            _presenter.ArcWithTaxColumnIsVisible = gvc["ActRepCostStr"].IsVisible;
            _presenter.GroupColumnIsVisible = gvc["Selected"].IsVisible;
            _presenter.PartialColumnIsVisible = gvc["Partial"].IsVisible;
            _presenter.QtyButtonColumnIsVisible = gvc["QtyButton"].IsVisible;
            _presenter.RcbEstimatedTotalColumnIsVisible = gvc["EstTot"].IsVisible;
            _presenter.RcbPaidColumnIsVisible = gvc["Paid"].IsVisible;
            _presenter.RcbEstimatedRemainingColumnIsVisible = gvc["EstRem"].IsVisible;
            _presenter.RcbPendingColumnIsVisible = gvc["PendPay"].IsVisible;

            // Only All or RCBenefitsRemaining is saved. When the Remaining RC Benefits filter is
            // active, it is saved as RCBenefitsRemaining.
            _presenter.FilterType = (_presenter.ButtonFilterAllIsChecked) ? FilterTypeEnum.All : FilterTypeEnum.RCBenefitsRemaining;

            // These bounds are what SetWindowInfo restores the next time the window opens.
            _presenter.WindowInfoLeft = Left;
            _presenter.WindowInfoTop = Top;
            _presenter.WindowInfoWidth = Width;
            _presenter.WindowInfoHeight = Height;
            _presenter.WindowInfoMaximized = (WindowState == WindowState.Maximized);
        }

        /// <summary>
        /// Expands every group and then hides the column aggregates in each header row, because an
        /// expanded group shows its rows and footers instead. ChildrenOfType finds only the header
        /// rows present in the visual tree, so only those get fresh values here.
        /// </summary>
        private void ExpandAllGroupings()
        {
            _radGridViewPTWorksheet.ExpandAllGroups();

            var ghRows = this._radGridViewPTWorksheet.ChildrenOfType<GroupHeaderRow>();

            if (ghRows != null && ghRows.Count() > 0)
            {
                foreach (var ghRow in ghRows)
                {
                    SetGroupHeaderValues(ghRow);
                    ghRow.ShowGroupHeaderColumnAggregates = false;
                }
            }
        }

        /// <summary>
        /// The reverse of ExpandAllGroupings: collapses every group, shows the header aggregates
        /// because the rows are now hidden, refreshes each header's values, and then lays out the
        /// header content again.
        /// </summary>
        private void CollapseAllGroupings()
        {
            _radGridViewPTWorksheet.CollapseAllGroups();

            var ghRows = this._radGridViewPTWorksheet.ChildrenOfType<GroupHeaderRow>();

            if (ghRows != null && ghRows.Count() > 0)
            {
                foreach (var ghRow in ghRows)
                {
                    SetGroupHeaderValues(ghRow);
                    ghRow.ShowGroupHeaderColumnAggregates = true;
                }
            }

            SetGroupHeaderRowTitleWidth();
        }

        private void SelectAll()
        {
            _radGridViewPTWorksheet.SelectAll();
        }

        /// <summary>
        /// Clears the selected items collection and then calls the grid's UnselectAll, so that the
        /// selection ends up empty.
        /// </summary>
        private void UnselectAll()
        {

            _radGridViewPTWorksheet.SelectedItems.Clear();
            _radGridViewPTWorksheet.UnselectAll();
        }

        /// <summary>
        /// Turns the group footers, which carry the subtotals, on or off. The parameterless
        /// overload calls this and then refreshes the header values once the grid has updated.
        /// </summary>
        private void ShowSubtotals(bool show)
        {
            _radGridViewPTWorksheet.ShowGroupFooters = show;
        }

        /// <summary>
        /// Runs each time the worksheet finishes loading data. All groups are expanded first. The
        /// presenter's selected row is then looked up in WorksheetData by ID rather than by
        /// reference, and the first row with a matching ID is scrolled into view and selected. The
        /// header layout is recomputed last, after expansion has changed which header rows exist.
        /// </summary>
        private void _radGridViewPTWorksheet_DataLoaded(object sender, EventArgs e)
        {
            ExpandAllGroupings();

            var selected = _presenter.SelectedRow;

            if (selected != null)
            {
                foreach (var row in _presenter.WorksheetData)
                {
                    if (selected.ID == row.ID)
                    {
                        _radGridViewPTWorksheet.ScrollIntoView(row);
                        _radGridViewPTWorksheet.SelectedItem = row;

                        break;
                    }
                }
            }

            SetGroupHeaderRowTitleWidth();
        }

        /// <summary>
        /// Lays out the content of every group header row so that its boxes sit under the matching
        /// worksheet columns. Hidden columns add zero through GetColumnWidth. leftWidth is the
        /// total width of the columns to the left of the ARC block, and each ARC box takes the
        /// width of its own column. Example: left columns 800, ARC 100, tax 60, ARC with tax 120,
        /// Selected 40 and Partial 40 give cutoff 960, panelSelectWidth 370 and panelPartialWidth
        /// 120.
        /// </summary>
        private void SetGroupHeaderRowTitleWidth()
        {
            GridViewColumnCollection gvc = _radGridViewPTWorksheet.Columns;

            double leftWidth = 0;

            GetColumnWidth(gvc, "Cat", ref leftWidth);
            GetColumnWidth(gvc, "Sup", ref leftWidth);
            GetColumnWidth(gvc, "PTNotes", ref leftWidth);
            GetColumnWidth(gvc, "Desc", ref leftWidth);
            GetColumnWidth(gvc, "Sublimit", ref leftWidth);
            GetColumnWidth(gvc, "Quantity", ref leftWidth);
            GetColumnWidth(gvc, "BaseAmount", ref leftWidth);
            GetColumnWidth(gvc, "BSC", ref leftWidth);
            GetColumnWidth(gvc, "AddOns", ref leftWidth);
            GetColumnWidth(gvc, "SalesTax", ref leftWidth);
            GetColumnWidth(gvc, "RepCost", ref leftWidth);
            GetColumnWidth(gvc, "RecDep", ref leftWidth);
            GetColumnWidth(gvc, "NonRecDep", ref leftWidth);
            GetColumnWidth(gvc, "ACV", ref leftWidth);
            GetColumnWidth(gvc, "SalRetIns", ref leftWidth);
            GetColumnWidth(gvc, "AdjTot", ref leftWidth);

            var cutoff = leftWidth;

            var arcWidth = 0.0;
            GetColumnWidth(gvc, "ARCBaseStr", ref arcWidth);

            cutoff += arcWidth;

            var arcTaxWidth = 0.0;
            GetColumnWidth(gvc, "ARCTaxStr", ref arcTaxWidth);

            cutoff += arcTaxWidth;

            // Starts from cutoff, so arcWithTaxWidth becomes the right edge of the ARC with tax
            // column (1080 in the example), not the width of that column.
            var arcWithTaxWidth = cutoff;
            GetColumnWidth(gvc, "ActRepCostStr", ref arcWithTaxWidth);

            var arcWithTagCutoff = arcWithTaxWidth;
            // Adds the Selected column to that edge, giving the right edge of the group column
            // (1120 in the example).
            GetColumnWidth(gvc, "Selected", ref arcWithTagCutoff);

            // panelSelectWidth spans from the end of the left columns to the end of the group
            // column, plus 50 (1120 - 800 + 50 = 370). panelPartialWidth works out to the width of
            // the ARC with tax column alone when it is visible (1080 - 800 - 60 - 100 = 120).
            var panelSelectWidth = arcWithTagCutoff - leftWidth + 50;
            var panelPartialWidth = arcWithTaxWidth - leftWidth - arcTaxWidth - arcWidth;

            // These two shifts use ActualWidth without checking visibility: half the column minus
            // 6. With 40-wide columns both edges move by 14, to 1094 and 1134.
            arcWithTaxWidth += gvc["Selected"].ActualWidth / 2 - 6;
            arcWithTagCutoff += gvc["Partial"].ActualWidth / 2 - 6;

            var ghRows = this._radGridViewPTWorksheet.ChildrenOfType<GroupHeaderRow>();

            if (ghRows != null && ghRows.Count() > 0)
            {
                foreach (var ghRow in ghRows)
                {
                    // The number boxes are told apart by their Tag. The ARC box and the tax box
                    // take their columns' widths; the ARC with tax box takes panelPartialWidth,
                    // with a right margin of half the Selected column minus 6.
                    var numberBoxes = ghRow.ChildrenOfType<NumberBoxWPF>();

                    if (numberBoxes != null && numberBoxes.Count() > 0)
                    {
                        foreach (var numberBox in numberBoxes)
                        {
                            if ((string)numberBox.Tag == "GroupHeaderRowARCNumberBox")
                            {
                                numberBox.Width = arcWidth;
                                numberBox.Margin = new Thickness(0d, 0d, 0d, 0d);
                            }
                            else if ((string)numberBox.Tag == "GroupHeaderRowSalesTaxNumberBox")
                            {
                                numberBox.Width = arcTaxWidth;
                                numberBox.Margin = new Thickness(0d, 0d, 0d, 0d);
                            }
                            else if ((string)numberBox.Tag == "GroupHeaderRowARCWithTaxNumberBox")
                            {
                                numberBox.Width = panelPartialWidth;
                                numberBox.Margin = new Thickness(0, 0, gvc["Selected"].ActualWidth / 2 - 6, 0);
                            }
                        }
                    }

                    var checkBoxes = ghRow.ChildrenOfType<CheckBox>();

                    if (checkBoxes != null && checkBoxes.Count() > 0)
                    {
                        foreach (var checkBox in checkBoxes)
                        {
                            if (checkBox.Name == "GroupHeaderRowGroupCheckbox")
                            {
                                // The right margin is the gap between the two shifted edges minus
                                // 13: 1134 - 1094 - 13 = 27 in the example.
                                checkBox.Margin = new Thickness(0, 0, arcWithTagCutoff - arcWithTaxWidth - 13, 0);
                            }

                            // This runs for every check box in the header row, not only the group
                            // one. It sets the parent StackPanel's width to panelSelectWidth and
                            // sets the named toggle button in the grandparent panel to leftWidth,
                            // so the toggle covers the left-hand columns.
                            var panel1 = checkBox.ParentOfType<StackPanel>();
                            if (panel1 != null)
                            {
                                panel1.Width = panelSelectWidth;

                                var panel2 = panel1.ParentOfType<StackPanel>();
                                if (panel2 != null)
                                {
                                    var toggles = panel2.ChildrenOfType<ToggleButton>();
                                    if (toggles != null && toggles.Count() > 0)
                                    {
                                        foreach (var toggle in toggles)
                                        {
                                            if (toggle.Name == "ToggleButtonGroupCheckbox")
                                            {
                                                toggle.Width = leftWidth;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the column's ActualWidth to the running total only when the column is visible, so
        /// hidden columns add zero. The column is looked up by its UniqueName.
        /// </summary>
        private void GetColumnWidth(GridViewColumnCollection gvc, string columnName, ref double left)
        {
            if (gvc[columnName].IsVisible)
            {
                left += gvc[columnName].ActualWidth;
            }
        }


        /// <summary>
        /// Only committed edits are handled. The ARC base and ARC with tax columns call the
        /// presenter, mark the form changed and update the row highlight only when the value really
        /// changed. The tax column is applied on every commit, written both to the row and through
        /// the presenter. The casts expect the editors to produce double values.
        /// </summary>
        private void _radGridViewPTWorksheet_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            if (e.EditAction == GridViewEditAction.Commit)
            {
                var row = ((FrameworkElement)e.Cell.ParentRow).DataContext as PTRow;

                if (row != null)
                {
                    if (e.Cell.Column.UniqueName == "ARCBaseStr")
                    {
                        var oldValue = (double)e.OldData;
                        var newValue = (double)e.NewData;

                        if (oldValue != newValue)
                        {
                            _presenter.SetARCBase(row, newValue);
                            _presenter.Changed = true;
                            HighlightRow(row, newValue);
                        }
                    }

                    if (e.Cell.Column.UniqueName == "ARCTaxStr")
                    {
                        var valueObj = (double)e.NewData;

                        row.ARCTax = valueObj;
                        _presenter.SetARCTax(row, valueObj);

                        _presenter.Changed = true;
                    }

                    if (e.Cell.Column.UniqueName == "ActRepCostStr")
                    {
                        var oldValue = (double)e.OldData;
                        var newValue = (double)e.NewData;

                        if (oldValue != newValue)
                        {
                            _presenter.SetActualReplacementCost(row, newValue);
                            _presenter.Changed = true;
                            HighlightRow(row, newValue);
                        }

                        // The cell is restyled even when the value did not change, because the
                        // row's excess payment state decides the color.
                        SetActualReplacementCostWithTaxStyle(e.Cell, row);
                    }
                }
            }
        }

        /// <summary>
        /// The row is highlighted only when both the new amount and its replacement cost are above
        /// zero. Example: an amount of 0, or a row whose RepCost is 0, clears the highlight.
        /// </summary>
        private void HighlightRow(PTRow ptRow, double newAmount)
        {
            ptRow.Highlight = (newAmount > 0.0 && ptRow.RepCost > 0.0);
        }

        private void _btnPTPrintWorksheet_Click(object sender, RoutedEventArgs e)
        {
            DoPrintWorksheet();
        }

        private void _ptBtnSupplementDetails_Click(object sender, RoutedEventArgs e)
        {
            DoSupplementDetails();
        }

        private void _btnPTPrintPaymentSummary_Click(object sender, RoutedEventArgs e)
        {
            DoPrintPaymentSummary();
        }

        private void _btnPTUpload_Click(object sender, RoutedEventArgs e)
        {
            // The flag tells the presenter whether the payments tab is the one shown.
            _presenter.DoUpload(_tabItemPTPayments.IsSelected);
        }

        /// <summary>
        /// The toolbar buttons, the presenter's print events and the payments menu all end up in
        /// the three report methods below.
        /// </summary>
        private void DoPrintPaymentSummary()
        {
            PrintPaymentSummary();
        }

        private void DoSupplementDetails()
        {
            SupplementDetails();
        }

        private void DoPrintWorksheet()
        {
            PrintWorksheet();
        }

        /// <summary>
        /// Each report method generates a named report from the estimate data, in portrait, in both
        /// print formats, owned by this window and in the current UI culture. An exception thrown
        /// while the report is generated is caught and discarded, so none reaches the caller.
        /// </summary>
        private void PrintPaymentSummary()
        {
            try
            {
                PrintLibUI.GenerateReport(_presenter.PTInfo.EstData, "PMT_TRACKER_PMT_SUMMARY", PaperOrientation.Portrait, false, false, PrintFormat.BOTH, this, null, true, System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(), null);
            }
            catch
            { }
        }

        private void SupplementDetails()
        {
            try
            {
                PrintLibUI.GenerateReport(_presenter.PTInfo.EstData, "PT_SUPP_PAYMENT_DETAILS", PaperOrientation.Portrait, false, false, PrintFormat.BOTH, this, null, true, System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(), null);
            }
            catch
            { }
        }

        private void PrintWorksheet()
        {
            try
            {
                // The current coverage is copied into the estimate data first, so the worksheet
                // report covers the coverage tab now on screen.
                _presenter.PTInfo.EstData.CurrentPaymentTrackerCov = _presenter.PaymentTrackerModel.CurrentCoverageID;
                PrintLibUI.GenerateReport(_presenter.PTInfo.EstData, "PMT_TRACKER_WORKSHEET_CUR_COV", PaperOrientation.Portrait, false, false, PrintFormat.BOTH, this, null, true, System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(), null);
            }
            catch
            { }
        }

        private void _btnPTShowHideSummary_Click(object sender, RoutedEventArgs e)
        {
            // Passes true when the summary panel is collapsed, so each click asks the presenter
            // for the opposite state.
            _presenter.UpdateShowSummaryGrid(_stackPanelPTReplacmentCostBenefitsAndSummaryOfPayments.Visibility == Visibility.Collapsed);
        }

        private void _ptReceiptsGrouped_HyperlinkButtonClick(object sender, RoutedEventArgs e)
        {
            _presenter.ShowGroupReceipts();
        }

        /// <summary>
        /// Cancels the menu by marking the event handled when the right click landed on none of the
        /// four element types that the Opened handler builds items for.
        /// </summary>
        private void _radContextMenuPTWorksheet_Opening(object sender, RadRoutedEventArgs e)
        {
            var menu = (RadContextMenu)sender;

            // If nothing is selected, don't show the menu.
            if (menu.GetClickedElement<GridViewHeaderCell>() == null &&
                menu.GetClickedElement<GridViewRow>() == null &&
                menu.GetClickedElement<GroupHeaderRow>() == null &&
                menu.GetClickedElement<GridViewGroupFooterCell>() == null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Builds the worksheet menu from scratch each time it opens. The clicked row is selected
        /// first so that the presenter computes its enable and visibility flags from the right
        /// selection, and those flags are read afterwards. A click on a column header gives the
        /// column menu and returns; a click on a row, a group header or a group footer gives the
        /// row menu.
        /// </summary>
        private void _radContextMenuPTWorksheet_Opened(object sender, RoutedEventArgs e)
        {
            SelectRowOnRightClick(_radGridViewPTWorksheet, sender);

            var items = _radGridViewPTWorksheet.SelectedItems;

            _presenter.DoWorksheetContextMenuEnabledDisabled(items);

            var menu = (RadContextMenu)sender;
            
            if (menu.GetClickedElement<GridViewHeaderCell>() != null)
            {
                // Load the following MenuItems whenever the right click occurs in the column header
                var menuItems = new ObservableCollection<RadMenuItem>();

                menuItems.Add(CreateMenuItem(RestorColumnDefaultsText, 
                    _presenter.RestoreColumnDefaultsCommand));
                
                // Only show the HideThisMenu Item if the column the user right clicked is not the Notes or Desc column.
                GridViewHeaderCell cell = menu.GetClickedElement<GridViewHeaderCell>();

                string columnUniqueName = cell.Column.UniqueName;

                // Five columns can never be hidden from this menu: notes, description, ARC with
                // tax, the quantity button and receipt images.
                if (columnUniqueName != "PTNotes" && columnUniqueName != "Desc" && columnUniqueName != "ActRepCostStr" &&
                    columnUniqueName != "QtyButton" && columnUniqueName != "PTReceiptImages")
                {
                    menuItems.Add(new RadMenuItem() { IsSeparator = true });

                    menuItems.Add(CreateMenuItem(HideThisColumnText, 
                        _presenter.HideThisColumnCommand, null, true, columnUniqueName));
                }

                // Load the following MenuItems for each hidden column if any are hidden
                var gvc = _radGridViewPTWorksheet.Columns;

                // addSeparator is passed by reference, so a separator goes in only before the
                // first "show column" entry, and no separator is added when no column is hidden.
                bool addSeparator = true;
                AddMenuForHiddenColumn(menuItems, gvc, "Cat", _presenter.ColumnHeaderCategory, ref addSeparator);

                // Columns guarded by a CanUserShow flag are offered back only when the presenter
                // allows them; the unguarded columns are offered whenever they are hidden.
                if( _presenter.CanUserShowSupplementColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "Sup", _presenter.ColumnHeaderNumber, ref addSeparator);

                AddMenuForHiddenColumn(menuItems, gvc, "PTNotes", _presenter.ColumnHeaderNotes, ref addSeparator);

                AddMenuForHiddenColumn(menuItems, gvc, "Desc", _presenter.ColumnHeaderDescription, ref addSeparator);

                if( _presenter.CanUserShowSublimitColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "Sublimit", _presenter.ColumnHeaderSublimit, ref addSeparator);

                if(_presenter.CanUserShowQuantityColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "Quantity", _presenter.ColumnHeaderQuantity, ref addSeparator);
                
                if( _presenter.CanUserShowEstimateAmountColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "BaseAmount", _presenter.ColumnHeaderBaseAmount, ref addSeparator);
                
                if( _presenter.CanUserShowBSCColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "BSC", _presenter.ColumnHeaderBSC, ref addSeparator);

                if( _presenter.CanUserShowAddOnColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "AddOns", _presenter.ColumnHeaderAddOns, ref addSeparator);

                if( _presenter.CanUserShowSalesTaxColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "SalesTax", _presenter.ColumnHeaderSalesTax, ref addSeparator);

                AddMenuForHiddenColumn(menuItems, gvc, "RepCost", _presenter.ColumnHeaderRepCost, ref addSeparator);

                if( _presenter.CanUserShowRecoverableDepreicationColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "RecDep", _presenter.ColumnHeaderRecoverableDepreciation, ref addSeparator);

                if( _presenter.CanUserShowNonRecoverableDepreicationColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "NonRecDep", _presenter.ColumnHeaderNonRecoverableDepreciation, ref addSeparator);

                if( _presenter.CanUserShowACVColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "ACV", _presenter.ColumnHeaderACV, ref addSeparator);

                if( _presenter.CanUserShowSalvageRetainedByInsuredColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "SalRetIns", _presenter.ColumnHeaderSalvageRetainedByInsured, ref addSeparator);
                
                if( _presenter.CanUserShowAdjustedTotalColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "AdjTot", _presenter.ColumnHeaderAdjustedTotal, ref addSeparator);
                
                if( _presenter.CanUserShowActualReplacementCostColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "ARCBaseStr", _presenter.ColumnHeaderARCBase, ref addSeparator);

                if( _presenter.CanUserShowARCTaxColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "ARCTaxStr", _presenter.ColumnHeaderARCTax, ref addSeparator);

                AddMenuForHiddenColumn(menuItems, gvc, "ActRepCostStr", _presenter.ColumnHeaderActualReplacementCost, ref addSeparator);
                AddMenuForHiddenColumn(menuItems, gvc, "Selected", _presenter.ColumnHeaderGroup, ref addSeparator);
                AddMenuForHiddenColumn(menuItems, gvc, "Partial", _presenter.ColumnHeaderPartial, ref addSeparator);
                AddMenuForHiddenColumn(menuItems, gvc, "QtyButton", "", ref addSeparator);
                AddMenuForHiddenColumn(menuItems, gvc, "PTReceiptImages", "", ref addSeparator);
                

                if( _presenter.CanUserShowEstimatedTotalColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "EstTot", _presenter.ColumnHeaderEstimatedTotal, ref addSeparator);

                if( _presenter.CanUserShowPaidColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "Paid", _presenter.ColumnHeaderPaid, ref addSeparator);

                if( _presenter.CanUserShowEstimatedRemainingColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "EstRem", _presenter.ColumnHeaderEstimatedRemaining, ref addSeparator);

                if( _presenter.CanUserShowPendingPaymentColumn)
                    AddMenuForHiddenColumn(menuItems, gvc, "PendPay", _presenter.ColumnHeaderPendingPayment, ref addSeparator);

                _radContextMenuPTWorksheet.ItemsSource = menuItems;

                return;
            }

            if (menu.GetClickedElement<GridViewRow>() != null ||
                menu.GetClickedElement<GroupHeaderRow>() != null ||
                menu.GetClickedElement<GridViewGroupFooterCell>() != null)
            {
                var menuItems = new ObservableCollection<RadMenuItem>();

                menuItems.Add(CreateMenuItem(GroupPaymentText, _presenter.MakeGroupPaymentCommand, null, _presenter.CanCreateGroupPayment));
                menuItems.Add(CreateMenuItem(EditGroupPaymentText, _presenter.EditGroupPaymentCommand, null, _presenter.MenuItemPTWorksheetEditGroupPaymentIsEnabled));
                menuItems.Add(CreateMenuItem(AddToGroupPaymentText, _presenter.AddToGroupPaymentCommand, null, _presenter.MenuItemPTWorksheetAddToGroupIsEnabled));

                if (_presenter.MenuItemPTWorksheetPayRCBenefitsIsVisible)
                    menuItems.Add(CreateMenuItem(PayRCBenefitsText, _presenter.PayRCBenefitsCommand, null, _presenter.MenuItemPTWorksheetPayRCBenefitsIsEnabled));

                if (_presenter.MenuItemPTWorksheetPayAllRCBenefitsIsVisible)
                    menuItems.Add(CreateMenuItem(PayAllRCBenefitsText, _presenter.PayAllRCBenefitsCommand, null, _presenter.MenuItemPTWorksheetPayAllRCBenefitsIsEnabled));

                if (_presenter.MenuItemPTWorksheetSeparator2IsVisible)
                    menuItems.Add(new RadMenuItem() { IsSeparator = true });

                menuItems.Add(CreateMenuItem(ViewCoveragePaymentInfoText, _presenter.ViewCoveragePaymentInfoCommand));
                menuItems.Add(CreateMenuItem(ViewItemAssociationInfoText, _presenter.ViewItemAssociationInfoCommand, null, _presenter.MenuItemPTWorksheetViewItemAssociationInfoIsEnabled));

                if (_presenter.MenuItemPTWorksheetMakeAdvancePaymentIsVisible)
                    menuItems.Add(CreateMenuItem(MakeAdvancePaymentText, _presenter.AdvancePayment, null, _presenter.MenuItemPTWorksheetMakeAdvancePaymentIsEnabled));

                if (_presenter.MenuItemPTWorksheetAdditionalLivingExpensesIsVisible)
                    menuItems.Add(CreateMenuItem(MakeLossOfUsePaymentText, _presenter.ALEPayment));

                if( _presenter.MenuItemPTWorksheetOverrideDeferredAmountIsVisible)
                    menuItems.Add(CreateMenuItem(OverrideDeferredAmountText, _presenter.OverrideDeferredAmountCommand, null, _presenter.MenuItemPTWorksheetOverrideDeferredAmountIsEnabled));
                
                if( _presenter.MenuItemPTWorksheetSeparator1IsVisble) 
                    menuItems.Add(new RadMenuItem() { IsSeparator = true });

                menuItems.Add(CreateMenuItem(PrintWorksheetText, _presenter.PrintWorksheetCommand));
                menuItems.Add(CreateMenuItem(SearchText, _presenter.SearchDialogCommand,CtrlFText));
                menuItems.Add(new RadMenuItem() {IsSeparator = true});

                if( _presenter.MenuItemPTWorksheetSelectAllIsVisible)
                    menuItems.Add(CreateMenuItem(SelectAllText, _presenter.SelectAllCommand,CtrlAText));
                if( _presenter.MenuItemPTWorksheetUnselectAllIsVisible)
                    menuItems.Add(CreateMenuItem(UnselectAllText, _presenter.UnselectAllCommand));

                if( _presenter.MenuItemPTWorksheetSeparator3IsVisible)
                    menuItems.Add(new RadMenuItem() { IsSeparator = true });

                // A new item replaces the field on every opening and takes over the previous
                // IsChecked, so the check mark persists from one opening to the next.
                _radMenuItemPTWorksheetShowSubtotalOptions = CreateMenuItem(ShowSubtotalsText, _presenter.ShowSubtotalsCommand, null, true, null, _radMenuItemPTWorksheetShowSubtotalOptions.IsChecked);

                menuItems.Add(_radMenuItemPTWorksheetShowSubtotalOptions);
                menuItems.Add(CreateMenuItem(CollapseAllText, _presenter.CollapseAllCommand));
                menuItems.Add(CreateMenuItem(ExpandAllText, _presenter.ExpandAllCommand));

                _radContextMenuPTWorksheet.ItemsSource = menuItems;
            }
        }
        
        /// <summary>
        /// Adds a "show column" entry only for a hidden column. The command parameter carries the
        /// column's unique name and header text, which ShowThisColumn later uses to show the column
        /// and restore its header.
        /// </summary>
        private void AddMenuForHiddenColumn(ObservableCollection<RadMenuItem> items, GridViewColumnCollection gvc, string columnUniqueName, string columnDisplayName, ref bool addSeparator)
        {
            if (gvc[columnUniqueName].IsVisible == false)
            {
                if (addSeparator)
                {
                    items.Add(new RadMenuItem() { IsSeparator = true });
                    addSeparator = false;
                }

                items.Add(CreateMenuItem(RS.PT_SHOW_0_COLUMN(columnDisplayName),
                                         _presenter.ShowThisColumnCommand,
                                         null,
                                         true,
                                         new ShowThisCommand {ColumnUniqueName = columnUniqueName, ColumnHeaderText = columnDisplayName}));

            }
        }
        
        /// <summary>
        /// Builds a menu item whose header is a two-column grid: the text on the left and, when a
        /// shortcut is given, the shortcut text on the right, with a 50-unit left margin. The item
        /// stretches horizontally so the right column can line up at the edge. Every argument after
        /// the header is optional, and the method never returns null.
        /// </summary>
        [NotNull]
        public static RadMenuItem CreateMenuItem([CanBeNull] string header, [CanBeNull] ICommand command = null, [CanBeNull] string shortcut = null, bool enabled = true, [CanBeNull] object parameter = null, bool isChecked = false)
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var textBock = new TextBlock { Text = header, HorizontalAlignment = HorizontalAlignment.Left };
            Grid.SetColumn(textBock, 0);
            grid.Children.Add(textBock);

            if (!string.IsNullOrEmpty(shortcut))
            {
                var textBock2 = new TextBlock {Text = shortcut, HorizontalAlignment = HorizontalAlignment.Right};
                textBock2.Margin = new Thickness(50,0,0,0);
                Grid.SetColumn(textBock2, 1);
                grid.Children.Add(textBock2);
            }

            return new RadMenuItem
                       {
                           Header = grid,
                           Command = command,
                           CommandParameter = parameter,
                           HorizontalContentAlignment = HorizontalAlignment.Stretch,
                           IsEnabled = enabled,
                           IsChecked = isChecked
                       };
        }

        /// <summary>
        /// Right-clicking a row that is not selected replaces the selection with that row alone;
        /// right-clicking a row that is already selected keeps a multi-row selection, so the menu
        /// commands act on all of it. A right click on a group header or a group footer clears the
        /// selection.
        /// </summary>
        private void SelectRowOnRightClick(RadGridView gridView, object sender)
        {
            var menu = (RadContextMenu)sender;
            var row = menu.GetClickedElement<GridViewRow>();
            var hearderRow = menu.GetClickedElement<GroupHeaderRow>();
            var footeCell = menu.GetClickedElement<GridViewGroupFooterCell>();

            if (row != null)
            {
                if (!row.IsSelected)
                {
                    gridView.UnselectAll();
                    gridView.SelectedItems.Clear();
                    row.IsSelected = true;
                }
            }
            else if (hearderRow != null || footeCell != null)
            {
                gridView.UnselectAll();
                gridView.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Follows the worksheet pattern: select first, let the presenter compute the flags, then
        /// build the items. The advance payment item takes its enabled state from the worksheet's
        /// flag.
        /// </summary>
        private void _radContextMenuPTPayments_Opened(object sender, RoutedEventArgs e)
        {
            SelectRowOnRightClick(_radGridViewPTPayments, sender);

            var items = _radGridViewPTPayments.SelectedItems;

            _presenter.DoPaymentsContextMenuEnabledDisabled(items);

            var menuItems = new ObservableCollection<RadMenuItem>();

            menuItems.Add(CreateMenuItem(VoidPaymentText, _presenter.VoidPaymentCommand, null, _presenter.MenuItemPTPaymentsVoidPaymentIsEnabled));
            menuItems.Add(CreateMenuItem(ReissuePaymentText, _presenter.ReissuePaymentCommand, null, _presenter.MenuItemPTPaymentsReIssuePaymentIsEnabled));
            menuItems.Add(CreateMenuItem(ResetPaymentText, _presenter.ResetPaymentsCommand));
            menuItems.Add(new RadMenuItem() { IsSeparator = true });

            menuItems.Add(CreateMenuItem(MakeAdvancePaymentText, _presenter.AdvancePayment, null, _presenter.MenuItemPTWorksheetMakeAdvancePaymentIsEnabled));
            menuItems.Add(CreateMenuItem(MakeLossOfUsePaymentText, _presenter.ALEPayment));
            menuItems.Add(new RadMenuItem() { IsSeparator = true });
            menuItems.Add(CreateMenuItem(PrintPaymentSummaryText, _presenter.PrintPaymentSummaryCommand));
            menuItems.Add(CreateMenuItem(SearchText, _presenter.SearchDialogCommand,CtrlFText));

            _radContextMenuPTPayments.ItemsSource = menuItems;
        }

        /// <summary>
        /// The history grid's menu holds only the search entry, after the clicked row has been
        /// selected.
        /// </summary>
        private void _radContextMenuPTHistory_Opened(object sender, RoutedEventArgs e)
        {
            SelectRowOnRightClick(_radGridViewPTHistory, sender);

            var menuItems = new ObservableCollection<RadMenuItem>();

            menuItems.Add(CreateMenuItem(SearchText, _presenter.SearchDialogCommand,CtrlFText));

            _radContextMenuPTHistory.ItemsSource = menuItems;
        }

        /// <summary>
        /// Passes every selected payment row to the presenter; ReissuePayment below does the same.
        /// </summary>
        private void VoidPayments()
        {
            var payIds = _radGridViewPTPayments.SelectedItems;
            _presenter.VoidPayments(payIds);
        }

        private void ReissuePayment()
        {
            var payIds = _radGridViewPTPayments.SelectedItems;
            _presenter.ReIssuePayments(payIds);
        }

        private void PrintPaymentSummaryAction()
        {
            DoPrintPaymentSummary();
        }

        /// <summary>
        /// Returns the position of the selected item in the grid's Items, or 0 when there is no
        /// grid, no items or no selection, so that a search starts from the top.
        /// </summary>
        private int GetSearchStartIndex(RadGridView grid)
        {
            int startIndex = 0;

            if (grid != null && grid.Items != null && grid.SelectedItem != null)
            {
                startIndex = grid.Items.IndexOf(grid.SelectedItem);
            }

            return startIndex;
        }

        private void _radMenuItemPTWorksheetGroupPayment_Click(object sender, RadRoutedEventArgs e)
        {
            MessageBox.Show("Do GroupPayment");
        }

        private void _radMenuItemPTWorksheetEditGroupPayment_Click(object sender, RadRoutedEventArgs e)
        {
            MessageBox.Show("Do EditGroupPayment");
        }

        private void _radMenuItemPTWorksheetAddToGroup_Click(object sender, RadRoutedEventArgs e)
        {
            MessageBox.Show("Do AddToGroup");
        }

        /// <summary>
        /// After the presenter pays the selected rows, each PTRow goes through EditItem and
        /// CommitEdit on the grid's item collection, so the grid handles the row as edited. The
        /// aggregates are then recalculated so that the totals include the payments.
        /// </summary>
        void PayRCBenefitsForSelectedRows()
        {
            var items = _radGridViewPTWorksheet.SelectedItems;
            _presenter.PayRCBenefitsForSelectedRows(items);

            // See Sir#00022757 for why the following is needed.

            foreach (var item in items)
            {
                if (item is PTRow)
                {
                    var row = item as PTRow;
                    _radGridViewPTWorksheet.Items.EditItem(row);
                    _radGridViewPTWorksheet.Items.CommitEdit();
                }
            }

            _radGridViewPTWorksheet.CalculateAggregates();
        }

        /// <summary>
        /// Searches the first visible grid, checked in the order worksheet, payments, history; when
        /// none is visible nothing happens. The items are copied into a new collection in their
        /// current view order, and the start index comes from the current selection.
        /// </summary>
        private void DoSearch()
        {
            if (_radGridViewPTWorksheet.Visibility == Visibility.Visible)
            {
                _presenter.DoSearch(new ObservableCollection<object>(_radGridViewPTWorksheet.Items.Cast<object>()), GetSearchStartIndex(_radGridViewPTWorksheet));
            }
            else if (_radGridViewPTPayments.Visibility == Visibility.Visible)
            {
                _presenter.DoSearch(new ObservableCollection<object>(_radGridViewPTPayments.Items.Cast<object>()), GetSearchStartIndex(_radGridViewPTPayments));
            }
            else if (_radGridViewPTHistory.Visibility == Visibility.Visible)
            {
                _presenter.DoSearch(new ObservableCollection<object>(_radGridViewPTHistory.Items.Cast<object>()), GetSearchStartIndex(_radGridViewPTHistory));
            }
        }

        /// <summary>
        /// Serves as the search view's go-to action. When no worksheet row has the given number,
        /// the presenter's message text for that number is shown and false is returned.
        /// </summary>
        private bool AttemptGoTo(int num)
        {
            if (!GotoItem(num) && _presenter != null)
            {
                MessageBox.Show(_presenter.InvalidLineItemNumber(num));
                return false;
            }
            return true;
        }

        // Uses the Line Item #.
        bool GotoItem(int itemNo)
        {
            // Returns false when the presenter, its data or the grid is missing. The first row
            // whose LineItemNumber equals itemNo is selected, made current, scrolled into view and
            // focused.
            if (_presenter == null || _presenter.WorksheetData == null || _radGridViewPTWorksheet == null)
                return false;

            // Find row that contains the item
            foreach (var row in _presenter.WorksheetData)
            {
                if (row != null && itemNo == row.LineItemNumber)
                {
                    _radGridViewPTWorksheet.SelectedItem = row;
                    _radGridViewPTWorksheet.CurrentItem = _radGridViewPTWorksheet.SelectedItem;

                    _radGridViewPTWorksheet.ScrollIntoView(_radGridViewPTWorksheet.SelectedItem);

                    _radGridViewPTWorksheet.Focus();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Switching coverage tabs updates the presenter's current coverage first; the ARC base and
        /// ARC tax columns are then shown or hidden from the flags the presenter reports for that
        /// coverage.
        /// </summary>
        private void _tabControlPTCoverages_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            var tabControl = (RadTabControl)sender;

            _presenter.UpdateCurrentCoverage(tabControl.SelectedIndex);

            var gvc = _radGridViewPTWorksheet.Columns;

            gvc["ARCBaseStr"].IsVisible = _presenter.ShowActualReplacementCostColumn;
            gvc["ARCTaxStr"].IsVisible = _presenter.ShowARCTaxColumn;
        }

        #endregion

        #region Events

        /// <summary>
        /// The view model stays in a field until its CloseDialog event fires, and the preview
        /// handler attached here is detached again there.
        /// </summary>
        private void OnShowRecordPayment([NotNull]RecordPaymentsViewModel vm)
        {
            _recordPaymentsViewModel = vm;

            _recordPaymentsViewModel.PrintPreview += PrintLibUI.PrintPreview;
            _recordPaymentsViewModel.CloseDialog += _recordPaymentsViewModel_CloseDialog;

            RecordPaymentsDialog.ShowDialog(_recordPaymentsViewModel, this);
        }

        /// <summary>
        /// The three outcome flags are read before FinalCleanUp runs and before the field is
        /// cleared, since the view model is not used after that. Packaging calls SaveAndSend,
        /// OnSave and DoPackage, in that order. Closing the tracker takes precedence over
        /// closeFromSubmit; a submit that keeps the tracker open sets ResetWorksheetFilterData
        /// inside a callback handed to XactTimer.SetTimeOut with 100 ms, not at once.
        /// </summary>
        private void _recordPaymentsViewModel_CloseDialog()
        {
            _recordPaymentsViewModel.CloseDialog -= _recordPaymentsViewModel_CloseDialog;
            _recordPaymentsViewModel.PrintPreview -= PrintLibUI.PrintPreview;

            bool package = _recordPaymentsViewModel.Package;
            bool closePT = _recordPaymentsViewModel.ClosePaymentTracker;
            bool closeFromSubmit = _recordPaymentsViewModel.CloseFromSubmit;

            _recordPaymentsViewModel.FinalCleanUp();
            _recordPaymentsViewModel = null;

            if (package)
            {
                _presenter.SaveAndSend(false);
                _presenter.OnSave();
                _presenter.DoPackage();
            }
            if (closePT)
            {
                _presenter.OnSaveAndClose(true);
            }
            else if (closeFromSubmit)
            {
                int millisecond = 100;

                Action callback = () =>
                {
                    _presenter.ResetWorksheetFilterData = true;
                };

                XactTimer.SetTimeOut(millisecond, callback);
            }
        }

        /// <summary>
        /// Same flow as record payments, but without the submit path.
        /// </summary>
        private void OnShowALE([NotNull] ALEPaymentViewModel vm)
        {
            _alePaymentViewModel = vm;

            _alePaymentViewModel.CloseDialog += _alePaymentViewModel_CloseDialog;

            ALEPaymentDialog.ShowDialog(this, _alePaymentViewModel);
        }

        private void _alePaymentViewModel_CloseDialog()
        {
            _alePaymentViewModel.CloseDialog -= _alePaymentViewModel_CloseDialog;
            bool package = _alePaymentViewModel.Package;
            bool closePT = _alePaymentViewModel.ClosePaymentTracker;

            _alePaymentViewModel.FinalCleanUp();
            _alePaymentViewModel = null;

            if (package)
            {
                _presenter.SaveAndSend(false);
                _presenter.OnSave();
                _presenter.DoPackage();
            }
            if (closePT)
            {
                _presenter.OnSaveAndClose(true);
            }
        }

        /// <summary>
        /// Both the advance payment request and the coverage info request open an
        /// AdvancePaymentView, owned by this window, for the presenter passed in; only the
        /// presenter differs.
        /// </summary>
        private void OnShowAdvancePayments([NotNull] AdvancePaymentPresenter presenter)
        {
            var view = new AdvancePaymentView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

        private void OnViewCoveragePaymentInfo([NotNull] AdvancePaymentPresenter presenter)
        {
            var view = new AdvancePaymentView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }
        /// <summary>
        /// Shown modally without a call to SetOwner, unlike the advance payment view.
        /// </summary>
        private void OnShowItemAssociationInfo([NotNull] ItemAssocInfoWindowPresenter presenter)
        {
            var view = new ItemAssocInfoWindowView();
            view.Initialize(presenter);
            view.ShowDialog();
        }

        /// <summary>
        /// Builds the RC override dialog. The callback ties the row to callbackRow, and the view
        /// model receives the estimate's state, the amounts from the presenter, the row's ACV and
        /// pending payment, and the two flags. Min is passed before max here, the reverse of this
        /// method's parameter order.
        /// </summary>
        private void OnShowRCOverride([NotNull]PTRow row, [NotNull]RCPaymentCallbackRow callbackRow, string name, double total, double remaining, double deferred, double max, double min, bool showReason, bool ptBenefitsWithinCoverage)
        {
            var callback = RCOverrideDialog.CreateCallback(row, callbackRow);

            var vm = new RCOverrideViewModel();

            vm.Initialize(_presenter.PTInfo.EstData.Xm8State, total, remaining, min, max, row.ACV, row.PendPay, showReason, ptBenefitsWithinCoverage, callback);

            RCOverrideDialog.ShowDialog(this, name, vm);
        }

        private void OnShowReIssuePayment(Action<string, DateTime, string, PTPayRow> okCallback, PTPayRow ptPayRow)
        {
            RecutPaymentDialog.ShowDialog(okCallback, ptPayRow, this);

        }

        /// <summary>
        /// The preview form is disposed by the using block after its modal ShowDialog returns.
        /// </summary>
        private void ShowPaymentPreview(Ixrerio.Interface.ITables.IXm8State xm8State, string fileName, string reportDesc, bool saveAsPriv)
        {
            using (var frmPreview = new FrmPreview())
            {
                frmPreview.Init(xm8State, fileName, reportDesc, saveAsPriv);
                frmPreview.ShowDialog(this);
            }
        }

        /// <summary>
        /// The UI state is saved only when the view closes with a true result.
        /// </summary>
        private void EventCloseView(bool dialogResult)
        {
            if (dialogResult)
            {
                SaveUIState();
            }
        }


        private void PayRCBenefits()
        {
            PayRCBenefitsForSelectedRows();
        }

        /// <summary>
        /// Works like PayRCBenefitsForSelectedRows but for every PTRow in the grid's Items, since
        /// paying all benefits can change any row.
        /// </summary>
        private void AfterPayAllRCBenefits()
        {
            //list of all PT rows. EditItems is necessary to commit some of the operations in ViewModel. SIR 23756
            foreach (var item in _radGridViewPTWorksheet.Items)
            {
                if (item is PTRow)
                {
                    var row = item as PTRow;
                    _radGridViewPTWorksheet.Items.EditItem(row);
                    _radGridViewPTWorksheet.Items.CommitEdit();
                }
            }

            _radGridViewPTWorksheet.CalculateAggregates();
        }

        private void ViewItemAssociationInfo()
        {
            var items = _radGridViewPTWorksheet.SelectedItems;

            _presenter.ItemAssociationInfo(items);
        }
        
        /// <summary>
        /// Passes only the current SelectedItem, which can be null, rather than the whole
        /// selection.
        /// </summary>
        private void OverrideDeferredAmount()
        {
            var row = _radGridViewPTWorksheet.SelectedItem;

            _presenter.DoDefOverride(row);
        }

        private void OnPrintWorksheet()
        {
            DoPrintWorksheet();
        }

        private void ShowSearchDialog()
        {
            DoSearch();
        }

        /// <summary>
        /// Widths and visibility are reset from the presenter before the header layout is
        /// recomputed, because that layout reads the column widths.
        /// </summary>
        private void RestoreColumnDefaults()
        {
            SetColumnWidths();
            SetDefaultColumnVisibilities();
            SetGroupHeaderRowTitleWidth();
        }

        /// <summary>
        /// Hides the column named in the command parameter and lays out the group headers again,
        /// since the columns after it move left.
        /// </summary>
        private void HideThisColumn(string columnUniqueName)
        {
            GridViewColumnCollection gvc = _radGridViewPTWorksheet.Columns;

            gvc[columnUniqueName].IsVisible = false;
            SetGroupHeaderRowTitleWidth();
        }

        /// <summary>
        /// Restores the header text from the command parameter when the header is a TextBlock, then
        /// shows the column and lays out the group headers again.
        /// </summary>
        private void ShowThisColumn(string columnUniqueName, string columnHeaderText)
        {
            GridViewColumnCollection gvc = _radGridViewPTWorksheet.Columns;

            GridViewColumn gvcVisible = gvc[columnUniqueName];

            if (gvcVisible.Header is TextBlock)
            {
                var header = gvcVisible.Header as TextBlock;
                header.Text = columnHeaderText;
            }

            gvcVisible.IsVisible = true;
            SetGroupHeaderRowTitleWidth();
        }


        /// <summary>
        /// Flips the menu's check state and applies it to the group footers. The footers take
        /// effect only after the grid has updated, so the header values and widths are refreshed
        /// from a one-shot timer that fires 50 ms later on the dispatcher.
        /// </summary>
        private void ShowSubtotals()
        {
            this._radMenuItemPTWorksheetShowSubtotalOptions.IsChecked = !this._radMenuItemPTWorksheetShowSubtotalOptions.IsChecked;
            ShowSubtotals(this._radMenuItemPTWorksheetShowSubtotalOptions.IsChecked); 

            // SIR 24188
            // Since this is called before the Grid is updated, ShowGroupFooters doesn't have any effect,
            // so a dispatcher has to be used to wait for the grid.

            this._onShowSubTotalsTimer = new DispatcherTimer();
            this._onShowSubTotalsTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
            this._onShowSubTotalsTimer.Tick += _onShowSubTotalsTimer_Tick;
            this._onShowSubTotalsTimer.Start();
        }

        /// <summary>
        /// Stops and detaches the timer so it fires only once, then recomputes the values of every
        /// header row and the header layout.
        /// </summary>
        void _onShowSubTotalsTimer_Tick(object sender, EventArgs e)
        {
            _onShowSubTotalsTimer.Stop();
            _onShowSubTotalsTimer.Tick -= _onShowSubTotalsTimer_Tick;
            _onShowSubTotalsTimer = null;

            var ghRows = this._radGridViewPTWorksheet.ChildrenOfType<GroupHeaderRow>();

            if (ghRows != null && ghRows.Count() > 0)
            {
                foreach (var ghRow in ghRows)
                {
                    SetGroupHeaderValues(ghRow);
                }
            }

            SetGroupHeaderRowTitleWidth();
        }

        private void CollapseAll()
        {
            CollapseAllGroupings();
        }

        private void ExpandAll()
        {
            ExpandAllGroupings();
        }

        /// <summary>
        /// Keeps the search presenter so its close handler can detach the same handlers. Its found
        /// events select rows in the matching grid, and its go-to action is AttemptGoTo. The dialog
        /// is modal.
        /// </summary>
        private void ShowSearch([NotNull] PaymentTrackerSearchPresenter presenter)
        {
            var view = new SearchView();

            _searchPresenter = presenter;
            _searchPresenter.SearchWorksheetFound += SearchWorksheetFound;
            _searchPresenter.SearchPaymentsFound += SearchPaymentsFound;
            _searchPresenter.SearchHistoryFound += SearchHistoryFound;
            _searchPresenter.ShowInfoMessage += ShowInfoMessage;
            _searchPresenter.CloseDialog += _searchPresenter_CloseDialog;

            view.Initialize(presenter);
            view.GoToItemAction = AttemptGoTo;
            view.ShowDialog();
        }

        /// <summary>
        /// Copies the list of searches to the form presenter before detaching the handlers attached
        /// in ShowSearch.
        /// </summary>
        private void _searchPresenter_CloseDialog()
        {
            _presenter.PreviousSearches = _searchPresenter.Searches;

            _searchPresenter.SearchWorksheetFound -= SearchWorksheetFound;
            _searchPresenter.SearchPaymentsFound -= SearchPaymentsFound;
            _searchPresenter.SearchHistoryFound -= SearchHistoryFound;
            _searchPresenter.ShowInfoMessage -= ShowInfoMessage;
            _searchPresenter.CloseDialog -= _searchPresenter_CloseDialog;
        }

        /// <summary>
        /// Same pattern as search: the log presenter is kept so its close handler can detach itself
        /// when the dialog reports closing.
        /// </summary>
        private void ShowExcelImportLog([NotNull]PaymentTrackerLogFormPresenter presenter)
        {
            var view = new LogFormView();

            _logFormPresenter = presenter;
            _logFormPresenter.CloseDialog += _logFormPresenter_CloseDialog;

            view.Initialize(presenter);
            view.ShowDialog();
        }

        void _logFormPresenter_CloseDialog()
        {
            _logFormPresenter.CloseDialog -= _logFormPresenter_CloseDialog;
        }

        private void ShowInfoMessage(string message, MessageBoxModel.MessageBoxDialogClosed callback)
        {
            MessageBoxNew.Info(this, message, callback);
        }
        private void ShowWarningMessage(string message, MessageBoxModel.MessageBoxDialogClosed callback)
        {
            MessageBoxNew.Warning(this, message, callback);
        }

        /// <summary>
        /// Each grid scrolls to a column of its own when a match is found: description, payment
        /// type or header description.
        /// </summary>
        private void SearchWorksheetFound(int selectedItemIndex)
        {
            SearchFound(_radGridViewPTWorksheet, selectedItemIndex, _colPTDescription);
        }

        private void SearchPaymentsFound(int selectedItemIndex)
        {
            SearchFound(_radGridViewPTPayments, selectedItemIndex, _colPTPaymentsPaymentType);
        }

        private void SearchHistoryFound(int selectedItemIndex)
        {
            SearchFound(_radGridViewPTHistory, selectedItemIndex, _colPTHeaderDescription);
        }

        /// <summary>
        /// Selects the item at the found index in Items, reads the index back from the selection,
        /// and scrolls that row and the given column into view.
        /// </summary>
        private void SearchFound(RadGridView grid, int selectedItemIndex, GridViewDataColumn column)
        {
            grid.SelectedItem = grid.Items[selectedItemIndex];
            int index = grid.Items.IndexOf(grid.SelectedItem);
            grid.ScrollIndexIntoView(index, column);
        }

        /// <summary>
        /// The upload and Excel buttons depend on whether the worksheet tab is selected. The upload
        /// button's enabled state is updated last, once both tab flags reflect the new tab.
        /// </summary>
        private void _tabControlPTGrids_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            var worksheetTabSelected = _tabItemPTWorksheet.IsSelected;

            _presenter.SetUploadButtonVisibility(worksheetTabSelected);

            _presenter.SetExcelButtonsVisibility(worksheetTabSelected);

            _presenter.PaymentsTabIsSelected = _tabItemPTPayments.IsSelected;
            _presenter.HistoryTabIsSelected = _tabItemPTHistory.IsSelected;
            _presenter.SetUploadButtonEnabled();
        }

        private void SetColumnHeader(RadGridView grid, string columnUniqueName, string header)
        {
            if (grid != null && grid.Columns != null && grid.Columns[columnUniqueName] != null)
            {
                grid.Columns[columnUniqueName].Header = header;
            }
        }

        /// <summary>
        /// Stops the user from removing the base grouping: removing a plain GroupDescriptor whose
        /// member equals _groupBy is cancelled. Other descriptors, such as one added by dragging a
        /// header into the group panel, can be removed. The exact type check means a descriptor of
        /// a derived type is never cancelled.
        /// </summary>
        private void _radGridViewPTWorksheet_Grouping(object sender, GridViewGroupingEventArgs e)
        {
            if (e.Action == GroupingEventAction.Remove && e.GroupDescriptor != null && e.GroupDescriptor.GetType() == typeof(GroupDescriptor))
            {
                GroupDescriptor groupDescriptor = e.GroupDescriptor as GroupDescriptor;

                if (groupDescriptor.Member == _groupBy)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The file dialogs belong to the presenter; this view only shows them with itself as
        /// owner. The export button below does the same.
        /// </summary>
        private void _btnPTExcelImport_Click(object sender, RoutedEventArgs e)
        {
            _presenter.ExcelImportOpenFileDialog.ShowDialog(this);
        }

        private void _btnPTExcelExport_Click(object sender, RoutedEventArgs e)
        {
            _presenter.ExcelExportSaveFileDialog.ShowDialog(this);
        }

        /// <summary>
        /// Makes the clicked row the only selection and focuses it, then runs the receipt command
        /// with a null parameter, so the command works from that selection.
        /// </summary>
        void QtyColumnButton_Click(object sender, RoutedEventArgs e)
        {
            UnselectAll();

            FrameworkElement row = e.OriginalSource as FrameworkElement;
            var gvr = row.ParentOfType<GridViewRow>();

            if (gvr != null)
            {
                gvr.IsSelected = true;
                gvr.Focus();
            }

            _presenter.ShowReceiptSLCommand.Execute(null);
        }

        /// <summary>
        /// Runs for each row as it loads and skips the header row. It finds the ARC with tax cell
        /// and sets its color from the row's data.
        /// </summary>
        private void _radGridViewPTWorksheet_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            if (e.Row != null && !(e.Row is Telerik.Windows.Controls.GridView.GridViewHeaderRow))
            {
                var cell = e.Row.Cells.FirstOrDefault(delegate(GridViewCellBase c) { return c.Column.UniqueName == "ActRepCostStr"; });

                if (cell is GridViewCell)
                {
                    var ptRow = e.DataElement as PTRow;
                    SetActualReplacementCostWithTaxStyle((GridViewCell)cell, ptRow);
                }
            }
        }

        /// <summary>
        /// Green marks an excess payment on a row that is neither deleted nor a direct replacement.
        /// Every other case sets black explicitly, so a cell never keeps green once its data no
        /// longer calls for it.
        /// </summary>
        void SetActualReplacementCostWithTaxStyle(GridViewCell cell, PTRow ptRow)
        {
            if (ptRow != null && ptRow.ExcessPayment && ptRow.Deleted == false && ptRow.IsDirectReplacement == false && cell != null)
            {
                cell.Foreground = new SolidColorBrush(Colors.Green);
            }
            else if (cell != null)
            {
                cell.Foreground = new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Header aggregates show only while the group is collapsed. After the change, the layout
        /// and the values of this header are refreshed.
        /// </summary>
        private void _radGridViewPTWorksheet_GroupRowIsExpandedChanged(object sender, GroupRowEventArgs e)
        {
            if (e.Row is GroupHeaderRow)
            {
                var ghRow = e.Row as GroupHeaderRow;

                if (ghRow != null)
                {
                    ghRow.ShowGroupHeaderColumnAggregates = !ghRow.IsExpanded;
                }

                SetGroupHeaderRowTitleWidth();
                SetGroupHeaderValues(ghRow);
            }
        }

        /// <summary>
        /// Recomputes a header's totals and check states from the group's non-deleted PTRows. ARC
        /// and ARC with tax are sums. The tax box shows the first row's ARCTax times 100 when every
        /// row shares that rate, else 0: rates 0.08 and 0.08 show 8, rates 0.08 and 0.07 show 0.
        /// The check boxes are set while _settingGroupHeaderCheckBoxes is true, so their handlers
        /// do nothing.
        /// </summary>
        private void SetGroupHeaderValues(GroupHeaderRow ghRow)
        {
            if (ghRow == null || ghRow.Group == null)
                return;

            double arcAmount = 0;
            double arcTax = 0;
            bool salesTaxIsMatching = true;
            double acrWithTax = 0;

            // Both tri-state flags start true and can only fall to false, so a group with no
            // non-deleted rows shows both boxes checked.
            bool? allSelected = true;
            bool hasCanUseGroup = false;

            // An expanded group never enables its partial check box; in a collapsed group any row
            // that cannot be partial disables it.
            bool canPartial = !(ghRow.IsExpanded);
            bool? allPartial = true;

            bool taxFirstSet = true;

            if (ghRow != null && ghRow.Group != null)
            {
                foreach (var item in ghRow.Group.Items)
                {
                    if (item is PTRow)
                    {
                        var ptRow = item as PTRow;

                        if (ptRow.Deleted == false)
                        {
                            arcAmount += ptRow.ARCBase;

                            // taxFirstSet means no row has been counted yet: the first non-deleted
                            // row sets the reference rate, and each later row is compared with it.
                            if (taxFirstSet == true)
                            {
                                arcTax = ptRow.ARCTax;
                                taxFirstSet = false;
                            }
                            else if (arcTax != ptRow.ARCTax)
                            {
                                salesTaxIsMatching = false;
                            }

                            acrWithTax += ptRow.ActRepCost;

                            if (ptRow.Selected == false)
                            {
                                allSelected = false;
                            }

                            if (ptRow.CanUseGroup == true)
                            {
                                hasCanUseGroup = true;
                            }

                            if (ptRow.Partial == false)
                            {
                                allPartial = false;
                            }

                            if (ptRow.CanBePartial == false)
                            {
                                canPartial = false;
                            }
                        }
                    }
                }
            }

            var numberBoxes = ghRow.ChildrenOfType<NumberBoxWPF>();

            if (numberBoxes != null && numberBoxes.Count() > 0)
            {
                foreach (var numberBox in numberBoxes)
                {
                    if ((string)numberBox.Tag == "GroupHeaderRowARCNumberBox")
                    {
                        numberBox.DoubleVal = arcAmount;
                    }
                    else if ((string)numberBox.Tag == "GroupHeaderRowSalesTaxNumberBox")
                    {
                        if (salesTaxIsMatching == false)
                        {
                            numberBox.DoubleVal = 0;
                        }
                        else
                        {
                            numberBox.DoubleVal = arcTax * 100;
                        }
                    }
                    else if ((string)numberBox.Tag == "GroupHeaderRowARCWithTaxNumberBox")
                    {
                        numberBox.DoubleVal = acrWithTax;
                    }
                }
            }

            var checkBoxes = ghRow.ChildrenOfType<CheckBox>();

            if (checkBoxes != null && checkBoxes.Count() > 0)
            {
                foreach (var checkBox in checkBoxes)
                {
                    if (checkBox.Name == "GroupHeaderRowGroupCheckbox")
                    {
                        // The group box is enabled when at least one non-deleted row can use
                        // grouping.
                        checkBox.IsEnabled = hasCanUseGroup;
                        _settingGroupHeaderCheckBoxes = true;
                        // The finally block clears the guard even when setting IsChecked throws
                        // inside a handler, so later user clicks are not ignored.
                        try
                        {
                            checkBox.IsChecked = allSelected;
                        }
                        finally
                        {
                            _settingGroupHeaderCheckBoxes = false;
                        }
                    }
                    else if (checkBox.Name == "GroupHeaderRowPartialCheckbox")
                    {
                        checkBox.IsEnabled = canPartial;
                        _settingGroupHeaderCheckBoxes = true;
                        try
                        {
                            checkBox.IsChecked = allPartial;
                        }
                        finally
                        {
                            _settingGroupHeaderCheckBoxes = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For the three ARC columns an empty edit is replaced by "0" and accepted, so clearing a
        /// cell commits zero rather than failing validation.
        /// </summary>
        private void _radGridViewPTWorksheet_CellValidating(object sender, GridViewCellValidatingEventArgs e)
        {
            if (e.Cell.Column.UniqueName == "ARCBaseStr" || e.Cell.Column.UniqueName == "ARCTaxStr" || e.Cell.Column.UniqueName == "ActRepCostStr")
            {
                if (e.NewValue.ToString().Length == 0)
                {
                    ((TextBox)e.EditingElement).Text = "0";
                    e.IsValid = true;
                }
            }
        }

        /// <summary>
        /// The Checked and Unchecked handlers of both header boxes pass the new state on to the two
        /// methods below.
        /// </summary>
        private void GroupHeaderRowGroupCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            DoGroupCheckboxesForGroup(e, true);
        }

        private void GroupHeaderRowGroupCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            DoGroupCheckboxesForGroup(e, false);
        }

        private void GroupHeaderRowPartialCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            DoGroupCheckboxesForPartial(e, true);
        }

        private void GroupHeaderRowPartialCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            DoGroupCheckboxesForPartial(e, false);
        }

        /// <summary>
        /// Applies the header's group check to every PTRow in the group, deleted rows included, but
        /// only when at least one row can use grouping. Changes made by SetGroupHeaderValues are
        /// ignored through the guard flag. The group is taken from the check box's DataContext.
        /// </summary>
        private void DoGroupCheckboxesForGroup(RoutedEventArgs e, bool check)
        {
            if (e != null && e.OriginalSource != null && !_settingGroupHeaderCheckBoxes)
            {
                var checkbox = e.OriginalSource as CheckBox;

                if (checkbox != null)
                {
                    var group = checkbox.DataContext as QueryableCollectionViewGroup;

                    if (group != null)
                    {
                        var grpItems = group.Items;

                        if (CanGroup(grpItems))
                        {
                            foreach (var grpItem in grpItems)
                            {
                                var row = grpItem as PTRow;

                                if (row != null)
                                {
                                    row.Selected = check;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the group version but without the CanGroup test: every PTRow in the group
        /// receives the new Partial value.
        /// </summary>
        private void DoGroupCheckboxesForPartial(RoutedEventArgs e, bool check)
        {
            if (e != null && e.OriginalSource != null && !_settingGroupHeaderCheckBoxes)
            {
                var checkbox = e.OriginalSource as CheckBox;

                if (checkbox != null)
                {
                    var group = checkbox.DataContext as QueryableCollectionViewGroup;

                    if (group != null)
                    {
                        var grpItems = group.Items;

                        foreach (var grpItem in grpItems)
                        {
                            var row = grpItem as PTRow;

                            if (row != null)
                            {
                                row.Partial = check;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any PTRow in the items can use grouping; an empty collection, or
        /// one without PTRows, gives false.
        /// </summary>
        bool CanGroup(ReadOnlyObservableCollection<object> items)
        {
            foreach (var item in items)
            {
                var row = item as PTRow;

                if (row != null && row.CanUseGroup)
                {
                    return true;
                }
            }

            return false;
        }

        bool AllGroupSelect(ReadOnlyObservableCollection<object> items)
        {
            foreach (var item in items)
            {
                var row = item as PTRow;

                if (row.PTAct.GroupReceiptID < 0 && row.Selected == false && row.Deleted == false && row.IsDirectReplacement == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps the header boxes aligned with the columns while the user drags a column edge.
        /// </summary>
        private void _radGridViewPTWorksheet_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            SetGroupHeaderRowTitleWidth();
        }

        /// <summary>
        /// Each of the three GotFocus handlers stores the box's value on entry, so its LostFocus
        /// handler can tell whether the user changed it.
        /// </summary>
        private void GroupHeaderRowARCNumberBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var numberBox = sender as NumberBoxWPF;

                if (numberBox != null)
                {
                    _groupHeaderRowARC = numberBox.DoubleVal;
                }
            }
        }

        /// <summary>
        /// When the value differs from the one stored on GotFocus, the new ARC base goes to the
        /// presenter for the whole group. The result is OR-ed into Changed, so a rejected edit
        /// never clears it. Each row's ARC is then invalidated, one row goes through EditItem and
        /// CommitEdit so the grid refreshes, the aggregates are recalculated, and the header values
        /// are read back from the rows.
        /// </summary>
        private void GroupHeaderRowARCNumberBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var numberBox = sender as NumberBoxWPF;

                if (numberBox != null)
                {
                    double newValue = numberBox.DoubleVal;

                    if (_groupHeaderRowARC != newValue)
                    {
                        var group = numberBox.DataContext as QueryableCollectionViewGroup;

                        if (group != null)
                        {
                            var grpItems = group.Items;

                            // The presenter's return value can set Changed, but a group edit it
                            // rejects leaves a Changed flag set earlier as it was.
                            _presenter.Changed |= _presenter.SetARCBase(grpItems, newValue);

                            InvalidateARCs(grpItems);

                            foreach (var grpItem in grpItems)
                            {
                                if (grpItem is PTRow)
                                {
                                    var row = grpItem as PTRow;
                                    // Only the first PTRow is put into edit mode; the break leaves
                                    // the loop after it, and CommitEdit below commits that single
                                    // edit.
                                    _radGridViewPTWorksheet.Items.EditItem(row);
                                    break;
                                }
                            }
                            _radGridViewPTWorksheet.Items.CommitEdit();
                            _radGridViewPTWorksheet.CalculateAggregates();

                            var ghRow = numberBox.ParentOfType<GroupHeaderRow>();

                            if (ghRow != null)
                            {
                                SetGroupHeaderValues(ghRow);
                            }
                        }
                    }
                }
            }
        }

        private void GroupHeaderRowSalesTaxNumberBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var numberBox = sender as NumberBoxWPF;

                if (numberBox != null)
                {
                    _groupHeaderRowARCTax = numberBox.DoubleVal;
                }
            }
        }

        /// <summary>
        /// Same flow as the ARC box, sending the group's tax value to SetARCTax.
        /// </summary>
        private void GroupHeaderRowSalesTaxNumberBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var numberBox = sender as NumberBoxWPF;

                if (numberBox != null)
                {
                    double newValue = numberBox.DoubleVal;

                    if (_groupHeaderRowARCTax != newValue)
                    {
                        var group = numberBox.DataContext as QueryableCollectionViewGroup;

                        if (group != null)
                        {
                            var grpItems = group.Items;

                            _presenter.Changed |= _presenter.SetARCTax(grpItems, newValue);

                            InvalidateARCs(grpItems);

                            foreach (var grpItem in grpItems)
                            {
                                if (grpItem is PTRow)
                                {
                                    var row = grpItem as PTRow;
                                    _radGridViewPTWorksheet.Items.EditItem(row);
                                    break;
                                }
                            }
                            _radGridViewPTWorksheet.Items.CommitEdit();
                            _radGridViewPTWorksheet.CalculateAggregates();

                            var ghRow = numberBox.ParentOfType<GroupHeaderRow>();

                            if (ghRow != null)
                            {
                                SetGroupHeaderValues(ghRow);
                            }
                        }
                    }
                }
            }
        }

        private void GroupHeaderRowARCWithTaxNumberBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var numberBox = sender as NumberBoxWPF;

                if (numberBox != null)
                {
                    _groupHeaderRowARCWithTax = numberBox.DoubleVal;
                }
            }
        }

        /// <summary>
        /// Same flow again, sending the group's ARC with tax value to SetActualReplacementCost.
        /// </summary>
        private void GroupHeaderRowARCWithTaxNumberBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var numberBox = sender as NumberBoxWPF;

                if (numberBox != null)
                {
                    double newValue = numberBox.DoubleVal;

                    if (_groupHeaderRowARCWithTax != newValue)
                    {
                        var group = numberBox.DataContext as QueryableCollectionViewGroup;

                        if (group != null)
                        {
                            var grpItems = group.Items;

                            _presenter.Changed |= _presenter.SetActualReplacementCost(grpItems, newValue);

                            InvalidateARCs(grpItems);

                            foreach (var grpItem in grpItems)
                            {
                                if (grpItem is PTRow)
                                {
                                    var row = grpItem as PTRow;
                                    _radGridViewPTWorksheet.Items.EditItem(row);
                                    break;
                                }
                            }
                            _radGridViewPTWorksheet.Items.CommitEdit();
                            _radGridViewPTWorksheet.CalculateAggregates();

                            var ghRow = numberBox.ParentOfType<GroupHeaderRow>();

                            if (ghRow != null)
                            {
                                SetGroupHeaderValues(ghRow);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls InvalidateARC on each PTRow in the items; other items are skipped.
        /// </summary>
        private void InvalidateARCs(ReadOnlyObservableCollection<object> items)
        {
            foreach (var item in items)
            {
                if (item is PTRow)
                {
                    var row = item as PTRow;
                    row.InvalidateARC();
                }
            }
        }

        /// <summary>
        /// Each filter handler makes sure the matching presenter flag is true and then sets
        /// ResetWorksheetFilterData, the same flag the record payments close path sets after a
        /// submit.
        /// </summary>
        private void _cbFilterRemainingRCBenefits_Checked(object sender, RoutedEventArgs e)
        {
            if (_presenter.ButtonFilterRCBenefitsRemainingIsChecked == false)
                _presenter.ButtonFilterRCBenefitsRemainingIsChecked = true;

            _presenter.ResetWorksheetFilterData = true;
        }

        private void _cbFilterAll_Checked(object sender, RoutedEventArgs e)
        {
            if (_presenter.ButtonFilterAllIsChecked == false)
                _presenter.ButtonFilterAllIsChecked = true;

            _presenter.ResetWorksheetFilterData = true;
        }

        private void _cbFilterPending_Checked(object sender, RoutedEventArgs e)
        {
            if (_presenter.ButtonFilterPendingIsChecked == false)
                _presenter.ButtonFilterPendingIsChecked = true;

            _presenter.ResetWorksheetFilterData = true;
        }
        #endregion

        private void _radGridViewPTWorksheet_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void _radGridViewPTPayments_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void _radGridViewPTHistory_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void _gridPTSummary_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void _gridSummaryPTSaveAndSend_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void _tabControlPTCoverages_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void _tabControlPTGrids_MouseMove(object sender, MouseEventArgs e)
        {

        }
    }
}
