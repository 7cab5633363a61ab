/*
 * Shows the non-voided advance payments of an estimate's payment tracker in a SmartList and voids
 * the selected ones on delete. The constructor wraps the estimate in a PTInfo, sets the read-only
 * flag, accumulates amounts, and then configures buttons, options and columns before calling
 * Refresh. Refresh feeds GetData's rows to RefreshList. Each row's ID is the payment's position in
 * the tracker's payment collection, which OnDelete uses to find the payment again. WaitingForData
 * keeps a load or delete from starting while another is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.PaymentTracker {
    /// <summary>
    /// SmartList.Model for Advance Payment list
    /// </summary>
    public class AdvancePaymentSLModel : SmartListModel {

        /// <summary>
        /// Tracker state for the estimate, read by GetData, changed by OnDelete, and used for State
        /// and for the EstData that CreatePaymentTracker copies from.
        /// </summary>
        private PTInfo _ptInfo;

        /// <summary>
        /// Model for AdvancePaymentSL
        /// </summary>
        public AdvancePaymentSLModel([NotNull]EstData estData,
                                     bool isReadOnly) {
            // Must be set before InitializeSmartList, because that method ends in Refresh, which
            // reads the payments through _ptInfo.
            _ptInfo = new PTInfo(estData);
            if (isReadOnly) {
                Flags |= SLFlags.SL_READ_ONLY;
            }

            // Amounts are accumulated before InitializeSmartList, which ends in a Refresh that
            // loads the rows.
            _ptInfo.Amounts.AccumulateAll(false);
            InitializeSmartList();
        }

        /// <summary>
        /// Called by SmartList to get the data to populate grid
        /// </summary>
        /// <param name="onGetDataComplete">Called when data has been gathered</param>
        protected override void GetData(Action<IEnumerable<SmartListRow>> onGetDataComplete) {
            // If a load or delete is already running, the call returns without ever calling
            // onGetDataComplete.
            if (!WaitingForData) {
                WaitingForData = true;

                List<AdvancePaymentSLRow> list = new List<AdvancePaymentSLRow>();

                PTPaymentDoc payment;
                if (_ptInfo.PaymentTracker.Payments.GetFirst(out payment)) {
                    // id counts every payment in collection order, including voided and
                    // non-advance ones, so it matches the index GetNth takes in OnDelete. For
                    // example, payments [advance, voided, advance] give rows with IDs 0 and 2.
                    int id = 0;
                    do {
                        if (!payment.Voided && payment.PaymentType == PTPaymentType.Advanced) {
                            // The date and the amount are turned into display strings here (short
                            // date, and currency after a cast to decimal), so rows hold only text.
                            var row = new AdvancePaymentSLRow(id,
                                                              payment.Date.ToShortDateString(),
                                                              ((decimal)payment.Amount).ToString("C"),
                                                              payment.CheckNumber,
                                                              payment.Note);

                            list.Add(row);

                        }
                        ++id;
                    } while (_ptInfo.PaymentTracker.Payments.GetNext(ref payment));
                }

                // Called synchronously, with an empty sequence when the collection has no payments
                // or none qualify.
                onGetDataComplete(list.Cast<SmartListRow>());

                WaitingForData = false;
            }
        }

        /// <summary>
        /// Set the advance payment to void
        /// </summary>
        /// <param name="rows">the selected rows in the SmartList</param>
        protected override void OnDelete(List<SmartListRow> rows) {
            // A null selection, or a call made while a load is running, does nothing and does not
            // refresh.
            if (!WaitingForData &&
                rows != null) {
                WaitingForData = true;

                // Rows of any other type in the selection are skipped.
                foreach (var roworder in rows.OfType<AdvancePaymentSLRow>()) {
                    PTPaymentDoc paymentDoc;
                    // the id in the row is the index into the collection
                    if (_ptInfo.PaymentTracker.Payments.GetNth(roworder.ID, out paymentDoc)) {
                        // Each found payment is voided, and the estimate is flagged as changed.
                        _ptInfo.VoidPayment(paymentDoc);
                        _ptInfo.EstData.Changed = true;
                    }
                }

                // Cleared before Refresh, because GetData would return without reloading while the
                // flag is still set.
                WaitingForData = false;

                Refresh();
            }
        }

        /// <summary>
        /// SmartList initialization.
        /// </summary>
        private void InitializeSmartList() {
            // 1. General Settings
            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowRowIndicator = false;

            // 2. Buttons Provided  
            RemoveButtons(new List<ButtonController> { OkButton, EditButton, OpenButton, ViewButton });
            // OK, Edit, Open and View are removed, and the Cancel button is relabeled as Close.
            CancelButton.ButtonName = RS.CLOSE;
            
            // 3. Options Provided
            RemoveOptions(new List<ContextMenuController> {
                CutMni, CopyMni, PasteMni, DuplicateMni, RefreshMni
            });

            // 4. Columns
            AmountColumn = new SmartListColumn(
                AdvancePaymentSLRow.COL_TOTAL,
                RS.PT_CH_AMT,
                typeof(string),
                true, false, false, true, true, true);

            CheckNumberColumn = new SmartListColumn(
                  AdvancePaymentSLRow.COL_CHK,
                  RS.PT_CH_CHKNUM,
                  typeof(string),
                  true, false, false, true, true, true);

            DatePaidColumn = new SmartListColumn(
                AdvancePaymentSLRow.COL_DATE,
                RS.PT_CH_DATEPAID,
                typeof(string),
                true, false, false, true, true, true);

            NotesColumn = new SmartListColumn(
                AdvancePaymentSLRow.COL_NOTE,
                RS.PT_CH_NOTES,
                typeof(string),
                true, false, false, true, true, true)
                {
                    FillWidthProportion = 1,
                };

            // The order of these calls sets the column order: date, amount, check number, notes.
            ColumnsList.Add(DatePaidColumn);
            ColumnsList.Add(AmountColumn);
            ColumnsList.Add(CheckNumberColumn);
            ColumnsList.Add(NotesColumn);

            // Every column starts 100 wide. Notes also has a FillWidthProportion of 1.
            foreach (var col in ColumnsList) {
                col.Width = 100;
            }

            // Loads the initial rows.
            Refresh();
        }


        /// <summary>
        /// Column that indicates the amount to be paid.
        /// </summary>
        private SmartListColumn AmountColumn {
            get;
            set;
        }

        /// <summary>
        /// Column that indicates the check number.
        /// </summary>
        private SmartListColumn CheckNumberColumn {
            get;
            set;
        }

        /// <summary>
        /// Column that indicates the date
        /// </summary>
        private SmartListColumn DatePaidColumn {
            get;
            set;
        }

        /// <summary>
        /// Column that indicates Notes paid
        /// </summary>
        private SmartListColumn NotesColumn {
            get;
            set;
        }

        /// <summary>
        /// Passes through the estimate's Xm8State.
        /// </summary>
        public IXm8State State {
            get {
                return _ptInfo.EstData.Xm8State;
            }
        }

        /// <summary>
        /// Builds a new PTInfo, separate from _ptInfo, and always assigns it to the out parameter.
        /// It returns true only when the tracker had not been generated and insurance data was
        /// generated here, and false otherwise. Amounts are accumulated with true in both branches.
        /// </summary>
        public bool CreatePaymentTracker(out PTInfo ptInfo) {
            ptInfo = new PTInfo(_ptInfo.EstData);
            if (!ptInfo.PaymentTracker.Generated) {
                bool isLocked;
                ptInfo.GenerateDataIfNecessary(PaymentTrackerType.Insurance, out isLocked);
                ptInfo.Amounts.AccumulateAll(true);
                return true;
            } else {
                ptInfo.Amounts.AccumulateAll(true);
                return false;
            }


        }

        /// <summary>
        /// Refresh the smart list with data.
        /// </summary>
        public void Refresh() {
            // Goes through GetData, so it does nothing while WaitingForData is set.
            GetData(RefreshList);
        }

    }
}
