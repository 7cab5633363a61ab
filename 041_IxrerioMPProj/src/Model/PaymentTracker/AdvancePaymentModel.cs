using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Core.Sys;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.PaymentTracker
{
    /// <summary>
    /// Model class for AdvancePaymentDialog.  Passed to the AdvancePaymentDataTemplate in the AdvancePaymentDialog.xaml
    ///  as DataContext.  Contains the rows to be added to the Model.
    /// </summary>
    public class AdvancePaymentModel : IModel
    {
        private readonly PTCoverageList _covList;
        private readonly PTInfo _ptInfo;
        private readonly PTPaymentDoc _payment;

        /// <summary>
        /// The shorter constructors default early, showOnly and payment to false, false and null.
        /// </summary>
        public AdvancePaymentModel(PTCoverageList covList, bool requireCheck, PTInfo ptInfo)
            : this(covList, requireCheck, ptInfo, false)
        {
        }

        public AdvancePaymentModel(PTCoverageList covList, bool requireCheck, PTInfo ptInfo, 
            bool early)
            : this(covList, requireCheck, ptInfo, early, false)
        {
        }

        public AdvancePaymentModel(PTCoverageList covList, 
            bool requireCheck, 
            PTInfo ptInfo,
            bool early,
            bool showOnly)
            : this(covList, requireCheck, ptInfo, early, showOnly, null)
        {
        }

        /// <summary>
        /// showOnly gives a read-only information view with no header or amount column; a non-null
        /// payment otherwise opens edit mode with its date, note and check filled in and amounts
        /// locked; with neither, a new payment dated by XWDateTime(true) is recorded.
        /// </summary>
        public AdvancePaymentModel(PTCoverageList covList,
            bool requireCheck,
            PTInfo ptInfo,
            bool early,
            bool showOnly,
            PTPaymentDoc payment)
        {

            _covList = covList;
            _ptInfo = ptInfo;
            _payment = payment;

            // The handler must be attached before AddRows so every added row gets its VerifyRow
            // hookup.
            Rows = new ObservableCollection<ApRow>();
            Rows.CollectionChanged += CollectionChanged;

            Check = string.Empty;
            Note = string.Empty;

            ApplyLimits = ptInfo.EstData.Adm.CoverageLossInfo.Coverages.ApplyLimits;
            Early = early;
            SubmitName = RS.RECORD_PAYMENT;
            CancelName = RS.CANCEL;
            HeaderIsVisible = true;
            AmountColumnIsVisible = true;

            ShowOnly = showOnly;
            if (showOnly)
            {
                HeaderIsVisible = false;
                AmountColumnIsVisible = false;
                Title = RS.PMT_TRACKER_PMNT_INFO;
                CancelName = RS.CLOSE;
            }
            else
            {
                if (payment != null)
                {
                    AmountIsReadOnly = true;
                    Date = payment.Date;
                    Note = payment.Note;
                    Check = payment.CheckNumber;
                    SubmitName = RS.PMT_TRACKER_UPDATE_PMT;
                    EditMode = true;
                }
                else
                {
                    Date = new XWDateTime(true);
                }

                Title = RS.ADV_PAYMENTS_BTN;
                RequireCheck = requireCheck;
            }

            AddRows();
        }

        /// <summary>
        /// Adds one row per coverage that the estimate's coverage list can find by ID, skipping
        /// additional upgrade coverages. Non-main coverages are passed their main coverage too.
        /// </summary>
        private void AddRows()
        {
            CoverageDoc covDoc = null;
            for (var i = 0; i < _covList.Count; i++)
            {
                var cov = _covList.GetNthCoverageInfo(i);
                var id = cov.CoverageID;

                if (!_ptInfo.EstData.Adm.CoverageLossInfo.Coverages.GetByID(id, out covDoc) ||
                    covDoc.IsAdditionalUpgradeCoverage)
                    continue;

                Rows.Add(new ApRow(cov, _payment, _ptInfo.EstData, cov.IsMainCoverage
                    ? null : _covList.GetFromCoverageID(cov.MainCoverageID)));
            }
        }

        /// <summary>
        /// Keeps VerifyRow subscribed exactly to rows in the collection; a null item list, as on a
        /// reset, is treated as empty.
        /// </summary>
        public void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (ApRow newItem in e.NewItems ?? new ApRow[0])
            {
                newItem.VerifyRow += VerifyRow;
            }
            foreach (ApRow oldItem in e.OldItems ?? new ApRow[0])
            {
                oldItem.VerifyRow -= VerifyRow;
            }
        }

        /// <summary>
        /// Checks the row and, if the row violates a warning condition, sets the matching warning and returns a
        /// non-zero code; otherwise the warning is blank and 0 is returned.
        /// </summary>
        /// <param name="row">The row corresponding to a coverage.</param>
        /// <param name="warning">The warning text that corresponds to the problem with the row.</param>
        /// <returns>1 if the limits are exceeded, 2 if there is no limit, 3 if the ACV is exceeded, 0 otherwise.</returns>
        public int GetWarningForRow(ApRow row, out string warning)
        {
            warning = string.Empty;

            if (row == null)
                return 0;

            // Limit checks come first, so a row over its limit reports 1 even if it also exceeds
            // ACV. The ACV check is skipped for early payments and in edit mode.
            if (ApplyLimits)
            {
                if (row.Warn)
                {
                    warning = ExceedsLimitWarning;
                    return 1;
                }

                if (row.NoLimit)
                {
                    warning = NoLimitWarning;
                    return 2;
                }
            }
            if (!Early && row.Amt > 0 && row.Amt > row.ACV && EditMode == false)
            {
                warning = ACVExceedWarning;
                return 3;
            }

            return 0;
        }

        /// <summary>
        /// Called by a row to get its warning text; EventSetWarning is raised on every check,
        /// whether or not a warning was found.
        /// </summary>
        private string VerifyRow(ApRow row)
        {
            string warning;
            GetWarningForRow(row, out warning);
            if (EventSetWarning != null)
                EventSetWarning();

            return warning;
        }

        /// <summary>
        /// Action method that will get invoked in the case of a warning
        /// </summary>
        public event Action EventSetWarning;

        public PTInfo PTInfo { get { return _ptInfo; } } 

        /// <summary>
        /// Determines if the amount is read only or not.
        /// </summary>
        public bool AmountIsReadOnly { get; private set; }

        /// <summary>
        /// Determines if the edit amounts exceeding policy limits should be avoided or not.
        /// </summary>
        public bool ApplyLimits { get; private set; }

        /// <summary>
        /// The name used for the cancel button.
        /// </summary>
        public string CancelName { get; private set; }

        /// <summary>
        /// The text input for the check number
        /// </summary>
        public string Check { get; set; }

        /// <summary>
        /// The date of the "check" or payment
        /// </summary>
        public XWDateTime Date { get; set; }

        /// <summary>
        /// Determines if the advance payment is an early one or not.
        /// </summary>
        public bool Early { get; private set; }

        /// <summary>
        /// Determines if the coverage tracker is in edit mode.
        /// </summary>
        public bool EditMode { get; private set; }
        
        /// <summary>
        /// Determines if the outstanding acv verification has occurred or not.
        /// </summary>
        public bool ErrorHasOccured { get; set; }

        /// <summary>
        /// The note (an additional piece of information) about the advance payment.
        /// </summary>
        [NotNull]
        public string Note { get; set; }

        /// <summary>
        /// Determines if check information is required or not
        /// </summary>
        public bool RequireCheck { get; private set; }

        /// <summary>
        /// Determines if this is a "show only" dialog.
        /// </summary>
        public bool ShowOnly { get; private set; }

        /// <summary>
        /// Determines if the header is visible for the "show only" dialog.
        /// </summary>
        public bool HeaderIsVisible { get; private set; }

        /// <summary>
        /// Determines if the column for amount is visible for the "show only" dialog.
        /// </summary>
        public bool AmountColumnIsVisible { get; private set; }

        /// <summary>
        /// Gets or sets the result of the dialog.
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// An ObservableCollection of ApRow's used to display the rows added in the dialog.
        /// </summary>
        public ObservableCollection<ApRow> Rows { get; set; }

        /// <summary>
        /// The name of the submit button.
        /// </summary>
        public string SubmitName { get; private set; }

        /// <summary>
        /// The title of the dialog.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The warning to be used in situations where a problem with the type of warning occurs.
        /// </summary>
        public string Warn { get; set; }

        // Warning strings for problems that can occur.

        /// <summary>
        /// Warning that the amount exceeds the remaining amount, relative to the amount that can be advanced, 
        /// for a given coverage and its associated main coverage.
        /// </summary>
        public string ACVExceedWarning
        {
            get
            { return RS.PMT_TRACKER_ACV_EXCEEDED; }
        }

        /// <summary>
        /// Warning that the amount exceeds the remaining amount, relative to the policy limits, for a given coverage
        /// and its associated main relevant coverage.
        /// </summary>
        public string ExceedsLimitWarning
        {
            get
            { return RS.PMT_TRACKER_LIMITS_EXCEEDED; }
        }

        /// <summary>
        /// Warning that no amounts exist for policy limits for a given coverage and its associated main relevant coverage.
        /// </summary>
        public string NoLimitWarning
        {
            get
            { return RS.PMT_TRACKER_NO_LIMIT; }
        }
    }
}
