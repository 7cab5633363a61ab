/*
 * Runs the payment tracker dialog. It wraps a PaymentTrackerModel built from the form model's
 * estimate data and exposes most of that model's state as pass-through properties for binding, and
 * it forwards the model's property changes through OnChange. User actions arrive as RelayCommands
 * or public methods: simple ones only raise a view event, while data-changing ones call into
 * PaymentTrackerModel or PTInfo, set Changed and refresh the coverage data. Secondary windows
 * (receipts, grouping tool, record payments, advance and ALE payments, search, Excel log) are
 * built here as view models or presenters and passed to the view through events, with callbacks
 * that bring their results back. Closing goes through CloseView, which reports the dialog result,
 * removes the message subscriptions taken in the constructor and copies state back to the form
 * model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;

using Microsoft.Win32;
using Core.Busi;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Rpt.DataParse.PaymentTracker;
using Ixrerio.Data.Res;
using Ixrerio.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;

namespace Ixrerio.MP.Proj.Presenter.PaymentTracker {
	/// <summary>
	/// Dialog presenter over PaymentTrackerFormModel. The form model passed in is kept as _model
	/// for estimate data, state, start time and the dialog result, while the PaymentTrackerModel
	/// created in the constructor holds all grid, column, summary and menu state.
	/// </summary>
	public class PaymentTrackerFormPresenter : PresenterDialog<PaymentTrackerFormModel> {
		/// <summary>
		/// Raised by OnSave after the model's old payment tracker state has been updated but before
		/// Changed is cleared, so handlers still see Changed as true while they run.
		/// </summary>
		public event EventHandler SaveEvent;
		/// <summary>
		/// Raised by DoPackage with the form model; the advance payment flow raises it after saving
		/// when the advance payment presenter asks for a package.
		/// </summary>
		public event PackageDelegate PackageEvent;

		#region Properties & Variables

		/// <summary>
		/// CloseView invokes this with _model.DialogAccepted, which is true after the
		/// save-and-close paths and false after CancelAndClose.
		/// </summary>
		public delegate void DelegateCloseView(bool dialogResult);
		public delegate void PackageDelegate(PaymentTrackerFormModel paymentTrackerFormModel);

		/// <summary>
		/// Holds the exporter only while an export is running: it is created in the save dialog's
		/// FileOk handler and set back to null in the completion handler after that handler is
		/// detached.
		/// </summary>
		private ExcelImportExport _export;
		/// <summary>
		/// Holds the importer only while an import is running, following the same create-in-FileOk,
		/// clear-on-completion pattern as _export.
		/// </summary>
		private ExcelImportExport _import;
		/// <summary>
		/// Search history handed to every PaymentTrackerSearchPresenter that DoSearch creates, so
		/// earlier search terms stay available across searches for the lifetime of this presenter;
		/// PreviousSearches can replace the whole collection.
		/// </summary>
		private ObservableCollection<string> _previousSearches = new ObservableCollection<string>();

		#region Strings

		/// <summary>
		/// Returns the resource message formatted with the given number; the number is not checked
		/// here.
		/// </summary>
		[NotNull]
		public string InvalidLineItemNumber(int num) {
			return RS.PMT_TRACKER_INVALID_LINE_ITEM_NUMBER(
				num);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Created and initialized once in the constructor. Nearly every property below reads or
		/// writes through it, so nothing may touch those properties before the constructor has
		/// assigned it.
		/// </summary>
		[NotNull]
		public PaymentTrackerModel PaymentTrackerModel { get; private set; }

		/// <summary>
		/// Shortcut to the model's PTInfo; the receipt, grouping tool, Excel and group payment code
		/// all work on this object.
		/// </summary>
		[NotNull]
		public PTInfo PTInfo { get { return PaymentTrackerModel.PTInfo; } }

		/// <summary>
		/// Unlike IsBusy, WaitingOnData raises a change notification on every assignment, even when
		/// the value is the same.
		/// </summary>
		bool _waitingOnData = false;
		public bool WaitingOnData {
			get { return _waitingOnData; }
			set {
				_waitingOnData = value;
				OnChange("WaitingOnData");
			}
		}

		/// <summary>
		/// IsBusy returns early when the value is unchanged, so repeated assignments of true raise
		/// a single notification. Many flows set it true when a child window opens and rely on that
		/// window's OK or cancel callback to set it false again.
		/// </summary>
		bool _isbusy;
		public bool IsBusy {
			get { return _isbusy; }
			set {
				if (_isbusy == value) { return; }

				_isbusy = value;
				OnChange("IsBusy");
			}
		}

		/// <summary>
		/// Stored on the model. Data-changing callbacks in this class set it to true, OnSave sets
		/// it to false, and PromptOnCancel reads it to decide whether closing needs a confirmation.
		/// </summary>
		public bool Changed {
			get { return PaymentTrackerModel.Changed; }
			set { PaymentTrackerModel.Changed = value; }
		}

		/// <summary>
		/// Passed on to the receipt view model, the grouping tool and the RC override dialog.
		/// </summary>
		public bool PTBenefitsWithinCoverage { get { return PaymentTrackerModel.PTBenefitsWithinCoverage; } }
		
		#region InsuredContactInfo
		/// <summary>
		/// Contact and estimate values are read straight from the model on every access and may be
		/// null; nothing here supplies a default.
		/// </summary>
		[CanBeNull]
		public string InsuredName { get { return PaymentTrackerModel.InsuredName; } }
		[CanBeNull]
		public string PropertyAddress { get { return PaymentTrackerModel.PropertyAddress; } }
		[CanBeNull]
		public string Phone { get { return PaymentTrackerModel.Phone; } }
		#endregion

		#region EstimateData
		[CanBeNull]
		public string ClaimNumber { get { return PaymentTrackerModel.ClaimNumber; } }
		[CanBeNull]
		public string PolicyNumber { get { return PaymentTrackerModel.PolicyNumber; } }
		[CanBeNull]
		public string Date { get { return PaymentTrackerModel.Date; } }
		[CanBeNull]
		public List<PTCoverageData> Coverages { get { return PaymentTrackerModel.Coverages; } }
		#endregion

		#region Amounts

		/// <summary>
		/// Amount data for the coverage the model currently shows; it may be null and is read fresh
		/// on each access.
		/// </summary>
		[CanBeNull]
		public CovData CoverageData { get { return PaymentTrackerModel.CoverageData; } }
		[CanBeNull]
		public string CoverageName { get { return PaymentTrackerModel.CoverageName; } }
		[CanBeNull]
		public WorksheetAmounts WorksheetAmounts { get { return PaymentTrackerModel.WorksheetAmounts; } }

		#endregion

		/// <summary>
		/// Rows of the current coverage as the grid shows them. Several callbacks below loop over
		/// this collection and suspend its notifications while they change many rows at once.
		/// </summary>
		[CanBeNull]
		public BatchObservableCollection<PTRow> WorksheetData { get { return PaymentTrackerModel.WorksheetData; } }

		[NotNull]
		public string GroupBy { get { return PaymentTrackerModel.GroupBy; } }

		[NotNull]
		public string GroupByDisplayContent { get { return PaymentTrackerModel.GroupByDisplayContent; } }

		[CanBeNull]
		public ObservableCollection<PTPayRow> PaymentData { get { return PaymentTrackerModel.PaymentData; } }

		[CanBeNull]
		public ObservableCollection<PTHistRow> HistoryData { get { return PaymentTrackerModel.HistoryData; } }

		/// <summary>
		/// Set by the view. OnShowReceiptSL does nothing while it is null, and GetSelectedActRowID
		/// returns -1 in that case.
		/// </summary>
		[CanBeNull]
		public PTRow SelectedRow { get; set; }

		#region Show Columns

		/// <summary>
		/// These flags are read-only pass-throughs with no setters. The view changes column state
		/// only through the width and IsVisible setters below, the ShowThisColumn and
		/// HideThisColumn events, or RestoreColumnDefaults, which makes the model recompute them.
		/// </summary>
		public bool ShowACVEstimateAmount { get { return PaymentTrackerModel.ShowACVEstimateAmount; } }
		public bool ShowACVBaseServiceCharges { get { return PaymentTrackerModel.ShowACVBaseServiceCharges; } }
		public bool ShowACVOverheadAndProfit { get { return PaymentTrackerModel.ShowACVOverheadAndProfit; } }
		public bool ShowACVTaxes { get { return PaymentTrackerModel.ShowACVTaxes; } }
		public bool ShowACVPermitsAndFees { get { return PaymentTrackerModel.ShowACVPermitsAndFees; } }
		public bool ShowACVLessRecoverableDepreciation { get { return PaymentTrackerModel.ShowACVLessRecoverableDepreciation; } }
		public bool ShowACVLessNonRecoverableDepreciation { get { return PaymentTrackerModel.ShowACVLessNonRecoverableDepreciation; } }
		public bool ShowACVACVSubtotal { get { return PaymentTrackerModel.ShowACVACVSubtotal; } }
		public bool ShowACVSettlementFactor { get { return PaymentTrackerModel.ShowACVSettlementFactor; } }
		public bool ShowACVLessInsuranceToValue { get { return PaymentTrackerModel.ShowACVLessInsuranceToValue; } }
		public bool ShowRCVLessInsuranceToValue { get { return PaymentTrackerModel.ShowRCVLessInsuranceToValue; } }
		public bool ShowACVLessDeductible { get { return PaymentTrackerModel.ShowACVLessDeductible; } }
		public bool ShowACVLessAmountOverLimit { get { return PaymentTrackerModel.ShowACVLessAmountOverLimit; } }
		public bool ShowRCVLessAmountOverLimit { get { return PaymentTrackerModel.ShowRCVLessAmountOverLimit; } }
		public bool ShowACVLessSalvageRetainedByInsured { get { return PaymentTrackerModel.ShowACVLessSalvageRetainedByInsured; } }
		public bool ShowACVLessDirectReplacement { get { return PaymentTrackerModel.ShowACVLessDirectReplacement; } }
		public bool ShowACVLessRCBenefitsOverpayment { get { return PaymentTrackerModel.ShowACVLessRCBenefitsOverpayment; } }
		public bool ShowNotesColumn { get { return PaymentTrackerModel.ShowNotesColumn; } }
		public bool ShowCategoryColumn { get { return PaymentTrackerModel.ShowCategoryColumn; } }
		public bool CanUserShowSupplementColumn { get { return PaymentTrackerModel.CanUserShowSupplementColumn; } }
		public bool ShowSupplementColumn { get { return PaymentTrackerModel.ShowSupplementColumn; } }
		public bool CanUserShowSublimitColumn { get { return PaymentTrackerModel.CanUserShowSublimitColumn; } }
		public bool ShowSublimitColumn { get { return PaymentTrackerModel.ShowSublimitColumn; } }
		public bool CanUserShowQuantityColumn { get { return PaymentTrackerModel.CanUserShowQuantityColumn; } }
		public bool ShowQuantityColumn { get { return PaymentTrackerModel.ShowQuantityColumn; } }
		public bool CanUserShowEstimateAmountColumn { get { return PaymentTrackerModel.CanUserShowEstimateAmountColumn; } }
		public bool ShowEstimateAmountColumn { get { return PaymentTrackerModel.ShowEstimateAmountColumn; } }
		public bool CanUserShowBSCColumn { get { return PaymentTrackerModel.CanUserShowBSCColumn; } }
		public bool ShowBSCColumn { get { return PaymentTrackerModel.ShowBSCColumn; } }
		public bool CanUserShowAddOnColumn { get { return PaymentTrackerModel.CanUserShowAddOnColumn; } }
		public bool ShowAddOnColumn { get { return PaymentTrackerModel.ShowAddOnColumn; } }
		public bool CanUserShowSalesTaxColumn { get { return PaymentTrackerModel.CanUserShowSalesTaxColumn; } }
		public bool ShowSalesTaxColumn { get { return PaymentTrackerModel.ShowSalesTaxColumn; } }
		public bool ShowReplacementCostTotalColumn { get { return PaymentTrackerModel.ShowReplacementCostTotalColumn; } }
		public bool CanUserShowRecoverableDepreicationColumn { get { return PaymentTrackerModel.CanUserShowRecoverableDepreicationColumn; } }
		public bool ShowRecoverableDepreicationColumn { get { return PaymentTrackerModel.ShowRecoverableDepreicationColumn; } }
		public bool CanUserShowNonRecoverableDepreicationColumn { get { return PaymentTrackerModel.CanUserShowNonRecoverableDepreicationColumn; } }
		public bool ShowNonRecoverableDepreicationColumn { get { return PaymentTrackerModel.ShowNonRecoverableDepreicationColumn; } }
		public bool CanUserShowACVColumn { get { return PaymentTrackerModel.CanUserShowACVColumn; } }
		public bool ShowACVColumn { get { return PaymentTrackerModel.ShowACVColumn; } }
		public bool CanUserShowSalvageRetainedByInsuredColumn { get { return PaymentTrackerModel.CanUserShowSalvageRetainedByInsuredColumn; } }
		public bool ShowSalvageRetainedByInsuredColumn { get { return PaymentTrackerModel.ShowSalvageRetainedByInsuredColumn; } }
		public bool CanUserShowAdjustedTotalColumn { get { return PaymentTrackerModel.CanUserShowAdjustedTotalColumn; } }
		public bool ShowAdjustedTotalColumn { get { return PaymentTrackerModel.ShowAdjustedTotalColumn; } }
		public bool CanUserShowActualReplacementCostColumn { get { return PaymentTrackerModel.CanUserShowActualReplacementCostColumn; } }
		public bool ShowActualReplacementCostColumn { get { return PaymentTrackerModel.ShowActualReplacementCostColumn; } }
		public bool CanUserShowARCTaxColumn { get { return PaymentTrackerModel.CanUserShowARCTaxColumn; } }
		public bool ShowARCTaxColumn { get { return PaymentTrackerModel.ShowARCTaxColumn; } }
		public bool ShowGroupColumn { get { return PaymentTrackerModel.ShowGroupColumn; } }
		public bool ShowPartialColumn { get { return PaymentTrackerModel.ShowPartialColumn; } }
		public bool ShowQtyButtonColumn { get { return PaymentTrackerModel.ShowQtyButtonColumn; } }
		public bool ShowReceiptImagesColumn { get { return PaymentTrackerModel.ShowReceiptImagesColumn; } }
		public bool CanUserShowEstimatedTotalColumn { get { return PaymentTrackerModel.CanUserShowEstimatedTotalColumn; } }
		public bool ShowEstimatedTotalColumn { get { return PaymentTrackerModel.ShowEstimatedTotalColumn; } }
		public bool CanUserShowPaidColumn { get { return PaymentTrackerModel.CanUserShowPaidColumn; } }
		public bool ShowPaidColumn { get { return PaymentTrackerModel.ShowPaidColumn; } }
		public bool CanUserShowEstimatedRemainingColumn { get { return PaymentTrackerModel.CanUserShowEstimatedRemainingColumn; } }
		public bool ShowEstimatedRemainingColumn { get { return PaymentTrackerModel.ShowEstimatedRemainingColumn; } }
		public bool CanUserShowPendingPaymentColumn { get { return PaymentTrackerModel.CanUserShowPendingPaymentColumn; } }
		public bool ShowPendingPaymentColumn { get { return PaymentTrackerModel.ShowPendingPaymentColumn; } }
		public bool ShowPaymentsUploadColumn { get { return PaymentTrackerModel.ShowPaymentsUploadColumn; } }
		public bool ShowHistoryUploadColumn { get { return PaymentTrackerModel.ShowHistoryUploadColumn; } }
		public bool ShowUploadButton { get { return PaymentTrackerModel.ShowUploadButton; } }
		public bool ShowExcelButtons { get { return PaymentTrackerModel.ShowExcelButtons; } }
		public bool IsSupplement { get { return PaymentTrackerModel.IsSupplement; } }
		#endregion

		#region Column Properties
		/// <summary>
		/// OnRestoreColumnDefaults clears this flag before asking the model to recompute its column
		/// properties.
		/// </summary>
		public bool PTStateDontUseDefaults {
			get { return PaymentTrackerModel.PTStateDontUseDefaults; }
			set { PaymentTrackerModel.PTStateDontUseDefaults = value; }
		}
		/// <summary>
		/// Column widths round-trip through the model rather than being stored on the presenter, so
		/// they share the model's state and lifetime.
		/// </summary>
		public double CategoryColumnWidth {
			get { return PaymentTrackerModel.CategoryColumnWidth; }
			set { PaymentTrackerModel.CategoryColumnWidth = value; }
		}

		public double SupplementColumnWidth {
			get { return PaymentTrackerModel.SupplementColumnWidth; }
			set { PaymentTrackerModel.SupplementColumnWidth = value; }
		}

		public double DescriptionColumnWidth {
			get { return PaymentTrackerModel.DescriptionColumnWidth; }
			set { PaymentTrackerModel.DescriptionColumnWidth = value; }
		}

		public double SublimitColumnWidth {
			get { return PaymentTrackerModel.SublimitColumnWidth; }
			set { PaymentTrackerModel.SublimitColumnWidth = value; }
		}

		public double QtyColumnWidth {
			get { return PaymentTrackerModel.QtyColumnWidth; }
			set { PaymentTrackerModel.QtyColumnWidth = value; }
		}

		public double BaseAmountColumnWidth {
			get { return PaymentTrackerModel.BaseAmountColumnWidth; }
			set { PaymentTrackerModel.BaseAmountColumnWidth = value; }
		}

		public double BscColumnWidth {
			get { return PaymentTrackerModel.BscColumnWidth; }
			set { PaymentTrackerModel.BscColumnWidth = value; }
		}

		public double OAndPColumnWidth {
			get { return PaymentTrackerModel.OAndPColumnWidth; }
			set { PaymentTrackerModel.OAndPColumnWidth = value; }
		}

		public double SalesTaxColumnWidth {
			get { return PaymentTrackerModel.SalesTaxColumnWidth; }
			set { PaymentTrackerModel.SalesTaxColumnWidth = value; }
		}

		public double ReplacementCostColumnWidth {
			get { return PaymentTrackerModel.ReplacementCostColumnWidth; }
			set { PaymentTrackerModel.ReplacementCostColumnWidth = value; }
		}

		public double RecoverableDepreciationColumnWidth {
			get { return PaymentTrackerModel.RecoverableDepreciationColumnWidth; }
			set { PaymentTrackerModel.RecoverableDepreciationColumnWidth = value; }
		}

		public double NonrecoverableDepreciationColumnWidth {
			get { return PaymentTrackerModel.NonrecoverableDepreciationColumnWidth; }
			set { PaymentTrackerModel.NonrecoverableDepreciationColumnWidth = value; }
		}

		public double AcvColumnWidth {
			get { return PaymentTrackerModel.AcvColumnWidth; }
			set { PaymentTrackerModel.AcvColumnWidth = value; }
		}

		public double SalvageRetainedByInsuredColumnWidth {
			get { return PaymentTrackerModel.SalvageRetainedByInsuredColumnWidth; }
			set { PaymentTrackerModel.SalvageRetainedByInsuredColumnWidth = value; }
		}

		public double AdjustedTotalColumnWidth {
			get { return PaymentTrackerModel.AdjustedTotalColumnWidth; }
			set { PaymentTrackerModel.AdjustedTotalColumnWidth = value; }
		}

		public double ActualReplacementCostColumnWidth {
			get { return PaymentTrackerModel.ActualReplacementCostColumnWidth; }
			set { PaymentTrackerModel.ActualReplacementCostColumnWidth = value; }
		}

		public double ArcTaxColumnWidth {
			get { return PaymentTrackerModel.ArcTaxColumnWidth; }
			set { PaymentTrackerModel.ArcTaxColumnWidth = value; }
		}

		public double ArcWithTaxColumnWidth {
			get { return PaymentTrackerModel.ArcWithTaxColumnWidth; }
			set { PaymentTrackerModel.ArcWithTaxColumnWidth = value; }
		}

		public double GroupColumnWidth {
			get { return PaymentTrackerModel.GroupColumnWidth; }
			set { PaymentTrackerModel.GroupColumnWidth = value; }
		}

		public double PartialColumnWidth {
			get { return PaymentTrackerModel.PartialColumnWidth; }
			set { PaymentTrackerModel.PartialColumnWidth = value; }
		}

		public double QtyButtonColumnWidth {
			get { return PaymentTrackerModel.QtyButtonColumnWidth; }
			set { PaymentTrackerModel.QtyButtonColumnWidth = value; }
		}

		public double RcbEstimatedTotalColumnWidth {
			get { return PaymentTrackerModel.RcbEstimatedTotalColumnWidth; }
			set { PaymentTrackerModel.RcbEstimatedTotalColumnWidth = value; }
		}

		public double RcbPaidColumnWidth {
			get { return PaymentTrackerModel.RcbPaidColumnWidth; }
			set { PaymentTrackerModel.RcbPaidColumnWidth = value; }
		}

		public double RcbEstimatedRemainingColumnWidth {
			get { return PaymentTrackerModel.RcbEstimatedRemainingColumnWidth; }
			set { PaymentTrackerModel.RcbEstimatedRemainingColumnWidth = value; }
		}

		public double RcbPendingColumnWidth {
			get { return PaymentTrackerModel.RcbPendingColumnWidth; }
			set { PaymentTrackerModel.RcbPendingColumnWidth = value; }
		}

		/// <summary>
		/// The IsVisible properties are write-only: the view reports column visibility to the
		/// model, and reading visibility back goes through the Show properties above.
		/// </summary>
		public bool CategoryColumnIsVisible {
			set { PaymentTrackerModel.CategoryColumnIsVisible = value; }
		}

		public bool SupplementColumnIsVisible {
			set { PaymentTrackerModel.SupplementColumnIsVisible = value; }
		}

		public bool DescriptionColumnIsVisible {
			set { PaymentTrackerModel.DescriptionColumnIsVisible = value; }
		}

		public bool SublimitColumnIsVisible {
			set { PaymentTrackerModel.SublimitColumnIsVisible = value; }
		}

		public bool QtyColumnIsVisible {
			set { PaymentTrackerModel.QtyColumnIsVisible = value; }
		}

		public bool BaseAmountColumnIsVisible {
			set { PaymentTrackerModel.BaseAmountColumnIsVisible = value; }
		}

		public bool BscColumnIsVisible {
			set { PaymentTrackerModel.BscColumnIsVisible = value; }
		}

		public bool OAndPColumnIsVisible {
			set { PaymentTrackerModel.OAndPColumnIsVisible = value; }
		}

		public bool SalesTaxColumnIsVisible {
			set { PaymentTrackerModel.SalesTaxColumnIsVisible = value; }
		}

		public bool ReplacementCostColumnIsVisible {
			set { PaymentTrackerModel.ReplacementCostColumnIsVisible = value; }
		}

		public bool RecoverableDepreciationColumnIsVisible {
			set { PaymentTrackerModel.RecoverableDepreciationColumnIsVisible = value; }
		}

		public bool NonrecoverableDepreciationColumnIsVisible {
			set { PaymentTrackerModel.NonrecoverableDepreciationColumnIsVisible = value; }
		}

		public bool AcvColumnIsVisible {
			set { PaymentTrackerModel.AcvColumnIsVisible = value; }
		}

		public bool SalvageRetainedByInsuredColumnIsVisible {
			set { PaymentTrackerModel.SalvageRetainedByInsuredColumnIsVisible = value; }
		}

		public bool AdjustedTotalColumnIsVisible {
			set { PaymentTrackerModel.AdjustedTotalColumnIsVisible = value; }
		}

		public bool ActualReplacementCostColumnIsVisible {
			set { PaymentTrackerModel.ActualReplacementCostColumnIsVisible = value; }
		}

		public bool ArcTaxColumnIsVisible {
			set { PaymentTrackerModel.ArcTaxColumnIsVisible = value; }
		}

		public bool ArcWithTaxColumnIsVisible {
			set { PaymentTrackerModel.ArcWithTaxColumnIsVisible = value; }
		}

		public bool GroupColumnIsVisible {
			set { PaymentTrackerModel.GroupColumnIsVisible = value; }
		}

		public bool PartialColumnIsVisible {
			set { PaymentTrackerModel.PartialColumnIsVisible = value; }
		}

		public bool QtyButtonColumnIsVisible {
			set { PaymentTrackerModel.QtyButtonColumnIsVisible = value; }
		}

		public bool RcbEstimatedTotalColumnIsVisible {
			set { PaymentTrackerModel.RcbEstimatedTotalColumnIsVisible = value; }
		}

		public bool RcbPaidColumnIsVisible {
			set { PaymentTrackerModel.RcbPaidColumnIsVisible = value; }
		}

		public bool RcbEstimatedRemainingColumnIsVisible {
			set { PaymentTrackerModel.RcbEstimatedRemainingColumnIsVisible = value; }
		}

		public bool RcbPendingColumnIsVisible {
			set { PaymentTrackerModel.RcbPendingColumnIsVisible = value; }
		}

		/// <summary>
		/// Write-only; the presenter never reads the filter type back and only passes it to the
		/// model.
		/// </summary>
		public FilterTypeEnum FilterType {
			set { PaymentTrackerModel.FilterType = value; }
		}
		#endregion

		#region Save the window size and position
		/// <summary>
		/// Window placement is kept on the model in the same way as the column widths.
		/// </summary>
		public double WindowInfoLeft {
			get { return PaymentTrackerModel.WindowInfoLeft; }
			set { PaymentTrackerModel.WindowInfoLeft = value; }
		}

		public double WindowInfoTop {
			get { return PaymentTrackerModel.WindowInfoTop; }
			set { PaymentTrackerModel.WindowInfoTop = value; }
		}

		public double WindowInfoWidth {
			get { return PaymentTrackerModel.WindowInfoWidth; }
			set { PaymentTrackerModel.WindowInfoWidth = value; }
		}

		public double WindowInfoHeight {
			get { return PaymentTrackerModel.WindowInfoHeight; }
			set { PaymentTrackerModel.WindowInfoHeight = value; }
		}

		public bool WindowInfoMaximized {
			get { return PaymentTrackerModel.WindowInfoMaximized; }
			set { PaymentTrackerModel.WindowInfoMaximized = value; }
		}
		#endregion

		#region Summary
		/// <summary>
		/// The summary totals are read-only here; the model owns them, and the summary grid's
		/// visibility changes only through UpdateShowSummaryGrid.
		/// </summary>
		public bool ShowSummaryGrid { get { return PaymentTrackerModel.ShowSummaryGrid; } }
		public double ACVPaid { get { return PaymentTrackerModel.ACVPaid; } }
		public double AdvancesPaid { get { return PaymentTrackerModel.AdvancesPaid; } }
		public double DirectReplacement { get { return PaymentTrackerModel.DirectReplacement; } }
		public double InsuredsAmountOwedForReplacement { get { return PaymentTrackerModel.InsuredsAmountOwedForReplacement; } }
		public double IndemnityCosts { get { return PaymentTrackerModel.IndemnityCosts; } }
		public double LOUPaid { get { return PaymentTrackerModel.LOUPaid; } }
		public double NonLOUPaid { get { return PaymentTrackerModel.NonLOUPaid; } }
		public double RCPaid { get { return PaymentTrackerModel.RCPaid; } }
		public double TotalAdditions { get { return PaymentTrackerModel.TotalAdditions; } }
		public double TotalDeletions { get { return PaymentTrackerModel.TotalDeletions; } }
		#endregion

		public bool CanSubmitPayment { get { return PaymentTrackerModel.CanSubmitPayment; } }
		public bool ShowDeferredOverrideFootnote { get { return PaymentTrackerModel.ShowDeferredOverrideFootnote; } }
		public bool SaveAndCloseIsVisible { get { return PaymentTrackerModel.SaveAndCloseIsVisible; } }
		public bool GroupPaymentButtonIsEnabled { get { return PaymentTrackerModel.GroupPaymentButtonIsEnabled; } }
		/// <summary>
		/// The title width round-trips through the model like the column widths.
		/// </summary>
		public double GroupHeaderRowTitleWidth {
			get { return PaymentTrackerModel.GroupHeaderRowTitleWidth; }
			set { PaymentTrackerModel.GroupHeaderRowTitleWidth = value; }
		}

		#region Column header text

		/// <summary>
		/// The header and title texts come from the model and are annotated as never null, so
		/// bindings can use them directly.
		/// </summary>
		[NotNull]
		public string ColumnHeaderCategory { get { return PaymentTrackerModel.ColumnHeaderCategory; } }
		[NotNull]
		public string ColumnHeaderNumber { get { return PaymentTrackerModel.ColumnHeaderNumber; } }
		[NotNull]
		public string ColumnHeaderDescription { get { return PaymentTrackerModel.ColumnHeaderDescription; } }
		[NotNull]
		public string ColumnHeaderQuantity { get { return PaymentTrackerModel.ColumnHeaderQuantity; } }
		[NotNull]
		public string ColumnHeaderBaseAmount { get { return PaymentTrackerModel.ColumnHeaderBaseAmount; } }
		[NotNull]
		public string ColumnHeaderBSC { get { return PaymentTrackerModel.ColumnHeaderBSC; } }
		[NotNull]
		public string ColumnHeaderAddOns { get { return PaymentTrackerModel.ColumnHeaderAddOns; } }
		[NotNull]
		public string ColumnHeaderSalesTax { get { return PaymentTrackerModel.ColumnHeaderSalesTax; } }
		[NotNull]
		public string ColumnHeaderRepCost { get { return PaymentTrackerModel.ColumnHeaderRepCost; } }
		[NotNull]
		public string ColumnHeaderRecoverableDepreciation { get { return PaymentTrackerModel.ColumnHeaderRecoverableDepreciation; } }
		[NotNull]
		public string ColumnHeaderNonRecoverableDepreciation { get { return PaymentTrackerModel.ColumnHeaderNonRecoverableDepreciation; } }
		[NotNull]
		public string ColumnHeaderACV { get { return PaymentTrackerModel.ColumnHeaderACV; } }
		[NotNull]
		public string ColumnHeaderSalvageRetainedByInsured { get { return PaymentTrackerModel.ColumnHeaderSalvageRetainedByInsured; } }
		[NotNull]
		public string ColumnHeaderAdjustedTotal { get { return PaymentTrackerModel.ColumnHeaderAdjustedTotal; } }
		[NotNull]
		public string ColumnHeaderARCBase { get { return PaymentTrackerModel.ColumnHeaderARCBase; } }
		[NotNull]
		public string ColumnHeaderARCTax { get { return PaymentTrackerModel.ColumnHeaderARCTax; } }
		[NotNull]
		public string ColumnHeaderActualReplacementCost { get { return PaymentTrackerModel.ColumnHeaderActualReplacementCost; } }
		[NotNull]
		public string ColumnHeaderGroup { get { return PaymentTrackerModel.ColumnHeaderGroup; } }
		[NotNull]
		public string ColumnHeaderPartial { get { return PaymentTrackerModel.ColumnHeaderPartial; } }
		[NotNull]
		public string ColumnHeaderEstimatedTotal { get { return PaymentTrackerModel.ColumnHeaderEstimatedTotal; } }
		[NotNull]
		public string ColumnHeaderPaid { get { return PaymentTrackerModel.ColumnHeaderPaid; } }
		[NotNull]
		public string ColumnHeaderEstimatedRemaining { get { return PaymentTrackerModel.ColumnHeaderEstimatedRemaining; } }
		[NotNull]
		public string ColumnHeaderPendingPayment { get { return PaymentTrackerModel.ColumnHeaderPendingPayment; } }
		[NotNull]
		public string ColumnHeaderSublimit { get { return PaymentTrackerModel.ColumnHeaderSublimit; } }
		[NotNull]
		public string ColumnHeaderPayNum { get { return PaymentTrackerModel.ColumnHeaderPayNum; } }
		[NotNull]
		public string ColumnHeaderPayType { get { return PaymentTrackerModel.ColumnHeaderPayType; } }
		[NotNull]
		public string ColumnHeaderPayUpload { get { return PaymentTrackerModel.ColumnHeaderPayUpload; } }
		[NotNull]
		public string ColumnHeaderDatePaid { get { return PaymentTrackerModel.ColumnHeaderDatePaid; } }
		[NotNull]
		public string ColumnHeaderPayAmt { get { return PaymentTrackerModel.ColumnHeaderPayAmt; } }
		[NotNull]
		public string ColumnHeaderPayCov { get { return PaymentTrackerModel.ColumnHeaderPayCov; } }
		[NotNull]
		public string ColumnHeaderCheck { get { return PaymentTrackerModel.ColumnHeaderCheck; } }
		[NotNull]
		public string ColumnHeaderNotes { get { return PaymentTrackerModel.ColumnHeaderNotes; } }
		[NotNull]
		public string ColumnHeaderHistoryDesc { get { return PaymentTrackerModel.ColumnHeaderHistoryDesc; } }
		[NotNull]
		public string ColumnHeaderHistoryUpload { get { return PaymentTrackerModel.ColumnHeaderHistoryUpload; } }
		[NotNull]
		public string ColumnHeaderHistoryAmt { get { return PaymentTrackerModel.ColumnHeaderHistoryAmt; } }
		[NotNull]
		public string WorksheetTitle { get { return PaymentTrackerModel.WorksheetTitle; } }
		[NotNull]
		public string PaymentsTitle { get { return PaymentTrackerModel.PaymentsTitle; } }
		[NotNull]
		public string HistoryTitle { get { return PaymentTrackerModel.HistoryTitle; } }
		[NotNull]
		public string ShowHideSummaryText { get { return PaymentTrackerModel.ShowHideSummaryText; } }
		#endregion

		#region Excel SaveFileDialog
		/// <summary>
		/// Created once by the constructor with a file name suggested at that time. Its FileOk
		/// handler starts the export, so the view only has to show the dialog.
		/// </summary>
		public SaveFileDialog ExcelExportSaveFileDialog { get; set; }
		#endregion

		#region Excel OpenFileDialog
		/// <summary>
		/// Created once by the constructor with single selection. Its FileOk handler starts the
		/// import from the chosen file.
		/// </summary>
		public OpenFileDialog ExcelImportOpenFileDialog { get; set; }
		#endregion

		/// <summary>
		/// Invoked first in CloseView, before any subscriptions are removed.
		/// </summary>
		[CanBeNull]
		public DelegateCloseView EventCloseView { get; set; }
		/// <summary>
		/// The view subscribes to these and opens the matching windows. Most raises copy the
		/// delegate to a local and test it for null first, so an action with no subscriber is
		/// skipped without error.
		/// </summary>
		public event Action<ReceiptSLViewModel> ShowReceiptSL;
		public event Action<ALEPaymentViewModel> ShowALEPayments;
		public event Action<AdvancePaymentPresenter> ShowAdvancePayments;
		public event Action<AdvancePaymentPresenter> ViewCoveragePaymentInfo;
		public event Action<ItemAssocInfoWindowPresenter> ShowItemAssociationInfo;
		/// <summary>
		/// The arguments are, in the order DoRCOverride passes them: the row, the override
		/// callback, the item code, estimated total, estimated remaining, pending payment, maximum
		/// RC, minimum RC, the item's contents flag and PTBenefitsWithinCoverage.
		/// </summary>
		public event Action<PTRow, RCPaymentCallbackRow, string, double, double, double, double, double, bool, bool> ShowRCOverride;
		public event Action<RecordPaymentsViewModel> ShowRecordPayments;
		public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowYesNoMessage;
		public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowInfoMessage;
		public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowWarningMessage;
		/// <summary>
		/// The view receives a callback and one payment row; the callback gets back the check
		/// number, date, notes and row.
		/// </summary>
		public event Action<Action<string, DateTime, string, PTPayRow>, PTPayRow> ShowReIssuePayment;
		public event Action<PaymentTrackerSearchPresenter> ShowSearch;
		public event Action<PaymentTrackerLogFormPresenter> ShowExcelImportLogForm;
		public event Action<GroupReceiptSLViewModel> ShowGroupReceiptSL;
		public event Action<GroupingToolViewModel> ShowGroupingTool;
		public event Action PayRCBenefits;
		public event Action AfterPayAllRCBenefits;
		public event Action ViewItemAssociationInfo;
		public event Action OverrideDeferredAmount;
		public event Action OnPrintWorksheet;
		public event Action ShowGoTo;
		public event Action ShowSearchDialog;
		public event Action SelectAll;
		public event Action UnselectAll;
		public event Action ShowSubtotals;
		public event Action CollapseAll;
		public event Action ExpandAll;
		public event Action RestoreColumnDefaults;
		public event Action<string> HideThisColumn;
		public event Action<string, string> ShowThisColumn;
		public event Action VoidPayment;
		public event Action ReissuePayment;
		public event Action PrintPaymentSummaryAction;
		/// <summary>
		/// Add and remove go straight to the model's event, so the presenter keeps no handler list
		/// of its own and handlers fire whenever the model raises the event.
		/// </summary>
		public event Action<IXm8State, string, string, bool> ShowPaymentPreview {
			add { PaymentTrackerModel.ShowPaymentPreview += value; }
			remove { PaymentTrackerModel.ShowPaymentPreview -= value; }
		}

		[CanBeNull]
		public Action PrintPaymentSummary { get; set; }

		[CanBeNull]
		public Action PrintWorksheet { get; set; }

		[CanBeNull]
		public Action SupplementDetails { get; set; }

		/// <summary>
		/// Like ShowPaymentPreview, these message and print events forward subscriptions directly
		/// to the model's own events.
		/// </summary>
		public event PrintMessageHandler ErrorMessage {
			add { PaymentTrackerModel.ErrorMessage += value; }
			remove { PaymentTrackerModel.ErrorMessage -= value; }
		}

		public event PrintMessageHandler InfoMessage {
			add { PaymentTrackerModel.InfoMessage += value; }
			remove { PaymentTrackerModel.InfoMessage -= value; }
		}

		public event PrintViewerHandler PrintPreview {
			add { PaymentTrackerModel.PrintPreview += value; }
			remove { PaymentTrackerModel.PrintPreview -= value; }
		}

		public event PrintToPrinterHandler PrintToPrinter {
			add { PaymentTrackerModel.PrintToPrinter += value; }
			remove { PaymentTrackerModel.PrintToPrinter -= value; }
		}

		#region Commands

		/// <summary>
		/// Every command is created in the constructor and set to null again by Cleanup.
		/// </summary>
		[NotNull]
		public RelayCommand ALEPayment { get; private set; }
		[NotNull]
		public RelayCommand AdvancePayment { get; private set; }
		[NotNull]
		public RelayCommand ViewCoveragePaymentInfoCommand { get; private set; }
		[NotNull]
		public RelayCommand SaveCommand { get; private set; }
		[NotNull]
		public RelayCommand SaveAndSendCommand { get; private set; }
		/// <summary>
		/// The parameter is a callback that OnCancel runs with true after the dialog has been
		/// closed either way.
		/// </summary>
		[NotNull]
		public RelayCommand<Func<bool>> CancelCommand { get; private set; }
		[NotNull]
		public RelayCommand SubmitForPaymentCommand { get; private set; }
		/// <summary>
		/// Declared as ICommand but built as RelayCommand of PTPayRow, so the command parameter is
		/// the payment row clicked in the grid.
		/// </summary>
		[NotNull]
		public ICommand PaymentTypeCommand { get; private set; }
		[NotNull]
		public ICommand HistoryDescriptionCommand { get; private set; }
		[NotNull]
		public ICommand PayAllRCBenefitsCommand { get; private set; }
		[NotNull]
		public ICommand ResetPaymentsCommand { get; private set; }
		public RelayCommand MakeGroupPaymentCommand { get; private set; }
		public RelayCommand EditGroupPaymentCommand { get; private set; }
		public RelayCommand AddToGroupPaymentCommand { get; private set; }
		public RelayCommand PayRCBenefitsCommand { get; private set; }
		public RelayCommand ViewItemAssociationInfoCommand { get; private set; }
		public RelayCommand OverrideDeferredAmountCommand { get; private set; }
		public RelayCommand PrintWorksheetCommand { get; private set; }
		public RelayCommand ShowReceiptSLCommand { get; private set; }
		public RelayCommand SearchDialogCommand { get; private set; }
		public RelayCommand GoToCommand { get; private set; }
		public RelayCommand SelectAllCommand { get; private set; }
		public RelayCommand UnselectAllCommand { get; private set; }
		public RelayCommand ShowSubtotalsCommand { get; private set; }
		public RelayCommand CollapseAllCommand { get; private set; }
		public RelayCommand ExpandAllCommand { get; private set; }
		public RelayCommand RestoreColumnDefaultsCommand { get; private set; }
		public RelayCommand<string> HideThisColumnCommand { get; private set; }
		public RelayCommand<ShowThisCommand> ShowThisColumnCommand { get; private set; }
		public RelayCommand VoidPaymentCommand { get; private set; }
		public RelayCommand ReissuePaymentCommand { get; private set; }
		public RelayCommand PrintPaymentSummaryCommand { get; private set; }
		#endregion

		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// Order matters here: the commands are built first, then the model, and only then the file
		/// dialogs, because the suggested export file name reads PTInfo and CurrentCoverageID from
		/// the initialized model. The subscriptions made to the PaymentTrackerMessages instance are
		/// removed again in CloseView.
		/// </summary>
		public PaymentTrackerFormPresenter([NotNull] PaymentTrackerFormModel model)
			: base(model) {

			ALEPayment = new RelayCommand(OnShowALEPayment);
			AdvancePayment = new RelayCommand(OnShowAdvancePayments);
			ViewCoveragePaymentInfoCommand = new RelayCommand(OnViewCoveragePaymentInfo);
			SaveCommand = new RelayCommand(OnSave);
			SaveAndSendCommand = new RelayCommand(OnSaveAndSend);
			CancelCommand = new RelayCommand<Func<bool>>(OnCancel);
			SubmitForPaymentCommand = new RelayCommand(OnShowRecordPayment);
			PaymentTypeCommand = new RelayCommand<PTPayRow>(OnPaymentType);
			HistoryDescriptionCommand = new RelayCommand<PTHistRow>(OnHistoryDescription);
			PayAllRCBenefitsCommand = new RelayCommand(OnPayAllRCBenefits);
			ResetPaymentsCommand = new RelayCommand(ResetPayments);
			MakeGroupPaymentCommand = new RelayCommand(OnMakeGroupPayment);
			EditGroupPaymentCommand = new RelayCommand(OnEditGroupPayment);
			AddToGroupPaymentCommand = new RelayCommand(OnAddToGroupPayment);
			PayRCBenefitsCommand = new RelayCommand(OnPayRCBenefits);
			ViewItemAssociationInfoCommand = new RelayCommand(OnViewItemAssociationInfo);
			OverrideDeferredAmountCommand = new RelayCommand(OnOverrideDeferredAmount);
			PrintWorksheetCommand = new RelayCommand(OnPrintWorksheetCommand);
			ShowReceiptSLCommand = new RelayCommand(OnShowReceiptSL);
			SearchDialogCommand = new RelayCommand(OnShowSearchDialog);
			GoToCommand = new RelayCommand(OnShowGoTo);
			SelectAllCommand = new RelayCommand(OnSelectAll);
			UnselectAllCommand = new RelayCommand(OnUnselectAll);
			ShowSubtotalsCommand = new RelayCommand(OnShowSubtotals);
			CollapseAllCommand = new RelayCommand(OnCollapseAll);
			ExpandAllCommand = new RelayCommand(OnExpandAll);
			RestoreColumnDefaultsCommand = new RelayCommand(OnRestoreColumnDefaults);
			HideThisColumnCommand = new RelayCommand<string>(OnHideThisColumn);
			ShowThisColumnCommand = new RelayCommand<ShowThisCommand>(OnShowThisColumn);
			VoidPaymentCommand = new RelayCommand(OnVoidPayment);
			ReissuePaymentCommand = new RelayCommand(OnReissuePayment);
			PrintPaymentSummaryCommand = new RelayCommand(OnPrintPaymentSummary);
			// The stored form model supplies Xm8State, EstData, StartTime and the flags that
			// CloseView and the save paths write back.
			_model = model;

			#region PaymentTrackerModel
			PaymentTrackerModel = new PaymentTrackerModel();
			// The tracker model is initialized from the form model's estimate data, read-only
			// flag, tracker type and collaborate-in-progress flag.
			PaymentTrackerModel.Initialize(model.EstData, model.ReadOnly, model.PaymentTrackerType, model.OpenFromCollaborateInProgress);
			// Model property changes are re-raised through this presenter's OnChange, so bindings
			// on the pass-through properties refresh when the model changes.
			PaymentTrackerModel.PropertyChanged += OnChange;
			PaymentTrackerModel.ShowInfoMessage += PaymentTrackerModel_ShowInfoMessage;
			PaymentTrackerModel.ShowWarningMessage += PaymentTrackerModel_ShowWarningMessage;
			// GetInstance returns a shared message hub, so this handler stays attached until
			// CloseView removes it.
			PaymentTrackerMessages.GetInstance().TitleUpdate += TitleUpdateHandler;
			#endregion

			InitializeExcelExportSaveFileDialog();
			InitializeExcelImportOpenFileDialog();

			// RefreshBinding subscription on the same shared hub; CloseView removes it as well.
			PaymentTrackerMessages.GetInstance().RefreshBinding += RecordPaymentsViewModel_RefreshBinding;
			
		}

		/// <summary>
		/// Only the "Selected" message, compared ordinally and so case-sensitively, has an effect.
		/// The group payment flag becomes the OR of every row's Selected flag: with three rows and
		/// one of them selected it is true, and with no rows or none selected it is false.
		/// </summary>
		private void RecordPaymentsViewModel_RefreshBinding(string obj) {
			if (string.CompareOrdinal("Selected", obj) == 0) {
				bool enabled = false;
				foreach (PTRow ptr in this.PaymentTrackerModel.WorksheetData) {
					enabled |= ptr.Selected;
				}
				PaymentTrackerModel.CanCreateGroupPayment = enabled;
			}
		}

		/// <summary>
		/// WorksheetRowData.ShowReceipt Command
		/// </summary>
		private void OnShowReceiptSL() {
			// With no selected row nothing opens. Otherwise IsBusy stays true until the receipt
			// window calls ShowReceiptCallback or ShowReceiptCancelCallback.
			if (SelectedRow != null) {
				IsBusy = true;
				var viewModel = new ReceiptSLViewModel();
				// The receipt view model gets the row, the estimate's read-only state, the ARC and
				// quantity calculation settings from PTInfo, and both callbacks.
				viewModel.Initialize(PTInfo,
					SelectedRow,
					_model.EstData.IsReadOnly(),
					PTInfo.ReceiptARCIncludesAllACV,
					PTInfo.PaymentTracker.NewQtyCalc,
					PTInfo.EstData,
					PTBenefitsWithinCoverage,
					ShowReceiptCallback,
					ShowReceiptCancelCallback);

				var showReceiptSL = ShowReceiptSL;
				if (showReceiptSL != null) {
					showReceiptSL.RunAction(viewModel);
				}
			}
		}

		/// <summary>
		/// RCB button callback
		/// </summary>
		/// <param name="ptReceiptsDoc"></param>
		/// <param name="ptRow"></param>
		private void ShowReceiptCallback(PTReceiptsDoc ptReceiptsDoc, PTRow ptRow, int oldReceiptCount) {
			// Called back from the receipt window with the edited receipts, the row, and the row's
			// receipt count from before the window opened.
			ptRow.Receipts = ptReceiptsDoc;

			// Notifications stay suspended while this row and the coverage data are updated, and
			// they are resumed once near the end of the method.
			PaymentTrackerModel.WorksheetData.SuppressNotifications(); //Need for large projects

			// The actual replacement cost is set from the receipts first, and the row's ARC is
			// invalidated afterwards so it is derived again from the new value.
			PTInfo.SetActualReplacementCostFromReceipts(ptRow.ID);
			ptRow.InvalidateARC();
			double totalReceiptQuantity = ptRow.Receipts.GetTotalQuantity();
			// A row is partial only when its quantity compares greater than the receipts' total
			// quantity and that total is above zero. For example, quantity 10 with receipts
			// totalling 4 gives true, while receipts totalling 0 or 10 give false.
			ptRow.Partial = (SysMath.CompareDoubles(ptRow.Quantity, totalReceiptQuantity) > 0 && totalReceiptQuantity > 0.0f);
			// Coverage data and history are refreshed before notifications resume, so the grid
			// repaints once with consistent values.
			PaymentTrackerModel.RefreshCovData(true);
			PaymentTrackerModel.SetHistoryData();

			int ptReceiptCount = ptReceiptsDoc.Count;
			// Highlight changes only when the receipt count changed. Adding receipts to a row that
			// had none turns it on, removing all of them turns it off, and editing without
			// changing the count leaves it as it was.
			if (ptReceiptCount != oldReceiptCount) {
				ptRow.Highlight = (ptReceiptCount > 0);
			}

			//provide notification
			PaymentTrackerModel.WorksheetData.StopSuppressingNotifications();

			// The edit is marked as a change, and IsBusy ends the busy state that OnShowReceiptSL
			// began.
			Changed = true;

			IsBusy = false;
		}

		/// <summary>
		/// RCB Button Cancel Callback
		/// </summary>
		private void ShowReceiptCancelCallback() {
			// Cancelling leaves the receipts and the row untouched and only ends the busy state.
			IsBusy = false;
		}

		/// <summary>
		/// Initializes the Excel export save file dialog.
		/// </summary>
		private void InitializeExcelExportSaveFileDialog() {
			//Get a suggested file name
			string fileName = GetExcelExportFileName();

			// The suggested name is computed only here, so later coverage switches do not change
			// it.
			ExcelExportSaveFileDialog = new SaveFileDialog {
				FileName = fileName,
				Filter = RS.PMT_TRACKER_EXCEL_EXPORT_FILTER
			};

			ExcelExportSaveFileDialog.FileOk += ExcelExportSaveFileDialog_FileOk;
		}

		/// <summary>
		/// Handles the OK event of the Excel save file dialog.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void ExcelExportSaveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {

			// The export runs on the current coverage at OK time and keeps IsBusy true until the
			// exporter raises its completion event.
			if (ExcelExportSaveFileDialog.FileName != null) {
				_export = new ExcelImportExport();

				IsBusy = true;
				_export.ExcelExportComplete += export_ExcelExportComplete;
				_export.ExportToExcel(PTInfo,
					PaymentTrackerModel.CurrentCoverageID,
					ExcelExportSaveFileDialog.FileName);
			}
		}

		/// <summary>
		/// Handler for Excel export complete.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void export_ExcelExportComplete(object sender, EventArgs e) {
			// Completion undoes the wiring made for this export: the dialog's FileOk handler and
			// the exporter's completion handler are both removed and the exporter reference is
			// cleared, then the busy state ends and an info message is shown if the view
			// subscribes.
			ExcelExportSaveFileDialog.FileOk -= ExcelExportSaveFileDialog_FileOk;
			_export.ExcelExportComplete -= export_ExcelExportComplete;
			_export = null;

			IsBusy = false;

			var showInfoMessage = ShowInfoMessage;
			if (showInfoMessage != null) {
				showInfoMessage.Invoke(RS.PMT_TRACKER_EXCEL_EXPORT_COMPLETED, null);
			}
		}

		/// <summary>
		/// Initializes the Excel import open file dialog.
		/// </summary>
		private void InitializeExcelImportOpenFileDialog() {
			// The import dialog uses the same file filter as the export dialog and allows one
			// file.
			ExcelImportOpenFileDialog = new OpenFileDialog {
				Title = RS.EWD2_EXCEL_NAME_OF_FILE,
				Filter = RS.PMT_TRACKER_EXCEL_EXPORT_FILTER,
				Multiselect = false
			};

			ExcelImportOpenFileDialog.FileOk += ExcelImportOpenFileDialog_FileOk;
		}

		/// <summary>
		/// Handles the OK event of the Excel import file dialog.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void ExcelImportOpenFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {
			// A new importer is created on each OK. IsBusy stays true until
			// import_ExcelImportComplete runs.
			_import = new ExcelImportExport();
			_import.ExcelImportComplete += import_ExcelImportComplete;

			IsBusy = true;
			_import.ImportFromExcel(PTInfo, ExcelImportOpenFileDialog.FileName);
		}

		/// <summary>
		/// Handler for Excel import complete.
		/// </summary>
		/// <param name="errorMsgs">The error msgs.</param>
		private void import_ExcelImportComplete(ObservableCollection<string> errorMsgs) {
			// Same teardown as the export: both handlers are removed and the importer reference is
			// cleared before the result is handled.
			ExcelImportOpenFileDialog.FileOk -= ExcelImportOpenFileDialog_FileOk;
			_import.ExcelImportComplete -= import_ExcelImportComplete;
			_import = null;

			IsBusy = false;

			// With errors, the log form is shown and the grid is neither refreshed nor marked
			// changed. Without errors, the refresh and the Changed flag wait in the info message's
			// close callback, so they happen only after that message closes and only if something
			// subscribes to ShowInfoMessage.
			if (errorMsgs.Count > 0) {
				DoExcelImportLogForm(errorMsgs);
			}
			else {
				var showInfoMessage = ShowInfoMessage;
				if (showInfoMessage != null) {
					showInfoMessage.Invoke(RS.PMT_TRACKER_EXCEL_IMPORT_COMPLETED,
						(result, messageModel) => {
							//Refresh the data grid
							PaymentTrackerModel.RefreshCovData(true);
							PaymentTrackerModel.SetHistoryData();

							Changed = true;
						});
				}
			}
		}

		/// <summary>
		/// Gets a suggested file name for the Excel export.
		/// </summary>
		/// <returns></returns>
		private string GetExcelExportFileName() {
			// CurrentCoverageID indexes CovDataList directly. For example, claim "C123" with
			// coverage "Dwelling" suggests "C123_Dwelling", and an empty or null claim number
			// leaves the suggestion empty.
			string fileName = string.Empty;

			string claimNum = PTInfo.Amounts.CovDataList[PaymentTrackerModel.CurrentCoverageID].ClaimNum;
			if (!string.IsNullOrEmpty(claimNum)) {
				fileName = string.Format("{0}_{1}",
					claimNum,
					PTInfo.Amounts.CovDataList[PaymentTrackerModel.CurrentCoverageID].CoverageName);
			}
			return fileName;
		}

		/// <summary>
		/// PaymentTrackerModel Warning message shown.
		/// </summary>
		/// <param name="arg1"></param>
		/// <param name="arg2"></param>
		private void PaymentTrackerModel_ShowWarningMessage(string arg1, MessageBoxModel.MessageBoxDialogClosed arg2) {
			// Relays the model's warning requests to this presenter's own event, so the view
			// subscribes in one place; the callback is passed through unchanged.
			var showWarningMessage = ShowWarningMessage;
			if (showWarningMessage != null) {
				showWarningMessage(arg1, arg2);
			}
		}

		/// <summary>
		/// PaymentTrackerModel Info message shown.
		/// </summary>
		/// <param name="arg1"></param>
		/// <param name="arg2"></param>
		private void PaymentTrackerModel_ShowInfoMessage(string arg1, MessageBoxModel.MessageBoxDialogClosed arg2) {
			// Relays the model's info requests in the same way.
			var showInfoMessage = ShowInfoMessage;
			if (showInfoMessage != null) {
				showInfoMessage.Invoke(arg1, arg2);
			}
		}

		#endregion

		#region Initialization

		/// <summary>
		/// The override is empty; all setup happens in the constructor.
		/// </summary>
		public override void Initialized() {
		}

		#endregion

		#region Editing

		/// <summary>
		/// Set only by TitleUpdateHandler.
		/// </summary>
		[CanBeNull]
		public string WindowTitle { get; private set; }

		#endregion

		#region Command Methods

		/// <summary>
		/// Performs the save command
		/// </summary>
		public void OnSave() {
			// OnSave stores the current tracker state as the saved baseline through UpdateOldPT
			// and UpdateOldChangedStatus, and it does not close the dialog.
			_model.SavedSinceOpened = true;

			//update the client and xm8model PaymentTracker
			PaymentTrackerModel.UpdateOldPT();
			PaymentTrackerModel.UpdateOldChangedStatus(true);

			// After a save, a cancel no longer counts as cancelling the open from a collaborate in
			// progress.
			PaymentTrackerModel.CanCancelAfterOpenFromCollaborateInProgress = false;

			var saveEvent = SaveEvent;
			if (saveEvent != null) {
				saveEvent(this, new EventArgs());
			}

			// Changed is cleared last, after the SaveEvent handlers have run.
			Changed = false;
		}

		/// <summary>
		/// Performs the SaveAndSend command
		/// </summary>
		public void OnSaveAndSend() {
			// Save-and-send from the button always closes the dialog afterwards.
			SaveAndSend(true);
		}

		/// <summary>
		/// Performs the Pay All Recoverable Benefits command
		/// </summary>
		public void OnPayAllRCBenefits() {
			//Pay all Recoverable benefits remaining rows in the worksheet dlg
			var message = RS.PMT_TRACKER_THIS_WILL_PAY_RECOVERABLE_BENEFITS_ON_ALL_REMAINING_ITEMS_ARE_YOU_SURE_YOU_WANT_TO_PROCEED;
			// Only a Yes answer goes on to pay; No or a closed message leaves the data unchanged.
			// Without a ShowYesNoMessage subscriber nothing happens at all.
			var showYesNoMessage = ShowYesNoMessage;
			if (showYesNoMessage != null) {
				showYesNoMessage(message,
					((result, messageModel) => {
						if (result == Result.Yes) {
							PayAllRecoverableBenefitsMessageClosed();
						}
					}));
			}
		}

		/// <summary>
		/// Callback when the PayAllRecoverableBenefits message is closed
		/// </summary>
		private void PayAllRecoverableBenefitsMessageClosed() {
			// The whole WorksheetData collection is passed, so every row currently in the grid is
			// paid, not just the selected ones.
			PaymentTrackerModel.PayRCBenefitsForSelectedRows(WorksheetData);

			//Now clear any out of balance ARC's so they won't show the ARC Chevron
			foreach (var ptRow in PTInfo.Amounts.CovDataList[PaymentTrackerModel.CurrentCoverageID].WSData) {
				if (!string.IsNullOrEmpty(ptRow.Sup)) {
					double repCost = ptRow.RepCost;
					if (repCost > ptRow.ActRepCost) {
						//this row needs to be modified
						SetActualReplacementCostForRow(ptRow, repCost);
					}
				}
			}

			//refresh the view
			PaymentTrackerModel.RefreshCovData(false);

			{
				// The view is told the bulk payment finished before Changed is set.
				var afterPayAllRCBenefits = AfterPayAllRCBenefits;
				if (afterPayAllRCBenefits != null) {
					afterPayAllRCBenefits();
				}
				Changed = true;
			}
		}

		/// <summary>
		/// Clear out of balance ARC's so they won't show the ARC Chevron
		/// </summary>
		/// <param name="row"></param>
		/// <param name="amount"></param>
		private void SetActualReplacementCostForRow(PTRow row, double amount) {
			// Sets the ARC and the override flag without refreshing, so callers that change
			// several rows can refresh once at the end.
			row.ActRepCost = amount;
			row.ActDoc.ARCOverridden = true;
		}

		/// <summary>
		/// Single-row variant for outside callers: it also refreshes the coverage data and marks
		/// the tracker changed.
		/// </summary>
		public void SetARCOverrideForRow(PTRow row, double amount) {
			row.ActRepCost = amount;
			row.ActDoc.ARCOverridden = true;
			PaymentTrackerModel.RefreshCovData(false);
			Changed = true;
		}

		/// <summary>
		/// Performs the SaveAndSend command
		/// </summary>
		/// <param name="close"></param>
		public void SaveAndSend(bool close) {
			// The close flags are set before anything else, so code that reacts to the save or
			// close sees the save-and path.
			CloseFromSaveAnd = true;
			CloseFromCancel = false;

			#region Log
			//if changed record the kind of changes in the audit trail
			if (PaymentTrackerModel.Changed) {
				PaymentSessionChangeType changeType = PaymentSessionChangeType.None;

				for (int i = 0; i < PaymentTrackerModel.EstData.AuditEntries.Count; i++) {
					AuditEntryDoc auditEntry = PaymentTrackerModel.EstData.AuditEntries[i];

					if (auditEntry.Time > _model.StartTime) {
						switch (auditEntry.Type) {
							case AuditType.AdvancePaymentMade:
							changeType |= PaymentSessionChangeType.AdvancePayment;
							break;

							case AuditType.VoidPayment:
							changeType |= PaymentSessionChangeType.Voided;
							break;

							case AuditType.ModifiedEstPayment:
							changeType |= PaymentSessionChangeType.Chg;
							break;
						}
					}
				}
				// One SubmitPayment entry records the combined change type as text.
				PaymentTrackerModel.EstData.ProjectAuditTrail(AuditType.SubmitPayment,
					changeType.ToString(),string.Empty, string.Empty, string.Empty);
			}
			#endregion

			// Send is set before OnSaveAndClose sets Save and calls SaveData, so the model sees
			// both flags when it saves.
			PaymentTrackerModel.Send = true;
			OnSaveAndClose(close);
		}

		/// <summary>
		/// Extracted function to facilitate a different save and close call
		/// </summary>
		/// <param name="close"> do close the window </param>
		public void OnSaveAndClose(bool close) {
			// Every flag the model and the caller read is set before SaveData runs.
			CloseFromSaveAnd = true;
			CloseFromCancel = false;
			PaymentTrackerModel.Save = true;
			// DialogAccepted becomes the value CloseView reports through EventCloseView.
			_model.DialogAccepted = true;
			_model.SavedSinceOpened = true;


			PaymentTrackerModel.SaveData();

			// When close is false the data is saved but the window stays open, as the advance
			// payment package flow needs.
			if (close) {
				CloseView(true);
			}
		}

		/// <summary>
		/// A read-only tracker never prompts; an editable one prompts only when it has unsaved
		/// changes.
		/// </summary>
		public bool PromptOnCancel {
			get { return !PaymentTrackerModel.ReadOnly && PaymentTrackerModel.Changed; }
		}

		/// <summary>
		/// Performs the cancel command
		/// </summary>
		public void OnCancel(Func<bool> callback) {
			// No discards the changes and closes, Yes saves and closes, and any other answer keeps
			// the dialog open without running the callback. If nothing subscribes to
			// ShowYesNoMessage while a prompt is needed, nothing happens.
			if (PromptOnCancel) {
				string message = RS.PMT_TRACKER_CLOSE_PROMPT;

				var showYesNoMessage = ShowYesNoMessage;
				if (showYesNoMessage != null) {
					showYesNoMessage(message,
						((result, messageModel) => {
							if (result == Result.No) {
								CancelAndClose(true);
								if (callback != null) { callback.RunFunc(true); }
							}
							else if (result == Result.Yes) {
								OnSaveAndClose(true);
								if (callback != null) { callback.RunFunc(true); }
							}
						}));
				}
			}
			else {
				CancelAndClose(true);
				if (callback != null) { callback.RunFunc(true); }
			}
		}

		/// <summary>
		/// Cancels the changes
		/// </summary>
		public void CancelAndClose(bool closeWindow) {
			// The close flags are swapped from the save-and path, and the dialog is reported as
			// not accepted.
			CloseFromSaveAnd = false;
			CloseFromCancel = true;
			_model.DialogAccepted = false;

			// Changes are discarded in the model before CloseView copies its state back to the
			// form model.
			PaymentTrackerModel.CancelData();

			CloseView(closeWindow);
		}

		/// <summary>
		/// CloseFromCancel and CloseFromSaveAnd are set as a pair by the save-and and cancel paths,
		/// so after either path exactly one of them is true.
		/// </summary>
		public bool CloseFromCancel { get; set; }

		public bool CloseFromSaveAnd { get; set; }

		/// <summary>
		/// Read from the global window manager, not from the model.
		/// </summary>
		public bool CloseAllWindowsOverride { get { return GlobalWindowManager.CloseAllWindowsOverride; } }

		public void DoPackage() {
			var packageEvent = PackageEvent;
			if (packageEvent != null) {
				packageEvent(_model);
			}
		}

		/// <summary>
		/// Captured in OnShowRecordPayment from the calling thread's dispatcher and passed to the
		/// record payments view model; it stays null until that method has run.
		/// </summary>
		public Dispatcher UIDispatch { get; private set; }

		public void OnShowRecordPayment() {
			// The two delegates let the record payments view model recompute its amounts and notes
			// for whatever coverages the user selects there.
			var recalcPaymentAmounts = new RecalcPaymentAmounts(RecalcAmounts);
			var getReceiptNotes = new GetReceiptNotes(GetRecNotes);

			var viewModel = new RecordPaymentsViewModel();
			bool openRecordPaymentFromPaymentButton = false; //Our button on the Payment Tracker window
			// The coverage groups are built from the current coverage and the coverages the
			// amounts report as used.
			ObservableCollection<PTUICovGroup> covList = PaymentTrackerModel.PTInfo.GetCoverageGroups(PaymentTrackerModel.CurrentCoverageID, PaymentTrackerModel.PTInfo.Amounts.UsedCovs);

			UIDispatch = Dispatcher.CurrentDispatcher;

			// DataChangedCallback and TitleUpdateHandler let the record payments window mark this
			// tracker changed and update its title.
			viewModel.Initialize(_model.Xm8State,
				PaymentTrackerModel.PTInfo,
				string.Empty,
				openRecordPaymentFromPaymentButton,
				covList,
				recalcPaymentAmounts,
				getReceiptNotes,
				DataChangedCallback,
				TitleUpdateHandler,
				UIDispatch);
			
			var showRecordPayments = ShowRecordPayments;
			if (showRecordPayments != null) {
				showRecordPayments(viewModel);
			}
		}

		/// <summary>
		/// worksheet grid callback
		/// </summary>
		/// <param name="commandParameter"></param>
		public void OnPaymentType([CanBeNull] PTPayRow commandParameter) {
			// The model switches busy state through this lambda, so the change goes through IsBusy
			// and raises the presenter's notification.
			Action<bool> isBusy = value => {
				IsBusy = value;
			};

			PaymentTrackerModel.OnPayment(commandParameter, isBusy);
		}

		/// <summary>
		/// worksheet grid callback
		/// </summary>
		/// <param name="commandParameter"></param>
		public void OnHistoryDescription([CanBeNull] PTHistRow commandParameter) {
			Action<bool> isBusy = value => {
				IsBusy = value;
			};

			PaymentTrackerModel.OnHistoryDescription(commandParameter, isBusy);
		}
		
		/// <summary>
		/// Call the worker function
		/// </summary>
		/// <param name="selectedRows"></param>
		public void VoidPayments([CanBeNull] ObservableCollection<object> selectedRows) {
			// The raw grid selection is passed to the model unchanged; filtering happens there.
			PaymentTrackerModel.VoidPayments(selectedRows);
		}

		/// <summary>
		/// Call the worker function
		/// </summary>
		/// <param name="selectedRows"></param>
		public void PayRCBenefitsForSelectedRows([CanBeNull] ObservableCollection<object> selectedRows) {
			// Only PTRow items are kept, and other selected objects are skipped. A null selection
			// is not checked here.
			ObservableCollection<PTRow> selectedPTRows = new ObservableCollection<PTRow>();

			foreach (var row in selectedRows) {
				if (row is PTRow) {
					selectedPTRows.Add((PTRow) row);
				}
			}

			PaymentTrackerModel.PayRCBenefitsForSelectedRows(selectedPTRows);

			//We call the underlying payment function, but not the SetHistoryData so check.
			Changed = true;
		}

		/// <summary>
		/// Calls DoDefOverride
		/// </summary>
		/// <param name="fRow"></param>
		public void DoDefOverride(object fRow) {
			// Nothing happens for a null row or when PTInfo reports the deferred override as
			// unavailable for that row's ID.
			if (fRow != null) {
				PTRow ptRow = (PTRow) fRow;
				if (ptRow == null || !PTInfo.IsOverrideDeferredOptionAvailable(ptRow.ID)) {
					return;
				}

				DoRCOverride(ptRow);
			}
		}

		/// <summary>
		/// Performs the Recoverable benefits override dialog
		/// </summary>
		/// <param name="ptRow"></param>
		private void DoRCOverride(PTRow ptRow) {
			// Without a ShowRCOverride subscriber nothing opens. The dialog's callback marks the
			// tracker changed, applies the override to the returned row and refreshes the coverage
			// data.
			var showRCOverride = ShowRCOverride;
			if (showRCOverride == null) { return; }

			showRCOverride(ptRow,
				((row, amt, note, overrideReason, overrideReasonOther) => {
					Changed = true;
					row.RCOverride(amt, note, overrideReason, overrideReasonOther);

					//refresh the view
					PaymentTrackerModel.RefreshCovData(false);
				}),
				ptRow.ItemCode, 
				ptRow.EstTot, 
				ptRow.EstRem, 
				ptRow.PendPay, 
				ptRow.MaxRC, 
				ptRow.MinRC,
				ptRow.Item.IsContents,
				PTBenefitsWithinCoverage);
		}


		/// <summary>
		/// ReIssue the selected payments
		/// </summary>
		/// <param name="selectedRows"></param>
		public void ReIssuePayments([CanBeNull] ObservableCollection<object> selectedRows) {
			// Nothing happens without a ShowReIssuePayment subscriber or with a null selection.
			// Deleted and null rows are skipped.
			if (ShowReIssuePayment == null) {
				return;
			}

			if (selectedRows != null) {
				Action<string, DateTime, string, PTPayRow> callback = null;

				bool changed = false;
				foreach (PTPayRow pt in selectedRows) {
					if (pt == null || pt.Deleted) {
						continue;
					}

					ShowReIssuePayment(
						callback ?? (callback = ((checkNumber, date, notes, row2) => {
							XWDateTime dt = new XWDateTime(date, SaveFormat.DateTime);

							PaymentTrackerModel.PTInfo.RecutPayment(row2.Payment,
								checkNumber, dt, notes);
							changed = true;
						})), pt);
				}

				// The changed flag is read right after the loop, so the recalculation runs only
				// for callbacks that fired before ShowReIssuePayment returned. It then
				// reaccumulates all amounts, asks for the worksheet filter data to be reset and
				// reloads the current coverage.
				if (changed) {
					Changed = true;

					PaymentTrackerModel.PTInfo.Amounts.AccumulateAll(true);
					PaymentTrackerModel._resetWorksheetFilterData = true;
					SetDataForCurrentCoverage();
				}
			}
		}

		/// <summary>
		/// ResetPayments command
		/// </summary>
		public void ResetPayments() {
			//Wipe out all payments
			var message = RS.PT_WIPE_PAY_WARN;

			// Only a Yes answer wipes the payments. The busy flag is held only for the duration of
			// DoResetPayments.
			var showYesNoMessage = ShowYesNoMessage;
			if (showYesNoMessage != null) {
				showYesNoMessage(message,
					(result, messageModel) => {
						if (result == Result.Yes) {
							IsBusy = true;

							//Delete all the payments
							PaymentTrackerModel.DoResetPayments();

							IsBusy = false;
						}
					});
			}
		}

		/// <summary>
		/// Handles the OK event of the search file dialog.
		/// </summary>
		/// <param name="items">The source of the event.</param>
		/// <param name="searchIndex">The zero based search index</param>
		public void DoSearch(ObservableCollection<object> items, int searchIndex) {
			// A new search model and presenter are made for each request and share
			// _previousSearches. Without a ShowSearch subscriber nothing is created.
			var showSearch = ShowSearch;
			if (showSearch != null) {
				PaymentTrackerSearchModel model = new PaymentTrackerSearchModel();
				PaymentTrackerSearchPresenter viewModel = new PaymentTrackerSearchPresenter(model, items, _previousSearches, searchIndex);

				showSearch(viewModel);
			}

		}

		/// <summary>
		/// Handles the error display for excel import
		/// </summary>
		/// <param name="errors">The error Messages</param>
		public void DoExcelImportLogForm(ObservableCollection<string> errors) {
			// The log form gets the form model's state and the importer's error messages.
			Action<PaymentTrackerLogFormPresenter> showExcelImportLogForm = ShowExcelImportLogForm;
			if (showExcelImportLogForm != null) {
				PaymentTrackerLogFormModel model = new PaymentTrackerLogFormModel(_model.Xm8State);
				PaymentTrackerLogFormPresenter viewModel = new PaymentTrackerLogFormPresenter(model, errors);

				showExcelImportLogForm(viewModel);
			}
		}

		/// <summary>
		/// PreviousSearches property
		/// </summary>
		public ObservableCollection<string> PreviousSearches {
			// Replacing the collection affects only searches started afterwards; presenters that
			// were already created keep the old one.
			get { return _previousSearches; }
			set { _previousSearches = value; }
		}

		/// <summary>
		/// Updates current coverage ID
		/// </summary>
		/// <param name="selectedIndex"></param>
		public void UpdateCurrentCoverage(int selectedIndex) {
			// The selected index is passed to the model as the new current coverage ID.
			PaymentTrackerModel.UpdateCurrentCoverageID(selectedIndex);
		}

		/// <summary>
		/// Updates Show Summary Grid
		/// </summary>
		/// <param name="show"></param>
		public void UpdateShowSummaryGrid(bool show) {
			PaymentTrackerModel.UpdateShowSummaryGrid(show);
		}

		/// <summary>
		/// Calls into the model to update the data when the filter type is set
		/// </summary>
		public void SetDataForCurrentCoverage() {
			PaymentTrackerModel.SetDataForCurrentCoverage();
		}

		/// <summary>
		/// Calls the worker function to update the ARC Base value
		/// </summary>
		/// <param name="ptRow"></param>
		/// <param name="amount"></param>
		public void SetARCBase([NotNull] PTRow ptRow, double amount) {
			// Single-row variant; the result comes from the model's single-row method.
			PaymentTrackerModel.SetARCBase(ptRow, amount);
		}

		/// <summary>
		/// Calls the worker function to update the ARC Base value
		/// </summary>
		/// <param name="items"></param>
		/// <param name="amount"></param>
		public bool SetARCBase([NotNull] ReadOnlyObservableCollection<object> items, double amount) {
			// Only PTRow items from the selection are passed on, and the model's result is
			// returned. Other item types in the selection are ignored.
			ObservableCollection<PTRow> selectedRows = new ObservableCollection<PTRow>();
			foreach (var item in items) {
				if (item is PTRow) {
					selectedRows.Add(((PTRow) item));
				}
			}

			return PaymentTrackerModel.SetARCBase(selectedRows, amount);
		}

		/// <summary>
		/// Calls the worker function to update the ARC Tax value
		/// </summary>
		/// <param name="ptRow"></param>
		/// <param name="amount"></param>
		public void SetARCTax([NotNull] PTRow ptRow, double amount) {
			PaymentTrackerModel.SetARCTax(ptRow, amount);
		}

		/// <summary>
		/// Calls the worker function to update the ARC Tax value
		/// </summary>
		/// <param name="items"></param>
		/// <param name="amount"></param>
		public bool SetARCTax([NotNull] ReadOnlyObservableCollection<object> items, double amount) {
			// Same filtering as SetARCBase, applied to the ARC tax.
			ObservableCollection<PTRow> selectedRows = new ObservableCollection<PTRow>();
			foreach (var item in items) {
				if (item is PTRow) {
					selectedRows.Add(((PTRow)item));
				}
			}

			return PaymentTrackerModel.SetARCTax(selectedRows, amount);
		}

		/// <summary>
		/// Calls the worker function to update the ARC (Actual Replacement Amount)
		/// </summary>
		/// <param name="ptRow"></param>
		/// <param name="amount"></param>
		public void SetActualReplacementCost([NotNull] PTRow ptRow, double amount) {
			PaymentTrackerModel.SetActualReplacementCost(ptRow, amount);
		}

		/// <summary>
		/// Calls the worker function to update the ARC (Actual Replacement Amount)
		/// </summary>
		/// <param name="items"></param>
		/// <param name="amount"></param>
		public bool SetActualReplacementCost([NotNull] ReadOnlyObservableCollection<object> items, double amount) {
			// Same filtering again, for the actual replacement cost.
			ObservableCollection<PTRow> selectedRows = new ObservableCollection<PTRow>();
			foreach (var item in items) {
				if (item is PTRow) {
					selectedRows.Add(item as PTRow);
				}
			}

			return PaymentTrackerModel.SetActualReplacementCost(selectedRows, amount);
		}

		/// <summary>
		/// PaymentsUploadHeaderChecked and HistoryUploadHeaderChecked hand header checkbox changes
		/// to the model.
		/// </summary>
		public void PaymentsUploadHeaderChecked() {
			PaymentTrackerModel.PaymentsUploadHeaderChecked();
		}

		public void HistoryUploadHeaderChecked() {
			PaymentTrackerModel.HistoryUploadHeaderChecked();
		}

		public void DoUpload(bool isPayments) {
			// The upload runs synchronously, with IsBusy held true only while the model works.
			IsBusy = true;

			//Do the work.
			PaymentTrackerModel.DoUpload(isPayments);

			IsBusy = false;
		}

		/// <summary>
		/// Manages the view buttons
		/// </summary>
		/// <param name="isWorksheet"></param>
		public void SetUploadButtonVisibility(bool isWorksheet) {
			// SetUploadButtonVisibility and SetExcelButtonsVisibility both pass whether the
			// worksheet tab is the active one.
			PaymentTrackerModel.SetUploadButtonVisibility(isWorksheet);
		}

		/// <summary>
		/// Manages the view buttons
		/// </summary>
		/// <param name="isWorksheet"></param>
		public void SetExcelButtonsVisibility(bool isWorksheet) {
			PaymentTrackerModel.SetExcelButtonsVisibility(isWorksheet);
		}

		/// <summary>
		/// The tab selection is stored on the model.
		/// </summary>
		public bool PaymentsTabIsSelected {
			get { return PaymentTrackerModel.PaymentsTabIsSelected; }
			set { PaymentTrackerModel.PaymentsTabIsSelected = value; }
		}

		public bool HistoryTabIsSelected {
			get { return PaymentTrackerModel.HistoryTabIsSelected; }
			set { PaymentTrackerModel.HistoryTabIsSelected = value; }
		}

		/// <summary>
		/// Asks the model to recompute the UploadButtonEnabled value that is read below.
		/// </summary>
		public void SetUploadButtonEnabled() {
			PaymentTrackerModel.SetUploadButtonEnabled();
		}

		/// <summary>
		/// Manages the view buttons
		/// </summary>
		public bool UploadButtonEnabled {
			get { return PaymentTrackerModel.UploadButtonEnabled; }
		}

		/// <summary>
		/// Gets and Sets the ResetWorksheetFilterData
		/// </summary>
		public bool ResetWorksheetFilterData {
			// ResetWorksheetFilterData and the filter button properties below are stored on the
			// model; the presenter keeps no copy.
			get { return PaymentTrackerModel.ResetWorksheetFilterData; }
			set { PaymentTrackerModel.ResetWorksheetFilterData = value; }
		}

		/// <summary>
		/// Gets and Sets the ButtonFilterRCBenefitsRemainingIsChecked
		/// </summary>
		public bool ButtonFilterRCBenefitsRemainingIsChecked {
			get { return PaymentTrackerModel.ButtonFilterRCBenefitsRemainingIsChecked; }
			set { PaymentTrackerModel.ButtonFilterRCBenefitsRemainingIsChecked = value; }
		}

		/// <summary>
		/// Gets and Sets the ButtonFilterAllIsChecked
		/// </summary>
		public bool ButtonFilterAllIsChecked {
			get { return PaymentTrackerModel.ButtonFilterAllIsChecked; }
			set { PaymentTrackerModel.ButtonFilterAllIsChecked = value; }
		}
		/// <summary>
		/// Gets and Sets the ButtonFilterPendingIsChecked
		/// </summary>
		public bool ButtonFilterPendingIsChecked {
			get { return PaymentTrackerModel.ButtonFilterPendingIsChecked; }
			set { PaymentTrackerModel.ButtonFilterPendingIsChecked = value; }
		}

		/// <summary>
		/// Closes this presenter
		/// </summary>
		public void CloseView(bool closeWindow) {
			// The close callback runs first, while the message subscriptions are still in place.
			var closeView = EventCloseView;
			if (closeView != null) {
				closeView(_model.DialogAccepted);
			}

			// Removes every subscription the constructor made to the model and to the shared
			// message hub.
			PaymentTrackerModel.ShowInfoMessage -= PaymentTrackerModel_ShowInfoMessage;
			PaymentTrackerModel.ShowWarningMessage -= PaymentTrackerModel_ShowWarningMessage;
			PaymentTrackerMessages.GetInstance().TitleUpdate -= TitleUpdateHandler;

			PaymentTrackerMessages.GetInstance().RefreshBinding -= RecordPaymentsViewModel_RefreshBinding;

			// The collaborate and package outcomes are copied back to the form model so the code
			// that opened the dialog can read them after it closes.
			_model.CancelAfterOpenFromCollaborateInProgress = PaymentTrackerModel.CancelAfterOpenFromCollaborateInProgress;
			_model.SaveAndSendAfterOpenFromCollaborate = PaymentTrackerModel.SaveAndSendAfterOpenFromCollaborate;
			_model.Package = PaymentTrackerModel.Package;

			// With closeWindow false the dialog state is finalized but the window is left to its
			// caller.
			if (closeWindow) {
				CloseWindow();
			}
		}

		/// <summary>
		/// Clears every command property. Bindings that read them afterwards get null, so this
		/// belongs after the view is done with them.
		/// </summary>
		public void Cleanup() {
			ALEPayment = null;
			AdvancePayment = null;
			ViewCoveragePaymentInfoCommand = null;
			SaveCommand = null;
			SaveAndSendCommand = null;
			CancelCommand = null;
			SubmitForPaymentCommand = null;
			PaymentTypeCommand = null;
			HistoryDescriptionCommand = null;
			PayAllRCBenefitsCommand = null;
			ResetPaymentsCommand = null;
			MakeGroupPaymentCommand = null;
			EditGroupPaymentCommand = null;
			AddToGroupPaymentCommand = null;
			PayRCBenefitsCommand = null;
			ViewItemAssociationInfoCommand = null;
			OverrideDeferredAmountCommand = null;
			PrintWorksheetCommand = null;
			ShowReceiptSLCommand = null;
			SearchDialogCommand = null;
			GoToCommand = null;
			SelectAllCommand = null;
			UnselectAllCommand = null;
			ShowSubtotalsCommand = null;
			CollapseAllCommand = null;
			ExpandAllCommand = null;
			RestoreColumnDefaultsCommand = null;
			HideThisColumnCommand = null;
			ShowThisColumnCommand = null;
			VoidPaymentCommand = null;
			ReissuePaymentCommand = null;
			PrintPaymentSummaryCommand = null;
		}

		#endregion Command Methods

		#region Group Payment Code

		/// <summary>
		/// Returns the selected row's group receipt ID, or -1 when no row is selected;
		/// OnAddToGroupPayment treats -1 as no receipt chosen yet.
		/// </summary>
		private int GetSelectedActRowID() {
			if (SelectedRow != null) {
				return SelectedRow.PTAct.GroupReceiptID;
			}
			return -1;
		}

		/// <summary>
		/// Get the ids of the selected ptrows
		/// </summary>
		/// <returns></returns>
		private ItemActIDList GetGroupPayActs() {
			// Collects the IDs of selected rows. The query runs lazily, so its Contains check sees
			// IDs added earlier in this loop, including the upgrade and replacement IDs from
			// AddUpgradedGroupedItems, and a row whose ID is already there is skipped.
			ItemActIDList itemActIDs = new ItemActIDList();
			foreach (var ptRow in (from PTRow ptRow in PaymentTrackerModel.WorksheetData where ptRow.Selected where !itemActIDs.Contains(ptRow.ID) select ptRow)) {
				itemActIDs.Add(ptRow.ID);
				AddUpgradedGroupedItems(ref itemActIDs, ptRow.Item.ID);
			}

			return itemActIDs;
		}

		/// <summary>
		/// If the ptItemID is of type (Replacement | Upgrade), add those ids
		/// </summary>
		/// <param name="acts"></param>
		/// <param name="ptItemID"></param>
		private void AddUpgradedGroupedItems(ref ItemActIDList acts, int ptItemID) {
			// For an upgrade or upgraded item, adds the act IDs of the items it replaces or is
			// replaced by, then the same for each of those related items, reaching two levels. If
			// the first lookup finds nothing, the related items are not visited, and an item
			// missing from the estimate adds nothing.
			PTItemDoc item;
			if (!PTInfo.EstData.Get(ptItemID, out item)) {
				return;
			}

			//Most likely don't need to check for Upgrade, but do it anyway.
			if (ItemDoc.IsUpgradeItem(item.Availability) || ItemDoc.IsUpgradedItem(item.ReplacedByType)) {
				ItemActIDList itemActIDList;
				if (GetReplacesAndReplacedByItemsActIDs(ptItemID, out itemActIDList)) {
					AddActIDIfNotContains(ref acts, itemActIDList);

					foreach (int id in item.Replaces) {
						if (GetReplacesAndReplacedByItemsActIDs(id, out itemActIDList)) {
							AddActIDIfNotContains(ref acts, itemActIDList);
						}
					}

					foreach (int id in item.ReplacedBy) {
						if (GetReplacesAndReplacedByItemsActIDs(id, out itemActIDList)) {
							AddActIDIfNotContains(ref acts, itemActIDList);
						}
					}
				}
			}
		}

		/// <summary>
		/// Get ids of PTItemActRows in items replaced by or replacement list
		/// </summary>
		/// <param name="ptItemID"></param>
		/// <param name="actIDs"></param>
		/// <returns></returns>
		private bool GetReplacesAndReplacedByItemsActIDs(int ptItemID, out ItemActIDList actIDs) {
			// Returns false for a missing item or one that is neither upgrade nor upgraded.
			// Otherwise it gathers the act IDs of every item in Replaces and ReplacedBy that
			// exists, and returns true only when at least one ID was found.
			actIDs = new ItemActIDList();
			PTItemDoc item;
			if (PTInfo.EstData.Get(ptItemID, out item)) {
				//Most likely don't need to check for Upgrade, but do it anyway.
				if (!ItemDoc.IsUpgradeItem(item.Availability) && !ItemDoc.IsUpgradedItem(item.ReplacedByType)) {
					return false;
				}

				if (item.Replaces.Count > 0) {
					for (int i = 0; i < item.Replaces.Count; i++) {
						PTItemDoc itemRepl;
						if (PTInfo.EstData.Get(item.Replaces[i], out itemRepl)) {
							foreach (PTItemActDoc act in itemRepl) {
								actIDs.Add(act.ID);
							}
						}
					}
				}

				if (item.ReplacedBy.Count > 0) {
					for (int i = 0; i < item.ReplacedBy.Count; i++) {
						PTItemDoc itemRepl;
						if (PTInfo.EstData.Get(item.ReplacedBy[i], out itemRepl)) {
							foreach (PTItemActDoc act in itemRepl) {
								actIDs.Add(act.ID);
							}
						}
					}
				}
			}
			return actIDs.Count > 0;
		}

		/// <summary>
		/// Add itmActID if it does not exist in the acts list
		/// </summary>
		/// <param name="acts"></param>
		/// <param name="idsToAdd"></param>
		private static void AddActIDIfNotContains(ref ItemActIDList acts, ItemActIDList idsToAdd) {
			// Appends only the IDs not yet in the list and keeps their order, so calling it
			// repeatedly never duplicates an ID.
			foreach (int id in idsToAdd) {
				if (!acts.Contains(id)) {
					acts.Add(id);
				}
			}
		}

		/// <summary>
		/// Make a new GroupReceipt from selected items
		/// </summary>
		private void OnMakeGroupPayment() {
			// -1 asks the grouping tool for a new group receipt, filled with the selected rows and
			// their related upgrade acts, in fully editable mode.
			OpenGT(-1, GetGroupPayActs(), Editability.OpenEdit);
		}

		/// <summary>
		/// Edit the GroupReceipt associated with the row selected
		/// </summary>
		private void OnEditGroupPayment() {
			// Opens the selected row's group receipt with no acts added, in limited edit mode.
			OpenGT(GetSelectedActRowID(), new ItemActIDList(), Editability.LimitedEdit);
		}

		/// <summary>
		/// Add selected row(s) to selected GroupReceipt
		/// </summary>
		private void OnAddToGroupPayment() {
			// Without a selected row receipt the group receipt list opens so the user can pick
			// one, and AddToGroupOkCallback then opens the grouping tool with that receipt.
			// Otherwise the grouping tool opens at once for the selected row's receipt.
			int id = GetSelectedActRowID();
			if (id == -1) {
				var vm = new GroupReceiptSLViewModel();
				vm.Initialize(PTInfo,
					Editability.LimitedEdit,
					new NumberFormatInfo(),
					AddToGroupOkCallback,
					OpenGT);
				
				Action<GroupReceiptSLViewModel> showGroupReceiptSL = ShowGroupReceiptSL;
				if (showGroupReceiptSL != null) {
					showGroupReceiptSL.RunAction(vm);
				}
			}
			else {
				AddToGroupOkCallback(null, id);
			}
		}

		/// <summary>
		/// The GroupReceipt list OK callback from the GroupReceiptSL window.
		/// </summary>
		/// <param name="deleted">Deleted group receipts.</param>
		private void GroupReceipSLOkCallback([CanBeNull] ObservableCollection<int> deleted, int selectedID) {
			// Removes the receipts deleted in the list window, collecting the affected item IDs.
			// Rows holding any of those IDs get their ARC invalidated, then the data is refreshed
			// and highlights recomputed. An empty or null deleted list still marks the tracker
			// changed and refreshes.
			List<int> changedAndItems = new List<int>();//changed items

			if (deleted != null) {
				PTInfo.RemoveReceipts(new List<int>(deleted), out changedAndItems);
			}

			Changed = true;
			PaymentTrackerModel.WorksheetData.SuppressNotifications();

			if (changedAndItems != null) {
				if (changedAndItems.Count > 0) {
					//a change was made, update the accumulator.
					foreach (PTRow row in WorksheetData) {
						foreach (var id in row.ItmIDs) {
							if (changedAndItems.Contains(id)) {
								row.InvalidateARC();
							}
						}
					}
				}
			}

			PaymentTrackerModel.RefreshCovData(true);

			HighlightRows(changedAndItems);

			PaymentTrackerModel.WorksheetData.StopSuppressingNotifications();
		}

		/// <summary>
		/// Ok callback from add selected row(s) to a group receipt.
		/// </summary>
		/// <param name="deleted"></param>
		/// <param name="selectedID">ptreceiptID of selectedt group receipt </param>
		private void AddToGroupOkCallback([CanBeNull] ObservableCollection<int> deleted, int selectedID) {
			// The deleted list is ignored; only the chosen receipt ID and the current selection
			// are passed on.
			OpenGT(selectedID, GetGroupPayActs(), Editability.LimitedEdit);
		}

		/// <summary>
		/// Open the GroupingTool
		/// </summary>
		/// <param name="i">id of receipt to edit...if positive</param>
		/// <param name="itemActIDList">id of selected worksheet items to add to receipt...if number of selected item greater than one</param>
		/// <param name="readOnlyState"></param>
		private void OpenGT(int i, ItemActIDList itemActIDList, Editability readOnlyState) {
			// IsBusy stays true until the grouping tool calls its OK or cancel callback.
			IsBusy = true;
			var vm = new GroupingToolViewModel(PTInfo,
				readOnlyState,
				new NumberFormatInfo(),
				PTBenefitsWithinCoverage,
				GroupingToolOkCallback,
				GroupingToolCancelCallback);

			vm.Initialize(i, itemActIDList);

			Action<GroupingToolViewModel> showGroupingTool = ShowGroupingTool;
			if (showGroupingTool != null) {
				showGroupingTool.RunAction(vm);
			}
		}

		/// <summary>
		/// A change was made so update actAcc and refresh the worksheet (recall GroupingTool is modal)
		/// </summary>
		/// <param name="actIDs">Acts whose receipts might have changed in the GroupingTool</param>
		private void GroupingToolOkCallback(string s, XWDateTime xwDateTime, double arg3, string arg4, ItemActIDList actIDs) {
			// The first four arguments are not used. Rows whose acts may have changed get their
			// ARC invalidated, the data refreshes, group payment creation is disabled and the
			// change is raised under this presenter's own CanCreateGroupPayment name, all before
			// notifications resume and the busy state ends.
			Changed = true;
			PaymentTrackerModel.WorksheetData.SuppressNotifications();

			if (actIDs != null && actIDs.Count > 0) {
				foreach (var row in WorksheetData) {
					foreach (var itemActID in row.ItmIDs) {
						if (actIDs.Contains(itemActID)) {
							row.InvalidateARC();
						}
					}
				}
			}
			PaymentTrackerModel.RefreshCovData(true);
			PaymentTrackerModel.CanCreateGroupPayment = false;
			HighlightRows(actIDs);
			
			OnChange("CanCreateGroupPayment");
			
			PaymentTrackerModel.WorksheetData.StopSuppressingNotifications();
			IsBusy = false;
		}

		/// <summary>
		/// Highlight a row that has both an actual replacement cost and a replacement cost.
		/// </summary>
		/// <param name="actIDs">Acts in receipt grouped by receipt GroupingTool closed/selected</param>
		private void HighlightRows(List<int> actIDs) {
			// Only rows holding one of the given act IDs are touched. Each is highlighted only
			// when both its ARC and its replacement cost are above zero: ARC 0 with RepCost 500
			// clears the highlight, and ARC 300 with RepCost 500 sets it.
			if (actIDs != null && actIDs.Count > 0) {
				foreach (PTRow ptRow in WorksheetData) {					
					foreach (var itemActID in ptRow.ItmIDs) {
						if (actIDs.Contains(itemActID)) {
							ptRow.Highlight = false;
							if (ptRow.ActRepCost > 0 && ptRow.RepCost > 0) {
								ptRow.Highlight = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Doing this to integrate the GroupingTool flag onto PTSmartDocs
		/// </summary>
		/// <param name="actIDs"></param>
		private void GroupingToolCancelCallback(ItemActIDList actIDs) {
			// Cancelling clears the actual replacement cost of rows whose acts were involved, then
			// ends the busy state.
			if (actIDs != null && actIDs.Count > 0) {
				foreach (PTRow ptRow in WorksheetData) {					
					foreach (var itemActID in ptRow.ItmIDs) {
						if (actIDs.Contains(itemActID)) {
							ptRow.SetActualReplacementCostIsEmpty();
						}
					}
				}
			}
			IsBusy = false;
		}
		#endregion

		#region Events

		/// <summary>
		/// OnPayRCBenefits and the event methods that follow it only forward their command to the
		/// matching view event, doing nothing when no one subscribes.
		/// </summary>
		private void OnPayRCBenefits() {
			var payRCBenefits = PayRCBenefits;
			if (payRCBenefits != null) {
				payRCBenefits();
			}
		}

		private void OnViewItemAssociationInfo() {
			var viewItemAssociationInfo = ViewItemAssociationInfo;
			if (viewItemAssociationInfo != null) {
				viewItemAssociationInfo();
			}
		}

		private void OnOverrideDeferredAmount() {
			var overrideDeferredAmount = OverrideDeferredAmount;
			if (overrideDeferredAmount != null) {
				overrideDeferredAmount();
			}
		}

		private void OnPrintWorksheetCommand() {
			var onPrintWorksheet = OnPrintWorksheet;
			if (onPrintWorksheet != null) {
				onPrintWorksheet();
			}
		}

		/// <summary>
		/// Builds the ALE payment view model only when the view subscribes; changes made there come
		/// back through DataChangedCallback.
		/// </summary>
		private void OnShowALEPayment() {
			var showAlePayments = ShowALEPayments;
			if (showAlePayments == null) {
				return;
			}

			ALEPaymentViewModel viewModel = new ALEPaymentViewModel();
			const bool openALEPaymentFromPaymentButton = false; //Our button on the Payment Tracker window

			viewModel.Initialize(openALEPaymentFromPaymentButton, PaymentTrackerModel.PTInfo, DataChangedCallback);

			showAlePayments(viewModel);
		}

		/// <summary>
		/// The advance payment window shares PTInfo and the coverage list with the code below. Its
		/// yes/no prompts are relayed through this presenter's ShowYesNoMessage.
		/// </summary>
		private void OnShowAdvancePayments() {
			Action<AdvancePaymentPresenter> showAdvancePayments = ShowAdvancePayments;
			if (showAdvancePayments == null) {
				return;
			}
			var coverageList = PaymentTrackerModel.PTInfo.GetCoverageList();
			var ptInfo = PaymentTrackerModel.PTInfo;
			var model = new AdvancePaymentModel(coverageList, false, ptInfo);
			AdvancePaymentPresenter presenter = new AdvancePaymentPresenter(model);
			presenter.ShowYesNoMessage += AdvancePaymentPresenter_ShowYesNoMessage;

			// Only an accepted close posts the payment and marks the estimate changed; a rejected
			// close leaves the relay subscription attached.
			presenter.WindowClosedEvent += (m) => {
				if (m.Result) {
					presenter.ShowYesNoMessage -= AdvancePaymentPresenter_ShowYesNoMessage;
					bool package = presenter.Package;
					bool closePaymentTracker = presenter.ClosePaymentTracker;

					PTReport.PostAdvancedPayment(ptInfo, m.Date, m.Check, m.Note, coverageList, null);
					ptInfo.EstData.Changed = true;
					// With packaging requested, the data is saved and sent without closing, saved
					// again through OnSave, and then PackageEvent is raised, in that order.
					if (package) {
						SaveAndSend(false);
						OnSave();
						DoPackage();
					}

					// Closing the tracker saves and closes it. Otherwise the coverage data is
					// refreshed through DataChangedCallback, which sets Changed.
					if (closePaymentTracker) {
						OnSaveAndClose(true);
					}
					else
					{
						DataChangedCallback(true, false, false);
						
						// After a package save, Changed is cleared again because
						// DataChangedCallback has just set it although the data is already saved.
						if (package) {
							Changed = false;
						}
					}
				}
			};

			showAdvancePayments(presenter);
		}

		/// <summary>
		/// Handles the ShowYesNoMessage event of the AdvancePaymentPresenter control.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="callback">The callback.</param>
		private void AdvancePaymentPresenter_ShowYesNoMessage(string message, MessageBoxModel.MessageBoxDialogClosed callback) {
			// Passes the advance payment presenter's prompt and callback to the view unchanged.
			var showYesNoMessage = ShowYesNoMessage;
			if (showYesNoMessage != null) {
				showYesNoMessage(message, callback);
			}
		}

		private void OnShowSearchDialog() {
			var showSearchDialog = ShowSearchDialog;
			if (showSearchDialog != null) {
				showSearchDialog();
			}
		}

		private void OnShowGoTo() {
			var showGoTo = ShowGoTo;
			if (showGoTo != null) {
				showGoTo();
			}
		}

		private void OnSelectAll() {
			var selectAll = SelectAll;
			if (selectAll != null) {
				selectAll();
			}
		}

		private void OnUnselectAll() {
			var unselectAll = UnselectAll;
			if (unselectAll != null) {
				unselectAll();
			}
		}

		private void OnShowSubtotals() {
			var showSubtotals = ShowSubtotals;
			if (showSubtotals != null) {
				showSubtotals();
			}
		}

		private void OnCollapseAll() {
			var collapseAll = CollapseAll;
			if (collapseAll != null) {
				collapseAll();
			}
		}

		private void OnExpandAll() {
			var expandAll = ExpandAll;
			if (expandAll != null) {
				expandAll();
			}
		}

		private void OnRestoreColumnDefaults() {
			// Clearing the flag before SetShowColumnProperties makes the model recompute the
			// column flags from defaults, and the view is then told to restore its columns.
			PTStateDontUseDefaults = false;
			PaymentTrackerModel.SetShowColumnProperties();

			var restoreColumnDefaults = RestoreColumnDefaults;
			if (restoreColumnDefaults != null) {
				restoreColumnDefaults();
			}
		}

		private void OnHideThisColumn(string columnUniqueName) {
			var hideThisColumn = HideThisColumn;
			if (hideThisColumn != null) {
				hideThisColumn(columnUniqueName);
			}
		}

		/// <summary>
		/// The view receives both the column's unique name and its header text.
		/// </summary>
		private void OnShowThisColumn(ShowThisCommand showThisCommand) {
			var showThisColumn = ShowThisColumn;
			if (showThisColumn != null) {
				showThisColumn(showThisCommand.ColumnUniqueName, showThisCommand.ColumnHeaderText);
			}
		}

		private void OnVoidPayment() {
			var voidPayment = VoidPayment;
			if (voidPayment != null) {
				voidPayment();
			}
		}

		private void OnReissuePayment() {
			var reissuePayment = ReissuePayment;
			if (reissuePayment != null) {
				reissuePayment();
			}
		}

		/// <summary>
		/// Raises the print payment summary action.
		/// </summary>
		private void OnPrintPaymentSummary() {
			var printPaymentSummaryAction = PrintPaymentSummaryAction;
			if (printPaymentSummaryAction != null) {
				printPaymentSummaryAction();
			}
		}

		/// <summary>
		/// Builds the same kind of presenter as the advance payment flow, with two extra model
		/// arguments. No close handler is attached, so nothing is posted when that window closes.
		/// </summary>
		private void OnViewCoveragePaymentInfo() {
			var viewCoveragePaymentInfo = ViewCoveragePaymentInfo;
			if (viewCoveragePaymentInfo == null) {
				return;
			}
			var coverageList = PaymentTrackerModel.PTInfo.GetCoverageList();
			var ptInfo = PaymentTrackerModel.PTInfo;
			var model = new AdvancePaymentModel(coverageList, false, ptInfo, false, true);
			AdvancePaymentPresenter presenter = new AdvancePaymentPresenter(model);
			viewCoveragePaymentInfo(presenter);
		}

		/// <summary>
		/// Shows the dialog to view the associated items.
		/// </summary>
		public void ItemAssociationInfo(ObservableCollection<object> selectedRows) {
			// Works only for exactly one selected object that is a PTRow not marked deleted; any
			// other selection does nothing.
			if (selectedRows == null || selectedRows.Count != 1) {
				return;
			}

			Action<ItemAssocInfoWindowPresenter> showItemAssociationInfo = ShowItemAssociationInfo;
			if (showItemAssociationInfo == null) {
				return;
			}

			if (selectedRows[0] is PTRow) {
				var ptRow = (PTRow)selectedRows[0];
				if (ptRow != null && !ptRow.Deleted) {
					PTItemDoc ptItem = ptRow.Item;

					var model = new ItemAssocInfoWindowModel(_model.Xm8State,
						_model.EstData,
						ptItem);
					var presenter = new ItemAssocInfoWindowPresenter(model);

					showItemAssociationInfo(presenter);
				}
			}
		}

		/// <summary>
		/// Callback for when data changes are to be made.
		/// </summary>
		/// <param name="resetPayments"></param>
		/// <param name="resetHistory"></param>
		/// <param name="resetWS"></param>
		private void DataChangedCallback(bool resetPayments, bool resetHistory, bool resetWS) {
			// The three reset flags are ignored. Every call marks the tracker changed and does a
			// full coverage refresh.
			Changed = true;

			PaymentTrackerModel.RefreshCovData(true);
		}

		/// <summary>
		/// TItle update routine.
		/// </summary>
		private void TitleUpdateHandler(bool changed) {
			// The project code is formatted into the resource title, and " *" is appended when
			// changed is true, so a change shows as the title followed by a space and an asterisk.
			WindowTitle = RS.PMT_TRACKER_PMNT_TRACKER_EST(PaymentTrackerModel.PTInfo.EstData.Info.ProjCode) + (changed ? " *" : string.Empty);
		}

		private void RecalcAmounts(ObservableCollection<PTUICovGroup> covs, out double acv, out double rcd, out double over, out double total) {
			// Converts the selected coverage groups to coverage IDs and lets PTInfo fill the
			// combined ACV, recoverable deferred, over and total amounts.
			List<int> eCovIDs = PTUICovGroup.GetSelectedCovIDs(new List<PTUICovGroup>(covs));
			PaymentTrackerModel.PTInfo.GetCombinedACVRCDeferredPaymentsAmounts(new CoverageIDList(eCovIDs),
				out acv,
				out rcd,
				out  over,
				out total);
		}

		private string GetRecNotes(ObservableCollection<PTUICovGroup> covs) {
			// Collects the unpaid receipts for the selected coverages and returns their group
			// receipt notes joined by PTInfo.
			List<int> eCovIDs = PTUICovGroup.GetSelectedCovIDs(new List<PTUICovGroup>(covs));
			List<int> ptreceiptIDs = PaymentTrackerModel.PTInfo.GetUpaidReceiptsForCoverages(new CoverageIDList(eCovIDs));
			return PaymentTrackerModel.PTInfo.GetGroupReceiptNotes(ptreceiptIDs);
		}

		/// <summary>
		/// Open the GroupReceiptSLViewModel after deciding to close the Payment Tracker
		/// </summary> 
		public void ShowGroupReceipts() {
			// Opens the group receipt list in fully editable mode. OK goes to
			// GroupReceipSLOkCallback, and choosing a receipt to edit goes to OpenGT.
			var vm = new GroupReceiptSLViewModel();
			vm.Initialize(PTInfo,
				Editability.OpenEdit,
				new NumberFormatInfo(),
				GroupReceipSLOkCallback,
				OpenGT);
			
			Action<GroupReceiptSLViewModel> showGroupReceiptSL = ShowGroupReceiptSL;
			if (showGroupReceiptSL != null) {
				showGroupReceiptSL.RunAction(vm);
			}
		}
		#endregion

		#region Worksheet context menu

		/// <summary>
		/// These two methods pass the current grid selection to the model, which owns the enabled
		/// and visible menu flags read by the properties below.
		/// </summary>
		public void DoWorksheetContextMenuEnabledDisabled(ObservableCollection<object> selectedRows) {
			PaymentTrackerModel.DoWorksheetContextMenuEnabledDisabled(selectedRows);
		}

		public void DoPaymentsContextMenuEnabledDisabled(ObservableCollection<object> selectedRows) {
			PaymentTrackerModel.DoPaymentsContextMenuEnabledDisabled(selectedRows);
		}

		/// <summary>
		/// The selected row is PTAdvance
		/// </summary>
		public bool MenuItemPTWorksheetMakeAdvancePaymentIsEnabled {
			get { return PaymentTrackerModel.MenuItemPTWorksheetMakeAdvancePaymentIsEnabled; }
		}

		public bool MenuItemPTPaymentsVoidPaymentIsEnabled {
			get { return PaymentTrackerModel.MenuItemPTPaymentsVoidPaymentIsEnabled; }
		}

		public bool MenuItemPTPaymentsReIssuePaymentIsEnabled {
			get { return PaymentTrackerModel.MenuItemPTPaymentsReIssuePaymentIsEnabled; }
		}

		public string LessSettlementFactorText {
			get { return PaymentTrackerModel.LessSettlementFactorText; }
		}

		/// <summary>
		/// last coverage selected ALEType == Extended
		/// </summary>
		public bool MenuItemPTWorksheetMakeAdvancePaymentIsVisible {
			get { return PaymentTrackerModel.MenuItemPTWorksheetMakeAdvancePaymentIsVisible; }
		}

		/// <summary>
		/// last coverage selected ALEType == Additional
		/// </summary>
		public bool MenuItemPTWorksheetAdditionalLivingExpensesIsVisible {
			get { return PaymentTrackerModel.MenuItemPTWorksheetAdditionalLivingExpensesIsVisible; }
		}

		public bool MenuItemPTWorksheetSeparator1IsVisble {
			get { return PaymentTrackerModel.MenuItemPTWorksheetSeparator1IsVisble; }
		}

		public bool MenuItemPTWorksheetPayRCBenefitsIsVisible {
			get { return PaymentTrackerModel.MenuItemPTWorksheetPayRCBenefitsIsVisible; }
		}

		public bool MenuItemPTWorksheetPayAllRCBenefitsIsVisible {
			get { return PaymentTrackerModel.MenuItemPTWorksheetPayAllRCBenefitsIsVisible; }
		}

		public bool MenuItemPTWorksheetSeparator2IsVisible {
			get { return PaymentTrackerModel.MenuItemPTWorksheetSeparator2IsVisible; }
		}

		public bool MenuItemPTWorksheetSelectAllIsVisible {
			get { return PaymentTrackerModel.MenuItemPTWorksheetSelectAllIsVisible; }
		}

		public bool MenuItemPTWorksheetUnselectAllIsVisible {
			get { return PaymentTrackerModel.MenuItemPTWorksheetUnselectAllIsVisible; }
		}

		public bool MenuItemPTWorksheetSeparator3IsVisible {
			get { return PaymentTrackerModel.MenuItemPTWorksheetSeparator3IsVisible; }
		}

		public bool MenuItemPTWorksheetOverrideDeferredAmountIsVisible {
			get { return PaymentTrackerModel.MenuItemPTWorksheetOverrideDeferredAmountIsVisible; }
		}

		public bool SaveButtonIsVisible {
			get { return PaymentTrackerModel.SaveButtonIsVisible; }
		}

		public bool SaveAndSendButtonIsVisible {
			get { return PaymentTrackerModel.SaveAndSendButtonIsVisible; }
		}

		public string SaveText {
			get { return PaymentTrackerModel.SaveText; }
		}

		public string CloseText {
			get { return PaymentTrackerModel.CloseText; }
		}

		public string UploadText {
			get { return PaymentTrackerModel.UploadText; }
		}

		public string CancelText {
			get { return PaymentTrackerModel.CancelText; }
		}

		/// <summary>
		/// Set through RecordPaymentsViewModel_RefreshBinding and cleared by
		/// GroupingToolOkCallback, both on the model.
		/// </summary>
		public bool CanCreateGroupPayment {
			get { return PaymentTrackerModel.CanCreateGroupPayment; }
		}

		/// <summary>
		/// Control the visibility of the Add to the Group cmenu
		/// </summary>
		public bool MenuItemPTWorksheetAddToGroupIsEnabled {
			get { return PaymentTrackerModel.MenuItemPTWorksheetAddToGroupIsEnabled; }
		}

		public bool MenuItemPTWorksheetEditGroupPaymentIsEnabled {
			get { return PaymentTrackerModel.MenuItemPTWorksheetEditGroupPaymentIsEnabled; }
		}

		public bool MenuItemPTWorksheetPayRCBenefitsIsEnabled {
			get { return PaymentTrackerModel.MenuItemPTWorksheetPayRCBenefitsIsEnabled; }
		}

		public bool MenuItemPTWorksheetPayAllRCBenefitsIsEnabled {
			get { return PaymentTrackerModel.MenuItemPTWorksheetPayAllRCBenefitsIsEnabled; }
		}

		public bool MenuItemPTWorksheetOverrideDeferredAmountIsEnabled {
			get { return PaymentTrackerModel.MenuItemPTWorksheetOverrideDeferredAmountIsEnabled; }
		}

		public bool MenuItemPTWorksheetViewItemAssociationInfoIsEnabled {
			get { return PaymentTrackerModel.MenuItemPTWorksheetViewItemAssociationInfoIsEnabled; }
		}
		#endregion Worksheet context menu
	}
}
