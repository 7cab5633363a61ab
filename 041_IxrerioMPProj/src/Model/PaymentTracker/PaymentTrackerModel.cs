/*
 * Holds the state behind a payment tracker window and the actions it runs. Initialize loads an
 * estimate's payment tracker through PTInfo and PTData, selects one coverage at a time, and
 * exposes that coverage's worksheet, payment and history rows for the view to bind. It also
 * computes many show, visible and enabled flags for the view. Initialize must run first: it keeps
 * a baseline of the tracker so CancelData can restore it, and it assigns _ptState, which backs
 * every stored column width, column visibility, filter and window setting. Edits such as ARC
 * changes, voids, RC benefit payments and resets recalculate amounts through
 * _ptInfo.Amounts.AccumulateAll, then call SetDataForCurrentCoverage, which rebuilds the rows and
 * recomputes every derived flag. Changes reach the view through the PropertyChanged delegate, and
 * reports are generated to a temporary PDF that is shown or uploaded.
 */
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.PaymentTracker
{
    using Res = Ixrerio.Data.Res.RS;

    /// <summary>
    /// Acts as the model for the payment tracker view. Most properties are either flags recomputed
    /// on each coverage refresh or pass-throughs to the stored UI state in _ptState. The notifying
    /// setters raise OnPropertyChanged only when the new value differs from the old one.
    /// </summary>
    public class PaymentTrackerModel : IModel
    {
        #region Properties

        /// <summary>
        /// Takes the message text and a callback for when the dialog closes. Both UploadPTReport
        /// overloads invoke it without a null check to report a finished upload, so a handler must
        /// be attached before any upload runs.
        /// </summary>
        public event Action<string, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed> ShowInfoMessage;

        /// <summary>
        /// DoReport and both UploadPTReport overloads invoke this without a null check to report
        /// failures. A subscriber is therefore required before reports are displayed or uploaded,
        /// or the failure path itself throws.
        /// </summary>
        public event Action<string, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed> ShowWarningMessage;

        [NotNull]
        public IXm8State Xm8State { get; set; } = null;

        /// <summary>
        /// A single-handler notification channel used instead of an event. The view assigns one
        /// handler, and that handler receives only the name of the property that changed.
        /// </summary>
        internal delegate void OnPropertyChangedDelegate(string propertyName);
        [CanBeNull]
        internal OnPropertyChangedDelegate PropertyChanged { get; set; } = null;

        public void OnPropertyChanged([NotNull] string propertyName)
        {
            // The delegate is copied to a local before the null test, so a handler cleared between
            // the test and the call cannot cause a null invocation. Every notifying setter routes
            // through here, and with no handler assigned the call does nothing.
            OnPropertyChangedDelegate handler = PropertyChanged;
            if (handler != null)
                handler(propertyName);
        }

        /// <summary>
        /// Baseline of the tracker, built in Initialize and rebuilt by UpdateOldPT. CancelData
        /// writes this object back into EstData.PaymentTracker.
        /// </summary>
        private PaymentTrackerDoc _oldPT = null;
        /// <summary>
        /// The value EstData.Changed had when the baseline was taken. CancelData restores it, so
        /// cancelling leaves the estimate's dirty flag as it was before this window's edits.
        /// </summary>
        private bool _oldChangedStatus = false;

        [NotNull]
        public EstData EstData { get; set; } = null;

        /// <summary>
        /// Set by Initialize. When true, SetReadOnly hides the editing menu items and SaveData
        /// returns false without doing anything. It also makes the context-menu methods leave void,
        /// reissue, group and RC benefit actions disabled.
        /// </summary>
        public bool ReadOnly { get; set; } = false;

        [NotNull]
        public PTInfo PTInfo { get { return _ptInfo; } }
        /// <summary>
        /// Created in Initialize from the estimate. It owns the amounts, the tracker document and
        /// the payment operations that almost every method here goes through.
        /// </summary>
        internal PTInfo _ptInfo = null;
        /// <summary>
        /// Built from _ptInfo after any needed data generation. Here it only supplies the coverage
        /// list.
        /// </summary>
        internal PTData _ptData = null;

        /// <summary>
        /// Dirty flag for this window. Voids and payment resets set it; SaveData copies it into
        /// EstData.Changed only when true, and CancelData rewrites the timed backup only when true.
        /// </summary>
        public bool Changed { get; set; } = false;
        /// <summary>
        /// Save and Send are set by the view before SaveData runs. SaveData combines them into
        /// Package and PTSaveAndClose.
        /// </summary>
        public bool Save { get; set; } = false;
        public bool Send { get; set; } = false;
        public bool Package { get; set; } = false;
        public bool PTSaveAndClose { get; set; } = false;

        /// <summary>
        /// Passed into Initialize. When true, SaveData and CancelData record what happened in the
        /// two flags below, for the caller to read after the window closes.
        /// </summary>
        public bool OpenFromCollaborateInProgress { get; set; } = false;
        public bool SaveAndSendAfterOpenFromCollaborate { get; set; } = false;
        public bool CancelAfterOpenFromCollaborateInProgress { get; set; } = false;

        /// <summary>
        /// Reads EstData.Info, so it is only valid after Initialize assigns EstData. When true, the
        /// override-deferred menu item is hidden and the four RC benefit columns cannot be shown.
        /// DoResetPayments raises a notification for it, because the reset can change the
        /// underlying flag.
        /// </summary>
        public bool PTBenefitsWithinCoverage
        {
            get { return EstData.Info.PTBenefitsWithinCoverage; }
        }

        /// <summary>
        /// Grouping key for the worksheet view. PaymentTrackerType sets it to "Group" for every
        /// type, so only GroupByDisplayContent differs between room and category trackers.
        /// </summary>
        private string _groupBy = "Group";
        [NotNull]
        internal string GroupBy
        {
            get { return _groupBy; }
            set
            {
                if (_groupBy != value)
                {
                    _groupBy = value;
                    OnPropertyChanged("GroupBy");
                }
            }
        }

        /// <summary>
        /// Label of the grouping shown to the user. It starts as the room text and is switched by
        /// the PaymentTrackerType setter.
        /// </summary>
        private string _groupByDisplayContent = Res.EW2_ROOM;
        [NotNull]
        internal string GroupByDisplayContent
        {
            get { return _groupByDisplayContent; }
            set
            {
                if (_groupByDisplayContent != value)
                {
                    _groupByDisplayContent = value;
                    OnPropertyChanged("GroupByDisplayContent");
                }
            }
        }

        /// <summary>
        /// Consulted by SetDataForCurrentCoverage. True means WorksheetData is rebuilt through the
        /// active filter; false means the existing collection is kept. It starts true so the first
        /// refresh builds the worksheet, and that refresh clears it again.
        /// </summary>
        public bool _resetWorksheetFilterData = true;

        private int _currCovID = 0;
        /// <summary>
        /// This is a coverage ID, not a list position. Setting a different ID marks the worksheet
        /// for rebuild and refreshes everything at once. Setting the same ID does nothing, so while
        /// the value is still the initial 0, selecting a coverage whose Id is 0 triggers no refresh
        /// through this setter.
        /// </summary>
        public int CurrentCoverageID
        {
            get { return _currCovID; }
            set
            {
                if (_currCovID != value)
                {
                    _currCovID = value;
                    _resetWorksheetFilterData = true;
                    SetDataForCurrentCoverage();
                }
            }
        }

        private string _coverageName;
        [CanBeNull]
        internal string CoverageName
        {
            get { return _coverageName; }
            set
            {
                if (_coverageName != value)
                {
                    _coverageName = value;
                    OnPropertyChanged("CoverageName");
                }
            }
        }

        /// <summary>
        /// Initialize fills InsuredName, ClaimNumber and PolicyNumber. PropertyAddress, Phone and
        /// Date stay null unless a caller assigns them.
        /// </summary>
        [CanBeNull]
        internal string InsuredName { get; set; } = null;
        [CanBeNull]
        internal string PropertyAddress { get; set; } = null;
        [CanBeNull]
        internal string Phone { get; set; } = null;
        [CanBeNull]
        internal string ClaimNumber { get; set; } = null;
        [CanBeNull]
        internal string PolicyNumber { get; set; } = null;
        [CanBeNull]
        internal string Date { get; set; } = null;

        /// <summary>
        /// Coverage list from PTData. UpdateCurrentCoverageID indexes it by list position and takes
        /// the Id of the chosen entry.
        /// </summary>
        [CanBeNull]
        internal List<PTCoverageData> Coverages { get; set; } = null;

        private CovData _coverageData;
        /// <summary>
        /// The setter compares references, so assigning the same object raises nothing.
        /// SetDataForCurrentCoverage assigns null first so bindings are told even when the same
        /// CovData object comes back.
        /// </summary>
        [CanBeNull]
        internal CovData CoverageData 
        {
            get { return _coverageData; }
            set 
            { 
                if (_coverageData != value)
                {
                    _coverageData = value;
                    OnPropertyChanged("CoverageData");
                }
            }
        }

        private WorksheetAmounts _worksheetAmounts;
        [CanBeNull]
        internal WorksheetAmounts WorksheetAmounts 
        {
            get { return _worksheetAmounts; }
            set 
            { 
                if (_worksheetAmounts != value)
                {
                    _worksheetAmounts = value;
                    OnPropertyChanged("WorksheetAmounts");
                }
            }
        }

        private BatchObservableCollection<PTRow> _worksheetData;
        [CanBeNull]
        internal BatchObservableCollection<PTRow> WorksheetData
        {
            get { return _worksheetData; }
            set
            {
                if (_worksheetData != value)
                {
                    _worksheetData = value;
                    OnPropertyChanged("WorksheetData");
                }
            }
        }

        private BatchObservableCollection<PTPayRow> _paymentData;
        [CanBeNull]
        internal BatchObservableCollection<PTPayRow> PaymentData
        {
            get { return _paymentData; }
            set
            {
                if (_paymentData != value)
                {
                    _paymentData = value;
                    OnPropertyChanged("PaymentData");
                }
            }
        }

        private BatchObservableCollection<PTHistRow> _historyData;
        [CanBeNull]
        internal BatchObservableCollection<PTHistRow> HistoryData
        {
            get { return _historyData; }
            set
            {
                if (_historyData != value)
                {
                    _historyData = value;
                    OnPropertyChanged("HistoryData");
                }
            }
        }

        private bool _showACVEstimateAmount;
        /// <summary>
        /// One flag per line of the ACV summary. SetDataForCurrentCoverage recomputes all of these
        /// on every refresh, so a value assigned from outside lasts only until the next refresh.
        /// </summary>
        internal bool ShowACVEstimateAmount
        {
            get { return _showACVEstimateAmount; }
            set
            {
                if (_showACVEstimateAmount != value)
                {
                    _showACVEstimateAmount = value;
                    OnPropertyChanged("ShowACVEstimateAmount");
                }
            }
        }

        private bool _showACVBaseServiceCharges;
        internal bool ShowACVBaseServiceCharges
        {
            get { return _showACVBaseServiceCharges; }
            set
            {
                if (_showACVBaseServiceCharges != value)
                {
                    _showACVBaseServiceCharges = value;
                    OnPropertyChanged("ShowACVBaseServiceCharges");
                }
            }
        }

        private bool _showACVOverheadAndProfit;
        internal bool ShowACVOverheadAndProfit
        {
            get { return _showACVOverheadAndProfit; }
            set
            {
                if (_showACVOverheadAndProfit != value)
                {
                    _showACVOverheadAndProfit = value;
                    OnPropertyChanged("ShowACVOverheadAndProfit");
                }
            }
        }

        private bool _showACVTaxes;
        internal bool ShowACVTaxes
        {
            get { return _showACVTaxes; }
            set
            {
                if (_showACVTaxes != value)
                {
                    _showACVTaxes = value;
                    OnPropertyChanged("ShowACVTaxes");
                }
            }
        }

        private bool _showACVPermitsAndFees;
        internal bool ShowACVPermitsAndFees
        {
            get { return _showACVPermitsAndFees; }
            set
            {
                if (_showACVPermitsAndFees != value)
                {
                    _showACVPermitsAndFees = value;
                    OnPropertyChanged("ShowACVPermitsAndFees");
                }
            }
        }

        private bool _showACVLessRecoverableDepreciation;
        internal bool ShowACVLessRecoverableDepreciation
        {
            get { return _showACVLessRecoverableDepreciation; }
            set
            {
                if (_showACVLessRecoverableDepreciation != value)
                {
                    _showACVLessRecoverableDepreciation = value;
                    OnPropertyChanged("ShowACVLessRecoverableDepreciation");
                }
            }
        }

        private bool _showACVLessNonRecoverableDepreciation;
        internal bool ShowACVLessNonRecoverableDepreciation
        {
            get { return _showACVLessNonRecoverableDepreciation; }
            set
            {
                if (_showACVLessNonRecoverableDepreciation != value)
                {
                    _showACVLessNonRecoverableDepreciation = value;
                    OnPropertyChanged("ShowACVLessNonRecoverableDepreciation");
                }
            }
        }

        private bool _showACVACVSubtotal;
        internal bool ShowACVACVSubtotal
        {
            get { return _showACVACVSubtotal; }
            set
            {
                if (_showACVACVSubtotal != value)
                {
                    _showACVACVSubtotal = value;
                    OnPropertyChanged("ShowACVACVSubtotal");
                }
            }
        }

        private bool _showACVSettlementFactor;
        internal bool ShowACVSettlementFactor
        {
            get { return _showACVSettlementFactor; }
            set
            {
                if (_showACVSettlementFactor != value)
                {
                    _showACVSettlementFactor = value;
                    OnPropertyChanged("ShowACVSettlementFactor");
                }
            }
        }

        private bool _showACVLessInsuranceToValue;
        internal bool ShowACVLessInsuranceToValue
        {
            get { return _showACVLessInsuranceToValue; }
            set
            {
                if (_showACVLessInsuranceToValue != value)
                {
                    _showACVLessInsuranceToValue = value;
                    OnPropertyChanged("ShowACVLessInsuranceToValue");
                }
            }
        }

        private bool _showRCVLessInsuranceToValue;
        /// <summary>
        /// The RCV counterpart of ShowACVLessInsuranceToValue. It is shown only when
        /// CoverageData.CoInsRC is above zero.
        /// </summary>
        internal bool ShowRCVLessInsuranceToValue
        {
            get { return _showRCVLessInsuranceToValue; }
            set
            {
                if (_showRCVLessInsuranceToValue != value)
                {
                    _showRCVLessInsuranceToValue = value;
                    OnPropertyChanged("ShowRCVLessInsuranceToValue");
                }
            }
        }

        private bool _showACVLessDeductible;
        internal bool ShowACVLessDeductible
        {
            get { return _showACVLessDeductible; }
            set
            {
                if (_showACVLessDeductible != value)
                {
                    _showACVLessDeductible = value;
                    OnPropertyChanged("ShowACVLessDeductible");
                }
            }
        }

        private bool _showACVLessAmountOverLimit;
        internal bool ShowACVLessAmountOverLimit
        {
            get { return _showACVLessAmountOverLimit; }
            set
            {
                if (_showACVLessAmountOverLimit != value)
                {
                    _showACVLessAmountOverLimit = value;
                    OnPropertyChanged("ShowACVLessAmountOverLimit");
                }
            }
        }

        private bool _showRCVLessAmountOverLimit;
        internal bool ShowRCVLessAmountOverLimit
        {
            get { return _showRCVLessAmountOverLimit; }
            set
            {
                if (_showRCVLessAmountOverLimit != value)
                {
                    _showRCVLessAmountOverLimit = value;
                    OnPropertyChanged("ShowRCVLessAmountOverLimit");
                }
            }
        }

        private bool _showACVLessSalvageRetainedByInsured;
        internal bool ShowACVLessSalvageRetainedByInsured
        {
            get { return _showACVLessSalvageRetainedByInsured; }
            set
            {
                if (_showACVLessSalvageRetainedByInsured != value)
                {
                    _showACVLessSalvageRetainedByInsured = value;
                    OnPropertyChanged("ShowACVLessSalvageRetainedByInsured");
                }
            }
        }

        private bool _showACVLessDirectReplacement;
        internal bool ShowACVLessDirectReplacement
        {
            get { return _showACVLessDirectReplacement; }
            set
            {
                if (_showACVLessDirectReplacement != value)
                {
                    _showACVLessDirectReplacement = value;
                    OnPropertyChanged("ShowACVLessDirectReplacement");
                }
            }
        }

        private bool _showACVLessRCBenefitsOverpayment;
        internal bool ShowACVLessRCBenefitsOverpayment
        {
            get { return _showACVLessRCBenefitsOverpayment; }
            set
            {
                if (_showACVLessRCBenefitsOverpayment != value)
                {
                    _showACVLessRCBenefitsOverpayment = value;
                    OnPropertyChanged("ShowACVLessRCBenefitsOverpayment");
                }
            }
        }

        /// <summary>
        /// Stored UI state taken from EstData.UI.PTState in Initialize. Every width, visibility,
        /// filter and window property below reads and writes it directly, raises no notification,
        /// and therefore cannot be used before Initialize runs.
        /// </summary>
        private PTStateDoc _ptState = null;

        /// <summary>
        /// Passes the stored DontUseDefaults flag straight through. Nothing in this class reads it.
        /// </summary>
        internal bool PTStateDontUseDefaults
        {
            get { return _ptState.DontUseDefaults; }
            set
            {
                _ptState.DontUseDefaults = value;
            }
        }

        /// <summary>
        /// Column widths are kept in the stored state as the view reports them, with no range
        /// check. The setters notify nobody, because the view that writes them is also the one that
        /// shows them.
        /// </summary>
        internal double CategoryColumnWidth
        {
            get { return _ptState.ColCatWidth; }
            set
            {
                _ptState.ColCatWidth = value;
            }
        }

        public double SupplementColumnWidth
        {
            get { return _ptState.ColSupplementWidth; }
            set
            {
                _ptState.ColSupplementWidth = value;
            }
        }

        public double DescriptionColumnWidth
        {
            get { return _ptState.ColDescWidth; }
            set
            {
                _ptState.ColDescWidth = value;
            }
        }

        public double SublimitColumnWidth
        {
            get { return _ptState.ColSublimitWidth; }
            set
            {
                _ptState.ColSublimitWidth = value;
            }
        }

        public double QtyColumnWidth
        {
            get { return _ptState.ColQtyWidth; }
            set
            {
                _ptState.ColQtyWidth = value;
            }
        }

        public double BaseAmountColumnWidth
        {
            get { return _ptState.ColEstimateAmountWidth; }
            set
            {
                _ptState.ColEstimateAmountWidth = value;
            }
        }

        public double BscColumnWidth
        {
            get { return _ptState.ColBSCWidth; }
            set
            {
                _ptState.ColBSCWidth = value;
            }
        }

        public double OAndPColumnWidth
        {
            get { return _ptState.ColOAndPWidth; }
            set  
            {
                _ptState.ColOAndPWidth = value;
            }
        }

        public double SalesTaxColumnWidth
        {
            get { return _ptState.ColSalesTaxWidth; }
            set  
            {
                _ptState.ColSalesTaxWidth = value;
            }
        }

        public double ReplacementCostColumnWidth
        {
            get { return _ptState.ColReplacementCostWidth; }
            set  
            {
                _ptState.ColReplacementCostWidth = value;
            }
        }

        public double RecoverableDepreciationColumnWidth
        {
            get { return _ptState.ColRecoverableDepreciationWidth; }
            set  
            {
                _ptState.ColRecoverableDepreciationWidth = value;
            }
        }

        public double NonrecoverableDepreciationColumnWidth
        {
            get { return _ptState.ColNonRecoverableDepreciationWidth; }
            set  
            {
                _ptState.ColNonRecoverableDepreciationWidth = value;
            }
        }

        public double AcvColumnWidth
        {
            get { return _ptState.ColACVWidth; }
            set  
            {
                _ptState.ColACVWidth = value;
            }
        }

        public double SalvageRetainedByInsuredColumnWidth
        {
            get { return _ptState.ColSalvageRetainedByInsuredWidth; }
            set  
            {
                _ptState.ColSalvageRetainedByInsuredWidth = value;
            }
        }

        public double AdjustedTotalColumnWidth
        {
            get { return _ptState.ColAdjustedTotalWidth; }
            set  
            {
                _ptState.ColAdjustedTotalWidth = value;
            }
        }

        public double ActualReplacementCostColumnWidth
        {
            get { return _ptState.ColActualReplacementCostWidth; }
            set  
            {
                _ptState.ColActualReplacementCostWidth = value;
            }
        }

        public double ArcTaxColumnWidth
        {
            get { return _ptState.ColActualReplacementCostTaxWidth; }
            set  
            {
                _ptState.ColActualReplacementCostTaxWidth = value;
            }
        }

        public double ArcWithTaxColumnWidth
        {
            get { return _ptState.ColActualReplacementCostWithTaxWidth; }
            set
            {
                _ptState.ColActualReplacementCostWithTaxWidth = value;
            }
        }

        public double GroupColumnWidth
        {
            get { return _ptState.ColGroupWidth; }
            set  
            {
                _ptState.ColGroupWidth = value;
            }
        }

        public double PartialColumnWidth
        {
            get { return _ptState.ColPartialWidth; }
            set  
            {
                _ptState.ColPartialWidth = value;
            }
        }

        public double QtyButtonColumnWidth
        {
            get { return _ptState.ColQtyButtonWidth; }
            set  
            {
                _ptState.ColQtyButtonWidth = value;
            }
        }

        public double RcbEstimatedTotalColumnWidth
        {
            get { return _ptState.ColRCBEstimatedTotalWidth; }
            set  
            {
                _ptState.ColRCBEstimatedTotalWidth = value;
            }
        }

        public double RcbPaidColumnWidth
        {
            get { return _ptState.ColRCBPaidWidth; }
            set  
            {
                _ptState.ColRCBPaidWidth = value;
            }
        }

        public double RcbEstimatedRemainingColumnWidth
        {
            get { return _ptState.ColRCBEstimatedRemainingWidth; }
            set  
            {
                _ptState.ColRCBEstimatedRemainingWidth = value;
            }
        }

        public double RcbPendingColumnWidth
        {
            get { return _ptState.ColRCBPendingPaymentWidth; }
            set  
            {
                _ptState.ColRCBPendingPaymentWidth = value;
            }
        }

        /// <summary>
        /// The user's stored choice for each column. It is only a preference:
        /// SetShowColumnProperties combines most of these with a CanUserShow rule before setting
        /// the matching Show flag, so a column can stay hidden while its stored value is true.
        /// Changing one does not update the Show flags until SetShowColumnProperties runs again.
        /// </summary>
        internal bool CategoryColumnIsVisible
        {
            get { return _ptState.ColCatIsVisible; }
            set
            {
                _ptState.ColCatIsVisible = value;
            }
        }

        public bool SupplementColumnIsVisible
        {
            get { return _ptState.ColSupplementIsVisible; }
            set
            {
                _ptState.ColSupplementIsVisible = value;
            }
        }

        public bool DescriptionColumnIsVisible
        {
            get { return _ptState.ColDescIsVisible; }
            set
            {
                _ptState.ColDescIsVisible = value;
            }
        }

        public bool SublimitColumnIsVisible
        {
            get { return _ptState.ColSublimitIsVisible; }
            set
            {
                _ptState.ColSublimitIsVisible = value;
            }
        }

        public bool QtyColumnIsVisible
        {
            get { return _ptState.ColQtyIsVisible; }
            set
            {
                _ptState.ColQtyIsVisible = value;
            }
        }

        public bool BaseAmountColumnIsVisible
        {
            get { return _ptState.ColEstimateAmountIsVisible; }
            set
            {
                _ptState.ColEstimateAmountIsVisible = value;
            }
        }

        public bool BscColumnIsVisible
        {
            get { return _ptState.ColBSCIsVisible; }
            set
            {
                _ptState.ColBSCIsVisible = value;
            }
        }

        public bool OAndPColumnIsVisible
        {
            get { return _ptState.ColOAndPIsVisible; }
            set  
            {
                _ptState.ColOAndPIsVisible = value;
            }
        }

        public bool SalesTaxColumnIsVisible
        {
            get { return _ptState.ColSalesTaxIsVisible; }
            set  
            {
                _ptState.ColSalesTaxIsVisible = value;
            }
        }

        public bool ReplacementCostColumnIsVisible
        {
            get { return _ptState.ColReplacementCostIsVisible; }
            set  
            {
                _ptState.ColReplacementCostIsVisible = value;
            }
        }

        public bool RecoverableDepreciationColumnIsVisible
        {
            get { return _ptState.ColRecoverableDepreciationIsVisible; }
            set  
            {
                _ptState.ColRecoverableDepreciationIsVisible = value;
            }
        }

        public bool NonrecoverableDepreciationColumnIsVisible
        {
            get { return _ptState.ColNonRecoverableDepreciationIsVisible; }
            set  
            {
                _ptState.ColNonRecoverableDepreciationIsVisible = value;
            }
        }

        public bool AcvColumnIsVisible
        {
            get { return _ptState.ColACVIsVisible; }
            set  
            {
                _ptState.ColACVIsVisible = value;
            }
        }

        public bool SalvageRetainedByInsuredColumnIsVisible
        {
            get { return _ptState.ColSalvageRetainedByInsuredIsVisible; }
            set  
            {
                _ptState.ColSalvageRetainedByInsuredIsVisible = value;
            }
        }

        public bool AdjustedTotalColumnIsVisible
        {
            get { return _ptState.ColAdjustedTotalIsVisible; }
            set  
            {
                _ptState.ColAdjustedTotalIsVisible = value;
            }
        }

        public bool ActualReplacementCostColumnIsVisible
        {
            get { return _ptState.ColActualReplacementCostIsVisible; }
            set  
            {
                _ptState.ColActualReplacementCostIsVisible = value;
            }
        }

        public bool ArcTaxColumnIsVisible
        {
            get { return _ptState.ColActualReplacementCostTaxIsVisible; }
            set  
            {
                _ptState.ColActualReplacementCostTaxIsVisible = value;
            }
        }

        public bool ArcWithTaxColumnIsVisible
        {
            get { return _ptState.ColActualReplacementCostWithTaxIsVisible; }
            set
            {
                _ptState.ColActualReplacementCostWithTaxIsVisible = value;
            }
        }

        public bool GroupColumnIsVisible
        {
            get { return _ptState.ColGroupIsVisible; }
            set  
            {
                _ptState.ColGroupIsVisible = value;
            }
        }

        public bool PartialColumnIsVisible
        {
            get { return _ptState.ColPartialIsVisible; }
            set  
            {
                _ptState.ColPartialIsVisible = value;
            }
        }

        public bool QtyButtonColumnIsVisible
        {
            get { return _ptState.ColQtyButtonIsVisible; }
            set  
            {
                _ptState.ColQtyButtonIsVisible = value;
            }
        }

        public bool RcbEstimatedTotalColumnIsVisible
        {
            get { return _ptState.ColRCBEstimatedTotalIsVisible; }
            set
            {
                _ptState.ColRCBEstimatedTotalIsVisible = value;
            }
        }

        public bool RcbPaidColumnIsVisible
        {
            get { return _ptState.ColRCBPaidIsVisible; }
            set
            {
                _ptState.ColRCBPaidIsVisible = value;
            }
        }

        public bool RcbEstimatedRemainingColumnIsVisible
        {
            get { return _ptState.ColRCBEstimatedRemainingIsVisible; }
            set
            {
                _ptState.ColRCBEstimatedRemainingIsVisible = value;
            }
        }

        public bool RcbPendingColumnIsVisible
        {
            get { return _ptState.ColRCBPendingPaymentIsVisible; }
            set
            {
                _ptState.ColRCBPendingPaymentIsVisible = value;
            }
        }

        /// <summary>
        /// The stored choice is ignored when the profile code is "72", and All is returned instead.
        /// Otherwise the stored filter is used if the state records one, with RCBenefitsRemaining
        /// as the fallback. The setter only writes the state; the worksheet is refiltered only when
        /// the filter buttons change and the flag reset triggers a refresh.
        /// </summary>
        public FilterTypeEnum FilterType
        {
            get
            {
                if (EstData.Info.ProfileCode == "72")
                    return FilterTypeEnum.All;
                if (_ptState.FilterTypeExists)
                    return _ptState.FilterType;
                else
                    return FilterTypeEnum.RCBenefitsRemaining;
            }
            set
            {
                _ptState.FilterType = value;
            }
        }

        /// <summary>
        /// Window position, size and maximized flag are kept in the stored state. Values pass
        /// through as given, with no check against the screen.
        /// </summary>
        public double WindowInfoLeft
        {
            get { return _ptState.WindowInfoLeft; }
            set { _ptState.WindowInfoLeft = value; }
        }

        public double WindowInfoTop
        {
            get { return _ptState.WindowInfoTop; }
            set { _ptState.WindowInfoTop = value; }
        }

        public double WindowInfoWidth
        {
            get { return _ptState.WindowInfoWidth; }
            set { _ptState.WindowInfoWidth = value; }
        }

        public double WindowInfoHeight
        {
            get { return _ptState.WindowInfoHeight; }
            set { _ptState.WindowInfoHeight = value; }
        }

        public bool WindowInfoMaximized
        {
            get { return _ptState.WindowInfoMaximized; }
            set { _ptState.WindowInfoMaximized = value; }
        }

        /// <summary>
        /// Default label of the settlement factor line. Initialize replaces it with Res.SOL_RPS
        /// when the profile code is "71".
        /// </summary>
        private string _lessSettlementFactorText = RS.SOL_LESS_SETTLEMENT_FACTOR;
        internal string LessSettlementFactorText
        {
            get { return _lessSettlementFactorText; }
            set
            {
                if (_lessSettlementFactorText != value)
                {
                    _lessSettlementFactorText = value;
                    OnPropertyChanged("LessSettlementFactorText");
                }
            }
        }

        /// <summary>
        /// The menu item visibility flags from here on are set once by SetReadOnly, from ReadOnly,
        /// the profile code and PTBenefitsWithinCoverage. Changing coverage does not recompute
        /// them.
        /// </summary>
        private bool _menuItemPTWorksheetMakeAdvancePaymentIsVisible;
        internal bool MenuItemPTWorksheetMakeAdvancePaymentIsVisible
        {
            get { return _menuItemPTWorksheetMakeAdvancePaymentIsVisible; }
            set
            {
                if (_menuItemPTWorksheetMakeAdvancePaymentIsVisible != value)
                {
                    _menuItemPTWorksheetMakeAdvancePaymentIsVisible = value;
                    OnPropertyChanged("MenuItemPTWorksheetMakeAdvancePaymentIsVisible");
                }
            }
        }

        private bool _menuItemPTWorksheetAdditionalLivingExpensesIsVisible;
        internal bool MenuItemPTWorksheetAdditionalLivingExpensesIsVisible
        {
            get { return _menuItemPTWorksheetAdditionalLivingExpensesIsVisible; }
            set
            {
                if (_menuItemPTWorksheetAdditionalLivingExpensesIsVisible != value)
                {
                    _menuItemPTWorksheetAdditionalLivingExpensesIsVisible = value;
                    OnPropertyChanged("MenuItemPTWorksheetAdditionalLivingExpensesIsVisible");
                }
            }
        }

        private bool _menuItemPTWorksheetSeparator1IsVisble;
        internal bool MenuItemPTWorksheetSeparator1IsVisble
        {
            get { return _menuItemPTWorksheetSeparator1IsVisble; }
            set
            {
                if (_menuItemPTWorksheetSeparator1IsVisble != value)
                {
                    _menuItemPTWorksheetSeparator1IsVisble = value;
                    OnPropertyChanged("MenuItemPTWorksheetSeparator1IsVisble");
                }
            }
        }

        private bool _menuItemPTWorksheetPayRCBenefitsIsVisible;
        internal bool MenuItemPTWorksheetPayRCBenefitsIsVisible
        {
            get { return _menuItemPTWorksheetPayRCBenefitsIsVisible; }
            set
            {
                if (_menuItemPTWorksheetPayRCBenefitsIsVisible != value)
                {
                    _menuItemPTWorksheetPayRCBenefitsIsVisible = value;
                    OnPropertyChanged("MenuItemPTWorksheetPayRCBenefitsIsVisible");
                }
            }
        }

        private bool _menuItemPTWorksheetPayAllRCBenefitsIsVisible;
        internal bool MenuItemPTWorksheetPayAllRCBenefitsIsVisible
        {
            get { return _menuItemPTWorksheetPayAllRCBenefitsIsVisible; }
            set
            {
                if (_menuItemPTWorksheetPayAllRCBenefitsIsVisible != value)
                {
                    _menuItemPTWorksheetPayAllRCBenefitsIsVisible = value;
                    OnPropertyChanged("MenuItemPTWorksheetPayAllRCBenefitsIsVisible");
                }
            }
        }

        private bool _menuItemPTWorksheetSeparator2IsVisible;
        internal bool MenuItemPTWorksheetSeparator2IsVisible
        {
            get { return _menuItemPTWorksheetSeparator2IsVisible; }
            set
            {
                if (_menuItemPTWorksheetSeparator2IsVisible != value)
                {
                    _menuItemPTWorksheetSeparator2IsVisible = value;
                    OnPropertyChanged("MenuItemPTWorksheetSeparator2IsVisible");
                }
            }
        }

        private bool _menuItemPTWorksheetSelectAllIsVisible;
        internal bool MenuItemPTWorksheetSelectAllIsVisible
        {
            get { return _menuItemPTWorksheetSelectAllIsVisible; }
            set
            {
                if (_menuItemPTWorksheetSelectAllIsVisible != value)
                {
                    _menuItemPTWorksheetSelectAllIsVisible = value;
                    OnPropertyChanged("MenuItemPTWorksheetSelectAllIsVisible");
                }
            }
        }

        private bool _menuItemPTWorksheetUnselectAllIsVisible;
        internal bool MenuItemPTWorksheetUnselectAllIsVisible
        {
            get { return _menuItemPTWorksheetUnselectAllIsVisible; }
            set
            {
                if (_menuItemPTWorksheetUnselectAllIsVisible != value)
                {
                    _menuItemPTWorksheetUnselectAllIsVisible = value;
                    OnPropertyChanged("MenuItemPTWorksheetUnselectAllIsVisible");
                }
            }
        }

        private bool _menuItemPTWorksheetSeparator3IsVisible;
        internal bool MenuItemPTWorksheetSeparator3IsVisible
        {
            get { return _menuItemPTWorksheetSeparator3IsVisible; }
            set
            {
                if (_menuItemPTWorksheetSeparator3IsVisible != value)
                {
                    _menuItemPTWorksheetSeparator3IsVisible = value;
                    OnPropertyChanged("MenuItemPTWorksheetSeparator3IsVisible");
                }
            }
        }

        private bool _menuItemPTWorksheetOverrideDeferredAmountIsVisible;
        internal bool MenuItemPTWorksheetOverrideDeferredAmountIsVisible
        {
            get { return _menuItemPTWorksheetOverrideDeferredAmountIsVisible; }
            set
            {
                if (_menuItemPTWorksheetOverrideDeferredAmountIsVisible != value)
                {
                    _menuItemPTWorksheetOverrideDeferredAmountIsVisible = value;
                    OnPropertyChanged("MenuItemPTWorksheetOverrideDeferredAmountIsVisible");
                }
            }
        }

        /// <summary>
        /// The save and send button flags are likewise decided once in SetReadOnly; its comments
        /// give the conditions.
        /// </summary>
        private bool _saveButtonIsVisible;
        internal bool SaveButtonIsVisible
        {
            get { return _saveButtonIsVisible; }
            set
            {
                if (_saveButtonIsVisible != value)
                {
                    _saveButtonIsVisible = value;
                    OnPropertyChanged("SaveButtonIsVisible");
                }
            }
        }

        private bool _saveAndCloseIsVisible = false;
        internal bool SaveAndCloseIsVisible
        {
            get { return _saveAndCloseIsVisible; }
            set
            {
                if (_saveAndCloseIsVisible != value)
                {
                    _saveAndCloseIsVisible = value;
                    OnPropertyChanged("SaveAndCloseIsVisible");
                }
            }
        }

        private bool _saveAndSendButtonIsVisible;
        internal bool SaveAndSendButtonIsVisible
        {
            get { return _saveAndSendButtonIsVisible; }
            set
            {
                if (_saveAndSendButtonIsVisible != value)
                {
                    _saveAndSendButtonIsVisible = value;
                    OnPropertyChanged("SaveAndSendButtonIsVisible");
                }
            }
        }

        /// <summary>
        /// Captions are read fresh on each get. No notification is needed because these values do
        /// not change while the model exists.
        /// </summary>
        internal string SaveText
        {
            get { return RS.PT_BUTTON_SAVE; }
        }

        internal string CloseText
        {
            get { return RS.PT_BUTTON_CLOSE; }
        }

        internal string UploadText
        {
            get { return RS.PT_BUTTON_UPLOAD; }
        }

        /// <summary>
        /// SetReadOnly assigns the close caption when the window is read-only and the cancel
        /// caption otherwise.
        /// </summary>
        private string _cancelText;
        internal string CancelText
        {
            get { return _cancelText; }
            set
            {
                if (_cancelText != value)
                {
                    _cancelText = value;
                    OnPropertyChanged("CancelText");
                }
            }
        }

        private Ixrerio.Data.ProjDoc.PaymentTrackerType _paymentTrackerType = Ixrerio.Data.ProjDoc.PaymentTrackerType.ByRoom;
        /// <summary>
        /// Defaults to ByRoom. A change first updates the grouping label (the category text for
        /// ByCategory, the room text for any other type) and only then announces the type, so
        /// listeners see a consistent label. ShowNotesColumn follows the type at the next refresh.
        /// </summary>
        internal Ixrerio.Data.ProjDoc.PaymentTrackerType PaymentTrackerType
        {
            get { return _paymentTrackerType; }
            set
            {
                if (_paymentTrackerType != value)
                {
                    _paymentTrackerType = value;
                    if (value == PaymentTrackerType.ByCategory)
                    {
                        GroupBy = "Group";
                        GroupByDisplayContent = RS.EWD2_SEARCHPAD_CAT;
                    }
                    else
                    {
                        GroupBy = "Group";
                        GroupByDisplayContent = RS.EW2_ROOM;
                    }
                    OnPropertyChanged("PaymentTrackerType");
                }
            }
        }

        private bool _menuItemPTWorksheetGroupPaymentIsEnabled;
        /// <summary>
        /// Unlike the neighbouring setters, this one raises its notification on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        internal bool CanCreateGroupPayment
        {
            get
            {
                return _menuItemPTWorksheetGroupPaymentIsEnabled;
            }
            set
            {
                _menuItemPTWorksheetGroupPaymentIsEnabled = value;
                OnPropertyChanged("CanCreateGroupPayment");
            }
        }

        private bool _menuItemPTWorksheetAddToGroupIsEnabled;
        /// <summary>
        /// DoWorksheetContextMenuEnabledDisabled enables this only when some row in the current
        /// coverage is selected and the tracker already holds at least one group receipt.
        /// </summary>
        internal bool MenuItemPTWorksheetAddToGroupIsEnabled
        {
            get { return _menuItemPTWorksheetAddToGroupIsEnabled; }
            set
            {
                if (_menuItemPTWorksheetAddToGroupIsEnabled != value)
                {
                    _menuItemPTWorksheetAddToGroupIsEnabled = value;
                    OnPropertyChanged("MenuItemPTWorksheetAddToGroupIsEnabled");
                }
            }
        }

        private bool _menuItemPTWorksheetEditGroupPaymentIsEnabled;
        internal bool MenuItemPTWorksheetEditGroupPaymentIsEnabled
        {
            get { return _menuItemPTWorksheetEditGroupPaymentIsEnabled; }
            set
            {
                if (_menuItemPTWorksheetEditGroupPaymentIsEnabled != value)
                {
                    _menuItemPTWorksheetEditGroupPaymentIsEnabled = value;
                    OnPropertyChanged("MenuItemPTWorksheetEditGroupPaymentIsEnabled");
                }
            }
        }

        private bool _groupPaymentButtonIsEnabled;
        /// <summary>
        /// Set by CheckGroupEnable. It is true only when the window is not read-only and some
        /// worksheet row of the current coverage is selected.
        /// </summary>
        internal bool GroupPaymentButtonIsEnabled
        {
            get { return _groupPaymentButtonIsEnabled; }
            set
            {
                if (_groupPaymentButtonIsEnabled != value)
                {
                    _groupPaymentButtonIsEnabled = value;
                    OnPropertyChanged("GroupPaymentButtonIsEnabled");
                }
            }
        }

        private bool _menuItemPTWorksheetPayRCBenefitsIsEnabled;
        internal bool MenuItemPTWorksheetPayRCBenefitsIsEnabled
        {
            get { return _menuItemPTWorksheetPayRCBenefitsIsEnabled; }
            set
            {
                if (_menuItemPTWorksheetPayRCBenefitsIsEnabled != value)
                {
                    _menuItemPTWorksheetPayRCBenefitsIsEnabled = value;
                    OnPropertyChanged("MenuItemPTWorksheetPayRCBenefitsIsEnabled");
                }
            }
        }

        private bool _menuItemPTWorksheetPayAllRCBenefitsIsEnabled;
        internal bool MenuItemPTWorksheetPayAllRCBenefitsIsEnabled
        {
            get { return _menuItemPTWorksheetPayAllRCBenefitsIsEnabled; }
            set
            {
                if (_menuItemPTWorksheetPayAllRCBenefitsIsEnabled != value)
                {
                    _menuItemPTWorksheetPayAllRCBenefitsIsEnabled = value;
                    OnPropertyChanged("MenuItemPTWorksheetPayAllRCBenefitsIsEnabled");
                }
            }
        }

        private bool _menuItemPTWorksheetOverrideDeferredAmountIsEnabled;
        internal bool MenuItemPTWorksheetOverrideDeferredAmountIsEnabled
        {
            get { return _menuItemPTWorksheetOverrideDeferredAmountIsEnabled; }
            set
            {
                if (_menuItemPTWorksheetOverrideDeferredAmountIsEnabled != value)
                {
                    _menuItemPTWorksheetOverrideDeferredAmountIsEnabled = value;
                    OnPropertyChanged("MenuItemPTWorksheetOverrideDeferredAmountIsEnabled");
                }
            }
        }

        private bool _menuItemPTWorksheetViewItemAssociationInfoIsEnabled;
        internal bool MenuItemPTWorksheetViewItemAssociationInfoIsEnabled
        {
            get { return _menuItemPTWorksheetViewItemAssociationInfoIsEnabled; }
            set
            {
                if (_menuItemPTWorksheetViewItemAssociationInfoIsEnabled != value)
                {
                    _menuItemPTWorksheetViewItemAssociationInfoIsEnabled = value;
                    OnPropertyChanged("MenuItemPTWorksheetViewItemAssociationInfoIsEnabled");
                }
            }
        }

        private bool _menuItemPTWorksheetMakeAdvancePaymentIsEnabled;
        internal bool MenuItemPTWorksheetMakeAdvancePaymentIsEnabled
        {
            get { return _menuItemPTWorksheetMakeAdvancePaymentIsEnabled; }
            set
            {
                if (_menuItemPTWorksheetMakeAdvancePaymentIsEnabled != value)
                {
                    _menuItemPTWorksheetMakeAdvancePaymentIsEnabled = value;
                    OnPropertyChanged("MenuItemPTWorksheetMakeAdvancePaymentIsEnabled");
                }
            }
        }

        private bool _menuItemPTPaymentsVoidPaymentIsEnabled;
        /// <summary>
        /// DoPaymentsContextMenuEnabledDisabled sets this and the reissue flag below, and forces
        /// both to false when ReadOnly is true.
        /// </summary>
        internal bool MenuItemPTPaymentsVoidPaymentIsEnabled
        {
            get { return _menuItemPTPaymentsVoidPaymentIsEnabled; }
            set
            {
                if (_menuItemPTPaymentsVoidPaymentIsEnabled != value)
                {
                    _menuItemPTPaymentsVoidPaymentIsEnabled = value;
                    OnPropertyChanged("MenuItemPTPaymentsVoidPaymentIsEnabled");
                }
            }
        }

        private bool _menuItemPTPaymentsReIssuePaymentIsEnabled;
        internal bool MenuItemPTPaymentsReIssuePaymentIsEnabled
        {
            get { return _menuItemPTPaymentsReIssuePaymentIsEnabled; }
            set
            {
                if (_menuItemPTPaymentsReIssuePaymentIsEnabled != value)
                {
                    _menuItemPTPaymentsReIssuePaymentIsEnabled = value;
                    OnPropertyChanged("MenuItemPTPaymentsReIssuePaymentIsEnabled");
                }
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// Receives the state, the PDF path, an empty string and true. OnPayment and DoReport
        /// delete the PDF as soon as the handler returns, so a handler must finish with the file
        /// before returning.
        /// </summary>
        internal event Action<IXm8State, string, string, bool> ShowPaymentPreview;

        /// <summary>
        /// This and the three handlers below are forwarded into the print options by
        /// GenerateReportFile. Each is attached only when something has subscribed to it.
        /// </summary>
        internal event Rpt.DataParse.PrintMessageHandler ErrorMessage;

        internal event Rpt.DataParse.PrintMessageHandler InfoMessage;

        internal event Rpt.DataParse.PrintViewerHandler PrintPreview;

        internal event Rpt.DataParse.PrintToPrinterHandler PrintToPrinter;

        #endregion

        #region Init

        /// <summary>
        /// Prepares the model for one estimate. The order of steps matters: baseline first, then
        /// the PTInfo and state objects, then read-only flags, tracker type, data generation,
        /// accumulation, coverage selection and finally the filter.
        /// </summary>
        public void Initialize([NotNull]EstData estData, bool readOnly, Ixrerio.Data.ProjDoc.PaymentTrackerType paymentTrackerType, bool openFromCollaborateInProgress)
        {
            ReadOnly = readOnly;
            EstData = estData;
            // The baseline is taken before anything below can alter the tracker, including data
            // generation. CancelData can therefore return to the state the window opened with.
            _oldPT = new PaymentTrackerDoc(estData.PaymentTracker);
            _oldChangedStatus = estData.Changed;

            Xm8State = EstData.Xm8State;
            // PTInfo must exist before SetReadOnly, which reads _ptInfo.EstData.Info.IsAsgn. It
            // must also exist before _ptState, which is reached through it.
            _ptInfo = new PTInfo(estData);
            // Must be assigned before anything reads a column, filter or window property,
            // including SetFilterType at the end of this method.
            _ptState = _ptInfo.EstData.UI.PTState;

            SetReadOnly();
            
            // A tracker that was already generated keeps its stored type, and the argument only
            // applies to a tracker not generated yet. For example, a stored ByCategory type with a
            // ByRoom argument stays ByCategory.
            if (_ptInfo.PaymentTracker.Generated)
                PaymentTrackerType = _ptInfo.PaymentTracker.Type;
            else
                PaymentTrackerType = paymentTrackerType;

            OpenFromCollaborateInProgress = openFromCollaborateInProgress;

            bool wasBuilt;
            // Builds the tracker data for the chosen type when it is missing, so that the PTData
            // created next works on generated rows.
            _ptInfo.GenerateDataIfNecessary(PaymentTrackerType, out wasBuilt);
            _ptData = new PTData(_ptInfo);

            // Amounts must be accumulated before the coverage list, CovDataList or any total is
            // read. Here genItem is false, while voids and resets pass true.
            _ptInfo.Amounts.AccumulateAll(false);

            InsuredName = _ptInfo.EstData.Contacts.Client.Name;
            Coverages = _ptData.GetCoverages();

            var showLessSolatiumColumnText = (estData.Xm8State.ProfileCode == "71");
            if (showLessSolatiumColumnText)
                LessSettlementFactorText = Res.SOL_RPS;

            // Claim and policy numbers come from the first entry of CovDataList by position. They
            // do not follow later coverage changes.
            if (_ptInfo.Amounts.CovDataList.Count > 0)
            {
                CovData item;
                _ptInfo.Amounts.CovDataList.GetByIndex(0, out item);
                if (item != null)
                {
                    ClaimNumber = item.ClaimNum;
                    PolicyNumber = item.PolicyNum;
                }
            }

            // With an empty coverage list no coverage is selected. CoverageData and the row
            // collections then stay null, and the flag reset in SetFilterType finds the flag
            // already true and triggers no refresh.
            if (Coverages.Count > 0)
                UpdateCurrentCoverageID(0);

            // Must come last, because it reads FilterType and CoverageData. It then sets
            // ResetWorksheetFilterData to true, which rebuilds the worksheet with the chosen
            // filter buttons once the coverage refresh has cleared that flag.
            SetFilterType();

            // End of Load
        }

        /// <summary>
        /// Commits the window's outcome to the estimate and its usage counters. It returns false
        /// only in read-only mode; otherwise it returns true, after setting the packaging flags
        /// that the caller acts on.
        /// </summary>
        public bool SaveData()
        {
            if (ReadOnly)
                return false;

            if (Changed)
                EstData.Changed = true;

            // Example: Save true, Send false and Changed true give Package false and
            // PTSaveAndClose true, so the usage count still increments. With Save and Send both
            // true, Package is true even when nothing changed.
            Package = Save && Send;
            PTSaveAndClose = Changed && Save;

            // Records that a save-and-send happened in a window opened from a collaborate flow,
            // for the caller to read afterwards.
            if (Package && OpenFromCollaborateInProgress)
                SaveAndSendAfterOpenFromCollaborate = true;
            
            if (Package || PTSaveAndClose)
                Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.Accumulated_Payments, Xm8State.ProfileCode);

            return true;
        }

        /// <summary>
        /// Defaults to true. A caller can set it to false so that a cancel in a collaborate-opened
        /// window does not set CancelAfterOpenFromCollaborateInProgress.
        /// </summary>
        private bool _canCancelAfterOpenFromCollaborateInProgress = true;
        public bool CanCancelAfterOpenFromCollaborateInProgress
        {
            get
            {
                return _canCancelAfterOpenFromCollaborateInProgress;
            }

            set
            {
                _canCancelAfterOpenFromCollaborateInProgress = value;
            }
        }

        /// <summary>
        /// Puts the baseline tracker and dirty flag back into the estimate and always returns true.
        /// It does not rebuild the model's collections, so they keep showing the edited values
        /// until the caller reloads or closes.
        /// </summary>
        public bool CancelData()
        {
            EstData.PaymentTracker = _oldPT;
            EstData.Changed = _oldChangedStatus;

            // Only when this window made changes is the timed backup rewritten. The tracker is
            // restored first, so the new backup holds the restored data rather than the edits.
            if (Changed)
            {
                ResetTimedBackup();
            }

            if (OpenFromCollaborateInProgress)
                CancelAfterOpenFromCollaborateInProgress = _canCancelAfterOpenFromCollaborateInProgress;

            return true;
        }

        /// <summary>
        /// Removes the existing timed backup for the project and profile, then writes a fresh one
        /// from the current EstData. The file name it returns is not used.
        /// </summary>
        private void ResetTimedBackup()
        {
            string fileName;
            string profileCode = EstData.Info.ProfileCode;

            EstBackup.RemoveTimedBackup(EstData.Info.ProjCode, profileCode);
            EstBackup.WriteTimedBackup(EstData, EstData.Info.ProfileCode, out fileName);
        }

        public void UpdateOldPT()
        {
            // Moves the cancel baseline to the tracker as it is now, so a later CancelData returns
            // here instead of to the opening state.
            _oldPT = new PaymentTrackerDoc(EstData.PaymentTracker);
        }

        public void UpdateOldChangedStatus(bool status)
        {
            // Moves the dirty-flag baseline and applies the same value to the estimate
            // immediately.
            _oldChangedStatus = status;
            EstData.Changed = status;
        }

        public void UpdateCurrentCoverageID(int selectedIndex)
        {
            // An index outside the list, such as -1 from a list with nothing selected, is ignored,
            // as is a null entry.
            if (selectedIndex >= 0 && selectedIndex < Coverages.Count)
            {
                var coverage = Coverages[selectedIndex];
                if (coverage != null)
                {
                    CurrentCoverageID = coverage.Id;
                    // Runs even when the ID did not change and the setter skipped its refresh, so
                    // the ARC column flags always match the selected coverage.
                    SetColumnVisibilitiesDependentOnActualReplacementCostWithTaxExpander();
                }
            }
        }

        /// <summary>
        /// Sets the columns grouped under the description expander. Each is shown only when the
        /// stored choice is on and its CanUserShow rule allows it; the category column uses the
        /// stored choice alone.
        /// </summary>
        private void SetColumnVisibilitiesDependentOnDescriptionExpander()
        {
            ShowCategoryColumn = _ptState.ColCatIsVisible;
            ShowSupplementColumn = _ptState.ColSupplementIsVisible && CanUserShowSupplementColumn;
            ShowSublimitColumn = _ptState.ColSublimitIsVisible && CanUserShowSublimitColumn;
            ShowQuantityColumn = _ptState.ColQtyIsVisible && CanUserShowQuantityColumn;
            ShowEstimateAmountColumn = _ptState.ColEstimateAmountIsVisible && CanUserShowEstimateAmountColumn;
            ShowBSCColumn = _ptState.ColBSCIsVisible && CanUserShowBSCColumn;
            ShowAddOnColumn = _ptState.ColOAndPIsVisible && CanUserShowAddOnColumn;
            ShowSalesTaxColumn = _ptState.ColSalesTaxIsVisible && CanUserShowSalesTaxColumn;
        }

        /// <summary>
        /// Stores the choice in the persisted state and updates both the grid flag and the toggle
        /// caption. With show true, the caption becomes the hide text.
        /// </summary>
        public void UpdateShowSummaryGrid(bool show)
        {
            _ptState.ShowSummary = show;

            ShowSummaryGrid = show;
            ShowHideSummaryText = show ? Res.PMT_TRACKER_HIDE_SUM : Res.PMT_TRACKER_SHOW_SUM;
        }

        // Used for a leaf node that can be edited.
        public void SetARCBase([NotNull]PTRow ptRow, double amount)
        {
            ItemActIDList changedActIDList;
            // Sets the ARC base for all item IDs behind the single row, then refreshes the
            // coverage. The list of changed IDs is not used for highlighting here.
            _ptInfo.SetARCBase(ptRow.ItmIDs, amount, out changedActIDList);
            RefreshCovData();
        }

        // Used for a header node that can be edited.
        public bool SetARCBase([NotNull]ObservableCollection<PTRow> rows, double amount)
        {
            // Collects the item IDs of every row under the header into one list. A header with
            // rows holding IDs {1,2} and {3} passes {1,2,3} in one call.
            ItemActIDList actIDs = new ItemActIDList();
            foreach (PTRow row in rows)
            {
                foreach (int actID in row.ItmIDs)
                {
                    actIDs.Add(actID);
                }
            }

            ItemActIDList changedActIDList;
            // The return value comes from PTInfo.SetARCBase. HighlightRows runs before
            // RefreshCovData so the highlight is set on rows that the refresh then shows.
            var ret = _ptInfo.SetARCBase(actIDs, amount, out changedActIDList);
            HighlightRows(rows, changedActIDList, amount);
            RefreshCovData();

            return ret;
        }

        // Used for a leaf node that can be edited.
        public void SetARCTax([NotNull]PTRow ptRow, double amount)
        {
            var changedActIDList = new ItemActIDList();
            // The list is created here and then replaced through the out parameter. Only the
            // refresh that follows matters to this method.
            _ptInfo.SetARCTax(ptRow.ItmIDs, amount, out changedActIDList);
            RefreshCovData();
        }

        // Used for a header node that can be edited.
        public bool SetARCTax([NotNull]ObservableCollection<PTRow> rows, double amount)
        {
            ItemActIDList actIDs = new ItemActIDList();
            foreach (PTRow row in rows)
            {
                foreach (int actID in row.ItmIDs)
                {
                    actIDs.Add(actID);
                }
            }

            ItemActIDList changedActIDList;
            _ptInfo.SetARCTax(actIDs, amount, out changedActIDList);
            // Unlike SetARCBase, the result here is whether any item actually changed. Zero
            // changed IDs returns false even if the call completed.
            bool ret = changedActIDList.Count > 0;
            HighlightRows(rows, changedActIDList, amount);

            RefreshCovData();

            return ret;
        }

        // Used for a leaf node that can be edited.
        public void SetActualReplacementCost([NotNull]PTRow ptRow, double amount)
        {
            ItemActIDList changedActIDList;
            ItemActIDList itemActIDList = new ItemActIDList();
            // The leaf version passes the row's own ID, while the header version gathers the
            // ItmIDs of every row. The base is cleared before the group distribution runs.
            itemActIDList.Add(ptRow.ID);
            _ptInfo.ClearARCBase(itemActIDList);
            _ptInfo.DistributeARCGroup(amount, itemActIDList, false, out changedActIDList);
            RefreshCovData();
        }

        // Used for a header node that can be edited.
        public bool SetActualReplacementCost([NotNull]ObservableCollection<PTRow> rows, double amount)
        {
            ItemActIDList actIDs = new ItemActIDList();
            foreach (PTRow row in rows)
            {
                foreach (int actID in row.ItmIDs)
                {
                    actIDs.Add(actID);
                }
            }
            // Existing ARC bases are cleared first so the amount is spread across the items by
            // DistributeARCGroup alone, without leftovers from earlier entries.
            _ptInfo.ClearARCBase(actIDs);

            ItemActIDList changedActIDList;
            var ret = _ptInfo.DistributeARCGroup(amount, actIDs, false, out changedActIDList);
            HighlightRows(rows, changedActIDList, amount);
            RefreshCovData();
            return ret;
        }

        /// <summary>
        /// Marks rows whose items were changed by an ARC edit. Each such row is invalidated and
        /// unhighlighted, then highlighted again only when the amount, its actual replacement cost
        /// and its replacement cost are all positive.
        /// </summary>
        private void HighlightRows(ObservableCollection<PTRow> rows, ItemActIDList changedActIDList, double amount)
        {
            foreach (PTRow row in rows)
            {
                foreach (int actID in row.ItmIDs)
                {
                    if (changedActIDList.Contains(actID))
                    {
                        row.InvalidateARC();
                        row.Highlight = false;

                        // Example: entering 0 clears the highlight of every changed row. Entering
                        // 150 highlights a changed row only when its ActRepCost and RepCost are
                        // both above zero.
                        if (amount > 0 && row.ActRepCost > 0 && row.RepCost > 0)
                            row.Highlight = true;
                    }
                }
            }
        }

        /// <summary>
        /// Whether the current coverage has a tax column. It is recomputed on each coverage change,
        /// and it decides whether the two ARC columns may be shown.
        /// </summary>
        private bool _covHasTaxCol = false;
        public bool CovHasTaxCol
        {
            get { return _covHasTaxCol; }
            set { _covHasTaxCol = value; }
        }

        private void SetColumnVisibilitiesDependentOnActualReplacementCostWithTaxExpander()
        {
            // Must be updated before the two lines below, because both CanUserShow rules they read
            // return this field.
            _covHasTaxCol = _ptInfo.CovHasTaxColumn(_currCovID);

            ShowActualReplacementCostColumn = _ptState.ColActualReplacementCostIsVisible && CanUserShowActualReplacementCostColumn;
            ShowARCTaxColumn = _ptState.ColActualReplacementCostTaxIsVisible && CanUserShowARCTaxColumn;
        }

        /// <summary>
        /// This check and the three below ask the tracker about the current coverage only, by
        /// wrapping _currCovID in a one-element list.
        /// </summary>
        private bool GetDiffRCV()
        {
            var coverageIDs = new CoverageIDList();
            coverageIDs.Add(_currCovID);

            return _ptInfo.PaymentTracker.ContainsDifferentRCVFromBase(coverageIDs);
        }

        private bool GetHasBSC()
        {
            var coverageIDs = new CoverageIDList();
            coverageIDs.Add(_currCovID);

            return _ptInfo.PaymentTracker.ContainsNonZeroBSC(coverageIDs);
        }

        private bool GetHasAddons()
        {
            var coverageIDs = new CoverageIDList();
            coverageIDs.Add(_currCovID);

            return _ptInfo.PaymentTracker.ContainsNonZeroAddons(coverageIDs);
        }

        private bool GetHasTax()
        {
            var coverageIDs = new CoverageIDList();
            coverageIDs.Add(_currCovID);

            return _ptInfo.PaymentTracker.ContainsNonZeroSalesTax(coverageIDs);
        }

        /// <summary>
        /// Recalculates all amounts and then rebuilds the current coverage. The worksheet
        /// collection is kept unless the reset flag was set beforehand. Passing true for genItem is
        /// left to callers that need it.
        /// </summary>
        public void RefreshCovData(bool genItem = false)
        {
            _ptInfo.Amounts.AccumulateAll(genItem);
            SetDataForCurrentCoverage();
        }

        private bool _hasSupplement = false;
        /// <summary>
        /// The public setters on these Has and Diff flags write the fields, but the next
        /// SetDataForCurrentCoverage overwrites them from the data.
        /// </summary>
        public bool HasSupplement
        {
            get { return _hasSupplement; }
            set { _hasSupplement = value; }
        }

        internal bool CanUserShowSupplementColumn
        {
            get { return _hasSupplement; }
        }

        private bool _hasSublimit = false;
        public bool HasSublimit
        {
            get { return _hasSublimit; }
            set { _hasSublimit = value; }
        }

        internal bool CanUserShowSublimitColumn
        {
            get { return _hasSublimit; }
        }

        /// <summary>
        /// The quantity column is always allowed, so only the user's stored choice controls it.
        /// </summary>
        internal bool CanUserShowQuantityColumn
        {
            get { return true; }
        }

        private bool _diffRCV;
        public bool DiffRCV
        {
            get { return _diffRCV; }
            set { _diffRCV = value; }
        }

        internal bool CanUserShowEstimateAmountColumn
        {
            get { return _diffRCV; }
        }

        private bool _hasBSC;
        public bool HasBSC
        {
            get { return _hasBSC; }
            set { _hasBSC = value; }
        }

        /// <summary>
        /// The BSC, add-on and sales tax columns are allowed only when the RCV differs from the
        /// base and the coverage has a non-zero amount of that kind. For example, non-zero BSC with
        /// DiffRCV false keeps the BSC column hidden.
        /// </summary>
        internal bool CanUserShowBSCColumn
        {
            get { return (_diffRCV && _hasBSC); }
        }

        private bool _hasAddOns;
        public bool HasAddOns
        {
            get { return _hasAddOns; }
            set { _hasAddOns = value; }
        }

        internal bool CanUserShowAddOnColumn
        {
            get { return (_diffRCV && _hasAddOns); }
        }

        private bool _hasTax;
        public bool HasTax
        {
            get { return _hasTax; }
            set { _hasTax = value; }
        }

        internal bool CanUserShowSalesTaxColumn
        {
            get { return (_diffRCV && _hasTax); }
        }

        private bool _diffACV;
        public bool DiffACV
        {
            get { return _diffACV; }
            set { _diffACV = value; }
        }

        private bool _hasRecDep;
        public bool HasRecDep
        {
            get { return _hasRecDep; }
            set { _hasRecDep = value; }
        }

        /// <summary>
        /// The depreciation and ACV columns follow the same rule, keyed on the ACV differing from
        /// the RCV.
        /// </summary>
        internal bool CanUserShowRecoverableDepreicationColumn
        {
            get { return (_diffACV && _hasRecDep); }
        }

        private bool _hasNonRecDep;
        public bool HasNonRecDep
        {
            get { return _hasNonRecDep; }
            set { _hasNonRecDep = value; }
        }

        internal bool CanUserShowNonRecoverableDepreicationColumn
        {
            get { return (_diffACV && _hasNonRecDep); }
        }

        internal bool CanUserShowACVColumn
        {
            get { return _diffACV; }
        }

        private bool _hasSalvageIns = false;
        public bool HasSalvageIns
        {
            get { return _hasSalvageIns; }
            set
            {
                _hasSalvageIns = value;
            }
        }

        internal bool CanUserShowSalvageRetainedByInsuredColumn
        {
            get { return _hasSalvageIns; }
        }

        internal bool CanUserShowAdjustedTotalColumn
        {
            get { return _hasSalvageIns; }
        }

        internal bool CanUserShowActualReplacementCostColumn
        {
            get { return _covHasTaxCol; }
        }

        internal bool CanUserShowARCTaxColumn
        {
            get { return _covHasTaxCol; }
        }

        /// <summary>
        /// Rebuilds everything shown for _currCovID and recomputes every derived flag. CovDataList
        /// must hold an entry for that ID, since its CoverageName is read without a null check. The
        /// order below matters, because later steps read fields set by earlier ones.
        /// </summary>
        public void SetDataForCurrentCoverage()
        {
            CoverageIDList coverageIDs = new CoverageIDList();
            coverageIDs.Add(_currCovID);

            // Assigning null first makes the setter notify even when the same CovData object comes
            // back after recalculation.
            CoverageData = null;
            CoverageData = _ptInfo.Amounts.CovDataList[_currCovID];
            WorksheetAmounts = _ptInfo.Amounts.WSAmounts;
            CoverageName = CoverageData.CoverageName;
            // A rebuild happens after a coverage change, a filter change or an explicit reset. It
            // clears the flag first so that nested refreshes do not rebuild again.
            if (_resetWorksheetFilterData)
            {
                _resetWorksheetFilterData = false;
                WorksheetData = GetFilteredWorksheetData();
            }
            else
            {
                // This deals with situations like group payment removal where only the amount of the pt
                // rows in question need to be updated. 
                for (int i = 0; i < WorksheetData.Count; i++)
                {
                    PTRow wsRow = WorksheetData[i];

                    int worksheetRowID = wsRow.ID;

                    // Hunt in the refreshed CoverageData to find that one also.
                    foreach (PTRow tempRow in CoverageData.WSData)
                    {
                        if (tempRow.ID == worksheetRowID)
                        {
                            wsRow = tempRow;
                            break;
                        }
                    }
                }
            }
            PaymentData = GetPaymentData();
            SetHistoryData();

            bool s;
            bool t;

            // Must run after WorksheetData is rebuilt, because it scans that collection for
            // supplement and sublimit values.
            CheckIfVisibleItemsHaveColumnValues(out s, out t);

            _hasSupplement = s;
            _hasSublimit = t;

            // These fields feed the CanUserShow rules, so they must be set before
            // SetShowColumnProperties runs below.
            _diffRCV = GetDiffRCV();
            _hasBSC = GetHasBSC();
            _hasAddOns = GetHasAddons();
            _hasTax = GetHasTax();
            _diffACV = _ptInfo.PaymentTracker.ContainsDifferentACVFromRCV(coverageIDs);

            _hasRecDep = _ptInfo.PaymentTracker.ContainsNonZeroRecoverableDeprec(coverageIDs);
            _hasNonRecDep = _ptInfo.PaymentTracker.ContainsNonZeroNonRecoverableDeprec(coverageIDs);
            _hasSalvageIns = _ptInfo.PaymentTracker.ContainsNonZeroSalvageInsured(coverageIDs);

            ShowNotesColumn = PaymentTrackerType == Ixrerio.Data.ProjDoc.PaymentTrackerType.ByRoom;
            ShowACVEstimateAmount = _diffRCV;
            ShowACVBaseServiceCharges = _diffRCV && _hasBSC;
            ShowACVOverheadAndProfit = _diffRCV && _hasAddOns;
            ShowACVTaxes = _diffRCV && _hasTax;

            SetShowColumnProperties();

            // Cleared first, then set from one of two sources depending on the estimate's
            // IsDefect27_5ResetRepriceFlagSet result. When that returns false, the tracker-wide
            // PermitsAndFees value is used; otherwise the additional charges amount for the
            // current coverage is used.
            ShowACVPermitsAndFees = false;
            if (!EstData.IsDefect27_5ResetRepriceFlagSet())
            {
                if (SysMath.CompareDoubles(_ptInfo.PaymentTracker.PermitsAndFees, 0) != 0)
                    ShowACVPermitsAndFees = true;
            }
            else
            {
                if (SysMath.CompareDoubles(_ptInfo.PaymentTracker.GetAdditionalChargesAmt(coverageIDs), 0) != 0)
                    ShowACVPermitsAndFees = true;
            }

            ShowACVLessRecoverableDepreciation = _diffACV && _hasRecDep;
            ShowACVLessNonRecoverableDepreciation = _diffACV && _hasNonRecDep;
            ShowACVACVSubtotal = _diffACV;

            // The settlement factor line shows for any factor above zero. Most "less" lines show
            // only for positive amounts, but the deductible and RC overpayment lines show for any
            // non-zero value, negatives included.
            ShowACVSettlementFactor = !SysMath.IsZeroOrNegative(CoverageData.SettlementFactor);
            ShowACVLessInsuranceToValue = SysMath.CompareDoubles(CoverageData.CoInsACV, 0) > 0;
            ShowRCVLessInsuranceToValue = SysMath.CompareDoubles(CoverageData.CoInsRC, 0) > 0;
            ShowACVLessDeductible = SysMath.CompareDoubles(_ptInfo.PaymentTracker.GetDeduct(_currCovID), 0) != 0;
            ShowACVLessAmountOverLimit = SysMath.CompareDoubles(CoverageData.ExcessACV, 0) > 0;
            ShowRCVLessAmountOverLimit = SysMath.CompareDoubles(CoverageData.ExcessRC, 0) > 0;
            ShowACVLessSalvageRetainedByInsured = _hasSalvageIns || (_ptInfo.PaymentTracker.GetSalvageInsured(_ptInfo.EstData, coverageIDs) > 0);
            ShowACVLessDirectReplacement = SysMath.CompareDoubles(_ptInfo.Amounts.WSAmounts.GetDirectReplacement(_currCovID), 0) > 0;
            ShowACVLessRCBenefitsOverpayment = SysMath.CompareDoubles(CoverageData.OverpaidRC, 0) != 0;

            IsSupplement = _ptInfo.PaymentTracker.SupplementNum > 0;
            ACVPaid = WorksheetAmounts.GetACVPaid(_currCovID);
            AdvancesPaid = WorksheetAmounts.GetAdvancesPaid(_currCovID);
            DirectReplacement = WorksheetAmounts.GetDirectReplacement(_currCovID);
            IndemnityCosts = WorksheetAmounts.GetTotalIndemnityCosts(_currCovID);
            LOUPaid = WorksheetAmounts.GetTotLOUPaid(_currCovID);
            NonLOUPaid = WorksheetAmounts.GetTotNonLOUPaid(_currCovID);
            RCPaid = WorksheetAmounts.GetRCPaid(_currCovID);
            // Payment submission needs both the coverage's own permission and an estimate that is
            // not read-only.
            CanSubmitPayment = CoverageData.CanSubmitPayment && (!EstData.IsReadOnly());
            ShowDeferredOverrideFootnote = SetShowDeferredOverrideFootnote();

            SetShowReceiptImagesColumn();

            // Additions and deletions are updated only for supplements. Otherwise the previous
            // values stay as they were.
            if (_ptInfo.PaymentTracker.SupplementNum > 0)
            {
                double additions;
                double deletions;
                GetAddsDels(out additions, out deletions);
                TotalAdditions = additions;
                TotalDeletions = deletions;
            }

            // Sets whether Abstracted and Unabstracted summary grids are shown
            UpdateShowSummaryGrid(_ptState.ShowSummary);

            // The upload column and button visibility all come from the single GetUploadStatus
            // result. The enabled state then depends on the current row selection.
            bool showUploadButtons = GetUploadStatus();
            ShowPaymentsUploadColumn = showUploadButtons;
            ShowHistoryUploadColumn = showUploadButtons;
            ShowUploadButton = showUploadButtons;
            SetUploadButtonEnabled();
        }

        /// <summary>
        /// Shows the receipt images column as soon as one visible row qualifies. A row qualifies
        /// when it is not deleted, is not a direct replacement, has a non-zero replacement cost and
        /// has receipt images. With no worksheet or no such row, the column is hidden.
        /// </summary>
        public void SetShowReceiptImagesColumn()
        {
            if (WorksheetData != null)
            {
                foreach (PTRow row in WorksheetData)
                {
                    if (!row.Deleted && !row.IsDirectReplacement && SysMath.CompareDoubles(row.PTAct.ReplacementCost, 0) != 0 && row.PTAct.HasReceiptImages())
                    {
                        ShowReceiptImagesColumn = true;
                        return;
                    }
                }
            }

            ShowReceiptImagesColumn = false;
        }

        /// <summary>
        /// Decides whether the deferred-override footnote shows. Rows whose ARC can be changed
        /// count when they have an excess payment. Other rows count when they are unlocked and any
        /// receipt exceeds the total allowed. Deleted and direct replacement rows never count.
        /// </summary>
        private bool SetShowDeferredOverrideFootnote()
        {
            foreach (PTRow row in WorksheetData)
            {
                if (row.CanChangeARC)
                {
                    if (row.ExcessPayment && !row.Deleted && !row.IsDirectReplacement)
                        return true;
                }
                else
                {
                    if (!row.Deleted && !row.IsDirectReplacement && !row.ARCLocked && row.AnyReceiptAmountExceedsTotalAllowed())
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Chooses between the All filter and the RC benefits remaining filter, then forces a
        /// worksheet rebuild. The pending filter is left as it is.
        /// </summary>
        private void SetFilterType()
        {
            bool useRCB = (FilterType == FilterTypeEnum.RCBenefitsRemaining);
            bool noRCBenefitsRemaining = false;
            if (useRCB)
            {
                if (CoverageData != null && CoverageData.WSData != null)
                {
                    // The flag becomes true as soon as a row has a positive estimated remaining
                    // amount. If no row does, the remaining filter would show nothing, so All is
                    // used instead. With no CoverageData, the stored choice is kept unchanged.
                    foreach (PTRow row in CoverageData.WSData)
                    {
                        if (SysMath.CompareDoubles(row.EstRem, 0) > 0)
                        {
                            noRCBenefitsRemaining = true;
                            break;
                        }
                    }
                    if (!noRCBenefitsRemaining)
                        useRCB = false;
                }
            }

            ButtonFilterRCBenefitsRemainingIsChecked = useRCB;
            ButtonFilterAllIsChecked = !ButtonFilterRCBenefitsRemainingIsChecked;

            // Because the setter acts only on a change, this rebuild happens only if an earlier
            // refresh has already cleared the flag.
            ResetWorksheetFilterData = true;
        }

        /// <summary>
        /// Combines each stored column choice with its CanUserShow rule. The replacement cost
        /// total, group, partial and quantity-button columns follow the stored choice alone. The
        /// four RC benefit columns also require PTBenefitsWithinCoverage to be false.
        /// </summary>
        public void SetShowColumnProperties()
        {
            SetColumnVisibilitiesDependentOnDescriptionExpander();
            ShowReplacementCostTotalColumn = _ptState.ColReplacementCostIsVisible;
            ShowRecoverableDepreicationColumn = _ptState.ColRecoverableDepreciationIsVisible && CanUserShowRecoverableDepreicationColumn;
            ShowNonRecoverableDepreicationColumn = _ptState.ColNonRecoverableDepreciationIsVisible && CanUserShowNonRecoverableDepreicationColumn;
            ShowACVColumn = _ptState.ColACVIsVisible && CanUserShowACVColumn;
            ShowSalvageRetainedByInsuredColumn = _ptState.ColSalvageRetainedByInsuredIsVisible && CanUserShowSalvageRetainedByInsuredColumn;
            ShowAdjustedTotalColumn = _ptState.ColAdjustedTotalIsVisible && CanUserShowAdjustedTotalColumn;
            SetColumnVisibilitiesDependentOnActualReplacementCostWithTaxExpander();
            ShowGroupColumn = _ptState.ColGroupIsVisible;
            ShowPartialColumn = _ptState.ColPartialIsVisible;
            ShowQtyButtonColumn = _ptState.ColQtyButtonIsVisible;
            ShowEstimatedTotalColumn = _ptState.ColRCBEstimatedTotalIsVisible && CanUserShowEstimatedTotalColumn;
            ShowPaidColumn = _ptState.ColRCBPaidIsVisible && CanUserShowPaidColumn;
            ShowEstimatedRemainingColumn = _ptState.ColRCBEstimatedRemainingIsVisible && CanUserShowEstimatedRemainingColumn;
            ShowPendingPaymentColumn = _ptState.ColRCBPendingPaymentIsVisible && CanUserShowPendingPaymentColumn;
        }

        public void SetHistoryData()
        {
            HistoryData = GetHistoryData();
        }

        /// <summary>
        /// Sets menu, button and caption state once, from ReadOnly, the profile code and the
        /// estimate's assignment and collaborate flags.
        /// </summary>
        private void SetReadOnly()
        {
            bool readOnly = ReadOnly;
            string profileCode = EstData.Xm8State.ProfileCode;
            bool isProfile71 = profileCode == "71";

            MenuItemPTWorksheetMakeAdvancePaymentIsVisible = !readOnly;
            MenuItemPTWorksheetAdditionalLivingExpensesIsVisible = !readOnly;
            MenuItemPTWorksheetSeparator1IsVisble = !readOnly;
            MenuItemPTWorksheetPayRCBenefitsIsVisible = !readOnly;
            // Pay-all RC benefits is offered only for profile code "71" and only when the window
            // is editable.
            MenuItemPTWorksheetPayAllRCBenefitsIsVisible = !readOnly && isProfile71;
            MenuItemPTWorksheetSeparator2IsVisible = !readOnly;
            MenuItemPTWorksheetSelectAllIsVisible = !readOnly;
            MenuItemPTWorksheetUnselectAllIsVisible = !readOnly;
            MenuItemPTWorksheetSeparator3IsVisible = !readOnly;
            // Depends only on PTBenefitsWithinCoverage, so it stays visible in read-only mode when
            // that flag is false.
            MenuItemPTWorksheetOverrideDeferredAmountIsVisible = !PTBenefitsWithinCoverage;

            bool isAsgn = _ptInfo.EstData.Info.IsAsgn;
            SaveButtonIsVisible = !readOnly;
            // Save-and-send needs an editable, assigned estimate with profile code "72".
            SaveAndSendButtonIsVisible = !readOnly && isAsgn && profileCode == "72";

            // For an assigned estimate, save-and-close also needs profile code "71" or
            // collaboration. For any other estimate, being editable is enough.
            if (isAsgn)
            {
                bool collaborate = _ptInfo.EstData.Info.Collaborate;
                SaveAndCloseIsVisible = !readOnly && (isProfile71 || collaborate);
            }
            else
            {
                SaveAndCloseIsVisible = !readOnly;
            }

            CancelText = readOnly ? Res.GENERIC_CLOSE_BUTTON : Res.GENERIC_CANCEL_BUTTON;
        }

        [NotNull]
        private BatchObservableCollection<PTPayRow> GetPaymentData()
        {
            BatchObservableCollection<PTPayRow> paymentData = new BatchObservableCollection<PTPayRow>();
            // Notifications are held while the rows are added and released once at the end. The
            // returned collection is still new, so the PaymentData setter raises the change
            // itself.
            paymentData.SuppressNotifications();

            PTPaymentDoc payment;
            int paymentNum = 0;
            if (_ptInfo.PaymentTracker.Payments.GetFirst(out payment))
            {
                do
                {
                    // Numbering starts at 1 in the tracker's payment order. OnPayment subtracts 1
                    // to get back to the zero-based index for GetNth, so the first payment is
                    // number 1 and index 0.
                    PTPayRow payRow = new PTPayRow(++paymentNum, payment, _ptInfo);
                    payRow.PropertyChanged += payRow_PropertyChanged;
                    paymentData.Add(payRow);
                }
                while (_ptInfo.PaymentTracker.Payments.GetNext(ref payment));
            }

            paymentData.StopSuppressingNotifications();
            return paymentData;
        }

        /// <summary>
        /// A row's Selected change recomputes the upload button immediately. Other property changes
        /// are ignored.
        /// </summary>
        private void payRow_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Selected")
                SetUploadButtonEnabled();
        }

        /// <summary>
        /// Removes the handler from every current payment row. It must run while PaymentData still
        /// holds those rows, because it walks that collection.
        /// </summary>
        private void DetachPayRows()
        {
            foreach (PTPayRow row in PaymentData)
            {
                row.PropertyChanged -= payRow_PropertyChanged;
            }
        }

        [NotNull]
        private BatchObservableCollection<PTHistRow> GetHistoryData()
        {
            BatchObservableCollection<PTHistRow> historyData = new BatchObservableCollection<PTHistRow>();
            historyData.SuppressNotifications();

            CoverageIDList coverageIDs = new CoverageIDList();
            coverageIDs.SetAllCoverages(_ptInfo.EstData);

            double rcPaidTotal = _ptInfo.Amounts.WSAmounts.GetRCPaidTotal();
            double estRemaining = _ptInfo.Amounts.WSAmounts.GetRCBEstRem(coverageIDs);

            // Amounts are compared through SysMath.CompareDoubles, so a total that rounds to zero
            // adds no row.
            if (SysMath.CompareDoubles(rcPaidTotal, 0) != 0)
            {
                historyData.Add(new PTHistRow(Res.PMT_TRACKER_HIST_DEF, rcPaidTotal));
            }

            if (_ptInfo.PaymentTracker.SupplementPaymentMade(coverageIDs))
            {
                historyData.Add(new PTHistRow(Res.PMT_TRACKER_HIST_SUP, _ptInfo.PaymentTracker.GetACVPaymentsForSupplements(coverageIDs)));
            }

            if (SysMath.CompareDoubles(estRemaining, 0) != 0)
            {
                string desc = Res.PMT_TRACKER_HIST_REM;
                // The remaining row uses a different description when benefits are within
                // coverage. OnHistoryDescription relies on that text to pick its report.
                if (_ptInfo.EstData.Info.PTBenefitsWithinCoverage)
                    desc = Res.PMT_TRACKER_HIST_REM_PT_BENEFITS_WITHIN_COVERAGE;

                historyData.Add(new PTHistRow(desc, estRemaining));
            }

            if (_ptInfo.PaymentTracker.HasAnyReceipts(coverageIDs))
            {
                // The receipts row carries no amount and serves as an entry point to the receipts
                // report.
                historyData.Add(new PTHistRow(Res.PT_ITEM_RECEIPTS, 0));
            }

            foreach (PTHistRow row in historyData)
            {
                row.PropertyChanged += histRow_PropertyChanged;
            }

            historyData.StopSuppressingNotifications();
            return historyData;
        }

        private void histRow_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Selected")
                SetUploadButtonEnabled();
        }

        private void DetachHistRows()
        {
            foreach (PTHistRow row in HistoryData)
            {
                row.PropertyChanged -= histRow_PropertyChanged;
            }
        }

        public bool PaymentsTabIsSelected { get; set; }

        public bool HistoryTabIsSelected { get; set; }

        /// <summary>
        /// Enables upload when at least one row is selected on the active tab. With neither tab
        /// marked selected, it stays disabled. The flag is cleared first so that an empty or
        /// unselected list leaves it off.
        /// </summary>
        public void SetUploadButtonEnabled()
        {
            UploadButtonEnabled = false;

            if (PaymentsTabIsSelected)
            {
                foreach (PTPayRow row in PaymentData)
                {
                    if (row != null && row.Selected)
                        UploadButtonEnabled = true;
                }
            }
            else if (HistoryTabIsSelected)
            {
                foreach (PTHistRow row in HistoryData)
                {
                    if (row != null && row.Selected)
                        UploadButtonEnabled = true;
                }
            }
            else
            {
                UploadButtonEnabled = false;
            }
        }

        /// <summary>
        /// Lists the ACV differences for the current coverage and reports the additions and
        /// deletions separately. SetDataForCurrentCoverage calls it only for supplements.
        /// </summary>
        private void GetAddsDels(out double add, out double del)
        {
            CoverageIDList coverageIDs = new CoverageIDList();
            coverageIDs.Add(_currCovID);

            PTDiffs diffs = PTInfo.GetListOfDifferences(_ptInfo.PaymentTracker, _ptInfo, coverageIDs, true, false, false, false);
            diffs.GetACVAdditionsAndDeletions(out add, out del, true);
        }

        /// <summary>
        /// Scans the visible worksheet rows, not every row of the coverage. It stops as soon as
        /// both a sublimit and a supplement value have been found. With no worksheet, both results
        /// stay false.
        /// </summary>
        private void CheckIfVisibleItemsHaveColumnValues(out bool hasSupplement, out bool hasSublimit)
        {
            hasSupplement = false;
            hasSublimit = false;

            if (_worksheetData != null)
            {
                foreach (PTRow row in _worksheetData)
                {
                    if (!string.IsNullOrEmpty(row.Sublimit))
                        hasSublimit = true;
                    if (!string.IsNullOrEmpty(row.Sup))
                        hasSupplement = true;

                    if (hasSublimit && hasSupplement)
                        return;
                }
            }
        }

        /// <summary>
        /// Builds a new collection for the checked filter. All is tested first, then remaining,
        /// then pending, so if several are checked only the first applies. With none checked, the
        /// result is empty.
        /// </summary>
        private BatchObservableCollection<PTRow> GetFilteredWorksheetData()
        {
            BatchObservableCollection<PTRow> filteredWorksheetData = new BatchObservableCollection<PTRow>();

            if (_buttonFilterAllIsChecked)
            {
                filteredWorksheetData.SuppressNotifications();
                filteredWorksheetData.Clear();

                // Unlike the other two branches, this one reads CoverageData.WSData without a null
                // check, so it needs a selected coverage.
                foreach (PTRow tempRow in CoverageData.WSData)
                {
                    filteredWorksheetData.Add(tempRow);
                }
                filteredWorksheetData.StopSuppressingNotifications();
            }
            else if (_buttonFilterRCBenefitsRemainingIsChecked)
            {
                if (CoverageData != null && CoverageData.WSData != null)
                {
                    filteredWorksheetData.SuppressNotifications();
                    filteredWorksheetData.Clear();

                    foreach (PTRow tempRow in CoverageData.WSData)
                    {
                        // Keeps rows with any non-zero estimated remaining amount, negatives
                        // included.
                        if (SysMath.CompareDoubles(tempRow.EstRem, 0) != 0)
                        {
                            filteredWorksheetData.Add(tempRow);
                        }
                    }
                    filteredWorksheetData.StopSuppressingNotifications();
                }
            }
            else if (_buttonFilterPendingIsChecked)
            {
                if (CoverageData != null && CoverageData.WSData != null)
                {
                    filteredWorksheetData.SuppressNotifications();
                    filteredWorksheetData.Clear();

                    foreach (PTRow tempRow in CoverageData.WSData)
                    {
                        // The pending filter keeps highlighted rows, which are the ones marked by
                        // ARC edits or RC benefit payments.
                        if (tempRow.Highlight)
                        {
                            filteredWorksheetData.Add(tempRow);
                        }
                    }

                    filteredWorksheetData.StopSuppressingNotifications();
                }
            }

            return filteredWorksheetData;
        }

        /// <summary>
        /// Setting true while the flag is false refreshes the coverage at once, and that refresh
        /// sets the flag back to false. Setting the value the flag already has does nothing.
        /// </summary>
        public bool ResetWorksheetFilterData
        {
            get { return _resetWorksheetFilterData; }
            set
            {
                if (_resetWorksheetFilterData != value)
                {
                    _resetWorksheetFilterData = value;
                    SetDataForCurrentCoverage();
                }
            }
        }

        private bool _buttonFilterRCBenefitsRemainingIsChecked;
        /// <summary>
        /// The filter button flags only notify the view. They are applied when the worksheet is
        /// next rebuilt, not when they change.
        /// </summary>
        internal bool ButtonFilterRCBenefitsRemainingIsChecked
        {
            get { return _buttonFilterRCBenefitsRemainingIsChecked; }
            set
            {
                if (_buttonFilterRCBenefitsRemainingIsChecked != value)
                {
                    _buttonFilterRCBenefitsRemainingIsChecked = value;
                    OnPropertyChanged("ButtonFilterRCBenefitsRemainingIsChecked");
                }
            }
        }

        private bool _buttonFilterAllIsChecked;
        internal bool ButtonFilterAllIsChecked
        {
            get { return _buttonFilterAllIsChecked; }
            set
            {
                if (_buttonFilterAllIsChecked != value)
                {
                    _buttonFilterAllIsChecked = value;
                    OnPropertyChanged("ButtonFilterAllIsChecked");
                }
            }
        }

        private bool _buttonFilterPendingIsChecked;
        internal bool ButtonFilterPendingIsChecked
        {
            get { return _buttonFilterPendingIsChecked; }
            set
            {
                if (_buttonFilterPendingIsChecked != value)
                {
                    _buttonFilterPendingIsChecked = value;
                    OnPropertyChanged("ButtonFilterPendingIsChecked");
                }
            }
        }

        private bool _isSupplement;
        internal bool IsSupplement
        {
            get { return _isSupplement; }
            set
            {
                if (_isSupplement != value)
                {
                    _isSupplement = value;
                    OnPropertyChanged("IsSupplement");
                }
            }
        }

        private bool _showSummaryGrid;
        internal bool ShowSummaryGrid
        {
            get { return _showSummaryGrid; }
            set
            {
                if (_showSummaryGrid != value)
                {
                    _showSummaryGrid = value;
                    OnPropertyChanged("ShowSummaryGrid");
                }
            }
        }

        private string _showHideSummaryText = Res.PMT_TRACKER_HIDE_SUM;
        [NotNull]
        internal string ShowHideSummaryText
        {
            get { return _showHideSummaryText; }
            set
            {
                if (_showHideSummaryText != value)
                {
                    _showHideSummaryText = value;
                    OnPropertyChanged("ShowHideSummaryText");
                }
            }
        }

        /// <summary>
        /// The summary amounts are copied from WorksheetAmounts for the current coverage on each
        /// refresh. They use exact comparison, so only a bit-for-bit change notifies.
        /// </summary>
        private double _ACVPaid;
        internal double ACVPaid
        {
            get { return _ACVPaid; }
            set
            {
                if (_ACVPaid != value)
                {
                    _ACVPaid = value;
                    OnPropertyChanged("ACVPaid");
                }
            }
        }

        private double _advancesPaid;

        internal double AdvancesPaid
        {
            get { return _advancesPaid; }
            set
            {
                if (_advancesPaid != value)
                {
                    _advancesPaid = value;
                    OnPropertyChanged("AdvancesPaid");
                }
            }
        }

        private double _directReplacement;


        internal double DirectReplacement
        {
            get { return _directReplacement; }
            set
            {
                if (_directReplacement != value)
                {
                    _directReplacement = value;
                    OnPropertyChanged("DirectReplacement");
                }
            }
        }

        private double _insuredsAmountOwedForReplacement;

        internal double InsuredsAmountOwedForReplacement
        {
            get { return _insuredsAmountOwedForReplacement; }
            set
            {
                if (_insuredsAmountOwedForReplacement != value)
                {
                    _insuredsAmountOwedForReplacement = value;
                    OnPropertyChanged("InsuredsAmountOwedForReplacement");
                }
            }
        }

        private double _indemnityCosts;
        internal double IndemnityCosts
        {
            get { return _indemnityCosts; }
            set
            {
                if (_indemnityCosts != value)
                {
                    _indemnityCosts = value;
                    OnPropertyChanged("IndemnityCosts");
                }
            }
        }

        private double _LOUPaid;
        internal double LOUPaid
        {
            get { return _LOUPaid; }
            set
            {
                if (_LOUPaid != value)
                {
                    _LOUPaid = value;
                    OnPropertyChanged("LOUPaid");
                }
            }
        }

        private double _nonLOUPaid;
        internal double NonLOUPaid
        {
            get { return _nonLOUPaid; }
            set
            {
                if (_nonLOUPaid != value)
                {
                    _nonLOUPaid = value;
                    OnPropertyChanged("NonLOUPaid");
                }
            }
        }

        private double _RCPaid;
        internal double RCPaid
        {
            get { return _RCPaid; }
            set
            {
                if (_RCPaid != value)
                {
                    _RCPaid = value;
                    OnPropertyChanged("RCPaid");
                }
            }
        }

        private double _totalAdditions;
        internal double TotalAdditions
        {
            get { return _totalAdditions; }
            set
            {
                if (_totalAdditions != value)
                {
                    _totalAdditions = value;
                    OnPropertyChanged("TotalAdditions");
                }
            }
        }

        private double _totalDeletions;
        internal double TotalDeletions
        {
            get { return _totalDeletions; }
            set
            {
                if (_totalDeletions != value)
                {
                    _totalDeletions = value;
                    OnPropertyChanged("TotalDeletions");
                }
            }
        }

        private bool _canSubmitPayment;
        internal bool CanSubmitPayment
        {
            get { return _canSubmitPayment; }
            set
            {
                if (_canSubmitPayment != value)
                {
                    _canSubmitPayment = value;
                    OnPropertyChanged("CanSubmitPayment");
                }
            }
        }

        private bool _showDeferredOverrideFootnote = false;
        internal bool ShowDeferredOverrideFootnote
        {
            get { return _showDeferredOverrideFootnote; }
            set
            {
                if (_showDeferredOverrideFootnote != value)
                {
                    _showDeferredOverrideFootnote = value;
                    OnPropertyChanged("ShowDeferredOverrideFootnote");
                }
            }
        }

        /// <summary>
        /// Column headers and tab titles are fixed texts. The history description and payment
        /// description headers share one text, as do the two upload headers.
        /// </summary>
        [NotNull] internal string ColumnHeaderCategory { get { return RS.PT_CH_CAT; } }
        [NotNull] internal string ColumnHeaderNumber { get { return RS.PT_CH_NUM; } }
        [NotNull] internal string ColumnHeaderDescription { get { return RS.PT_CH_DESC; } }
        [NotNull] internal string ColumnHeaderQuantity { get { return RS.PT_CH_QUANTITY; } }
        [NotNull] internal string ColumnHeaderBaseAmount { get { return RS.PT_CH_BASE; } }
        [NotNull] internal string ColumnHeaderBSC { get { return RS.PT_CH_BSC; } }
        [NotNull] internal string ColumnHeaderAddOns { get { return RS.PT_CH_ONP; } }
        [NotNull] internal string ColumnHeaderSalesTax { get { return RS.PT_CH_TAX; } }
        [NotNull] internal string ColumnHeaderRepCost { get { return RS.PT_CH_REPCOST; } }
        [NotNull] internal string ColumnHeaderRecoverableDepreciation { get { return RS.PT_CH_RECDEP; } }
        [NotNull] internal string ColumnHeaderNonRecoverableDepreciation { get { return RS.PT_CH_NONRECDEP; } }
        [NotNull] internal string ColumnHeaderACV { get { return RS.PT_CH_ACV; } }
        [NotNull] internal string ColumnHeaderSalvageRetainedByInsured { get { return RS.PT_CH_SALRETINS; } }
        [NotNull] internal string ColumnHeaderAdjustedTotal { get { return RS.PT_CH_ADJTOT; } }
        [NotNull] internal string ColumnHeaderARCBase { get { return RS.PT_CH_ARC; } }
        [NotNull] internal string ColumnHeaderARCTax { get { return RS.PT_CH_ARC_TAX; } }
        [NotNull] internal string ColumnHeaderActualReplacementCost { get { return RS.PT_CH_ARC_TOTAL; } }
        [NotNull] internal string ColumnHeaderGroup { get { return RS.PT_CH_GRP; } }
        [NotNull] internal string ColumnHeaderPartial { get { return RS.PT_CH_PART; } }
        [NotNull] internal string ColumnHeaderEstimatedTotal { get { return RS.PT_CH_ESTTOT; } }
        [NotNull] internal string ColumnHeaderPaid { get { return RS.PT_CH_PAID; } }
        [NotNull] internal string ColumnHeaderEstimatedRemaining { get { return RS.PT_CH_ESTREM; } }
        [NotNull] internal string ColumnHeaderPendingPayment { get { return RS.PT_CH_PENDPAY; } }
        [NotNull] internal string ColumnHeaderSublimit { get { return RS.SUBLIMIT; } }
        [NotNull] internal string ColumnHeaderPayNum { get { return RS.PT_CH_PAYNUM; } }
        [NotNull] internal string ColumnHeaderPayType { get { return RS.PT_CH_PAYTYPE; } }
        [NotNull] internal string ColumnHeaderPayUpload { get { return RS.PT_CH_UPLOAD; } }
        [NotNull] internal string ColumnHeaderDatePaid { get { return RS.PT_CH_DATEPAID; } }
        [NotNull] internal string ColumnHeaderPayAmt { get { return RS.PT_CH_AMT; } }
        [NotNull] internal string ColumnHeaderPayCov { get { return RS.PT_CH_PAYCOV; } }
        [NotNull] internal string ColumnHeaderCheck { get { return RS.PT_CH_CHKNUM; } }
        [NotNull] internal string ColumnHeaderNotes { get { return RS.PT_CH_NOTES; } }
        [NotNull] internal string ColumnHeaderHistoryDesc { get { return RS.PT_CH_DESC; } }
        [NotNull] internal string ColumnHeaderHistoryUpload { get { return RS.PT_CH_UPLOAD; } }
        [NotNull] internal string ColumnHeaderHistoryAmt { get { return RS.PT_CH_AMT; } }

        [NotNull] internal string WorksheetTitle { get { return RS.PT_TAB_WS; } }
        [NotNull] internal string PaymentsTitle { get { return RS.PT_TAB_PAY; } }
        [NotNull] internal string HistoryTitle { get { return RS.PT_TAB_HIST; } }

        private bool _showCategoryColumn;
        internal bool ShowCategoryColumn
        {
            get { return _showCategoryColumn; }
            set
            {
                if (_showCategoryColumn != value)
                {
                    _showCategoryColumn = value;
                    OnPropertyChanged("ShowCategoryColumn");
                }
            }
        }

        private bool _showNotesColumn;
        internal bool ShowNotesColumn
        {
            get { return _showNotesColumn; }
            set
            {
                if (_showNotesColumn != value)
                {
                    _showNotesColumn = value;
                    OnPropertyChanged("ShowNotesColumn");
                }
            }
        }

        private bool _showSupplementColumn;
        internal bool ShowSupplementColumn
        {
            get { return _showSupplementColumn; }
            set
            {
                if (_showSupplementColumn != value)
                {
                    _showSupplementColumn = value;
                    OnPropertyChanged("ShowSupplementColumn");
                }
            }
        }

        private bool _showSublimitColumn;
        internal bool ShowSublimitColumn
        {
            get { return _showSublimitColumn; }
            set
            {
                if (_showSublimitColumn != value)
                {
                    _showSublimitColumn = value;
                    OnPropertyChanged("ShowSublimitColumn");
                }
            }
        }

        private bool _showQuantityColumn;
        internal bool ShowQuantityColumn
        {
            get { return _showQuantityColumn; }
            set
            {
                if (_showQuantityColumn != value)
                {
                    _showQuantityColumn = value;
                    OnPropertyChanged("ShowQuantityColumn");
                }
            }
        }

        private bool _showEstimateAmountColumn;
        internal bool ShowEstimateAmountColumn
        {
            get { return _showEstimateAmountColumn; }
            set
            {
                if (_showEstimateAmountColumn != value)
                {
                    _showEstimateAmountColumn = value;
                    OnPropertyChanged("ShowEstimateAmountColumn");
                }
            }
        }

        private bool _showBSCColumn;
        internal bool ShowBSCColumn
        {
            get { return _showBSCColumn; }
            set
            {
                if (_showBSCColumn != value)
                {
                    _showBSCColumn = value;
                    OnPropertyChanged("ShowBSCColumn");
                }
            }
        }

        private bool _showAddOnColumn;
        internal bool ShowAddOnColumn
        {
            get { return _showAddOnColumn; }
            set
            {
                if (_showAddOnColumn != value)
                {
                    _showAddOnColumn = value;
                    OnPropertyChanged("ShowAddOnColumn");
                }
            }
        }

        private bool _showSalesTaxColumn;
        internal bool ShowSalesTaxColumn
        {
            get { return _showSalesTaxColumn; }
            set
            {
                if (_showSalesTaxColumn != value)
                {
                    _showSalesTaxColumn = value;
                    OnPropertyChanged("ShowSalesTaxColumn");
                }
            }
        }

        private bool _showReplacementCostTotalColumn;
        internal bool ShowReplacementCostTotalColumn
        {
            get { return _showReplacementCostTotalColumn; }
            set
            {
                if (_showReplacementCostTotalColumn != value)
                {
                    _showReplacementCostTotalColumn = value;
                    OnPropertyChanged("ShowReplacementCostTotalColumn");
                }
            }
        }

        private bool _showRecoverableDepreicationColumn;
        internal bool ShowRecoverableDepreicationColumn
        {
            get { return _showRecoverableDepreicationColumn; }
            set
            {
                if (_showRecoverableDepreicationColumn != value)
                {
                    _showRecoverableDepreicationColumn = value;
                    OnPropertyChanged("ShowRecoverableDepreicationColumn");
                }
            }
        }

        private bool _showNonRecoverableDepreicationColumn;
        internal bool ShowNonRecoverableDepreicationColumn
        {
            get { return _showNonRecoverableDepreicationColumn; }
            set
            {
                if (_showNonRecoverableDepreicationColumn != value)
                {
                    _showNonRecoverableDepreicationColumn = value;
                    OnPropertyChanged("ShowNonRecoverableDepreicationColumn");
                }
            }
        }

        private bool _showACVColumn;
        internal bool ShowACVColumn
        {
            get { return _showACVColumn; }
            set
            {
                if (_showACVColumn != value)
                {
                    _showACVColumn = value;
                    OnPropertyChanged("ShowACVColumn");
                }
            }
        }

        private bool _showSalvageRetainedByInsuredColumn;
        internal bool ShowSalvageRetainedByInsuredColumn
        {
            get { return _showSalvageRetainedByInsuredColumn; }
            set
            {
                if (_showSalvageRetainedByInsuredColumn != value)
                {
                    _showSalvageRetainedByInsuredColumn = value;
                    OnPropertyChanged("ShowSalvageRetainedByInsuredColumn");
                }
            }
        }

        private bool _showAdjustedTotalColumn;
        internal bool ShowAdjustedTotalColumn
        {
            get { return _showAdjustedTotalColumn; }
            set
            {
                if (_showAdjustedTotalColumn != value)
                {
                    _showAdjustedTotalColumn = value;
                    OnPropertyChanged("ShowAdjustedTotalColumn");
                }
            }
        }

        private bool _showActualReplacementCostColumn;
        internal bool ShowActualReplacementCostColumn
        {
            get { return _showActualReplacementCostColumn; }
            set
            {
                if (_showActualReplacementCostColumn != value)
                {
                    _showActualReplacementCostColumn = value;
                    OnPropertyChanged("ShowActualReplacementCostColumn");
                }
            }
        }

        private bool _showARCTaxColumn;
        internal bool ShowARCTaxColumn
        {
            get { return _showARCTaxColumn; }
            set
            {
                if (_showARCTaxColumn != value)
                {
                    _showARCTaxColumn = value;
                    OnPropertyChanged("ShowARCTaxColumn");
                }
            }
        }

        private bool _showGroupColumn;
        internal bool ShowGroupColumn
        {
            get { return _showGroupColumn; }
            set
            {
                if (_showGroupColumn != value)
                {
                    _showGroupColumn = value;
                    OnPropertyChanged("ShowGroupColumn");
                }
            }
        }

        private bool _showPartialColumn;
        internal bool ShowPartialColumn
        {
            get { return _showPartialColumn; }
            set
            {
                if (_showPartialColumn != value)
                {
                    _showPartialColumn = value;
                    OnPropertyChanged("ShowPartialColumn");
                }
            }
        }

        private bool _showQtyButtonColumn;
        internal bool ShowQtyButtonColumn
        {
            get { return _showQtyButtonColumn; }
            set
            {
                if (_showQtyButtonColumn != value)
                {
                    _showQtyButtonColumn = value;
                    OnPropertyChanged("ShowQtyButtonColumn");
                }
            }
        }

        private bool _showReceiptImagesColumn;
        internal bool ShowReceiptImagesColumn
        {
            get { return _showReceiptImagesColumn; }
            set
            {
                if (_showReceiptImagesColumn != value)
                {
                    _showReceiptImagesColumn = value;
                    OnPropertyChanged("ShowReceiptImagesColumn");
                }
            }
        }

        /// <summary>
        /// The four RC benefit columns are allowed only when benefits are not within coverage.
        /// </summary>
        internal bool CanUserShowEstimatedTotalColumn
        {
            get { return  !PTBenefitsWithinCoverage; }
        }

        private bool _showEstimatedTotalColumn;
        internal bool ShowEstimatedTotalColumn
        {
            get { return _showEstimatedTotalColumn; }
            set
            {
                if (_showEstimatedTotalColumn != value)
                {
                    _showEstimatedTotalColumn = value;
                    OnPropertyChanged("ShowEstimatedTotalColumn");
                }
            }
        }

        internal bool CanUserShowPaidColumn
        {
            get { return !PTBenefitsWithinCoverage; }
        }

        private bool _showPaidColumn;
        internal bool ShowPaidColumn
        {
            get { return _showPaidColumn; }
            set
            {
                if (_showPaidColumn != value)
                {
                    _showPaidColumn = value;
                    OnPropertyChanged("ShowPaidColumn");
                }
            }
        }

        internal bool CanUserShowEstimatedRemainingColumn
        {
            get { return !PTBenefitsWithinCoverage; }
        }

        private bool _showEstimatedRemainingColumn;
        internal bool ShowEstimatedRemainingColumn
        {
            get { return _showEstimatedRemainingColumn; }
            set
            {
                if (_showEstimatedRemainingColumn != value)
                {
                    _showEstimatedRemainingColumn = value;
                    OnPropertyChanged("ShowEstimatedRemainingColumn");
                }
            }
        }

        internal bool CanUserShowPendingPaymentColumn
        {
            get { return !PTBenefitsWithinCoverage; }
        }

        private bool _showPendingPaymentColumn;
        internal bool ShowPendingPaymentColumn
        {
            get { return _showPendingPaymentColumn; }
            set
            {
                if (_showPendingPaymentColumn != value)
                {
                    _showPendingPaymentColumn = value;
                    OnPropertyChanged("ShowPendingPaymentColumn");
                }
            }
        }

        private bool _showPaymentsUploadColumn;
        internal bool ShowPaymentsUploadColumn
        {
            get { return _showPaymentsUploadColumn; }
            set
            {
                if (_showPaymentsUploadColumn != value)
                {
                    _showPaymentsUploadColumn = value;
                    OnPropertyChanged("ShowPaymentsUploadColumn");
                }
            }
        }

        private bool _showHistoryUploadColumn;
        internal bool ShowHistoryUploadColumn
        {
            get { return _showHistoryUploadColumn; }
            set
            {
                if (_showHistoryUploadColumn != value)
                {
                    _showHistoryUploadColumn = value;
                    OnPropertyChanged("ShowHistoryUploadColumn");
                }
            }
        }

        private bool _showUploadButton;
        internal bool ShowUploadButton
        {
            get { return _showUploadButton; }
            set
            {
                if (_showUploadButton != value)
                {
                    _showUploadButton = value;
                    OnPropertyChanged("ShowUploadButton");
                }
            }
        }

        private bool _showExcelButtons;
        internal bool ShowExcelButtons
        {
            get { return _showExcelButtons; }
            set
            {
                if (_showExcelButtons != value)
                {
                    _showExcelButtons = value;
                    OnPropertyChanged("ShowExcelButtons");
                }
            }
        }

        private bool _uploadButtonEnabled;
        internal bool UploadButtonEnabled
        {
            get { return _uploadButtonEnabled; }
            set
            {
                if (_uploadButtonEnabled != value)
                {
                    _uploadButtonEnabled = value;
                    OnPropertyChanged("UploadButtonEnabled");
                }
            }
        }

        /// <summary>
        /// Starts at 500 and notifies on change. Nothing in this class sets it.
        /// </summary>
        private double _groupHeaderRowTitleWidth = 500.0;
        public double GroupHeaderRowTitleWidth
        {
            get { return _groupHeaderRowTitleWidth; }
            set
            {
                if (_groupHeaderRowTitleWidth != value)
                {
                    _groupHeaderRowTitleWidth = value;
                    OnPropertyChanged("GroupHeaderRowTitleWidth");
                }
            }
        }

        #endregion

        /// <summary>
        /// Shows the report for one payment row. Deleted or null rows and clicks made while another
        /// report is being generated are ignored. The row's coverage and payment index are stored
        /// on EstData first, so the report engine reads that payment.
        /// </summary>
        public void OnPayment([CanBeNull]PTPayRow row, Action<bool> setIsBusy)
        {
            if (row != null && !row.Deleted)
            {
                if (_generatingRpt)
                    return;

                _generatingRpt = true;
                setIsBusy(true);

                // Rows are numbered from 1, so row number 3 maps to payment index 2.
                int paymentID = row.Num - 1;
                EstData.CurrentPaymentTrackerCov = row.CovID;
                EstData.CurrentPaymentTrackerPayment = paymentID;

                PTPaymentDoc doc;
                EstData.PaymentTracker.Payments.GetNth(paymentID, out doc);

                try
                {
                    string filePath = string.Empty;

                    // A stored PDF is shown as is, unless the debug switch forces regeneration.
                    // The temporary file is deleted after the preview returns.
                    if (doc != null && doc.PDFReport != null && !Core.Data.DebugMode.AlwaysGenPTReports)
                    {
                        filePath = doc.GetPDFFileFromPDFReport();
                        if (filePath.Length > 0)
                        {

                            if (ShowPaymentPreview != null)
                                ShowPaymentPreview(EstData.Xm8State, filePath, string.Empty, true);

                            setIsBusy(false);

                            if (System.IO.File.Exists(filePath))
                            {
                                System.IO.File.Delete(filePath);
                            }
                        }

                        // Returns even when no file was produced, so a payment with a stored PDF
                        // is never regenerated here.
                        return;
                    }

                    var papersize = default(Core.Rpt.Data.PaperOrientation);
                    // The report name depends on the payment type, its flags and whether the
                    // profile code is "72". The returned paper orientation is not used.
                    string report = Rpt.DataParse.PaymentTracker.PTReport.GetPaymentRpt(row.PaymentType, _ptInfo.EstData.Info.ProfileCode == "72", row.PayTypeFlags, out papersize);
                    DoReport(report, false, setIsBusy);
                }
                finally
                {
                    // Cleared in finally so that a failure does not block later report requests.
                    _generatingRpt = false;
                }
            }
        }

        /// <summary>
        /// Uploads the selected payment or history rows for the current coverage. Each upload is
        /// named after the row's position plus the coverage name; for example, the second row under
        /// a coverage named Dwelling becomes "2 (Dwelling).pdf".
        /// </summary>
        public void DoUpload(bool isPayments)
        {
            string covName = EstData.GetCovNameFromID(CurrentCoverageID);

            string covAppend = string.Format(" ({0})", covName);

            if (isPayments)
            {
                // Payment rows
                int count = PaymentData.Count;
                for (int i = 0; i < count; i++)
                {
                    PTPayRow row = PaymentData[i];
                    if (row != null && row.Selected)
                    {
                        string report;
                        var papersize = default(Core.Rpt.Data.PaperOrientation);
                        // The report choice here uses _ptInfo.IsBraveBex, while OnPayment uses the
                        // profile code check instead.
                        report = Rpt.DataParse.PaymentTracker.PTReport.GetPaymentRpt(row.PaymentType, _ptInfo.IsBraveBex, row.PayTypeFlags, out papersize);
                        // A stored PDF is uploaded directly. Otherwise the current coverage and
                        // payment are pointed at this row, and the report is regenerated without
                        // accumulation.
                        if (row.Payment.PDFReport != null)
                        {
                            UploadPTReport(report, row.Payment.PDFReport, (i + 1) + covAppend);
                        }
                        else
                        {
                            EstData.CurrentPaymentTrackerCov = row.CovID;
                            EstData.CurrentPaymentTrackerPayment = row.Num - 1;
                            UploadPTReport(report, (i + 1) + covAppend, false);
                        }
                    }
                }
            }
            else
            {
                // History rows
                int count = HistoryData.Count;
                for (int i = 0; i < count; i++)
                {
                    PTHistRow row = HistoryData[i];
                    if (row != null && row.Selected)
                    {
                        // Determine the report and upload it
                        string title = row.Desc;
                        string postAppend = covAppend;

                        // The row's description text selects the report. Any description not
                        // matched, including the text used when benefits are within coverage, maps
                        // to PT_ITEMS_WITH_EST_AMT_REMAIN.
                        if (title == Res.PMT_TRACKER_HIST_SUP)
                            title = "HISTORY_SUPPLEMENT_PAYMENTS";
                        else if (title == Res.PMT_TRACKER_HIST_DEF)
                            title = "HISTORY_DEFERRED_PAYMENTS";
                        else if (title == Res.PT_ITEM_RECEIPTS)
                            title = "PT_ITEM_RECEIPTS";
                        else
                            title = "PT_ITEMS_WITH_EST_AMT_REMAIN";

                        EstData.CurrentPaymentTrackerCov = CurrentCoverageID;
                        UploadPTReport(title, postAppend, false);
                    }
                }
            }
        }

        /// <summary>
        /// Uploads already generated PDF bytes under the given report name. Each result produces
        /// one message: completion on success, a warning naming the report on failure.
        /// </summary>
        private void UploadPTReport(string reportName, byte[] report, string postAppend)
        {
            string error;
            if (_ptInfo.EstData.UploadDocument(report, reportName, null, postAppend + ".pdf", true, null, "Payment Tracker Report", "PTR", out error))
            {
                ShowInfoMessage(RS.PRINT_UI_UPLOAD_COMPLETE, delegate { });
            }
            else
            {
                ShowWarningMessage(RS.PMT_TRACKER_CANT_UPLOAD_RPT(reportName), delegate { });
            }
        }

        /// <summary>
        /// Generates the report and uploads the file under a shared lock on a copy of the report
        /// template table. If the lock cannot be taken, only the warning is shown.
        /// </summary>
        private void UploadPTReport(string reportName, string postAppend, bool accumulate)
        {
            IReportTemplate rptTemplate = (IReportTemplate)Xm8State.CoreTables.ReportTemplate.ConstructCopy();
            string[] lockResults;
            bool status = rptTemplate.Lock(reportName, LockTypeEnum.Shared, null, out lockResults);
            if (status == true)
            {
                string reportFile;
                // The report is unlocked as soon as generation succeeds, before the upload. A
                // failed generation falls through to the unlock and the warning below.
                if (GenerateReportFile(reportName, accumulate, out reportFile, null))
                {

                    // Unlock the report
                    rptTemplate.Unlock(reportName);

                    // We're done with the print, upload the report
                    string error;
                    if (_ptInfo.EstData.UploadDocument(reportFile, reportName, null, postAppend + ".pdf", true, null, "Payment Tracker Report", "PTR", out error))
                    {
                        ShowInfoMessage(RS.PRINT_UI_UPLOAD_COMPLETE, delegate { });
                        return;
                    }
                }
                rptTemplate.Unlock(reportName);
            }
            ShowWarningMessage(RS.PMT_TRACKER_CANT_UPLOAD_RPT(reportName), delegate { });
        }

        public void SetUploadButtonVisibility(bool isWorksheet)
        {
            ShowUploadButton = !isWorksheet && GetUploadStatus();
        }


        /// <summary>
        /// Uploading is offered for assigned estimates, or when project transfer is available and
        /// the estimate has been packaged.
        /// </summary>
        private bool GetUploadStatus()
        {
            return _ptInfo.EstData.Info.IsAsgn || (Xm8State.IsAvailable(AvailableEnum.TransferProject) && _ptInfo.EstData.Info.HasBeenPackaged); 
        }

        public void SetExcelButtonsVisibility(bool isWorksheet)
        {
            // Excel buttons appear only on the worksheet tab, when the feature is available and
            // the tracker is grouped by room.
            ShowExcelButtons = isWorksheet && GetExcelButtonsStatus();
        }

        private bool GetExcelButtonsStatus()
        {
            if (Xm8State.IsAvailable(AvailableEnum.PaymentTrackerExcelExportImport) && _ptInfo.PaymentTracker.Type == Ixrerio.Data.ProjDoc.PaymentTrackerType.ByRoom)
                return true;

            return false;
        }

        /// <summary>
        /// Guards OnPayment and OnHistoryDescription against starting a second report while one is
        /// being generated. Each method clears it in a finally block.
        /// </summary>
        private bool _generatingRpt = false;

        /// <summary>
        /// Opens the report that matches a history row's description for the current coverage. A
        /// description that matches none of the five known texts does nothing.
        /// </summary>
        public void OnHistoryDescription([CanBeNull]PTHistRow row, Action<bool> setIsBusy)
        {
            if (row != null)
            {
                if (_generatingRpt)
                    return;

                _generatingRpt = true;

                EstData.CurrentPaymentTrackerCov = CurrentCoverageID;

                try
                {
                    string desc = row.Desc;

                    if (desc == Res.PMT_TRACKER_HIST_SUP)
                        DoReport("HISTORY_SUPPLEMENT_PAYMENTS", false, setIsBusy);
                    else if (desc == Res.PMT_TRACKER_HIST_DEF)
                        DoReport("HISTORY_DEFERRED_PAYMENTS", false, setIsBusy);
                    else if (desc == Res.PT_ITEM_RECEIPTS)
                        DoReport("PT_ITEM_RECEIPTS", false, setIsBusy);
                    else if (desc == Res.PMT_TRACKER_HIST_REM)
                        DoReport("PT_ITEMS_WITH_EST_AMT_REMAIN", false, setIsBusy);
                    else if (desc == Res.PMT_TRACKER_HIST_REM_PT_BENEFITS_WITHIN_COVERAGE)
                        DoReport("PT_ITEMS_NOT_REPLACED", false, setIsBusy);
                }
                finally
                {
                    _generatingRpt = false;
                }
            }
        }


        /// <summary>
        /// Generates and previews a named report, toggling the busy indicator around the work.
        /// Generation failures and exceptions produce a warning. An ObjectDisposedException is
        /// caught and shows no message.
        /// </summary>
        private void DoReport([NotNull] string reportName, bool reportAccum, Action<bool> setIsBusy = null)
        {
            try
            {
                if (setIsBusy != null)
                    setIsBusy(true);

                string filePath;
                if (GenerateReportFile(reportName, reportAccum, out filePath, null))
                {
                    // Show the report
                    if (ShowPaymentPreview != null)
                        ShowPaymentPreview(EstData.Xm8State, filePath, string.Empty, true);

                    // The preview handler has returned by this point, so the temporary PDF is
                    // deleted right away.
                    if (System.IO.File.Exists(filePath))
                    {
                        System.IO.File.Delete(filePath);
                    }

                    // Sets the application's collection flag after a report has been shown.
                    Core.Data.ApplicationData.Collect = true;
                }
                else
                {
                    ShowWarningMessage(Res.PMT_TRACKER_CANT_DISP_RPT, delegate { });
                }

                if (setIsBusy != null)
                    setIsBusy(false);
            }
            catch (System.ObjectDisposedException)
            {
                // Ignore this
            }
            catch (System.Exception ex)
            {
                string exceptionMessage = ex.Message;
                ShowWarningMessage(Res.PMT_TRACKER_CANT_DISP_RPT + "\n\n" + exceptionMessage, delegate { });

                if (setIsBusy != null)
                    setIsBusy(false);
            }
        }


        /// <summary>
        /// Does all the conversion work - gets the report, parses it then data engines it.
        /// </summary>
        /// <param name="rptName"></param>
        /// <param name="accumulate"></param>
        /// <param name="resultingFile"></param>
        /// <param name="currentUICulture"></param>
        /// <returns></returns>
        private bool GenerateReportFile([NotNull]string rptName, bool accumulate, [NotNull]out string resultingFile, [NotNull]string currentUICulture)
        {
            // The result stays empty and false unless both the data engine run and the PDF
            // creation succeed.
            resultingFile = string.Empty;
            bool ok = false;

            // Generate the report
            Rpt.DataParse.ParseTemplate result;
            // The data engine first fills the named template from the estimate. Only that result
            // is then printed as a PDF with letterhead.
            if (Rpt.DataParse.PrintLib.RunDataEngine(_ptInfo.EstData, null, null, null, true, accumulate, rptName, null, false, true, out result, currentUICulture, null))
            {
                // Print the report
                var options = new Rpt.DataParse.PrintLibOptions(currentUICulture);

                // Add the result template created by the PL Generator above
                options.ResultTemplates.Add(result);
                options.Format = Core.Rpt.Data.PrintFormat.PDF;
                options.LetterHead = Core.Data.LetterHeadEnum.LetterHead;
                // The model itself is passed as the window owner, and the culture comes from the
                // translator rather than from the culture argument.
                options.WindowOwner = this;
                if (ErrorMessage != null)
                    options.ErrorHandler = ErrorMessage;
                if (InfoMessage != null)
                    options.InfoHandler = InfoMessage;
                if (PrintPreview != null)
                    options.PreviewHandler = PrintPreview;
                if (PrintToPrinter != null)
                    options.PrinterHandler = PrintToPrinter;
                options.Culture = Xm8State.Translator.Culture;
                options.ProfileCode = _ptInfo.EstData.Xm8State.ProfileCode;
                options.SaveAsOption = true;

                options.PLType = false;

                options.Xm8State = Xm8State;

                if (Rpt.DataParse.PrintLib.CreateSingleReportFile(options))
                {
                    ok = true;
                    resultingFile = options.PrintFile;
                }
            }
            return ok;
        }

        /// <summary>
        /// Acts as a toggle. If any row is unselected, every non-deleted row becomes selected; if
        /// all are already selected, every non-deleted row is cleared. Each change goes through
        /// payRow_PropertyChanged, which updates the upload button.
        /// </summary>
        public void PaymentsUploadHeaderChecked()
        {
            bool allSelected = false;
            foreach (PTPayRow row in PaymentData)
            {
                if (!row.Selected)
                {
                    allSelected = true;
                    break;
                }
            }

            foreach (PTPayRow row in PaymentData)
            {
                if (!row.Deleted)
                {
                    row.Selected = allSelected;
                }
            }
        }

        /// <summary>
        /// Same toggle for history rows, except that every row is set because history rows have no
        /// deleted state.
        /// </summary>
        public void HistoryUploadHeaderChecked()
        {
            bool allSelected = false;
            foreach (PTHistRow row in HistoryData)
            {
                if (!row.Selected)
                {
                    allSelected = true;
                    break;
                }
            }

            foreach (PTHistRow row in HistoryData)
            {
                row.Selected = allSelected;
            }
        }

        /// <summary>
        /// Voids each selected payment that PTInfo allows to be voided and writes an audit entry
        /// before each void. The foreach casts every element to PTPayRow, so the collection must
        /// hold only payment rows.
        /// </summary>
        public void VoidPayments([CanBeNull]ObservableCollection<object> selectedRows)
        {
            if (selectedRows != null)
            {
                bool voided = false;
                int counter = 0;
                string details;

                foreach (PTPayRow row in selectedRows)
                {
                    if (row != null)
                    {
                        if (PTInfo.CanPaymentBeVoided(row.Payment))
                        {
                            // Audit details are the running count from 0, the payment type and the
                            // amount in the current currency format; for example "0 <type> $12.50"
                            // for the first voided payment.
                            details = string.Format("{0} {1} {2}", counter, row.PaymentType, row.Amt.ToString("C"));
                            ++counter;

                            PTInfo.EstData.ProjectAuditTrail(Ixrerio.Data.ProjDoc.AuditType.PaymentTracker_PaymentVoided, details);

                            PTInfo.VoidPayment(row.Payment);
                            voided = true;
                        }
                    }
                }
                // Nothing is recalculated unless at least one payment was voided. Otherwise the
                // worksheet is rebuilt from freshly accumulated amounts and the window is marked
                // dirty.
                if (voided)
                {
                    // Set dirty
                    Changed = true;

                    // Recalculate
                    _ptInfo.Amounts.AccumulateAll(true);
                    
                    _resetWorksheetFilterData = true;
                    SetDataForCurrentCoverage();
                }
            }
        }

        /// <summary>
        /// Clears all payments and the benefits-within-coverage setting, recalculates and rebuilds
        /// the worksheet. PTBenefitsWithinCoverage is announced right after the reset because
        /// bindings on it would otherwise keep the old value.
        /// </summary>
        public void DoResetPayments()
        {
            // Do it
            PTInfo.ResetPayments();
            PTInfo.ResetPTBenefitsWithinCoverage();
            OnPropertyChanged("PTBenefitsWithinCoverage");
            PTInfo.Amounts.AccumulateAll(true);

            _resetWorksheetFilterData = true;
            SetDataForCurrentCoverage();
            Changed = true;
        }

        /// <summary>
        /// Sets the worksheet context menu state from the rows selected in the grid. In read-only
        /// mode, or with no selection list, every action stays disabled except
        /// make-advance-payment, which depends only on the coverage.
        /// </summary>
        public void DoWorksheetContextMenuEnabledDisabled(ObservableCollection<object> selectedRows)
        {
            bool payRCBenefits = false;
            bool rcBenefitsAvailable = false;
            bool overrideDeferredAvailable = false;
            bool group = false;
            bool editGrouped = false;

            if (!ReadOnly && selectedRows != null)
            {
                var rowCount = selectedRows.Count;

                // Edit group payment is offered only for a single selected row whose group receipt
                // is found among the tracker's group receipt IDs.
                if (rowCount == 1)
                {
                    List<int> recIDs = null;
                    PTRow row = (PTRow)selectedRows[0];
                    if (row != null)
                        editGrouped = AllInSameGroup(row, ref recIDs) && recIDs != null && recIDs.Count > 0;
                }

                for (int i = 0; i < rowCount; ++i)
                {
                    PTRow ptRow = (PTRow)selectedRows[i];
                    if (ptRow != null)
                    {
                        if (PTInfo.IsPayRCBenefitsOptionAvailable(ptRow.ID))
                            payRCBenefits = true;
                        if (PTInfo.IsOverrideDeferredOptionAvailable(ptRow.ID))
                            overrideDeferredAvailable = true;

                        // The scan stops once pay RC benefits is found and either the override is
                        // also found or more than one row is selected. Example: with two selected
                        // rows, the first eligible row ends the loop, since the override only
                        // applies to a single row.
                        if (payRCBenefits == true && (overrideDeferredAvailable == true || selectedRows.Count != 1))
                            break;
                    }
                }

                // Scans the coverage's rows for the pay-all and group flags. The loop stops at the
                // first selected row, so only rows up to that one are checked for available RC
                // benefits.
                foreach (PTRow row in PTInfo.Amounts.CovDataList[CurrentCoverageID].WSData)
                {
                    if (PTInfo.IsPayRCBenefitsOptionAvailable(row.ID))
                        rcBenefitsAvailable = true;

                    if (row.Selected)
                    {
                        group = true;
                        break;
                    }
                }
            }

            DoMenuItemPTWorksheetMakeAdvancePaymentIsEnabled();
            CanCreateGroupPayment = group;
            MenuItemPTWorksheetAddToGroupIsEnabled = group && PTInfo.PaymentTracker.GroupReceipts.Count > 0;
            MenuItemPTWorksheetEditGroupPaymentIsEnabled = editGrouped;
            MenuItemPTWorksheetPayRCBenefitsIsEnabled = payRCBenefits;
            MenuItemPTWorksheetPayAllRCBenefitsIsEnabled = rcBenefitsAvailable;
            // When selectedRows is null, overrideDeferredAvailable is false, so the short-circuit
            // keeps the Count access from running.
            MenuItemPTWorksheetOverrideDeferredAmountIsEnabled = overrideDeferredAvailable && selectedRows.Count == 1;
            MenuItemPTWorksheetViewItemAssociationInfoIsEnabled = IsViewItemAssociationInfoEnabled(selectedRows);
        }

        /// <summary>
        /// Looks up the group receipt IDs for the row's GroupReceiptID, unless the caller passes a
        /// list. It returns true only when that list contains the row's own receipt ID.
        /// </summary>
        private bool AllInSameGroup(PTRow row, ref List<int> recIDs)
        {
            if (recIDs == null)
            {
                recIDs = PTInfo.GetGroupRecIDsFromRecID(_ptInfo.PaymentTracker, row.PTAct.GroupReceiptID);
            }

            if (recIDs == null || !recIDs.Contains(row.PTAct.GroupReceiptID))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Enabled for exactly one non-deleted worksheet row whose item replaces or is replaced by
        /// another, and which is an upgrade item or was replaced through an upgrade.
        /// </summary>
        private bool IsViewItemAssociationInfoEnabled(ObservableCollection<object> selectedRows)
        {
            bool isEnabled = false;
            if (selectedRows != null && selectedRows.Count == 1 && selectedRows[0] is PTRow)
            {
                PTRow ptRow = (PTRow)selectedRows[0];
                if (ptRow != null && !ptRow.Deleted)
                {
                    PTItemDoc item = ptRow.Item;

                    if (item.ReplacedBy.Count > 0 || item.Replaces.Count > 0)
                    {
                        if (ItemDoc.IsUpgradeItem(item.Availability) || ItemDoc.IsUpgradedItem(item.ReplacedByType))
                        {
                            isEnabled = true;
                        }
                    }
                }
            }

            return isEnabled;
        }

        /// <summary>
        /// Pays RC benefits for each non-deleted row that accepts it and highlights those rows. The
        /// coverage is refreshed once, and only if at least one payment was made.
        /// </summary>
        public void PayRCBenefitsForSelectedRows(ObservableCollection<PTRow> rows)
        {
            if (rows != null)
            {
                bool pmtMade = false;
                int rowCount = rows.Count;

                for (int i = 0; i < rowCount; ++i)
                {
                    PTRow ptRow = rows[i];
                    if (ptRow != null)
                    {
                        if (!ptRow.Deleted && ptRow.PayRCBenefits())
                        {
                            pmtMade = true;
                            ptRow.Highlight = true;
                        }
                    }
                }
                if (pmtMade)
                {
                    RefreshCovData();
                }

                // This should prevent the "window has been closed" occurrence when the window reloads
                CheckGroupEnable();
            }
        }

        /// <summary>
        /// Recomputes the group payment button from the current coverage's row selection. It is
        /// kept off in read-only mode.
        /// </summary>
        private void CheckGroupEnable()
        {
            bool enabled = false;
            if (!ReadOnly)
            {
                foreach (PTRow row in _ptInfo.Amounts.CovDataList[_currCovID].WSData)
                {
                    if (row.Selected)
                    {
                        enabled = true;
                        break;
                    }
                }
            }

            GroupPaymentButtonIsEnabled = enabled;
        }

        /// <summary>
        /// Reissue needs any non-deleted selected payment, and void needs one that PTInfo allows to
        /// be voided. The foreach casts each element to PTPayRow, so the selection must hold
        /// payment rows.
        /// </summary>
        public void DoPaymentsContextMenuEnabledDisabled(ObservableCollection<object> selectedRows)
        {
            DoMenuItemPTWorksheetMakeAdvancePaymentIsEnabled();

            bool voidPaymentEnabled = false;
            bool reIssuePaymentEnabled = false;
            if (selectedRows != null && selectedRows.Count > 0)
            {
                foreach (PTPayRow row in selectedRows)
                {
                    if (row != null && !row.Deleted)
                    {
                        reIssuePaymentEnabled = true;
                        
                        if (PTInfo.CanPaymentBeVoided(row.Payment))
                        {
                            voidPaymentEnabled = true;
                        }
                    }
                }
            }

            MenuItemPTPaymentsVoidPaymentIsEnabled = ReadOnly ? false : voidPaymentEnabled;
            MenuItemPTPaymentsReIssuePaymentIsEnabled = ReadOnly ? false : reIssuePaymentEnabled;
        }

        private void DoMenuItemPTWorksheetMakeAdvancePaymentIsEnabled()
        {
            // With no CoverageData, the null-conditional gives null, and null > 0 is false, so the
            // item is disabled rather than throwing.
            MenuItemPTWorksheetMakeAdvancePaymentIsEnabled = CoverageData?.OutACVSet > 0;
        }
    }
}
