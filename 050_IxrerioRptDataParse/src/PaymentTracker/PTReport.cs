using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Rpt.PLAB;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Rpt.Res;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
  /// <summary>
  /// Holds the state for one pass over a tracker worksheet: the tracker to walk, the coverages and
  /// group to keep, the supplement and remaining-amount filters, and the destination worksheet data
  /// that every line, note, total and column flag is written into.
  /// </summary>
  public class PTReport
  {

    #region Data Members

      /// <summary>
      /// Tracker whose Worksheet WorksheetLoop walks and whose Type decides whether notes print.
      /// The current-worksheet reports pass the live tracker, while payment and history reports
      /// pass a payment's PaymentTrackerSnapShot.
      /// </summary>
      private readonly PaymentTrackerDoc _pt;
      /// <summary>
      /// Items whose CoverageID is not in this list are dropped unless a receipt filter is active.
      /// The list is also passed to every note lookup, so the notes are limited to the same
      /// coverages.
      /// </summary>
      private readonly CoverageIDList _covIDList;
      /// <summary>
      /// Destination owned by the caller's PTReportData (or PTReportPaymentData). Headers, summed
      /// amounts, coverage and sublimit entries and ShowColumns flags are all written into this one
      /// object.
      /// </summary>
      [NotNull] private readonly PTReportWorksheetData _worksheetData;
      /// <summary>
      /// Supplement filter read by IsInFilter. Zero keeps every act. A positive value keeps acts of
      /// that supplement, or acts with payment activity when suppOnly is off. -1 keeps only acts
      /// with a current payment or an ARC that changed since the last payment.
      /// </summary>
      private int _supplementNum = 0;
      /// <summary>
      /// When set, IsInFilter drops acts whose RCBEstimatedRemaining compares equal to zero. It
      /// applies only while _supplementNum is zero.
      /// </summary>
      private bool _estAmountRemainingOnly;
      /// <summary>
      /// Chooses which replacement-cost columns SetShowColumns turns on. When true it shows
      /// previously paid, estimated remaining and current payment; when false it shows estimated
      /// total, paid, estimated remaining and, if needed, pending payment.
      /// </summary>
      private bool _paymentColumns;
      /// <summary>
      /// When false, SetShowColumns never turns on any of the replacement-cost benefit columns,
      /// whatever the depreciation amounts are.
      /// </summary>
      private bool _showRCB = true;
      [NotNull] private readonly PTInfo _ptInfo;
      /// <summary>
      /// Zero when the four-argument constructor is used, which makes WorksheetLoop take the
      /// all-groups path. A value above zero keeps only headers whose GroupingID matches. Other
      /// values also walk every header, but they skip the skipped-group notes pass, which runs only
      /// for zero.
      /// </summary>
      private readonly int _groupID;
      /// <summary>
      /// Stays null until WorksheetLoop runs, and every path through WorksheetLoop assigns it.
      /// PTReportData.ShowLines copies this value, and the print methods throw InvalidDataException
      /// if it is still null.
      /// </summary>
      private bool? _showLines; // for our worksheets all items are done in one pass; this bool indicates whether to show lines
      /// <summary>
      /// Static and shared by every title token the print methods create, so changing it changes
      /// all report titles at once.
      /// </summary>
      private static readonly Font _titleFont = FontCache.GetFont("Times New Roman", 14.0f, FontStyle.Bold);
      /// <summary>
      /// Static bold token font, used for the receipt names, receipt totals and the
      /// ungrouped-remainder title in the deferred-payment layout.
      /// </summary>
      private static readonly Font _tokenFont = FontCache.GetFont(FontFamily.GenericSansSerif.Name, 10.0f, FontStyle.Bold);

    #endregion

    #region Constructor

      /// <summary>
      /// Constructor for a run limited to one grouping. The worksheetData passed in is the same
      /// object the caller later reads, so nothing has to be copied back.
      /// </summary>
      internal PTReport([NotNull] PTInfo ptInfo, PaymentTrackerDoc pt, CoverageIDList covIDList, int groupID, [NotNull] PTReportWorksheetData worksheetData)
      {
        _ptInfo = ptInfo;
        _pt = pt;
        _covIDList = covIDList;
        _worksheetData = worksheetData;
        _groupID = groupID;
      }

      /// <summary>
      /// Leaves _groupID at zero, which puts WorksheetLoop on the all-groups path, including the
      /// skipped-group notes pass when notes are printed.
      /// </summary>
      internal PTReport([NotNull] PTInfo ptInfo, PaymentTrackerDoc pt, CoverageIDList covIDList, [NotNull] PTReportWorksheetData worksheetData)
      {
        _ptInfo = ptInfo;
        _pt = pt;
        _covIDList = covIDList;
        _worksheetData = worksheetData;
      }

    #endregion

    #region Report Generation

    #region Current Worksheet

      /// <summary>
      /// Current-worksheet report over all groups, with every note option off. Summary amounts come
      /// from the live tracker and the current WSAmounts with no payment. Only catList, showRCB and
      /// usePrintFilters are taken from the caller.
      /// </summary>
      public static PTReportData CurrentWorksheetReport([NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList, KeyList catList, bool showRCB, bool usePrintFilters)
      {
        var pt = ptInfo.EstData.PaymentTracker;
        var data = new PTReportData();

        // Project info is filled before the summary amounts, and both are filled before the
        // worksheet pass, so the summary reflects the whole tracker and not the filtered lines.
        data._project.FillFromProject(ptInfo.EstData);
        data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);

        // The report writes straight into data._worksheet, so after WorksheetLoop returns, the
        // returned data already holds every header and line.
        var ptReport = new PTReport(ptInfo, pt, covIDList, data._worksheet) {_showRCB = showRCB};
        var workParams = new WorksheetParams
        {
          _categoryList = catList,
          _receiptARCIncludesAllACV = ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.ReceiptACVIsIncludedInARC),
          _usePrintFilters = usePrintFilters,
          _bypassPrintSettings = true // We don't want to show line items on the worksheet if the user has requested to print it without line items, which is the default behavior.
        };
        // WorksheetLoop is the only code that assigns _showLines, so ShowLines has to be copied on
        // the following line, after the loop, and never before it.
        ptReport.WorksheetLoop(workParams);
        data.ShowLines = ptReport._showLines;

        return data;
      }

      public static PTReportData CurrentWorksheetReport([NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList, int groupID, bool showRCB)
      {
        // An empty KeyList passes the category check for every item. All four note flags and
        // usePrintFilters are forwarded as false.
        return CurrentWorksheetReport(ptInfo, covIDList, new KeyList(), groupID, showRCB, false, false, false, false);
      }

      public static PTReportData CurrentWorksheetReport([NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList, KeyList catList, int groupID, bool showRCB, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printDescAsNote)
      {
        // Forwards every argument unchanged and adds usePrintFilters = false.
        return CurrentWorksheetReport(ptInfo, covIDList, catList, groupID, showRCB, printNotes, printSystemNotes, printInternalNotes, printDescAsNote, false);
      }

      // Called from PTStandardPrintResHelper/PTBraveBexPrintResHelper
      public static PTReportData CurrentWorksheetReport([NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList, KeyList catList, int groupID, bool showRCB, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printDescAsNote, bool usePrintFilters)
      {
        // Same flow as the first overload, but it uses the group-aware constructor and the note
        // flags. A groupID above zero limits the output to headers of that grouping, and -1 walks
        // every header without the skipped-group notes pass.
        var pt = ptInfo.EstData.PaymentTracker;
        var data = new PTReportData();

        data._project.FillFromProject(ptInfo.EstData);
        data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);

        // The group-aware constructor is used here, so _groupID is the caller's value rather than
        // zero.
        var ptReport = new PTReport(ptInfo, pt, covIDList, groupID, data._worksheet) {_showRCB = showRCB};
        var workParams = new WorksheetParams
        {
          _printNotes = printNotes,
          _printSystemNotes = printSystemNotes,
          _printInternalNotes = printInternalNotes,
          _printDescAsNote = printDescAsNote,
          _categoryList = catList,
          _receiptARCIncludesAllACV = ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.ReceiptACVIsIncludedInARC),
          _usePrintFilters = usePrintFilters,
          _bypassPrintSettings = true // We don't want to show line items on the worksheet if the user has requested to print it without line items, which is the default behavior.
        };
        ptReport.WorksheetLoop(workParams);
        data.ShowLines = ptReport._showLines;

        return data;
      }

      /// <summary>
      /// Uses the caller's WorksheetParams as given, so the caller decides _bypassPrintSettings.
      /// The grouping prints pass false, which makes WorksheetLoop set _showLines to false and keep
      /// the caller's note flags.
      /// </summary>
      public static PTReportData CurrentWorksheetReport([NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList, int groupID, bool showRCB, WorksheetParams worksheetParams)
      {
        var pt = ptInfo.EstData.PaymentTracker;
        var data = new PTReportData();
        data._project.FillFromProject(ptInfo.EstData);
        data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);
        var ptReport = new PTReport(ptInfo, pt, covIDList, groupID, data._worksheet){ _showRCB = showRCB };
        ptReport.WorksheetLoop(worksheetParams);
        data.ShowLines = ptReport._showLines;
        return data;
      }
      /// <summary>
      /// Variant for the per-coverage print. It walks all groups (group zero) and can add a blank
      /// line after every act through _addSpaceAfterEachAct.
      /// </summary>
      [NotNull]
      public static PTReportData CurrentWorksheetReport([NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList, bool showRCB, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printDescAsNote, bool addSpace, bool usePrintFilters)
      {
        var pt = ptInfo.EstData.PaymentTracker;
        var data = new PTReportData();

        data._project.FillFromProject(ptInfo.EstData);
        data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);

        var ptReport = new PTReport(ptInfo, pt, covIDList, data._worksheet) { _showRCB = showRCB };
        var workParams = new WorksheetParams
        {
          _printNotes = printNotes,
          _printSystemNotes = printSystemNotes,
          _printInternalNotes = printInternalNotes,
          _printDescAsNote = printDescAsNote,
          _addSpaceAfterEachAct = addSpace,
          _receiptARCIncludesAllACV = ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.ReceiptACVIsIncludedInARC),
          _usePrintFilters = usePrintFilters,
          _bypassPrintSettings = true // We don't want to show line items on the worksheet if the user has requested to print it without line items, which is the default behavior.
        };
        ptReport.WorksheetLoop(workParams);
        data.ShowLines = ptReport._showLines;

        return data;
      }

    #endregion

    #region Payment

      /// <summary>
      /// Forwards with no receipt filter. The receiptID of -1 is ignored because filterByReceipt is
      /// false.
      /// </summary>
      static PTReportData PaymentDetailsReport([NotNull] PTInfo ptInfo, [NotNull] PTPaymentDoc payment, [NotNull] CoverageIDList covIDList, bool includeACV, [NotNull] WorksheetAmounts wsAmounts)
      {
        return PaymentDetailsReport(ptInfo, payment, false, -1, covIDList, includeACV, wsAmounts);
      }

      /// <summary>
      /// Payment-details data for one payment. The summary comes from the payment's snapshot and
      /// the wsAmounts passed in. If paymentData.FillFrom returns false, the result holds only
      /// project and summary data, with no payments list and ShowLines left unset by this method.
      /// </summary>
      static PTReportData PaymentDetailsReport([NotNull] PTInfo ptInfo, [NotNull] PTPaymentDoc payment, bool filterByReceipt, int receiptID, [NotNull] CoverageIDList covIDList, bool includeACV, [NotNull] WorksheetAmounts wsAmounts)
      {
        var data = new PTReportData();
        data._project.FillFromProject(ptInfo.EstData);
        data._summaryAmounts.FillFromPaymentTracker(payment.PaymentTrackerSnapShot, ptInfo, covIDList, payment, wsAmounts);

        var paymentData = new PTReportPaymentData();
        if (paymentData.FillFrom(ptInfo, payment, covIDList, includeACV, true))
        {
          // The worksheet is read from PaymentTrackerSnapShot, so the lines show the tracker as it
          // stood at this payment, and _paymentColumns selects the payment column set.
          var ptReport = new PTReport(ptInfo, payment.PaymentTrackerSnapShot, covIDList, paymentData.Worksheet) { _paymentColumns = true};
          // Supplement filter choice. With an ACV amount above zero and SupplementNum 3, only
          // supplement 3 activity passes (_supplementNum = 3). With a positive ACV but
          // SupplementNum 0, the filter stays 0 and every act passes. With ACV at or below zero,
          // -1 keeps only acts with payment or ARC changes.
          if (SysMath.CompareDoubles(payment.ACVAmount, 0) > 0)
          {
            if (payment.SupplementNum > 0)
            {
              ptReport._supplementNum = payment.SupplementNum;
            }
          }
          else
          {
            ptReport._supplementNum = -1; // Supplement #0 is default RC Checks.
          }
          var workParams = new WorksheetParams();
          // The receipt filter is turned on only when the caller asks for it. WorksheetLoop then
          // expands receiptID into its group's receipt IDs.
          if (filterByReceipt)
          {
            workParams._filterByReceipt = true;
            workParams._receiptID = receiptID;
          }
          string payTypeTooltip;
          // Only the ACVOnly bit is read here. It sets _includeACVOnly, which IsInFilter needs
          // before it keeps acts of the selected supplement.
          var flags = PTInfo.GetPaymentFlags(ptInfo, covIDList, payment, out payTypeTooltip);
          if ((flags & PTPayTypeFlags.ACVOnly) > PTPayTypeFlags.None)
          {
            workParams._includeACVOnly = true;
          }
          workParams._receiptARCIncludesAllACV = ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.ReceiptACVIsIncludedInARC);
          // The note options come from the estimate's print settings. WorksheetLoop may then clear
          // them, because _bypassPrintSettings is set below.
          workParams._printNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeLINotes;
          workParams._printInternalNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeInternalNotes;
          workParams._printSystemNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeSystemNotes;
          workParams._bypassPrintSettings = true; // We don't want to show line items on the worksheet if the user has requested to print it without line items, which is the default behavior.
          ptReport.WorksheetLoop(workParams);
          data.ShowLines = ptReport._showLines;
          // The list always holds exactly this one payment. The print code reads it back as
          // PaymentList[0].
          var paymentList = new PTReportPaymentListData();
          paymentList._list.Add(paymentData);
          data._payments = paymentList;
        }

        return data;
      }

      #region History of Deferred Payments

        /// <summary>
        /// Collects one payment entry for every non-voided direct payment whose RCDeferredAmount is
        /// nonzero and whose FillFrom succeeds. Each entry's worksheet is built from that payment's
        /// snapshot, with supplement filter -1.
        /// </summary>
        public static PTReportData HistoryOfDeferredPayments([NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList)
        {
          var pt = ptInfo.EstData.PaymentTracker;
          var data = new PTReportData();
          data._project.FillFromProject(ptInfo.EstData);
          data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);

          var list = new PTReportPaymentListData();
          data._payments = list;
          PTPaymentDoc lastPayment = null;
          int lastIndex = 0;
          var payments = pt.Payments;
          PTPaymentDoc payment;
          if (payments.GetFirst(out payment))
          {
            // The index counts every payment, including skipped ones, so it matches the position
            // GetAmountsForPayment expects.
            int paymentIndex = 0;
            do
            {
              // Only direct, non-voided payments with a nonzero deferred replacement-cost amount
              // count as deferred payments here.
              if (payment.PaymentType == PTPaymentType.Direct && !payment.Voided && SysMath.CompareDoubles(payment.RCDeferredAmount, 0) != 0)
              {
                var paymentData = new PTReportPaymentData();
                if (paymentData.FillFrom(ptInfo, payment, covIDList, false, true))
                {
                  var ptReport = new PTReport(ptInfo, payment.PaymentTrackerSnapShot, covIDList, paymentData.Worksheet);
                  ptReport._paymentColumns = true;
                  // -1 keeps only acts that had a current payment or an ARC change, which limits
                  // each entry to the items this payment touched.
                  ptReport._supplementNum = -1; // Supplement #0 is default RC Checks.

                  var workParams = new WorksheetParams();
                  workParams._receiptARCIncludesAllACV = ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.ReceiptACVIsIncludedInARC);
                  workParams._printNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeLINotes;
                  workParams._printSystemNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeSystemNotes;
                  workParams._printInternalNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeInternalNotes;
                  workParams._bypassPrintSettings = true; // We don't want to show line items on the worksheet if the user has requested to print it without line items, which is the default behavior.
                  ptReport.WorksheetLoop(workParams);
                  // Each pass overwrites ShowLines. Every pass uses the same bypass setting, so
                  // they all assign the same value.
                  data.ShowLines = ptReport._showLines;
                  list._list.Add(paymentData);
                  // The last payment kept is remembered together with its tracker position, so the
                  // summary can be taken from the latest deferred payment.
                  lastPayment = payment;
                  lastIndex = paymentIndex;
                }
              }
              paymentIndex++;
            } while (payments.GetNext(ref payment));
          }

          if (lastPayment != null)
          {
            // If no payment qualified, or the amounts for that position are null, the summary
            // keeps the current-tracker figures filled at the top.
            var amounts = ptInfo.Amounts.WSAmounts.GetAmountsForPayment(lastIndex);
            if (amounts != null)
            {
              data._summaryAmounts.FillFromPaymentTracker(lastPayment.PaymentTrackerSnapShot, ptInfo, covIDList, lastPayment, amounts);
            }
          }

          // Runs after every entry has been added, so it sees the whole list.
          list.UnionPaymentColumns();

          return data;
        }

      #endregion

      #region HistoryOfSupplements

        /// <summary>
        /// The covIDList argument must hold one CoverageIDList per payment in tracker order,
        /// because it is indexed by paymentIndex. PrintPTHistSuppPayments builds it that way and
        /// adds an empty list for each payment it skips.
        /// </summary>
        static PTReportData HistoryOfSupplementPayments([NotNull] PTInfo ptInfo, [NotNull] IList<CoverageIDList> covIDList)
        {
          var pt = ptInfo.EstData.PaymentTracker;

          // Concatenates every per-payment list, without removing repeats, for the summary amounts
          // of the whole history.
          var combinedCovList = new CoverageIDList();
          foreach (var list in covIDList)
          {
            combinedCovList.AddRange(list);
          }

          var histData = new PTReportData();
          histData._project.FillFromProject(ptInfo.EstData);
          histData._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, combinedCovList, null, ptInfo.Amounts.WSAmounts);

          PTReportPaymentListData paymentListData = new PTReportPaymentListData();
          histData._payments = paymentListData;

          PTPaymentDoc lastPayment = null;
          int lastIndex = 0;
          var payments = pt.Payments;
          PTPaymentDoc payment;
          if (payments.GetFirst(out payment))
          {
            // The counter advances for every payment, so covIDList[paymentIndex] and
            // GetAmountsForPayment stay aligned with tracker positions.
            int paymentIndex = 0;
            do
            {
              // A supplement payment here is direct, not voided, has a nonzero ACV amount and
              // carries a positive SupplementNum.
              if (payment.PaymentType == PTPaymentType.Direct && !payment.Voided && SysMath.CompareDoubles(payment.ACVAmount, 0) != 0 && payment.SupplementNum > 0)
              {
                var paymentData = new PTReportPaymentData();
                if (paymentData.FillFrom(ptInfo, payment, covIDList[paymentIndex], true, false))
                {
                  var ptReport = new PTReport(ptInfo, payment.PaymentTrackerSnapShot, covIDList[paymentIndex], paymentData.Worksheet);
                  ptReport._paymentColumns = true;
                  ptReport._supplementNum = payment.SupplementNum;
                  var workParams = new WorksheetParams();
                  // _includeACVOnly with _suppOnly makes IsInFilter keep only acts whose
                  // SupplementNum equals this payment's supplement. The payment-activity
                  // alternative is disabled by _suppOnly.
                  workParams._includeACVOnly = true;
                  workParams._printNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeLINotes;
                  workParams._printInternalNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeInternalNotes;
                  workParams._printSystemNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeSystemNotes;
                  workParams._bypassPrintSettings = true; // We don't want to show line items on the worksheet if the user has requested to print it without line items, which is the default behavior.
                  workParams._suppOnly = true;
                  workParams._receiptARCIncludesAllACV = ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.ReceiptACVIsIncludedInARC);
                  ptReport.WorksheetLoop(workParams);
                  histData.ShowLines = ptReport._showLines;
                  paymentListData._list.Add(paymentData);
                  lastPayment = payment;
                  lastIndex = paymentIndex;
                }
              }
              paymentIndex++;
            } while (payments.GetNext(ref payment));
          }

          if (lastPayment != null)
          {
            var amounts = ptInfo.Amounts.WSAmounts.GetAmountsForPayment(lastIndex);
            if (amounts != null)
            {
              // The summary is refilled from the last supplement payment's snapshot, using the
              // combined list rather than that payment's own coverage list.
              histData._summaryAmounts.FillFromPaymentTracker(lastPayment.PaymentTrackerSnapShot, ptInfo, combinedCovList, lastPayment, amounts);
            }
          }

          paymentListData.UnionPaymentColumns();

          return histData;
        }
      #endregion

    #endregion

      /// <summary>
      /// Current worksheet limited to acts that still have an estimated remaining amount. The
      /// category filter applies only when the estimate's print settings enable category selection.
      /// </summary>
      public static PTReportData ItemsWithEstimatedAmountsRemainingReport([NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList, bool showRCB)
      {
        var pt = ptInfo.EstData.PaymentTracker;
        var data = new PTReportData();
        data._project.FillFromProject(ptInfo.EstData);
        data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);

        // The benefit columns are suppressed whenever PTBenefitsWithinCoverage is set, even if the
        // caller passed showRCB true.
        var ptReport = new PTReport(ptInfo, pt, covIDList, data._worksheet) {_showRCB = showRCB && !ptInfo.EstData.Info.PTBenefitsWithinCoverage};
        // With _supplementNum still zero, this flag makes IsInFilter drop any act whose
        // RCBEstimatedRemaining compares equal to zero.
        ptReport._estAmountRemainingOnly = true;

        var workParams = new WorksheetParams();
        workParams._printNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeLINotes;
        workParams._printInternalNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeInternalNotes;
        workParams._printSystemNotes = ptInfo.EstData.Setting.PrintOpts.PTIncludeSystemNotes;
        workParams._bypassPrintSettings = true;
        // Without CategorySelect, _categoryList stays at its default, and the item loop treats a
        // null or empty list as no category filter.
        if (ptInfo.EstData.Setting.PrintCategories.CategorySelect)
          workParams._categoryList = ptInfo.EstData.Setting.PrintCategories.GetCategoriesSelected();
        workParams._receiptARCIncludesAllACV = ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.ReceiptACVIsIncludedInARC);
        ptReport.WorksheetLoop(workParams);
        data.ShowLines = ptReport._showLines;
        return data;
      }

    #endregion

    #region Create Internal Report
    
      // This is the main report generation function
      private void WorksheetLoop(WorksheetParams workParams)
      {
        // Main pass. It sets _showLines and the note flags, then walks every header of the tracker
        // worksheet and keeps headers by group. For each kept header that has items, it adds
        // unattached group notes and then each item's act lines and notes, and appends the header
        // to _worksheetData only if it gained lines. At the end it adds headers for note-only
        // groups that were never reached.
        var ptData = _pt.Worksheet;
        PTHeaderDoc laborMinGroup;
        PTItemDoc item = null;
        GroupingDoc gDoc = null;

        // get the group receipt IDs that belong with the receipt being filtered
        List<int> recIDs = PTInfo.GetGroupRecIDsFromRecID(_pt, workParams._receiptID);
        // With no group found, the list holds just the requested receipt ID. For example,
        // receiptID -1 (the ungrouped remainder in the deferred layout) gives [-1], and
        // IsInReceiptFilter then keeps only acts whose GroupReceiptID is -1.
        if (recIDs == null)
        {
          recIDs = new List<int>();
          recIDs.Add(workParams._receiptID);
        }

        // Lines are shown only on a bypass run where HonorPrintLineItems is available, and that
        // case also turns off all three note kinds. Every other path leaves lines hidden and the
        // note flags untouched.
        if (workParams._bypassPrintSettings) // We don't want to show line items on the worksheet if the user has requested to print it without line items, which is the default behavior.
        {
          var optline = _ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.HonorPrintLineItems);
          if (optline)
          {
            workParams._printNotes = false;
            workParams._printSystemNotes = false;
            workParams._printInternalNotes = false;
            _showLines = true;
          }
          else
          {
            _showLines = false;
          }
        }
        else
        {
          _showLines = false;
        }

        // This is to make sure worksheet items appear in the right order
        List<int> reportGroupIDs = _ptInfo.EstData.GetGroupIDs(null);

        // Zero means no group has been processed yet. ProcessSkippedGroupsForUnattachedNotes reads
        // that as "start from the first group in reportGroupIDs".
        int previousProcessGroupID = 0; // this is used to print the unattached grouping notes "after" the first item.

        // Group and item notes are added only for Direct trackers, even when the caller asked for
        // notes.
        bool printNotesForCurrentGroup = workParams._printNotes && _pt.Type == PaymentTrackerType.Direct;
        // The case when the labor minimum group is active (i.e. selected), that fact is saved here so that if the labor minimum group is empty of items (an unlikely case but it has been seen), it is still included in the output.
        bool onlyLaborMinimumGroupActive = true;

        // Each top-level worksheet entry is a PTHeaderDoc. A header with no items is skipped
        // entirely, and no notes are added for it either.
        if (ptData.GetFirst(out laborMinGroup))
        {
          do
          {
            var wsData = new PTReportWorksheetHeaderData();
            wsData._desc = laborMinGroup.Name;

            if (laborMinGroup.GetFirst(out item))
            {
              // With a group filter, the header's group is the filter value once SetHeaderGroupID
              // has stamped it. Without one, the group comes from the header's first item through
              // the labor-minimum virtualizor.
              int currProcessGroupID = _groupID;
              if (_groupID > 0)
              {
                _ptInfo.SetHeaderGroupID(laborMinGroup);

                // In a do-while, continue jumps to the GetNext condition, so the next header is
                // still visited. previousProcessGroupID keeps its old value for a skipped header.
                if (laborMinGroup.GroupingID != _groupID)
                  continue; // skip the header
              }
              else
              {
                currProcessGroupID = _ptInfo.LaborMinimumVirtualizor.GetGroupingIDForItem(item);
              }

              // Cleared as soon as any header with items passes the group check. The fallback
              // after the loop, which prints the selected group's notes on their own, therefore
              // runs only when no header matched.
              onlyLaborMinimumGroupActive = false;
              // Notes are never added for the labor-minimum virtual group, because it has no
              // grouping of its own whose notes could print.
              if (printNotesForCurrentGroup && (currProcessGroupID != _ptInfo.LaborMinimumVirtualizor.LaborMinimumGroupId))
              {
                // The note-only groups between the previously processed group and this one are
                // filled in only in all-groups mode and never before the root group. For other
                // groups their headers are placed ahead of this header, which keeps the group
                // order.
                if ((_groupID == 0) && (currProcessGroupID != _ptInfo.EstData.RootGrpID))
                {
                  ProcessSkippedGroupsForUnattachedNotes(workParams, reportGroupIDs, previousProcessGroupID, currProcessGroupID, false);
                }

                // The unattached notes for this header's group go at the top of its header, before
                // any item lines.
                AddUnattachedNotes(wsData, workParams, currProcessGroupID);
              }

              do
              {
                // A null or empty category list keeps every item. Otherwise the item's Cat must be
                // in the list.
                if (workParams._categoryList == null || workParams._categoryList.Count == 0 || workParams._categoryList.Contains(item.Cat))
                {
                  ProcessWorksheetItem(_worksheetData, workParams, recIDs, wsData, item);
                }
              } while (laborMinGroup.GetNext(ref item));

              // Headers that gained no lines, for example when every item was filtered out, are
              // not added, and their amounts are not added to the worksheet total either.
              if (wsData.ItemCount > 0)
              {
                _worksheetData._headers.Add(wsData);
                _worksheetData._amounts = _worksheetData._amounts.Add(wsData._amounts);
              }

              // Recorded only for headers that had items and passed the group check. The next
              // header's skipped-group pass starts after this group.
              previousProcessGroupID = currProcessGroupID;
            }
          } while (ptData.GetNext(ref laborMinGroup));

          // After the walk, the note-only groups that were never reached are added: those after
          // the last processed group in all-groups mode, or the selected group itself when no
          // header matched it.
          if(printNotesForCurrentGroup)
          {
            if (_groupID == 0) // All rooms
            {
              // Process Unattached Notes for all remaining Rooms/Groupings
              int lastGroupID = reportGroupIDs[reportGroupIDs.Count - 1];
              // Covers the groups after the last processed one up to the final group, and includes
              // the final group only when it was not the last one processed. For example, with
              // groups [10, 20, 30], last processed 20 adds 30, and last processed 30 adds
              // nothing.
              ProcessSkippedGroupsForUnattachedNotes(workParams, reportGroupIDs, previousProcessGroupID, lastGroupID, previousProcessGroupID != lastGroupID);
            }
            else if ((onlyLaborMinimumGroupActive) && (_ptInfo.EstData.Get(_groupID, out gDoc)) &&
                    (gDoc != null))
            {
              // The selected grouping had no items in the tracker, so its unattached notes get a
              // header of their own, described by the grouping's Desc.
              AddHeaderWithUnattachedNotes(workParams, gDoc);
            }
          }
        }
        else if (printNotesForCurrentGroup && reportGroupIDs.Count > 0 && _ptInfo.EstData.Get(_groupID, out gDoc) && (gDoc != null)) // No items
        {
          // The tracker worksheet has no headers at all. The only output possible is the selected
          // group's notes, found through the same group lookup as above.
          AddHeaderWithUnattachedNotes(workParams, gDoc);
        }
      }

      /// <summary>
      /// Adds headers for the groups strictly between prevGrpID and currGrpID in report order, and
      /// for currGrpID too when processCurrGrp is set. For example, with groupIDs [10, 20, 30, 40],
      /// prev 20, curr 40 and processCurrGrp false, it visits only 30. With processCurrGrp true it
      /// visits 30 and 40.
      /// </summary>
      private void ProcessSkippedGroupsForUnattachedNotes(WorksheetParams workParams, IList<int> groupIDs, int prevGrpID, int currGrpID, bool processCurrGrp)
      {
        // A previous ID of zero means nothing has been processed yet. The start index becomes -1,
        // so after the +1 the walk begins at the first group.
        bool processHeader = prevGrpID == 0;
        int prevGrp = processHeader? -1: groupIDs.IndexOf(prevGrpID);
        int currGrp = groupIDs.IndexOf(currGrpID);
        GroupingDoc gDoc = null;
        // If either ID is not in the report's group list, IndexOf gives -1 and nothing is added.
        if ((prevGrp != -1 || processHeader) && (currGrp != -1))
        {
          prevGrp = prevGrp + 1; // just need remaining groups
          while (prevGrp < currGrp || (processCurrGrp && prevGrp == currGrp))
          {
            var grpID = groupIDs[prevGrp];
            // Only groups for which OnlyContainsUnattachedNotes returns true get a header here. A
            // group that has items gets its notes when its own header is processed in the main
            // loop.
            if ( _ptInfo.EstData.Get(grpID, out gDoc) && gDoc.OnlyContainsUnattachedNotes())
            {
              AddHeaderWithUnattachedNotes(workParams, gDoc);
            }
            prevGrp++;
          }
        }
      }

      /// <summary>
      /// Builds a header named by the grouping's Desc that holds only the group's unattached notes.
      /// It is added only when notes produced lines, and it is never added to the worksheet
      /// amounts, because note lines carry none.
      /// </summary>
      private void AddHeaderWithUnattachedNotes(WorksheetParams workParams, GroupingDoc gDoc)
      {
        var wsData = new PTReportWorksheetHeaderData();
        wsData._desc = gDoc.Desc;

        AddUnattachedNotes(wsData, workParams, gDoc.ID);

        if (wsData.ItemCount > 0)
          _worksheetData._headers.Add(wsData);
      }

      /// <summary>
      /// Handles one tracker item. It checks coverage and print filters, registers the item's
      /// coverage and sublimit, adds one line per act that passes the receipt and supplement
      /// filters (optionally preceded by its description as a note), and adds the item's notes when
      /// at least one act was printed.
      /// </summary>
      private void ProcessWorksheetItem([NotNull] PTReportWorksheetData worksheet, [NotNull] WorksheetParams workParams, IList<int> recIDs, PTReportWorksheetHeaderData headerData, [NotNull] PTItemDoc item)
      {
        // Without a receipt filter, items outside the coverage list are skipped. The notes that
        // follow the item are still added, so the note order stays intact. With a receipt filter,
        // coverage is checked per act in IsInReceiptFilter, and only for acts outside a group
        // receipt.
        if (!_covIDList.Contains(item.CoverageID) && !workParams._filterByReceipt)
        {
          if (workParams._printNotes && _pt.Type == PaymentTrackerType.Direct)
          {
            AddUnattachedNotesFollowingItem(headerData, workParams, item.RefID);  // add unattached notes for this item.
          }
          return;
        }

        PTItemActDoc act;

        bool actFound = false; // bool for finding act;
        var estData = _ptInfo.EstData; // assign to local var for performance
        var LaborMinVirtualizor = _ptInfo.LaborMinimumVirtualizor; // assign to local var for performance

        // For a labor-minimum summary item, the item's own notes are not fetched, and a
        // print-filter skip adds no trailing notes.
        bool saveNotes = item.RefLabMinID > 0; // true if the current item is a labor minimum summary item
        if (item.GetFirst(out act))
        {
          string unitPriceNote = string.Empty;
          ItemDoc itemDoc;
          TransferItemDoc transItem;
          // Coverage registration, unit price and the print-filter check happen only when the
          // estimate item and its transfer item resolve. Otherwise itemDoc may be null, and the
          // act lines are built without unit cost, life expectancy or age.
          if (LaborMinVirtualizor.Get(item, out itemDoc) && (itemDoc != null) &&
              LaborMinVirtualizor.GetTransferItem(itemDoc, ItemFlags.PriceDetails | ItemFlags.Item | ItemFlags.UnitPrice, out transItem))
          {
            // Update Coverage List.
            GetCoverages(worksheet, item);
            // Get Unit Price in a separate rounding mode than the one used to calculate amounts, it should be straight rounding (not HD as in case of calculation).
            transItem.GetUnitPrice(act.Act, out unitPriceNote, estData.QuickLookup.UnitPriceDecPlaces);
            // Check the print filter on the estimate to see if we should skip this item.
            if (workParams._usePrintFilters)
            {
              // With filters defined and none matching this item's coverage, sublimit and coverage
              // types, the whole item is dropped before any act is processed. An empty filter list
              // keeps everything.
              var filters = estData.Setting.CoverageTypes.CoveragePrintFilters;
              CoveragePrintFilter filter;
              if (filters.Count > 0 &&
                  !filters.Find(transItem.CoverageName, transItem.SubLimitCoverageName, transItem.CoverageBaseType, transItem.AdditionalCoverageType, out filter))
              {
                if (workParams._printNotes && _pt.Type == PaymentTrackerType.Direct && !saveNotes)
                {
                  AddUnattachedNotesFollowingItem(headerData, workParams, item.RefID);
                }
                return;
              }
            }
          }

          do // loop accts
          {
            // skip this act if it doesn't have a receipt that is in the receipt filter
            if (!workParams._filterByReceipt || IsInReceiptFilter(item, act, recIDs))
            {
              // When filtering by a real receipt (ID above zero), the receipt match alone is
              // enough and the supplement and remaining-amount checks are skipped. The ungrouped
              // remainder (ID -1) still goes through IsInFilter.
              if ((workParams._filterByReceipt && workParams._receiptID > 0) || IsInFilter(act, workParams._includeACVOnly, workParams._suppOnly))
              {
                if (workParams._printDescAsNote)
                {
                  // The prefix is added only when the item has a positive line number, and it uses
                  // the act's own LineNumber text, for example "12. ".
                  string linNum = (item.LineNumber > 0) ? act.LineNumber + ". " : null;
                  ProcessItemNote(_ptInfo.GetTranslatedItemDesc(item.ID, act.Act, act.IsPWI, false), act.Deleted,
                    act.IsDirectReplacement, false, headerData, linNum, false);
                }

                // Record the act info.
                ProcessItemAct(item, act, headerData, item.Unit, itemDoc, workParams._printDescAsNote, unitPriceNote);
                // Marks that at least one act of this item was printed. Item notes below are added
                // only in that case.
                actFound = true;

                // Should we print a space between rooms.
                if (workParams._addSpaceAfterEachAct)
                {
                  // A blank note line marked attached, used as a spacer after each act. The note
                  // block below removes it again if it would sit directly before the notes.
                  ProcessItemNote(" ", false, false, false, headerData, null, true);
                }
              }
            }
          } while (item.GetNext(ref act));
        }

        // an act was found for the current item; record any notes.
        if (workParams._printNotes)
        {
          if (actFound)
          {
            if (workParams._addSpaceAfterEachAct)
            {
              // Get the item act we just added to the headerData
              PTReportWorksheetItemData data = (headerData._items[headerData._items.Count - 1]); // last item

              // don't double the space before the notes
              if (data.Description == " ")
                headerData._items.RemoveAt(headerData._items.Count - 1);
            }

            // Labor-minimum summary items pass a null list, and ProcessNotes then adds nothing,
            // not even the closing spacer.
            List<NoteInfo> itemNotes = !saveNotes ? estData.GetNotesForItem(item.RefID, true, true,
              workParams._printSystemNotes, workParams._printInternalNotes, _covIDList) : null;
            ProcessNotes(headerData, workParams, itemNotes, item.Deleted,
              item.IsDirectReplacement);
          }
        }

        // Print final space that contains
        // descriptions as notes
        if (workParams._printDescAsNote && !workParams._addSpaceAfterEachAct)
        {
          // When descriptions print as notes without per-act spacers, one blank line closes the
          // item, even if none of its acts passed the filters.
          ProcessItemNote(" ", false, false, false, headerData, null,
            true);
        }
      }

      /// <summary>
      /// Registers the item's coverage and sublimit in the worksheet's dictionaries the first time
      /// each is seen. Later items with the same IDs reuse the existing entries. Nothing is
      /// recorded if the coverage ID does not resolve in the estimate.
      /// </summary>
      private void GetCoverages([NotNull] PTReportWorksheetData worksheet, [NotNull] PTItemDoc item)
      {
        var estData = _ptInfo.EstData; // assign to local var for performance

        // Record the coverage.
        CoverageDoc covDoc;
        var covID = item.CoverageID;
        if (estData.Get(covID, out covDoc))
        {
          PTReportWorksheetCoverageData covData;
          if (!worksheet.Coverages.ContainsKey(covID))
          {
            // The display name goes through the estimate's Translator when one is set. The policy
            // limit and deductible are taken once, from this first item's coverage.
            var covSource = _ptInfo.EstData.GetCovDisplayName(covDoc);
            covSource = _ptInfo.EstData.Translator != null ? _ptInfo.EstData.Translator.CoverageDescToDisplay(covSource) : covSource;
            covData = new PTReportWorksheetCoverageData(covID, covSource, estData.GetPolicyLimitAmount(covDoc), covDoc.Deductible);
            worksheet.Coverages.Add(covID, covData);
          }
          else
          {
            covData = worksheet.Coverages[covID];
          }

          // Get Subcov and update Sublimit List
          SubLimitDoc subCov;
          int subCovID = item.SubCoverage; 

          // A sublimit is added once per ID, and only when the coverage actually defines a
          // sublimit with that ID, so an item with an unknown SubCoverage adds nothing.
          if (!covData.Sublimits.ContainsKey(subCovID) &&
              covDoc.SubLimits.GetByID(subCovID, out subCov))
          {
            string subCovName = estData.GetSubCovName(covID, subCovID);
            PTReportWorksheetSublimitData newSubCov =
              new PTReportWorksheetSublimitData(subCovID, subCovName, subCov.SingleAmount, subCov.AggregateAmount);
            covData.Sublimits.Add(subCovID, newSubCov);
          }
        }
      }

      /// <summary>
      /// Adds a group's top-level unattached notes, filtered by the system and internal note
      /// options and by this run's coverage list.
      /// </summary>
      private void AddUnattachedNotes(PTReportWorksheetHeaderData headerData, WorksheetParams workParams, int groupID)
      {
        List<NoteInfo> notes = _ptInfo.EstData.GetUnattachedTopNotesForRoom(groupID, workParams._printSystemNotes, workParams._printInternalNotes, _covIDList);
        ProcessNotes(headerData, workParams, notes, false, false);
      }

      /// <summary>
      /// Adds the notes stored after the given item, with the same option and coverage filtering as
      /// the item's own notes. The second lookup argument differs from the item-note call.
      /// </summary>
      private void AddUnattachedNotesFollowingItem(PTReportWorksheetHeaderData headerData, WorksheetParams workParams, int itemID)
      {
        List<NoteInfo> notes = _ptInfo.EstData.GetNotesForItem(itemID, false, true, workParams._printSystemNotes,
          workParams._printInternalNotes, _covIDList);
        ProcessNotes(headerData, workParams, notes, false, false);
      }

      /// <summary>
      /// A null list adds nothing. Otherwise each note becomes a line keeping its own attached
      /// flag, and when per-act spacing is on, a blank attached line closes the block, even after
      /// an empty list.
      /// </summary>
      private static void ProcessNotes(PTReportWorksheetHeaderData headerData, WorksheetParams workParams, IEnumerable<NoteInfo> notes, bool itemDeleted, bool directReplacement)
      {
        if (notes != null)
        {
          foreach (var note in notes)
          {
            // If the note is not attached, no double space is inserted after it.
            ProcessItemNote(note.NoteText, itemDeleted, directReplacement, false, headerData, null, note.Attached);
          }

          if (workParams._addSpaceAfterEachAct)
          {
            // Print final space that contains
            // descriptions as notes
            ProcessItemNote(" ", false, false, false, headerData, null,
              true);
          }
        }
      }

      /// <summary>
      /// Builds one worksheet line from a tracker act and appends it to the header. The act's
      /// amounts are added to the header total unless the act is deleted. The line also updates the
      /// shared column flags.
      /// </summary>
      private void ProcessItemAct([NotNull] PTItemDoc item, PTItemActDoc itemAct, PTReportWorksheetHeaderData headerData, string unit, ItemDoc estItemDoc, bool removeDesc, string priceNote)
      {
        // Build the line data.
        PTReportWorksheetItemData lineData = new PTReportWorksheetItemData();

        lineData._supplementNum = itemAct.SupplementNum;

        // When the description was already printed as a note above the line, the line's own
        // description is left empty so it does not appear twice.
        lineData._desc = removeDesc ? string.Empty : _ptInfo.GetTranslatedItemDesc(item.ID, itemAct.Act, itemAct.IsPWI, true);
        lineData._amounts = GenerateLineAmountsFromItemAct(itemAct, estItemDoc);
        lineData._overrideDeferred = itemAct.RCBDeferredPaymentOverwritten;
        lineData._overrideNote = itemAct.RCBDeferredNote;
        lineData._qty = itemAct.Quantity;
        lineData._unit = _ptInfo.EstData.Xm8State.Translator.UnitCodeToDisplay(unit);
        lineData.Deleted = itemAct.Deleted;
        lineData.DirectReplacement = itemAct.IsDirectReplacement;
        lineData.PriceNote = priceNote;
        lineData._hasReceipts = itemAct.HasReceipts();
        lineData._coverageID = item.CoverageID;
        lineData._sublimitID = item.SubCoverage;

        var linNum = itemAct.LineNumber;
        // A non-empty act line number gets a ". " suffix, for example "7" becomes "7. ". An empty
        // one stays empty rather than null.
        if (linNum.Length > 0) lineData._linNum = itemAct.LineNumber + ". "; else lineData._linNum = "";

        // Add the line.
        headerData._items.Add(lineData);
        // Deleted acts are still listed, so they can be shown as deleted, but they add nothing to
        // the header total. The worksheet total is the sum of the header totals.
        if (!itemAct.Deleted) headerData._amounts = headerData._amounts.Add(lineData._amounts); // Add to HEader Amounts.

        SetShowColumns(itemAct, lineData._amounts);
      }

      /// <summary>
      /// Builds a note line. Notes carry no amounts and never reach SetShowColumns, so they affect
      /// neither totals nor column choices.
      /// </summary>
      private static void ProcessItemNote(string note, bool isDeleted, bool directReplacement, bool isBold, PTReportWorksheetHeaderData headerData, string linNum, bool isAttached)
      {
        // Build the line data.
        var lineData = new PTReportWorksheetItemData();
        lineData._desc = note;
        lineData.IsNote = true;
        lineData.IsBold = isBold;
        lineData.Deleted = isDeleted;
        lineData.DirectReplacement = directReplacement;
        lineData._linNum = linNum;
        lineData._attached = isAttached;
        // Note lines carry supplement number -1 instead of an act's supplement number.
        lineData._supplementNum = -1;
        // Add the line.
        headerData._items.Add(lineData);
      }

      /// <summary>
      /// Copies the act's stored amounts into a report line, then derives the receipt figures, the
      /// estimate-item unit cost, life expectancy and depreciation basis, and the two excess
      /// values.
      /// </summary>
      private PTReportWorksheetLineAmounts GenerateLineAmountsFromItemAct(PTItemActDoc itemAct, ItemDoc estItemDoc)
      {
        var lineAmounts = new PTReportWorksheetLineAmounts();

        lineAmounts._estimateAmount = itemAct.BaseAmount;
        lineAmounts._BSC = itemAct.BSCAmount;
        lineAmounts._addons = itemAct.Addons;
        lineAmounts._taxes = itemAct.SalesTax;
        lineAmounts._replacementCost = itemAct.ReplacementCost;
        lineAmounts._recDeprec = itemAct.RecDepreciation;
        lineAmounts._nonRecDeprec = itemAct.NonRecDepreciation;
        lineAmounts._ACV = itemAct.ACV;
        lineAmounts._salvage = itemAct.SalvageInsured;
        lineAmounts._adjustedTotal = itemAct.AdjustedTotal;
        lineAmounts._ARC = itemAct.ARC;
        lineAmounts._arcIsEmpty = itemAct.ActualReplacementCostIsEmpty;
        lineAmounts._estimatedTotal = itemAct.RCBEstimatedTotal;
        lineAmounts._paid = itemAct.RCBPaid;
        lineAmounts._previouslyPaid = itemAct.RCBPreviouslyPaid;
        lineAmounts._estRemaining = itemAct.RCBEstimatedRemaining;
        lineAmounts._pendingPayment = itemAct.RCBDeferredPayment;
        lineAmounts._currentPayment = itemAct.RCBCurrentPayment;
        // Receipt-allowed replacement has three cases. With receipts, and receipts not counting
        // all ACV, it is the receipts' allowed total. With no ARC and zero recoverable
        // depreciation, or ARC of at least ACV, it is ACV plus paid plus deferred (800 + 100 + 50
        // = 950). Otherwise it is the ARC itself, for example 700 when ACV is 800.
        if (itemAct.HasReceipts() && !_ptInfo.ReceiptARCIncludesAllACV)
        {
          lineAmounts._receiptAllowedReplacement = itemAct.GetTotalAllowedTotal(itemAct.Receipts);
        }
        else if ((itemAct.ActualReplacementCostIsEmpty && (SysMath.CompareDoubles(itemAct.RecDepreciation, 0) == 0)) || itemAct.ARC >= itemAct.ACV)
        {
          lineAmounts._receiptAllowedReplacement = itemAct.ACV + itemAct.RCBPaid + itemAct.RCBDeferredPayment;
        }
        else
        {
          lineAmounts._receiptAllowedReplacement = itemAct.ARC;
        }
        // Prior payments are everything paid on the act except this payment. With ACV 800, RCBPaid
        // 100 and a current payment of 30, it is 800 + 100 - 30 = 870.
        lineAmounts._receiptPriorPayments = itemAct.ACV + itemAct.RCBPaid - itemAct.RCBCurrentPayment;
        lineAmounts._receiptCurrPay = itemAct.RCBCurrentPayment;
        lineAmounts._receiptTotal = PTItemActDoc.GetTotalReceiptsTotal(itemAct.Receipts);

        if(estItemDoc != null)
        {
          lineAmounts._unitCost = _ptInfo.LaborMinimumVirtualizor.GetUnitPrice(estItemDoc, itemAct.Act);
          lineAmounts._lifeExp = _ptInfo.EstData.GetLifeExpectancy(estItemDoc, itemAct.Act);
          lineAmounts._age = 0;
          lineAmounts._deprPct = 0;
          // Age is reported only for age-based depreciation and the percentage only for
          // manual-percentage depreciation. Any other type, or no summary reference, leaves both
          // at zero.
          if (estItemDoc.GetSummaryRef(out var summaryRef))
          {
            if (summaryRef.DepreciationType == DeprecType.Age)
            {
              lineAmounts._age = summaryRef.Age;
            }
            else if (summaryRef.DepreciationType == DeprecType.ManualPercentage)
            {
              lineAmounts._deprPct = summaryRef.Depreciation;
            }
          }
        }

        lineAmounts._excessARC = itemAct.ExcessARC();
        lineAmounts._excessRCPayment = itemAct.ExcessRCPayment();

        return lineAmounts;
      }

      /// <summary>
      /// Turns on report columns as lines demand them. Flags are only ever set to true and live on
      /// the shared _worksheetData.ShowColumns, so a single line with a nonzero BSC, for example,
      /// keeps that column on for the whole worksheet.
      /// </summary>
      private void SetShowColumns(PTItemActDoc itemAct, PTReportWorksheetLineAmounts rptAmounts)
      {
        var s = _worksheetData.ShowColumns;

        if (itemAct.SupplementNum > 0)
        {
          s._supplement = true;
        }

        s._desc = true;
        // Any nonzero BSC, add-on or tax amount also turns on the estimate amount column. Each
        // check runs only while its column is still off.
        if (!s._BSC && SysMath.CompareDoubles(rptAmounts.BSC, 0) != 0)
        {
          s._BSC = true;
          s._estimateAmount = true; //Must show Est Amt if BSC is showing.
        }
        if (!s._addons && SysMath.CompareDoubles(rptAmounts.Addons, 0) != 0)
        {
          s._addons = true;
          s._estimateAmount = true; //Must show Est Amt if Addons is showing.
        }
        if (!s._taxes && SysMath.CompareDoubles(rptAmounts.Taxes, 0) != 0)
        {
          s._taxes = true;
          s._estimateAmount = true; //Must show Est Amt if Taxes is showing.
        }

        s._replacementCost = true; // ACV is a child of Replacement Cost.
        // Nonzero recoverable or non-recoverable depreciation turns on its own column and the ACV
        // column.
        if (!s._recDeprec && SysMath.CompareDoubles(rptAmounts.RecDeprec, 0) != 0)
        {
          s._recDeprec = true;
          s._ACV = true;
        }
        if (!s._nonRecDeprec && SysMath.CompareDoubles(rptAmounts.NonRecDeprec, 0) != 0)
        {
          s._nonRecDeprec = true;
          s._ACV = true;
        }

        if (!s._salvage && SysMath.CompareDoubles(rptAmounts.Salvage, 0) != 0)
        {
          s._salvage = true;
          s._adjustedTotal = true; // Adj Total is column 3 and this is the Payment Tracker so we have to assume this column always should be included regardless of whether there's a salvage amount.  If receipts should ever be added to the worksheet, this assumption needs to be reconsidered.
        }

        // adjusted total is always shown on worksheets (in column 3).
        // originally adj. total was optional (see #24400)
        s._ARC = true;
        // Benefit columns depend on the line's recoverable depreciation being nonzero. Lines
        // without it add no benefit columns, even when _showRCB is set.
        if (_showRCB)
        {
          if (SysMath.CompareDoubles(rptAmounts.RecDeprec, 0) != 0)
          {
            if (_paymentColumns)
            {
              s._previouslyPaid = true;
              s._estimatedRemaining = true;
              s._currentPayment = true;
            }
            else
            {
              s._estimatedTotal = true;
              s._paid = true;
              s._estimatedRemaining = true;
              //only show pending payment if we need to
              if (!s._pendingPayment && SysMath.CompareDoubles(rptAmounts.PendingPayment, 0) != 0)
              {
                s._pendingPayment = true;
              }
            }
          }
        }
      }

      /// <summary>
      /// Decides whether an act passes the supplement and remaining-amount filters. The receipt
      /// filter is applied separately, before this. The fields set by the report entry points
      /// choose which of the three rules applies.
      /// </summary>
      private bool IsInFilter(PTItemActDoc itemAct,
        bool includeACVOnly,
        bool suppItems)
      {
        // Positive supplement: the act passes when it belongs to that supplement and ACV-only is
        // requested. It also passes, when not supplement-only, if it has a nonzero current payment
        // or its ARC differs from ARCAtLastPayment. For example, supplement 2 with an act of
        // supplement 2 and includeACVOnly passes.
        if (_supplementNum > 0)
        {
          if ((itemAct.SupplementNum == _supplementNum && includeACVOnly != false) ||
              (!suppItems && (SysMath.CompareDoubles(itemAct.RCBCurrentPayment, 0) != 0 || SysMath.CompareDoubles(itemAct.ARC, itemAct.ARCAtLastPayment) != 0)))
          {
            return true;
          }
          return false;
        }
        // Negative supplement: only the payment-activity test applies, so an act with no current
        // payment and an unchanged ARC is dropped.
        if (_supplementNum < 0)
        {
          if (SysMath.CompareDoubles(itemAct.RCBCurrentPayment, 0) != 0 || SysMath.CompareDoubles(itemAct.ARC, itemAct.ARCAtLastPayment) != 0)
          {
            return true;
          }
          return false;
        }
        // Zero supplement: every act passes unless the remaining-only report is running and the
        // act has nothing remaining.
        if (_estAmountRemainingOnly && SysMath.CompareDoubles(itemAct.RCBEstimatedRemaining, 0) == 0)
        {
          return false;
        }
        return true;
      }

      // act must be within the list of receipts and, if not in a group receipt, the cov must 
      // be included in the covIDList
      private bool IsInReceiptFilter(PTItemDoc item, PTItemActDoc act, IList<int> recIDs)
      {
        // An act must belong to one of the receipt IDs in the list. For example, with recIDs [5,
        // 6], an act in group receipt 7 is dropped.
        if (!recIDs.Contains(act.GroupReceiptID))
          return false;
        // Acts outside any group receipt (negative GroupReceiptID) must also be in the coverage
        // list, have an ARC, and have a deferred or current payment or an ARC adjusted below ACV.
        if (act.GroupReceiptID < 0)
        {
          if(!_covIDList.Contains(item.CoverageID))
            return false;
          if (act.ActualReplacementCostIsEmpty)
            return false; // if ARC if equal to zero and there is no payment, there's nothing to print
          if (SysMath.CompareDoubles(act.RCBDeferredPayment, 0) == 0 && SysMath.CompareDoubles(act.RCBCurrentPayment, 0) == 0 && !act.ARCAdjustedBelowACV)
            return false; // if no payment and receipts info claim does not cover all ACV, there's nothing to print
        }
        return true;
      }

      //this method exists so the settle amt can be retrieved from the last payment spec in ProjData.
      //previous implementation called GetAvailablePaymentTrackerCovs() to perform this retrieval.
      //this was invalid as the payment tracker was only concerned with payable and was looking at all available covs.
      //since officialy all covs are considered payable under the payment tracker context we achieve this by setting
      //this._covIDList = all covs and return it.  this allows GetAvailablePaymentTrackerCovs to stop filtering by payable.

      [NotNull]
      public static CoverageIDList GetCovIDListFromCurrPTCov(EstData estData)
      {
        // A current coverage of -1 selects every coverage. Otherwise the list holds only the
        // current coverage, or is empty when coverage selection is on and the first print filter
        // does not resolve to it.
        var list = new CoverageIDList();
        if (estData.CurrentPaymentTrackerCov == -1)
          list.SetAllCoverages(estData);
        else if (estData.Setting.CoverageTypes.CoverageSelect)
        {
          List<CoveragePrintFilter> cov = estData.Setting.CoverageTypes.CoveragePrintFilters.GetAll();
          // Only the first print filter is checked, and the list is left empty unless it matches
          // the current coverage. An empty filter list leaves the list empty.
          if (cov.Count > 0 && estData.Adm.CoverageLossInfo.Coverages.Get(cov[0].CovName, out var dummy))
          {
            if (dummy.ID == estData.CurrentPaymentTrackerCov)
              list.Add(estData.CurrentPaymentTrackerCov);
          }
        }
        else
          list.Add(estData.CurrentPaymentTrackerCov);
        return list;
      }

      [NotNull]
      public static CoverageIDList GetCovIDListFromPayment(PTPaymentDoc payment)
      {
        // Adds each distribution's coverage in order without checking for repeats. A payment with
        // no distributions gives an empty list.
        var list = new CoverageIDList();
        foreach (PTPaymentDistDoc dist in payment.PTPaymentDists)
        {
          list.Add(dist.CoverageID);
        }
        return list;
      }

      /// <summary>
      /// Values are saved in header, item, act order. On restore, the n-th act visited takes
      /// restore[n-1]. For example, acts holding 100, 0 and 50 return [100, 0, 50] and are zeroed,
      /// and passing that list back writes them again. The worksheet must have the same shape
      /// between the two calls, because the index is positional.
      /// </summary>
      private static List<double> ResetAllRecDeprec(PTInfo ptInfo, List<double> restore = null)
      {
        PTHeaderDoc item;
        // This changes the live tracker: every recoverable depreciation is set to 0, or back to
        // the values in restore, and the values replaced are returned.
        var saved = new List<double>();
        // A null out value stops each loop, so an empty worksheet returns an empty list and
        // changes nothing.
        ptInfo.PaymentTracker.Worksheet.GetFirst(out item);
        PTItemDoc i = null;
        while (item != null)
        {
          item.GetFirst(out i);
          while (i != null)
          {
            PTItemActDoc act;
            i.GetFirst(out act);
            while (act != null)
            {
              saved.Add(act.RecDepreciation);
              act.RecDepreciation = restore == null ? 0 : restore[saved.Count - 1];
              i.GetNext(ref act);
            }
            item.GetNext(ref i);
          }
          ptInfo.PaymentTracker.Worksheet.GetNext(ref item);
        }
        return saved;
      }

      #region CoverageFilter STATIC HELPERS

      /// <summary>
      /// Coverage list for the grouping-totals print: every coverage when
      /// ShouldAllCoveragesPrint(false) says so, otherwise one entry for each print filter that
      /// resolves to a coverage.
      /// </summary>
      [NotNull]
      private static CoverageIDList GetFilteredCovList(EstData estData)
      {
        var private_list = new CoverageIDList();
        if (estData.ShouldAllCoveragesPrint(false))
          private_list.SetAllCoverages(estData);
        else
        {
          var list = estData.Setting.CoverageTypes.CoveragePrintFilters.GetAll();
          foreach (var item in list)
          {
            // A filter is matched by coverage name first. If that fails, it is matched as a
            // sublimit name and the containing coverage is used. Filters that match neither are
            // ignored.
            if (estData.Adm.CoverageLossInfo.Coverages.Get(item.CovName, out CoverageDoc dummy))
            {
              private_list.Add(dummy.ID);
              continue;
            }

            // If coverage incorrectly defined as a subcoverage in filters
            if (estData.Adm.CoverageLossInfo.Coverages.GetCoverageContainingSublimit(item.CovName, out dummy))
            {
              private_list.Add(dummy.ID);
            }
          }
        }
        return private_list;
      }

      /// <summary>
      /// Posts one direct payment combining outstanding ACV and deferred replacement cost for the
      /// given coverages. It updates every act of those coverages and records a reference for each
      /// paid, adjusted or receipt-bound act. It adds coverage and sublimit distributions, stamps
      /// the receipts with the check position, stores a snapshot, then builds the report and
      /// finishes the act flags in the callback.
      /// </summary>
      public static void PostCombinedACVRCDeferredPayments(
        PTInfo ptInfo,
        CoverageIDList covIDList,
        XWDateTime date,
        string checkNum,
        string note,
        string currentUICulture, Action onComplete)
      {
        // Copy of the tracker before any act is changed. Later it supplies the before-payment paid
        // and deferred amounts written into the stored snapshot.
        var tempSnapShot = new PaymentTrackerDoc(ptInfo.PaymentTracker);

        var arrayPayments = ptInfo.PaymentTracker.Payments;
        var newPayment = new PTPaymentDoc
        {
          SupplementNum = ptInfo.PaymentTracker.SupplementNum,
          PaymentType = PTPaymentType.Direct,
          Date = date,
          CheckNumber = checkNum,
          UserID = ptInfo.EstData.Info.User
        };
        // Captured before the worksheet walk, so receipts count as unpaid as they were before this
        // payment.
        var UnpaidReceiptIDsFromPayment = ptInfo.GetUpaidReceiptsForCoverages(covIDList);
        newPayment.Note = note;

        var ws = ptInfo.Amounts.WSAmounts;
        //we must leave this here so that it sets the note using overRCPaidOut after the RC Pay is applied to the Act.
        var overRCPaidOut = ws.GetOverpayment(covIDList);
        // For example, an effective outstanding ACV of 1000 with 150 already overpaid on
        // replacement cost gives an ACVAmount of 850.
        newPayment.ACVAmount = ptInfo.Amounts.WSAmounts.GetEffectiveOutstandingACVSettlementCov(covIDList) - overRCPaidOut;
        // With PTBenefitsWithinCoverage off, the deferred amount is the worksheet's deferred total
        // for the coverages. With it on, it is the pending total less the replacement cost already
        // paid.
        if (ws.PTBenefitsWithinCoverage == false)
          newPayment.RCDeferredAmount = ws.GetRCBDeferredPaymentCov(covIDList);
        else  // Plastics
          newPayment.RCDeferredAmount = ws.PTBenefitsWithinCoverageItems.GetTotalPendingPayment(covIDList) - ws.GetRCPaid(covIDList); // RCDeferredAmount = totalPendingPayment - payments already made on already paid items.

        // Deferred notes from each paid act are collected as the item description followed by the
        // note, with a separator line between entries.
        var dn = string.Empty;
        var coverageList = ptInfo.GetCoverageList();
        // Record the coverages that have a payment reference in this payment
        var firstDeferredACV = new CoverageIDList();
        // record item act ids to fix their ARCAdjustedBelowACV/ARCAtLastPayment values post payment.
        var fixARCAtLastPayment = new ItemActIDList();
        PTHeaderDoc dh;
        var ws2 = ptInfo.PaymentTracker.Worksheet;
        PTItemDoc d = null;
        // Only items whose coverage is in covIDList are touched. Items of other coverages keep all
        // their flags and amounts.
        if (ws2.GetFirst(out dh))
          do
          {
            if (dh.GetFirst(out d))
              do
              {
                if (covIDList.Contains(d.CoverageID))
                {
                  PTItemActDoc a;
                  if (d.GetFirst(out a))
                    do
                    {
                      var pay = a.RCBDeferredPayment;
                      // A positive deferred amount is paid now. For example, RCBPaid 200 with 75
                      // deferred becomes 275, and the reference records 75 along with the
                      // ARCAtLastPayment from before the payment.
                      if (SysMath.CompareDoubles(pay, 0) > 0)
                      {
                        var itemNote = a.RCBDeferredNote;
                        if (itemNote.Length > 0)
                        {
                          if (dn.Length > 0) dn += "\n==================================\n";
                          dn += d.Desc + "\n" + itemNote;
                        }

                        a.RCBPaid += pay;
                        // A manually overwritten deferred amount is cleared once it has been paid,
                        // so it cannot carry into the next payment.
                        if (a.RCBDeferredPaymentOverwritten)
                          a.OverrideDeferredAmount(0, "", "", "");
                           
                        // There's a payment on this
                        var pRef = new PTPaymentRefDoc
                        {
                          refID = a.ID,
                          Amount = pay,
                          ARCAdjustedBelowACV = false,
                          ARCAtLastPayment = a.ARCAtLastPayment
                        };
                        newPayment.PTPaymentRefs.Add(pRef);
                        // Any coverage with a reference is remembered, so it gets a distribution
                        // below even when nothing is outstanding on it.
                        if (!firstDeferredACV.Contains(d.CoverageID))
                          firstDeferredACV.Add(d.CoverageID);
                      }
                      else if (a.ARCAdjustedBelowACV)
                      {
                        // An act with no deferred payment but an ARC adjusted below ACV gets a
                        // zero reference flagged as adjusted, and its ARC is locked unless the act
                        // is partial.
                        var pRef = new PTPaymentRefDoc
                        {
                          refID = a.ID,
                          Amount = 0,
                          ARCAdjustedBelowACV = true,
                          ARCAtLastPayment = a.ARCAtLastPayment
                        };
                        newPayment.PTPaymentRefs.Add(pRef);
                        if (!firstDeferredACV.Contains(d.CoverageID))
                          firstDeferredACV.Add(d.CoverageID);

                        a.ARCLocked = !a.IsPartial;
                      }
                      else //All items that belong to an unpaid receipt and were not deferred get a reference
                      {
                        // Remaining acts bound to a receipt unpaid before this payment get a
                        // zero-amount reference, which links the receipt to this check.
                        if (UnpaidReceiptIDsFromPayment.Contains(a.GroupReceiptID))
                        {
                          var pRef = new PTPaymentRefDoc
                          {
                            refID = a.ID,
                            Amount = 0,
                            ARCAtLastPayment = a.ARCAtLastPayment
                          };
                          newPayment.PTPaymentRefs.Add(pRef);
                          if (!firstDeferredACV.Contains(d.CoverageID))
                            firstDeferredACV.Add(d.CoverageID);
                        }

                        // The ARC is locked for an act that has an ARC, no recoverable
                        // depreciation left and is not partial. An already locked act stays
                        // locked.
                        if (!a.ARCLocked)
                          if (!a.ActualReplacementCostIsEmpty)
                            if (SysMath.CompareDoubles(a.RecDepreciation, 0) == 0)
                              a.ARCLocked = !a.IsPartial;
                      }
                      // Every act of a covered item is recorded and flagged here, whichever branch
                      // it took. The IDs drive the ARCAtLastPayment reset after the report is
                      // built.
                      fixARCAtLastPayment.Add(a.ID);
                      a.ACVPaid = true;
                      a.SingleLimitWarned = true;
                      a.ARCOverridden = false; // RollbackACV adds old data back into file and needs to reset any ratio/ARCOverridden flags to non
                    } while (d.GetNext(ref a));
                }
              } while (dh.GetNext(ref d));
          } while (ws2.GetNext(ref dh));
          
        newPayment.DeferredNotes = dn;
        PTCoverageInfo cov;
        // A coverage gets a distribution when it has a positive total outstanding, a shared limit,
        // or a reference in this payment. Negative outstanding and deferred amounts are clamped to
        // zero.
        foreach (var covID in covIDList)
        {
          cov = coverageList.GetFromCoverageID(covID);
          if (cov != null)
            if (SysMath.CompareDoubles(cov.TotalOutstanding, 0) > 0 || cov.LimitIsShared || firstDeferredACV.Contains(covID))
            {
              var newDist = new PTPaymentDistDoc
              {
                CoverageID = covID,
                Amount = Math.Max(cov.TotalOutstanding, 0),
                Deferred = Math.Max(cov.OutstandingDeferred, 0)
              };
              newPayment.PTPaymentDists.Add(newDist);

              // Sublimit distributions are added only for coverage types that support sublimits,
              // and only for sublimits with a nonzero clamped amount or deferred value.
              if (ptInfo.EstData.SublimitsSupportedForCoverageType(newDist.CoverageID))
              {
                var subCovList = ptInfo.EstData.GetAvailableSubCovs(covID);
                foreach (SubLimitDoc subCov in subCovList)
                {
                  var subCovID = subCov.ID;
                  var subCovInfo = cov.GetFromSubCoverageID(subCovID);
                  if (subCovInfo != null)
                  {
                    var amount = Math.Max(subCovInfo.TotalOutstanding, 0);
                    var deferred = Math.Max(subCovInfo.OutstandingDeferred, 0);
                    if (SysMath.CompareDoubles(amount, 0) != 0 || SysMath.CompareDoubles(deferred, 0) != 0)
                    {
                      var item = new PTPaymentSubDistDoc
                      {
                        SubCoverageID = subCovID,
                        Amount = amount,
                        Deferred = deferred
                      };
                      newDist.PTPaymentSubDists.Add(item);
                    }
                  }
                }
              }
            }
        }
        // The payment is added before the check position is read, because the position used for
        // stamping comes from newPayment.Position.
        arrayPayments.Add(newPayment);

        // Check positions are one-based. A payment at position 2 stamps its receipts with 3, and
        // the deferred-details print matches receipts by position + 1.
        int checkPos = newPayment.Position + 1;
        // Item receipts of the covered coverages that are still at 0 take this check number. Group
        // receipts captured as unpaid take it too.
        FillReceiptsWithPaidCheck(ptInfo, checkPos, covIDList);
        FillGroupReceiptsWithPaidCheck(ptInfo, checkPos, UnpaidReceiptIDsFromPayment);
        // Copy of the tracker after the payment. Its nested payment snapshots are stripped, its
        // external references removed and its IDs renumbered before it is stored in the new
        // payment.
        var tempSnapShot2 = new PaymentTrackerDoc(ptInfo.PaymentTracker);
        tempSnapShot2.StripPaymentSnapShots();
        //Null out ExternalObjects.
        tempSnapShot2.RemoveAllExternalReferences();
        //may always need to renumber IDs becauase they exist...
        tempSnapShot2.RenumberIDs();
        // The live tracker takes the renumbered copy's LastPTID.
        ptInfo.PaymentTracker.LastPTID = tempSnapShot2.LastPTID;

        //set customdata in the xactdoc and PT
        tempSnapShot.CustomData = ptInfo.PaymentTracker.CustomData;
        tempSnapShot2.CustomData = ptInfo.PaymentTracker.CustomData;

        // Runs while both copies carry the tracker's CustomData. The CustomData is cleared right
        // afterwards, before the copy is assigned into the payment.
        SetAmountsFromWorksheetBeforePayment(tempSnapShot, tempSnapShot2);

        //set customdata to nothing so a save won't fail
        tempSnapShot.CustomData = null;
        tempSnapShot2.CustomData = null;
        // The stored snapshot holds the post-payment tracker with its paid and current amounts
        // reset to the pre-payment values.
        newPayment.PaymentTrackerSnapShot.Assign(tempSnapShot2);
        // GetPaymentReportAsync invokes this callback before it returns. The audit entry, the act
        // resets and onComplete therefore all happen during this call.
        GetPaymentReportAsync(ptInfo, newPayment, covIDList, currentUICulture, bytes =>
        {
          // A null report leaves PDFReport unchanged. Everything else in the callback still runs.
          if (bytes != null)
            newPayment.PDFReport = bytes;
          PTPayTypeFlags ptFlags;
          ptFlags = PTInfo.GetPaymentFlags(ptInfo, covIDList, newPayment, out string payTypeTooltip);
          // The audit message is the pay-type tooltip followed by the payment amount formatted as
          // currency, for example "Final $1,250.00".
          string auditMsg = string.Format("{0} {1}", payTypeTooltip, newPayment.Amount.ToString("C"));
          ptInfo.EstData.ProjectAuditTrail(AuditType.ReceiveACVPmt, auditMsg, "", "", "");

          // Reset our special fields.
          PTItemActDoc act = null;
          // Reset after the report is generated. Each recorded act's ARCAtLastPayment becomes its
          // current ARC, and acts whose ID no longer resolves are skipped.
          foreach (int id in fixARCAtLastPayment)
          {
            if (ptInfo.EstData.Get(id, out act))
            {
              act.ARCAtLastPayment = act.ARC;
              act.ARCAdjustedBelowACV = false; // This Flag must be updated after ARCAtLastPayment is reset so that it correctly reflects the change.
            }
          }

          onComplete?.Invoke();
        });
      }

      /// <summary>
      /// Builds the payment's report bytes and passes them to oncomplete. Both paths call it before
      /// returning. A Final payment with IsBraveBex set uses the final-draft generator under
      /// temporary print settings, and every other payment selects a report by name after pointing
      /// the estimate at this payment.
      /// </summary>
      public static void GetPaymentReportAsync([NotNull] PTInfo ptInfo, [NotNull] PTPaymentDoc newPayment, [NotNull] CoverageIDList covIDList, [NotNull] string currentUICulture, [NotNull] Action<byte[]> oncomplete)
      {
        string dummy;
        var flags = PTInfo.GetPaymentFlags(ptInfo, covIDList, newPayment, out dummy);
        // For the final payment in the BraveBex flow, the print settings are temporarily replaced
        // so that the draft is filtered only by this payment's coverages. The original settings
        // are restored once the callback returns, so the callback sees the temporary settings.
        if (ptInfo.IsBraveBex && flags == PTPayTypeFlags.Final)
        {
          // The final draft report will ignore the current coverage setting and only check the payment tracker record (covIDList).
          var estData = ptInfo.EstData;
          // The print settings are saved so they can be put back after the draft. Category
          // selection is switched off, and coverage selection and print filters are forced on.
          var projSetting = estData.Setting;
          var covTypeSetting = projSetting.CoverageTypes;
          var covFilters = covTypeSetting.CoveragePrintFilters;
          bool catSelect = projSetting.PrintCategories.CategorySelect;
          bool covSelect = covTypeSetting.CoverageSelect;
          bool filterSelect = projSetting.PrintFilters.FilterSelected;
          projSetting.PrintCategories.CategorySelect = false;
          covTypeSetting.CoverageSelect = true;
          projSetting.PrintFilters.FilterSelected = true;
          // A fresh filter list holds one entry per coverage in covIDList. IDs that do not resolve
          // add no filter.
          covTypeSetting.CoveragePrintFilters = new CoveragePrintFilters();
          CoverageDoc cov = null;
          foreach (var id in covIDList)
          {
            if (estData.Adm.CoverageLossInfo.Coverages.GetByID(id, out cov))
            {
              var add = cov.IsAdditionalCoverage ? cov.AdditionalCoverageType : Ixrerio.Data.AdditionalCovType.None;
              covTypeSetting.CoveragePrintFilters.Add(cov.Name, cov.Type, add);
            }
          }
          {
            // The callback runs while the temporary settings are still in place. They are restored
            // only after it returns.
            var bytes = PrintLib.GenerateBraveBexFinalDraft(estData, currentUICulture);
            HandleOnComplete(oncomplete, bytes);
            // restore print/filter settings.
            projSetting.PrintCategories.CategorySelect = catSelect;
            covTypeSetting.CoverageSelect = covSelect;
            covTypeSetting.CoveragePrintFilters = covFilters;
            projSetting.PrintFilters.FilterSelected = filterSelect;
          }
        }
        else
        {
          // With a coverage list, the last ID becomes the current tracker coverage. The
          // loss-of-use post passes null and leaves the current coverage unchanged.
          if (covIDList != null)
          {
            ptInfo.EstData.CurrentPaymentTrackerCov = covIDList[covIDList.Count - 1];
          }
          // The current payment is set to this payment's position. PrintPTReportPaymentDetails
          // later reads CurrentPaymentTrackerPayment to find it.
          ptInfo.EstData.CurrentPaymentTrackerPayment = newPayment.Position;
          PaperOrientation po;
          var name = GetPaymentRpt(newPayment.PaymentType, ptInfo.IsBraveBex, flags, out po);
          var bytes = PrintLib.GeneratePaymentReport(ptInfo.EstData, name, currentUICulture);
          HandleOnComplete(oncomplete, bytes);
        }
      }

      /// <summary>
      /// Copies the delegate to a local before the null check and calls it with whatever bytes were
      /// produced, null included.
      /// </summary>
      private static void HandleOnComplete([NotNull] Action<byte[]> oncomplete, byte[] bytes)
      {
        var callback = oncomplete;
        if (callback != null)
          callback(bytes);
      }

      // Mark any receipts that were paid in this payment with the check position
      // (this distinguishes ownership of the original receipt so only payments against
      // the original calculation are reported against the original calculation.)
      private static void FillReceiptsWithPaidCheck(PTInfo ptInfo, int checkPos, CoverageIDList covs)
      {
        // Only receipts still at 0 take the check position. Receipts already stamped by an earlier
        // payment keep that earlier check.
        var ws = ptInfo.PaymentTracker.Worksheet;
        PTHeaderDoc header;
        PTItemDoc item = null;
        PTReceiptDoc receipt = null;
        if (ws.GetFirst(out header))
          do
          {
            if (header.GetFirst(out item))
              do
              {
                if (covs.Contains(item.CoverageID))
                {
                  PTItemActDoc act;
                  if (item.GetFirst(out act))
                    do
                    {
                      var receipts = act.Receipts;
                      if (receipts.GetFirst(out receipt))
                        do
                        {
                          if (receipt.PaidByCheck == 0)
                            receipt.PaidByCheck = checkPos;
                        } while (receipts.GetNext(ref receipt));
                    } while (item.GetNext(ref act));
                }
              } while (header.GetNext(ref item));
          } while (ws.GetNext(ref header));
      }

      /// <summary>
      /// Group receipts with a negative PaidOnCheck are treated as unpaid and take the check
      /// position. For example, -1 becomes 3 for the payment at position 2. IDs that do not resolve
      /// are skipped.
      /// </summary>
      private static void FillGroupReceiptsWithPaidCheck(PTInfo ptInfo, int checkPos, List<int> recIDs)
      {
        PTGroupReceiptDoc grpRec = null;
        foreach(var id in recIDs)
        {
          if(ptInfo.EstData.Get(id, out grpRec) && grpRec.PaidOnCheck < 0)
            grpRec.PaidOnCheck = checkPos;
        }
      }

      //we must modify the after snapshot amounts to reflect the state of the worksheet prior to the payment though so 
      //that the receipts paid on check reports work.                                                
      private static void SetAmountsFromWorksheetBeforePayment(PaymentTrackerDoc beforeSnapshot, PaymentTrackerDoc afterSnapshot)
      {
        // Walks both worksheets in lockstep, pairing headers, items and acts by position. Each
        // level stops as soon as either side runs out.
        var wsBeforeSnapshot = beforeSnapshot.Worksheet;
        var wsAfterSnapshot = afterSnapshot.Worksheet;
        PTHeaderDoc i, j;
        PTItemDoc k = null, m = null;
        if (wsBeforeSnapshot.GetFirst(out i) && wsAfterSnapshot.GetFirst(out j))
          do
          {
            if (i.GetFirst(out k) && j.GetFirst(out m))
              do
              {
                PTItemActDoc a, b;
                if (k.GetFirst(out a) && m.GetFirst(out b))
                  do
                  {
                    // For example, an act that had RCBPaid 200 and deferred 50 before the payment
                    // shows previously paid 200 and current payment 50 in the stored snapshot.
                    b.RCBPreviouslyPaid = a.RCBPaid;
                    b.RCBCurrentPayment = a.RCBDeferredPayment;
                  } while (k.GetNext(ref a) && m.GetNext(ref b));
              } while (i.GetNext(ref k) && j.GetNext(ref m));
          } while (wsBeforeSnapshot.GetNext(ref i) && wsAfterSnapshot.GetNext(ref j));
      }

      /// <summary>
      /// Payment flags are computed only when IsBraveBex is set. Otherwise they stay None, and the
      /// direct-payment default report is chosen.
      /// </summary>
      public static string GetPaymentRpt(PTPaymentDoc payment, PTInfo ptInfo, out PaperOrientation orient)
      {
        var flags = PTPayTypeFlags.None;
        if (ptInfo.IsBraveBex)
        {
          string toolTip;
          flags = PTInfo.GetPaymentFlags(ptInfo, payment.PTPaymentDists.GetCoverageIDList(), payment, out toolTip);
        }
        return GetPaymentRpt(payment.PaymentType, ptInfo.IsBraveBex, flags, out orient);
      }

      /// <summary>
      /// Loss-of-use and advanced payments each have a fixed landscape report. Direct payments
      /// default to the landscape detail report, and only IsBraveBex payments with the deferred,
      /// ACV-only or final flags switch to a portrait report.
      /// </summary>
      public static string GetPaymentRpt(PTPaymentType pmtType, bool isBraveBex, PTPayTypeFlags flags, out PaperOrientation orient)
      {
        var reportName = "PMT_TRACKER_PMT_DETAIL";
        orient = PaperOrientation.Landscape;
        if (pmtType == PTPaymentType.LossOfUse)
        {
          reportName = "PMT_TRACKER_LOU_PMT_DETAILS";
        }
        else if (pmtType == PTPaymentType.Advanced)
        {
          reportName = "PMT_TRACKER_ADV_PMT_DETAIL";
        }
        else
        {
          // BraveBex deferred or ACV-only payments use the portrait deferred report; this is
          // checked before Final, so a payment with both flags gets the deferred report.
          if (isBraveBex && ((flags & PTPayTypeFlags.Deferred) > PTPayTypeFlags.None || (flags & PTPayTypeFlags.ACVOnly) > PTPayTypeFlags.None))
          {
            reportName = "PT_DEFERRED_PMT";
            orient = PaperOrientation.Portrait;
          }
          else if (isBraveBex && (flags & PTPayTypeFlags.Final) > PTPayTypeFlags.None)
          {
            reportName = "FINAL_DRAFT_BRAVEBEX";
            orient = PaperOrientation.Portrait;
          }
        }
        return reportName;
      }

      /// <summary>
      /// Posts an advanced payment with one distribution per coverage, using the user-entered
      /// amount, and records an audit entry. An empty coverage list returns without adding
      /// anything.
      /// </summary>
      public static void PostAdvancedPayment(PTInfo ptInfo, XWDateTime date, string checkNum, string note, PTCoverageList coverageList, string currentUICulture)
      {
        var payments = ptInfo.PaymentTracker.Payments;
        int numCov = coverageList.Count;
        if (numCov == 0)
          return;
        var covIDList = new CoverageIDList();
        var newPayment = new PTPaymentDoc
        {
          SupplementNum = ptInfo.PaymentTracker.SupplementNum,
          PaymentType = PTPaymentType.Advanced,
          Date = date,
          CheckNumber = checkNum,
          UserID = ptInfo.EstData.Info.User,
          Note = note
        };
        // Coverages are taken by index, so the distributions and the coverage list passed to the
        // report follow the coverage list's order.
        for (int i = 0; i < numCov; i++)
        {
          PTCoverageInfo ptCov = coverageList.GetNthCoverageInfo(i);
          var item = new PTPaymentDistDoc
          {
            CoverageID = ptCov.CoverageID,
            Amount = ptCov.UserEnteredAmount
          };
          newPayment.PTPaymentDists.Add(item);
          covIDList.Add(ptCov.CoverageID);
        }
        // The audit entry is written before the payment is added, using the amount built from the
        // distributions.
        ptInfo.EstData.ProjectAuditTrail(AuditType.PayLOU, newPayment.Amount.ToString("C"), "", "", "");
        payments.Add(newPayment);

        GetPaymentReportAsync(ptInfo, newPayment, covIDList, currentUICulture, bytes => newPayment.PDFReport = bytes);
      }

      /// <summary>
      /// Posts a loss-of-use payment with one entry per coverage and expense pair whose amount to
      /// pay is above zero. A form with nothing to pay still adds a payment with an empty list.
      /// </summary>
      public static void PostLossOfUsePayment(PTInfo ptInfo, XWDateTime date, string checkNum, string note, PTLossOfUseInfo lossOfUseInfo, string currentUICulture)
      {
        var payments = ptInfo.PaymentTracker.Payments;
        var newPayment = new PTPaymentDoc
        {
          PaymentType = PTPaymentType.LossOfUse,
          Date = date,
          CheckNumber = checkNum,
          UserID = ptInfo.EstData.Info.User,
          Note = note
        };
        var list = newPayment.LossOfUseList;
        var MAXCOV = PTLossOfUseInfo.NumLossOfUseCoverages;
        var MAXEXP = PTLossOfUseInfo.NumExpenseTypes;
        // Every coverage index is paired with every expense index, and the integers are cast to
        // their enums. For example, two coverages and three expenses give six checks.
        for (int c = 0; c < MAXCOV; c++)
        {
          for (int e = 0; e < MAXEXP; e++)
          {
            var cov = (LossOfUseCoverageType) c;
            var exp = (LossOfUseExpenseType) e;
            double amt = lossOfUseInfo.GetAmountToPay(cov, exp);
            if (SysMath.CompareDoubles(amt, 0) > 0)
            {
              var item = new PTPaymentLossOfUseDoc
              {
                LossOfUseCoverage = cov,
                Expense = exp,
                Amount = amt
              };
              list.Add(item);
            }
          }
        }
        string dummy = string.Format("{0} {1}", newPayment.PaymentType, newPayment.Amount.ToString("C"));
        ptInfo.EstData.ProjectAuditTrail(AuditType.ReceiveACVPmt, dummy, "", "", "");

        payments.Add(newPayment);

        // A null coverage list makes the report path skip setting the current coverage. The report
        // bytes are stored on the payment when the callback runs.
        GetPaymentReportAsync(ptInfo, newPayment, null, currentUICulture, bytes => newPayment.PDFReport = bytes);
      }
    #endregion

    #endregion

    #region Print Report Generation

    #region Current Worksheet Items with Estimated Amounts Remain

      /// <summary>
      /// Prints the items-with-estimated-remaining worksheet inside a copy of the base section. The
      /// coverage list comes from the coverage print filters when coverage selection is on, and is
      /// every coverage otherwise.
      /// </summary>
      public static Section PrintPTReportWorksheetEstRemain([NotNull] PTInfo ptInfo, Section baseSection)
      {
        // create resturn section
        var mainSection = (Section)baseSection.Copy();
        mainSection.Children.Clear();
        mainSection.Name = "WORKSHEET";

        // Build coverage list.
        var covIDList = new CoverageIDList();
        if (ptInfo.EstData.Setting.CoverageTypes.CoverageSelect)
        {
          List<CoveragePrintFilter> covList = ptInfo.EstData.Setting.CoverageTypes.CoveragePrintFilters.GetAll();
          foreach (CoveragePrintFilter cov in covList)
          {
            CoverageDoc dummy;
            // A filter name that does not resolve leaves the out value null and adds no coverage.
            ptInfo.EstData.Adm.CoverageLossInfo.Coverages.Get(cov.CovName, out dummy);
            if (dummy != null) covIDList.Add(dummy.ID);
          }
        }
        else
        {
          covIDList.SetAllCoverages(ptInfo.EstData);
        }

        // showRCB is true here, but ItemsWithEstimatedAmountsRemainingReport still turns the
        // benefit columns off when benefits are within coverage.
        var data = ItemsWithEstimatedAmountsRemainingReport(ptInfo, covIDList, true);
        //create section to nest printed output.
        var printingSection = new Section();
        printingSection.Width = baseSection.Width;
        printingSection.Top = 0;
        printingSection.Name = "WORKSHEET";
        // Generate print section.
        PTPrintWorksheetReport printReport = new PTPrintWorksheetReport(data.Worksheet, printingSection, false, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
        printReport.DescWidth = 2.5f; // wider description for the Estimates remaining report
        printReport.RecalulateWidths();
        printReport.ShowLineNumbers = ptInfo.EstData.Setting.PrintOpts.PTIncludeLineNumbers;

        // ShowLines is null only if no worksheet pass ran. Failing here stops a report from
        // printing with an unknown line setting.
        if (data.ShowLines == null)
          throw new InvalidDataException("_showLines was never assigned");
        printReport.ShowLines = data.ShowLines.Value;

        Section tempPrintingSection = printReport.GetSection();
        mainSection.Add(tempPrintingSection.Copy());
        mainSection.SizeToContents = true;
        return mainSection;
      }

    #endregion
      /// <summary>
      /// Deferred-payment layout. It prints one block for each receipt group that has receipts
      /// stamped with this payment's check number (pos + 1). Each receipt's worksheet is filtered
      /// to that receipt. After the groups comes a block for acts in no group receipt (receipt -1).
      /// tempHeight stacks the blocks down the page.
      /// </summary>
      private static Section PrintPTReportDeferredPaymentDetails([NotNull] PTInfo ptInfo, [NotNull] PTPaymentDoc payment, Section baseSection, int pos, bool includeACV, [NotNull] WorksheetAmounts wsAmounts)
      {
        var covs = GetCovIDListFromPayment(payment);
        var mainSection = (Section)baseSection.Copy();
        mainSection.Children.Clear();
        mainSection.Name = "WORKSHEET_AND_SUMMARY";

        // The running top for the next group block. Each group that had a receipt on this check
        // adds its height plus 0.3.
        float tempHeight = 0;
        foreach (PTGroupReceiptGroupDoc group in payment.PaymentTrackerSnapShot.GroupReceipts)
        {
          var grpSection = new Section();
          grpSection.Width = baseSection.Width;
          grpSection.Top = tempHeight;
          grpSection.Name = "DEFERRED_PAY_WORKSHEET";
          grpSection.SuppressIfEmpty = true;
          var rccount = 0;
          foreach (PTGroupReceiptDoc rec in group)
          {
            // Receipts are stamped with position + 1 when posted. For example, the payment at
            // position 0 owns receipts stamped 1.
            if (rec.PaidOnCheck == pos + 1)
            {
              rccount++;
              // Each call rebuilds the whole payment-details data filtered to one receipt and its
              // group's receipt IDs.
              var paymentDetails = PaymentDetailsReport(ptInfo, payment, /*filterByReceipt*/ true, rec.ID, covs, /*includeACV*/ includeACV, wsAmounts);
              if (paymentDetails.PaymentList != null && paymentDetails.PaymentList.Count > 0 && paymentDetails.PaymentList[0].Worksheet.HeaderCount > 0)
              {
                // The column flags gathered during the worksheet pass are replaced by a fixed set:
                // ARC, paid, current payment and estimated remaining.
                paymentDetails.PaymentList[0].Worksheet.ShowColumns.ResetAll(false);
                paymentDetails.PaymentList[0].Worksheet.ShowColumns.ARC = true;
                paymentDetails.PaymentList[0].Worksheet.ShowColumns.Paid = true;
                paymentDetails.PaymentList[0].Worksheet.ShowColumns.CurrentPayment = true;
                paymentDetails.PaymentList[0].Worksheet.ShowColumns.EstimatedRemaining = true;

                var wkst = new Section();
                wkst.Width = baseSection.Width;
                wkst.Top = 0;
                wkst.Name = "WKST";
                wkst.SizeToContents = true;

                grpSection.SectionHeader = new Section();
                grpSection.SectionHeader.Name = "SECTION_HEADER";
                grpSection.SectionHeader.Width = baseSection.Width;
                grpSection.SectionHeader.SizeToContents = true;

                TextToken grpName = new TextToken();
                grpName.Top = 0;
                grpName.Height = 0.17f;
                grpName.CurrentValue = "Receipt: " + group.Name;
                grpName.Font = _tokenFont;
                grpName.Width = mainSection.Width / 2;
                grpSection.SectionHeader.Add(grpName);
                grpSection.PrintSecHeaderEachIteration = true;

                var totalRcpt = new NumericToken();
                totalRcpt.Top = 0;
                totalRcpt.Height = 0.17f;
                // The total is the receipt-allowed replacement for this receipt's worksheet,
                // written with the invariant culture so the numeric token gets a culture-neutral
                // number string.
                totalRcpt.CurrentValue = paymentDetails.PaymentList[0].Worksheet.TotalAmounts.ReceiptAllowedReplacement.ToString(CultureInfo.InvariantCulture);
                totalRcpt.Font = _tokenFont;
                totalRcpt.Left = mainSection.Width / 2;
                totalRcpt.Width = mainSection.Width / 2;
                totalRcpt.UseCommas = true;
                totalRcpt.CurrencySymbol = true;
                totalRcpt.Alignment = TextAlign.Right;
                grpSection.SectionHeader.Add(totalRcpt);

                var wkstPrint = new PTDeferredPaymentWkst(paymentDetails.PaymentList[0].Worksheet, baseSection, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
                wkstPrint.PrintRCBenefitsLabels = false;
                wkstPrint.ReceiptName = group.Name;
                if (paymentDetails.ShowLines == null)
                  throw new InvalidDataException("_showLines was never assigned");
                wkstPrint.ShowLines = paymentDetails.ShowLines.Value;
                var tempSec = wkstPrint.GetSection();
                tempSec.Children[0].LTop = 0;
                tempSec.Children[0].PTop = 0;
                tempSec.Width = baseSection.Width;
                tempSec.Top = 0.1f;
                tempSec.Name = "PAYMENT_" + group.Name.ToUpper();
                tempSec.SizeToContents = true;
                tempSec.Height = Section.TotalHeight(tempSec.Children); // Reset height or else it doesn't automatically resetBottom
                wkst.Add(tempSec.Copy());

                // An invisible token placed just below the worksheet gives the block its bottom
                // margin when sizing to contents.
                var spacer = new TextToken();
                spacer.CurrentValue = "Spacer";
                spacer.NotShowOnUI = true;
                spacer.Top = tempSec.Top + tempSec.Height;
                wkst.Add(spacer);

                grpSection.Add(wkst.Copy());
              }
            }
          }
          // The group block is added when at least one receipt was stamped with this check, even
          // if none of those receipts produced worksheet rows.
          if(rccount > 0)
          {
            grpSection.SizeToContents = true;
            mainSection.Add(grpSection.Copy());
            tempHeight += grpSection.Height + 0.3f;
          }
        }

        // Receipt ID -1 selects the acts outside any group receipt. With no group found,
        // WorksheetLoop's receipt list is just [-1].
        var paymentDetailsRemain = PaymentDetailsReport(ptInfo, payment, /*filterByReceipt*/ true, -1, covs, /*includeACV*/ includeACV, wsAmounts);
        // now get rcbdetails for remainder
        if (paymentDetailsRemain.PaymentList != null && paymentDetailsRemain.PaymentList.Count > 0 && paymentDetailsRemain.PaymentList[0].Worksheet.HeaderCount > 0)
        {
          paymentDetailsRemain.PaymentList[0].Worksheet.ShowColumns.ResetAll(false);
          paymentDetailsRemain.PaymentList[0].Worksheet.ShowColumns.ARC = true;
          paymentDetailsRemain.PaymentList[0].Worksheet.ShowColumns.Paid = true;
          paymentDetailsRemain.PaymentList[0].Worksheet.ShowColumns.CurrentPayment = true;
          paymentDetailsRemain.PaymentList[0].Worksheet.ShowColumns.EstimatedRemaining = true;
          var title = new TextToken();
          title.Top = tempHeight;
          // The ungrouped block's title goes at the running height, and its worksheet section
          // follows below the title.
          title.CurrentValue = Ixrerio.Data.Res.RS.PT_DEF_UNGROUPED;
          title.Font = _tokenFont;
          title.Width = mainSection.Width;
          mainSection.Add(title);

          tempHeight += title.Height;

          var ungrp = new Section();

          var wkstPrintRemain = new PTDeferredPaymentWkst(paymentDetailsRemain.PaymentList[0].Worksheet, baseSection, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
          wkstPrintRemain.ReceiptName = Ixrerio.Data.Res.RS.PT_DEF_UNGROUPED;
          wkstPrintRemain.PrintRCBenefitsLabels = false;
          if (paymentDetailsRemain.ShowLines == null)
            throw new InvalidDataException("_showLines was never assigned");
          wkstPrintRemain.ShowLines = paymentDetailsRemain.ShowLines.Value;
          ungrp.Width = baseSection.Width;
          ungrp.Top = tempHeight;
          ungrp.Name = "PAYMENT_NON_RECEIPTS";
          ungrp = wkstPrintRemain.GetSection();
          ungrp.Children[0].LTop = 0;
          ungrp.Children[0].PTop = 0;
          // The section from GetSection replaces the one prepared above, so its top is set again
          // here.
          ungrp.Top = tempHeight;
          mainSection.Add(ungrp.Copy());
          mainSection.SizeToContents = true;
        }
        mainSection.SizeToContents = true;
        return mainSection;
      }

      /// <summary>
      /// Prints the payment-details report for the estimate's current payment. It returns null if
      /// the payment or its amounts cannot be found. Direct deferred or ACV-only payments under
      /// profile code "72" use the deferred layout instead. The standard layout is the summary,
      /// then the worksheet, then the overridden deferred amounts.
      /// </summary>
      public static Section PrintPTReportPaymentDetails([NotNull] PTInfo ptInfo, Section baseSection)
      {

        int nthPayment = ptInfo.EstData.CurrentPaymentTrackerPayment;
        PTPaymentDoc payment;
        // CurrentPaymentTrackerPayment is the position GetPaymentReportAsync stored when the
        // payment was posted.
        if (!ptInfo.PaymentTracker.Payments.GetNth(nthPayment, out payment) || (payment == null))
          return null;

        WorksheetAmounts wsAmounts = ptInfo.Amounts.WSAmounts.GetAmountsForPayment(nthPayment);
        if (wsAmounts == null)
          return null;
        var covs = GetCovIDListFromPayment(payment);
        string dummy;
        PTPayTypeFlags flags = PTInfo.GetPaymentFlags(ptInfo, covs, payment, out dummy);
        if (ptInfo.EstData.Info.ProfileCode == "72")
        {
          if (payment.PaymentType == PTPaymentType.Direct)
          {
            if((flags & PTPayTypeFlags.Deferred) > PTPayTypeFlags.None || (flags & PTPayTypeFlags.ACVOnly) > PTPayTypeFlags.None) //Deferred pending?
            {
              return PrintPTReportDeferredPaymentDetails(ptInfo, payment, baseSection, nthPayment, true, wsAmounts);
            }
          }
        }

        // includeACV is true and no receipt filter applies, so every act allowed by the payment's
        // supplement rule is listed.
        PTReportData data = PaymentDetailsReport(ptInfo, payment, covs, true, wsAmounts);

        if (data.PaymentList != null && data.PaymentList.Count > 0)
        {
          var mainSection = (Section) baseSection.Copy();
          mainSection.Children.Clear();
          mainSection.Name = "WORKSHEET_AND_SUMMARY";

          var printingSection = new Section();
          printingSection.Width = baseSection.Width;
          printingSection.Top = 0;
          printingSection.Name = "SUMMARY";
          // The summary is built in payment mode, from the payment's snapshot and amounts as
          // filled by PaymentDetailsReport.
          PTPrintSummary printSummary = new PTPrintSummary(data.SummaryAmounts, printingSection, true) { IsTorsarix = ptInfo.EstData.Info.ProfileCode == "71" };
          printingSection = printSummary.GetSection();
          printingSection.PageBreakAfter = false;
          mainSection.Add(printingSection.Copy());

          // The worksheet starts directly below the summary, and each later block adds its height
          // to this running value.
          float runningHeight = printingSection.Height + printingSection.Top;
          //create next the receipt distribution (Worksheet)
          printingSection.Name = "WORKSHEET";

          var printWorksheet = new PTPrintPaymentDetailsReport(data.PaymentList[0], baseSection, ptInfo.IsBraveBex, !ptInfo.IsBraveBex || ptInfo.EstData.Setting.PrintOpts.PTIncludeLINotes, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
          printingSection = printWorksheet.GetSection();
          printingSection.Top = runningHeight;
          printingSection.PageBreakBefore = true; //manipulate pagination so we get our desired results.
                                                  // the break after causes us to get a blank page when its placed last.
          printingSection.PageBreakAfter = false;
          mainSection.Add(printingSection.Copy());
          runningHeight += printingSection.Height + 0.66f;
          //Create the section that will house the overwritten deferred amounts.
          var printDeferredAmts = new PTPrintOverrideDeferredAmounts(data.PaymentList[0].Worksheet, baseSection, ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.RCPENDING_DIFF_NOTES));
          // The overridden deferred amounts come from the same payment worksheet data, so they
          // list only the acts the payment filter kept.
          printingSection = printDeferredAmts.GetSection();
          printingSection.Top = runningHeight;
          printingSection.PageBreakBefore = true; //finalize the page breaks to handle the final state of pagination. 
                                                  // we must include this indicator from the previous section.  see above note.
          mainSection.Add(printingSection.Copy());
          mainSection.SizeToContents = true;
          return mainSection;
        }
        return null;
      }

    #region Print History Of Deferred Payments

      /// <summary>
      /// Prints the history of deferred payments over every coverage. IsBraveBex trackers use their
      /// own layout instead. Each payment block is stacked below the previous one, and a total of
      /// the payment amounts follows the last block.
      /// </summary>
      public static Section PrintPTHistDeferredPayments([NotNull] PTInfo ptInfo, Section baseSection)
      {

        if (ptInfo.IsBraveBex)
        {
          return PrintPTBraveBexHistDeferredPayments(ptInfo, baseSection);
        }

        var covList = new CoverageIDList();
        covList.SetAllCoverages(ptInfo.EstData);

        PTReportData data = HistoryOfDeferredPayments(ptInfo, covList);

        float runningHeight = 0;

        var mainSection = (Section)baseSection.Copy();
        mainSection.Children.Clear();
        var printingSection = new Section();
        printingSection.Width = baseSection.Width;
        printingSection.Top = runningHeight;
        double totalDeferred = 0;
        // The same printingSection object is reused. Each pass names it, hands it to the printer
        // and replaces it with the returned section before copying.
        for (int i = 0; i < data.PaymentList.Count; i++)
        {
          printingSection.Name = "HISTORY";
          // IsBraveBex is false at this point, because that case returned above. Both
          // notes-related arguments are therefore true.
          printingSection = PTPrintHistDeferredPayments.GetSection(data.PaymentList[i], printingSection, !ptInfo.IsBraveBex || ptInfo.EstData.Setting.PrintOpts.PTIncludeLINotes, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, !ptInfo.IsBraveBex || ptInfo.EstData.Setting.PrintOpts.PTIncludeLINotes, !ptInfo.EstData.Setting.PrintOpts.PTIncludeLineNumbers, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
          printingSection.PageBreakAfter = false;
          mainSection.Add(printingSection.Copy());
          runningHeight += printingSection.Height;
          totalDeferred += data.PaymentList[i].PaymentAmount;
        }

        // The total line is built from the first entry's worksheet settings and placed 0.55 below
        // the last block.
        if (data.PaymentList.Count > 0)
        {
          //Print total
          var printWorksheet = new PTPrintWorksheetReport(data.PaymentList[0].Worksheet, baseSection, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
          var total = printWorksheet.GetSimpleTotal(Ixrerio.Data.Res.RS.PTD_TOT_DEF_PAY, totalDeferred);
          total.Top = runningHeight + 0.55f;
          mainSection.Add(total);
        }
        mainSection.SizeToContents = true;
        return mainSection;
      }


      /// <summary>
      /// History of deferred payments for IsBraveBex trackers. For each non-voided direct payment
      /// flagged Deferred it prints the payment info, its note when there is one, and its
      /// deferred-payment details. It then prints a spacer and the total of the deferred amounts.
      /// </summary>
      public static Section PrintPTBraveBexHistDeferredPayments([NotNull] PTInfo ptInfo, Section baseSection)
      {

        float runningHeight = 0;

        var mainSection = (Section)baseSection.Copy();
        mainSection.Children.Clear();
        double total = 0;
        double deferredTotal = 0;

        // Counts every payment, skipped or not, so GetAmountsForPayment gets the payment's tracker
        // position.
        int nthPayment = 0;
        ptInfo.PaymentTracker.Payments.GetFirst(out PTPaymentDoc dummy);

        float secondPayHeight = 0;
        while (dummy != null)
        {
          var covIDList = GetCovIDListFromPayment(dummy);
          string dummyRecPayTooltip;
          PTPayTypeFlags flags = PTInfo.GetPaymentFlags(ptInfo, covIDList, dummy, out dummyRecPayTooltip);

          Section printingSection = null;
          // Only non-voided direct payments whose flags include Deferred are printed. Payments
          // without amounts or payment data are passed over silently.
          if (!dummy.Voided && dummy.PaymentType == PTPaymentType.Direct && (flags & PTPayTypeFlags.Deferred) > PTPayTypeFlags.None)
          {
            var wsAmounts = ptInfo.Amounts.WSAmounts.GetAmountsForPayment(nthPayment);
            var pd = wsAmounts != null ? PaymentDetailsReport(ptInfo, dummy, covIDList, false, wsAmounts) : null;
            if (pd != null && pd.PaymentList != null && pd.PaymentList.Count > 0)
            {
              printingSection = new Section();
              printingSection.Width = baseSection.Width;
              printingSection.Top = runningHeight;
              printingSection.SizeToContents = true;

              // Only the first payment entry from PaymentDetailsReport is used.
              var paymentInfo = PTPrintHistDeferredPayments.GetPaymentInfo(pd.PaymentList[0], baseSection);
              paymentInfo.ResizeToContents();
              paymentInfo.Top = secondPayHeight;
              // The first printed payment's info starts at the top. Every later one starts 0.25
              // down.
              secondPayHeight = .25f;
              printingSection.Add(paymentInfo.Copy());

              var note = new TextToken();
              if (dummy.Note.Length > 0)
              {
                note.CurrentValue = dummy.Note;
                note.Left = .25f;
                note.Top = paymentInfo.Height + paymentInfo.Top;
                note.Width = baseSection.Width - .25f;
                printingSection.Add(note);
              }

              // Print deferred payment (for editing these values)

              var deferredSec = new Section();
              deferredSec.Width = baseSection.Width;
              deferredSec.Top = 0;
              // Passing the payment's Position makes the details select the receipts stamped
              // Position + 1, the check number this payment gave them.
              var details = PrintPTReportDeferredPaymentDetails(ptInfo, dummy, deferredSec, dummy.Position, false, wsAmounts);
              details.Width = baseSection.Width;
              if (dummy.Note.Length > 0)
              {
                details.Top = note.Top + note.Height + 0.1f;
              }
              else
              {
                details.Top = paymentInfo.Height + paymentInfo.Top + 0.1f;
              }
              details.PageBreakAfter = false;
              details.SizeToContents = true;
              details.ResizeToContents();
              printingSection.Add(details.Copy());
              printingSection.ResizeToContents();
              runningHeight += printingSection.Height;

              // Sums RCDeferredAmount for the grand total. total only counts the printed payments,
              // to decide whether the total line appears.
              deferredTotal += dummy.RCDeferredAmount;
              total += 1;
            }
          }
          ptInfo.PaymentTracker.Payments.GetNext(ref dummy);
          nthPayment++;
          if (printingSection != null)
            mainSection.Add(printingSection);
        }

        if ((total > 0))
        {
          //Print total
          var blank = new TextToken();
          blank.NotShowOnUI = true;
          blank.CurrentValue = "Spacer";
          blank.Top = runningHeight;
          blank.Width = baseSection.Width;

          mainSection.Add(blank);
          var printWorksheet = new PTPrintWorksheetReport(new PTReportWorksheetData(), baseSection, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
          var totalSec = printWorksheet.GetSimpleTotal(Ixrerio.Data.Res.RS.PTD_TOT_DEF_PAY, deferredTotal);
          totalSec.Top = blank.Top + blank.Height;
          
          mainSection.Add(totalSec);
        }
        mainSection.SizeToContents = true;
        return mainSection;
      }
      #endregion

      /// <summary>
      /// Prints the history of supplement payments. For each non-voided direct payment with a
      /// nonzero ACV amount and a positive SupplementNum, it builds a supplement-details section
      /// and that payment's coverage list. It then prints each history entry followed by the
      /// matching supplement-details section, and a grand total.
      /// </summary>
      public static Section PrintPTHistSuppPayments([NotNull] PTInfo ptInfo, Section baseSection)
      {
        var covIDList = new List<CoverageIDList>();
        var payments = new List<Section>();

        var p = ptInfo.PaymentTracker.Payments;
        PTPaymentDoc dummy;
        if (p.GetFirst(out dummy))
          do
          {
            // A list is added for every payment, empty for those that do not qualify, so
            // HistoryOfSupplementPayments can index it by tracker position.
            var tempCovIDList = new CoverageIDList();
            if (!dummy.Voided && dummy.PaymentType == PTPaymentType.Direct && SysMath.CompareDoubles(dummy.ACVAmount, 0) != 0 && dummy.SupplementNum > 0)
            {
              // Supplement-details sections are built in tracker order, and the i-th section is
              // later placed after the i-th history entry.
              payments.Add(PrintPTSuppDetails(ptInfo, baseSection, dummy));
              foreach (PTPaymentDistDoc dist in dummy.PTPaymentDists)
              {
                if (!tempCovIDList.Contains(dist.CoverageID))
                  tempCovIDList.Add(dist.CoverageID);
              }
            }
            covIDList.Add(tempCovIDList);
          } while (p.GetNext(ref dummy));
        PTReportData data = HistoryOfSupplementPayments(ptInfo, covIDList);

        float runningHeight = 0;

        var mainSection = (Section)baseSection.Copy();
        mainSection.Children.Clear();
        var printingSection = new Section();
        printingSection.Width = baseSection.Width;
        printingSection.Top = runningHeight;
        double total = 0;
        for (int i = 0; i < data.PaymentList.Count; i++)
        {
          printingSection.Name = "HISTORY";
          // Each history entry shows unit price and combined depreciation instead of the estimate
          // amount, ARC, estimated remaining, current payment or split depreciation.
          data.PaymentList[i].Worksheet.ShowColumns.EstimateAmount = false;
          data.PaymentList[i].Worksheet.ShowColumns.UnitPrice = true;
          data.PaymentList[i].Worksheet.ShowColumns.ARC = false;
          data.PaymentList[i].Worksheet.ShowColumns.EstimatedRemaining = false;
          data.PaymentList[i].Worksheet.ShowColumns.CurrentPayment = false;
          data.PaymentList[i].Worksheet.ShowColumns.CombineDeprec = true;
          data.PaymentList[i].Worksheet.ShowColumns.RecDeprec = false;
          data.PaymentList[i].Worksheet.ShowColumns.NonRecDeprec = false;
          printingSection = PTPrintHistDeferredPayments.GetSection(data.PaymentList[i], printingSection, true, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, !ptInfo.IsBraveBex || ptInfo.EstData.Setting.PrintOpts.PTIncludeLINotes, !ptInfo.EstData.Setting.PrintOpts.PTIncludeLineNumbers, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
          printingSection.Top = runningHeight;
          mainSection.Add(printingSection.Copy());
          runningHeight += printingSection.Height;
          // A details section is placed only when one exists for this index. Each one gets a page
          // break before and after.
          if (i < payments.Count)
          {
            var suppSection = payments[i];
            suppSection.PageBreakBefore = true;
            suppSection.PageBreakAfter = true;
            suppSection.Top = printingSection.Top + printingSection.Height;

            mainSection.Add(suppSection);
            runningHeight += payments[i].Height;
          }

          total += data.PaymentList[i].PaymentAmount;
        }

        if (data.PaymentList.Count > 0)
        {
          // The page break after the last child is turned off, and the running height is taken
          // from that child's bottom, so the total follows it.
          var lastSec = mainSection.Children.Count - 1;
          var lastItemSec = mainSection.Children[lastSec] as Section;
          if (lastItemSec != null)
          {
            lastItemSec.PageBreakAfter = false;
            runningHeight = lastItemSec.Top + lastItemSec.Height;
          }

          var blank = new TextToken();
          blank.NotShowOnUI = true;
          blank.Height = 1;
          blank.Top = runningHeight;
          mainSection.Add(blank);

          //Print total
          var printWorksheet = new PTPrintWorksheetReport(data.PaymentList[0].Worksheet, baseSection, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
          var simpleTotal = printWorksheet.GetSimpleTotal(Ixrerio.Data.Res.RS.PTD_TOT_SUP_PAY, total);
          // The total sits 2.5 below the bottom of the last child, after a one-unit invisible
          // spacer.
          simpleTotal.Top = runningHeight + 2.5f;
          mainSection.Add(simpleTotal);
        }

        return mainSection;
      }

      /// <summary>
      /// Prints the summary for every coverage, built from the current worksheet with benefits
      /// shown and print filters off.
      /// </summary>
      public static Section PrintPTSummary([NotNull] PTInfo ptInfo, Section baseSection)
      {
        var mainSection = (Section)baseSection.Copy();
        mainSection.Children.Clear();
        mainSection.Name = "SUMMARY";

        var printingSection = new Section();
        printingSection.Width = baseSection.Width;
        printingSection.Top = 0;
        printingSection.Name = "SUMMARY";

        // Build coverage list.
        var covIDList = new CoverageIDList();
        covIDList.SetAllCoverages(ptInfo.EstData);

        // Get Data.
        var data = CurrentWorksheetReport(ptInfo, covIDList, null, true, false);

        // Send data to print section.
        PTPrintSummary printSummary = new PTPrintSummary(data.SummaryAmounts, printingSection, false) { IsTorsarix = ptInfo.EstData.Info.ProfileCode == "71" };
        printingSection = printSummary.GetSection();
        mainSection.Add(printingSection.Copy());
        mainSection.SizeToContents = true;
        return mainSection;
      }

      /// <summary>
      /// Prints the supplement details of the estimate's current payment, or returns null when that
      /// position has no payment.
      /// </summary>
      public static Section PrintPTSuppDetails([NotNull] PTInfo ptInfo, Section baseSection)
      {
        int pos = ptInfo.EstData.CurrentPaymentTrackerPayment;
        var p = ptInfo.PaymentTracker.Payments;
        PTPaymentDoc payment;
        if (!p.GetNth(pos, out payment) || (payment == null))
          return null;

        return PrintPTSuppDetails(ptInfo, baseSection, payment);
      }

      /// <summary>
      /// Prints a payment's supplement details. It returns an empty zero-height section unless
      /// SupplementNum is positive. Otherwise it may print a block of prior unpaid ACV differences
      /// and, for ACV-only or supplement payments, the numbered supplement differences.
      /// </summary>
      public static Section PrintPTSuppDetails(PTInfo ptInfo, Section baseSection, PTPaymentDoc payment)
      {
        var mainSection = (Section)baseSection.Copy();
        mainSection.ClearChildren();
        mainSection.Name = "SUPPLEMENTAL_DETAILS";
        bool isZenteLix = ptInfo != null && ptInfo.EstData.Info.ProfileCode == "71";

        if (payment.SupplementNum > 0)
        {
          var titleSection = new Section();
          var detailsSection = new Section();
          var covIDList = GetCovIDListFromPayment(payment);
          string dummy;
          PTPayTypeFlags flags = PTInfo.GetPaymentFlags(ptInfo, covIDList, payment, out dummy);
          // Supplement differences print only when the payment's flags include ACVOnly or
          // Supplement.
          bool includeSublimits = (flags & PTPayTypeFlags.ACVOnly) > PTPayTypeFlags.None || (flags & PTPayTypeFlags.Supplement) > PTPayTypeFlags.None;

          // The prior unpaid ACV block is considered only when the payment amount differs from its
          // deferred amount, meaning the payment carried more than deferred replacement cost.
          if (SysMath.CompareDoubles(payment.Amount, payment.RCDeferredAmount) != 0)
          {
            // Now add $0.00 diffs
            var zero = PTInfo.GetPriorUnpaidACV(payment.PaymentTrackerSnapShot, ptInfo, covIDList);

            // The block prints only when there are prior unpaid ACV differences. A page break
            // follows it, so the supplement details start on a new page.
            if (zero.ItemCount > 0)
            {
              var zeroTest = new TextToken();
              zeroTest.Font = _titleFont;
              zeroTest.Width = mainSection.Width;
              zeroTest.Alignment = TextAlign.Left;
              zeroTest.Left = 0;
              zeroTest.Top = 0;
              zeroTest.CurrentValue = Ixrerio.Data.Res.RS.PTD_OTHER_ACV;
              titleSection.Add(zeroTest);

              PTPrintSuppDetailsWithRCV printsd = new PTPrintSuppDetailsWithRCV { AlignHeaderTokensRight = true };
              var zeroSection = printsd.GenerateSection(zero, payment.SupplementNum, baseSection.Left, baseSection.Width, true, isZenteLix);
              zeroSection.Top = zeroTest.Height + .25f;
              zeroSection.PageBreakAfter = true;
              titleSection.Add(zeroSection);
              titleSection.ResizeToContents();
              // When both blocks print, the details block starts 0.05 below the prior unpaid ACV
              // block.
              if (includeSublimits)
              {
                detailsSection.Top = (titleSection).Height + .05f;
              }
            }
          }
          // The title section is always added, even when it stayed empty.
          mainSection.Add(titleSection);

          if (includeSublimits)
          {
            var title = new TextToken();
            title.Font = _titleFont;
            title.Width = mainSection.Width;
            title.Alignment = TextAlign.Left;
            title.Left = 0;
            title.Top = 0;
            title.CurrentValue = Ixrerio.Data.Res.RS.PTD_SUP_DET_NUM(payment.SupplementNum.ToString());
            detailsSection.Add(title);

            var diff = PTInfo.GetListOfDifferences(payment.PaymentTrackerSnapShot, ptInfo, covIDList, false, ptInfo.EstData.Setting.PrintOpts.PTIncludeLINotes, ptInfo.EstData.Setting.PrintOpts.PTIncludeSystemNotes, ptInfo.EstData.Setting.PrintOpts.PTIncludeInternalNotes);
            PTPrintSuppDetailsWithRCV printsd = new PTPrintSuppDetailsWithRCV { AlignHeaderTokensRight = true };
            var suppDetails = printsd.GenerateSection(diff, payment.SupplementNum, baseSection.Left, baseSection.Width, false, isZenteLix);
            suppDetails.Top = title.Height + .25f;

            detailsSection.Add(suppDetails);
            detailsSection.ResizeToContents();
            mainSection.Add(detailsSection);
          }
        }
        else
        {
          mainSection.Height = 0; // This is a fix for the bug where the extra section added 1" to the end of all plastics reports if this section wasn't supplemental #1.
        }
        return mainSection;
      }

      /// <summary>
      /// Prints the worksheet for one grouping, with descriptions printed as notes. When
      /// excludeRecDeprec is set, all recoverable depreciation is zeroed in the live tracker for
      /// the run and restored before returning.
      /// </summary>
      public static Section PrintPTItemsByGrouping([NotNull] PTInfo ptInfo, Section baseSection, int groupID, bool printNotes,
        bool printSystemNotes, bool printInternalNotes,
        bool printLineNumbers, bool excludeRecDeprec, [NotNull] CoverageIDList covIDList, bool usePrintFilters)
      {
        List<double> savedRecDeprec = null;
        if (excludeRecDeprec)
        {
          savedRecDeprec = ResetAllRecDeprec(ptInfo);
        }

        // create resturn section
        var mainSection = (Section)baseSection.Copy();
        mainSection.ClearChildren();
        mainSection.Height = 0;
        mainSection.Name = "PT_ITEMS_BY_GROUPING";

        // create remporary section to save the worksheet
        var printingSection = new Section();
        printingSection.Width = baseSection.Width;
        printingSection.Top = 0;
        printingSection.Height = 0;
        printingSection.Name = "WORKSHEET";
        
        // _bypassPrintSettings false makes WorksheetLoop keep the caller's note flags and set
        // ShowLines false.
        var workParams = new WorksheetParams
        {
          _categoryList = null,
          _printNotes = printNotes,
          _printSystemNotes = printSystemNotes,
          _printInternalNotes = printInternalNotes,
          _printDescAsNote = true,
          _usePrintFilters = usePrintFilters,
          _bypassPrintSettings = false
        };
        var data = CurrentWorksheetReport(ptInfo, covIDList, groupID, true, workParams);

        ProcessWorksheetHeader(ptInfo, printLineNumbers, printingSection, data, mainSection);
        // Restores the values saved above. The restore has to run after the worksheet pass and
        // before returning, or the live tracker keeps the zeroed depreciation.
        if (savedRecDeprec != null)
          ResetAllRecDeprec(ptInfo, savedRecDeprec);
        return mainSection;
      }

    /// <summary>
    /// Lays out a worksheet that has headers using a fixed column set. BSC, add-ons and taxes
    /// appear only when their worksheet totals are above zero. It then sizes the grouping section
    /// to the printed worksheet. With no headers, the grouping section keeps the zero height its
    /// caller set.
    /// </summary>
    private static void ProcessWorksheetHeader(PTInfo ptInfo, bool printLineNumbers, Section printingSection, PTReportData data, Section groupingSec)
    {
      if (data.Worksheet.HeaderCount > 0)
      {
        // Set Column using a copy of printable columns
        data.Worksheet.ShowColumns.ResetAll(false);
        if (data.Worksheet.TotalAmounts.BSC > 0)
        {
          data.Worksheet.ShowColumns.BSC = true;
        }
        data.Worksheet.ShowColumns.CombineDeprec = true;
        data.Worksheet.ShowColumns.ACV = true;
        data.Worksheet.ShowColumns.UnitPrice = true;
        if (data.Worksheet.TotalAmounts.Addons > 0)
        {
          data.Worksheet.ShowColumns.Addons = true;
        }
        if (data.Worksheet.TotalAmounts.Taxes > 0)
        {
          data.Worksheet.ShowColumns.Taxes = true;
        }

        // Lines, subtotals and level headers are off, and the totals use a double line. IsBraveBex
        // trackers force a 9-point font.
        var printWorksheet = new PTPrintWorksheetReport(data.Worksheet, printingSection, false, true, true, false, false, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
        printWorksheet.ShowLevelHeader = false;
        printWorksheet.ShowLines = false;
        printWorksheet.ShowLineNumbers = printLineNumbers;
        printWorksheet.ShowSubtotals = false;
        printWorksheet.ShowDoubleTotalLine = true;
        if (ptInfo.IsBraveBex)
          printWorksheet.ForceFontSize = 9;
        printingSection = printWorksheet.GetSection();
        groupingSec.Add(printingSection);
        groupingSec.Height = printingSection.Height;
      }
    }

    /// <summary>
    /// Same as the grouping print, but it adds the estimate's category selection and always applies
    /// the coverage print filters.
    /// </summary>
    public static Section PrintPTItemsByGroupingByCat([NotNull] PTInfo ptInfo, Section baseSection, int groupID, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printLineNumbers, bool excludeRecDeprec, [NotNull] CoverageIDList covIDList)
      {
        List<double> savedRecDeprec = null;
        if (excludeRecDeprec)
        {
          savedRecDeprec = ResetAllRecDeprec(ptInfo);
        }

        KeyList catList = null;
        // The category list is set only when not every category should print. Null leaves the
        // category check open.
        if (!ptInfo.EstData.ShouldAllCategoriesPrint())
        {
          // The Category.CategorySelect flag doesn't always jive with the state of the UI, for example in the case that on the UI all categories are selected, none of them will have CategorySelect == true
          catList = ptInfo.EstData.Setting.PrintCategories.GetCategoriesSelected();
        }

        // create resturn section
        var mainSection = (Section)baseSection.Copy();
        mainSection.ClearChildren();
        mainSection.Height = 0;
        mainSection.Name = "PT_ITEMS_BY_GROUPING";

        // create remporary section to save the worksheet
        var printingSection = new Section();
        printingSection.Width = baseSection.Width;
        printingSection.Top = 0;
        printingSection.Height = 0;
        printingSection.Name = "WORKSHEET";
        // _usePrintFilters is always true in this variant, unlike PrintPTItemsByGrouping, which
        // takes it from the caller.
        var workParams = new WorksheetParams
        {
          _categoryList = catList,
          _printNotes = printNotes,
          _printSystemNotes = printSystemNotes,
          _printInternalNotes = printInternalNotes,
          _printDescAsNote = true,
          _receiptARCIncludesAllACV = ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.ReceiptACVIsIncludedInARC),
          _usePrintFilters = true,
          _bypassPrintSettings = false
        };
        var data = CurrentWorksheetReport(ptInfo, covIDList, groupID, true, workParams);

        ProcessWorksheetHeader(ptInfo, printLineNumbers, printingSection, data, mainSection);
        if (savedRecDeprec != null)
          ResetAllRecDeprec(ptInfo, savedRecDeprec);
        return mainSection;
      }

      /// <summary>
      /// Prints only the totals of the current worksheet. It uses the filtered coverage list and
      /// the selected categories, and the benefit columns are off.
      /// </summary>
      public static Section PrintPTGroupingTotals([NotNull] PTInfo ptInfo, Section baseSection, bool usePrintfilters)
      {
        //create resturn section
        var mainSection = (Section)baseSection.Copy();
        mainSection.ClearChildren();
        mainSection.Height = 0;
        mainSection.Name = "PT_GROUPING_TOTALS";

        //create remporary section to save the worksheet 
        var printingSection = new Section();
        printingSection.Width = baseSection.Width;
        printingSection.Top = 0;
        printingSection.Height = 0;
        printingSection.Name = "WORKSHEET";

        var covIDList = GetFilteredCovList(ptInfo.EstData);
        KeyList catList = null;
        if (!ptInfo.EstData.ShouldAllCategoriesPrint())
        {
          catList = ptInfo.EstData.Setting.PrintCategories.GetCategoriesSelected();
        }

        var data = CurrentWorksheetReport(ptInfo, covIDList, catList, false, usePrintfilters);
        if (data.Worksheet.HeaderCount > 0)
        {
          // Set Column using a copy of printable columns
          data.Worksheet.ShowColumns.ResetAll(false);
          if (data.Worksheet.TotalAmounts.BSC > 0)
          {
            data.Worksheet.ShowColumns.BSC = true;
          }
          data.Worksheet.ShowColumns.CombineDeprec = true;
          data.Worksheet.ShowColumns.ACV = true;
          data.Worksheet.ShowColumns.UnitPrice = true;
          if (data.Worksheet.TotalAmounts.Addons > 0)
          {
            data.Worksheet.ShowColumns.Addons = true;
          }
          if (data.Worksheet.TotalAmounts.Taxes > 0)
          {
            data.Worksheet.ShowColumns.Taxes = true;
          }

          // TotalsOnly, with lines, line numbers, subtotals and level headers off, reduces the
          // output to the totals.
          printingSection = new PTPrintWorksheetReport(data.Worksheet, printingSection, false, true, true, false, false, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Info.PTBenefitsWithinCoverage)
          {
            ShowLevelHeader = false, ShowLines = false, ShowLineNumbers = false, ShowSubtotals = false, ShowDoubleTotalLine = true, TotalsOnly = true
          }.GetSection();
          mainSection.Add(printingSection);
          mainSection.Height = printingSection.Height;
        }
        return mainSection;
      }

      /// <summary>
      /// Prints the items of one coverage, grouped by sublimit, with subtotals, wider descriptions
      /// and a 9-point font. Recoverable depreciation can be zeroed and restored around the run, as
      /// in the grouping print.
      /// </summary>
      public static Section PrintPTItemsByCoverage([NotNull] PTInfo ptInfo, [NotNull] Section baseSection, int covID, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printLineNumbers, bool excludeRecDeprec, bool usePrintfilters, [CanBeNull] EstData estData)
      {
        List<double> savedRecDeprec = null;
        if (excludeRecDeprec)
        {
          savedRecDeprec = ResetAllRecDeprec(ptInfo);
        }

        // create resturn section
        var mainSection = (Section)baseSection.Copy();
        mainSection.ClearChildren();
        mainSection.Height = 0;
        mainSection.Name = "PT_ITEMS_BY_COVERAGE";
        
        // create temporary section to save the worksheet 

        var printingSection = new Section();
        printingSection.Width = baseSection.Width;
        printingSection.Top = 0;
        printingSection.Height = 0;
        printingSection.Name = "WORKSHEET";

        var covIDList = new CoverageIDList { covID };
        const bool combineDeprec = true;
        // All groups, with benefits shown and the caller's note options. Descriptions are not
        // printed as notes and no per-act spacing is added.
        var data = CurrentWorksheetReport(ptInfo, covIDList, true, printNotes, printSystemNotes, printInternalNotes, false, false, usePrintfilters);
        if (data.Worksheet.HeaderCount > 0)
        {
          // Set Column using a copy of printable columns
          data.Worksheet.ShowColumns.ResetAll(false);
          if (combineDeprec)
          {
            data.Worksheet.ShowColumns.CombineDeprec = true;
          }
          data.Worksheet.ShowColumns.EstimateAmount = true;
          data.Worksheet.ShowColumns.ACV = true;
          data.Worksheet.ShowColumns.UnitPrice = true;
          // The extras column appears only when the worksheet's TotalExtras is above zero.
          if (data.Worksheet.TotalAmounts.TotalExtras > 0)
          {
            data.Worksheet.ShowColumns.Extras = true;
          }
          var printWorksheet = new PTPrintWorksheetReport(data.Worksheet, printingSection, false, false, false, true, true, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Info.PTBenefitsWithinCoverage)
          {
            GroupSectionBySublimit = true,
            DescWidth = 1.4f
          };
          // QtyWidth is reduced and the widths recalculated after DescWidth is set, so the new
          // widths take effect before layout.
          printWorksheet.QtyWidth -= 0.15f; // The subcovs need a little more room, the desc width seems to do the trick nicely, the qty needs to shrink to accomodate.
          printWorksheet.RecalulateWidths();
          printWorksheet.ShowLevelHeader = true;
          printWorksheet.ShowLines = false;
          printWorksheet.ShowLineNumbers = printLineNumbers;
          printWorksheet.PrintPriceNoteAsACV = true;
          printWorksheet.LessIndent = true;
          printWorksheet.ShowSubtotals = true;
          printWorksheet.ShowDoubleTotalLine = false;
          printWorksheet.AddRoomTitleToSubtotal = true;
          printWorksheet.DoubleWidthSubtotal = true;
          printWorksheet.ForceFontSize = 9.0f;
          printWorksheet.FullLengthHeaderDescription = true;
          printWorksheet.BlankLineBeforeSubtotal = true;
          printWorksheet.BoldLineNumber = true;
          printWorksheet.AddSpacingBetweenLineItems = true;
          printWorksheet.ExtraSpaceAfterSubtotal = true;
          // If Combine depr is true and there is no RCV depr to show the Est Remain subTotal is broken by the blank rcv depr Line
          printWorksheet.ExcludeExtraDepreciationInfo = true;
          printWorksheet.EstData = estData;

          printingSection = printWorksheet.GetSection();
          mainSection.Add(printingSection);
          mainSection.Height = printingSection.Height;
        }
        if (savedRecDeprec != null)
          ResetAllRecDeprec(ptInfo, savedRecDeprec);
        return mainSection;
      }


      /// <summary>
      /// Prints the supplement details for every coverage in one block under a single title. Under
      /// profile code "6F" it uses the replacement-cost printer with every note option on and an
      /// asterisk on the title. Otherwise it uses the plain printer with the note options off.
      /// </summary>
      public static Section PrintPTSuppDetailsStandAlone([NotNull] PTInfo ptInfo, Section baseSection, bool excludeRecDeprec)
      {
        bool forceRCVShare = ptInfo.EstData.Xm8State.ProfileCode == "6F";
        bool isZenteLix = ptInfo.EstData.Info.ProfileCode == "71";

        List<double> savedRecDeprec = null;
        if (excludeRecDeprec)
        {
          savedRecDeprec = ResetAllRecDeprec(ptInfo);
        }

        var mainSection = (Section)baseSection.Copy();
        mainSection.ClearChildren();
        mainSection.Name = "SUPPLEMENTAL_DETAILS";

        var title = new TextToken();
        title.Font = _titleFont;
        title.Width = mainSection.Width;
        title.Alignment = TextAlign.Left;
        title.Left = 0;
        title.Top = 0;
        title.CurrentValue = Ixrerio.Data.Res.RS.PTD_SUP_DET;
        if (forceRCVShare)
        {
          title.CurrentValue += "*";
        }
        mainSection.Add(title);

        var covIDList = new CoverageIDList();
        covIDList.SetAllCoverages(ptInfo.EstData);
        PTDiffs diff;
        Section suppDetails;
        if (forceRCVShare)
        {
          diff = PTInfo.GetListOfDifferences(ptInfo.PaymentTracker, ptInfo, covIDList, true, true, true, true);
          PTPrintSuppDetailsWithRCV printsd = new PTPrintSuppDetailsWithRCV { AlignHeaderTokensRight = true, ChangeACVChangesToChanges = true, RemoveACVPmtFromNetChangeLabel = true};
          suppDetails = printsd.GenerateSection(diff, 0, baseSection.Left, baseSection.Width, false, isZenteLix);
        }
        else
        {
          diff = PTInfo.GetListOfDifferences(ptInfo.PaymentTracker, ptInfo, covIDList, true, false, false, false);
          suppDetails = PTPrintSuppDetails.GenerateSection(diff, 0, baseSection.Left, baseSection.Width, false, isZenteLix );
        }
        suppDetails.Top = title.Height + .25f;
        mainSection.Add(suppDetails);
        if (savedRecDeprec != null)
          ResetAllRecDeprec(ptInfo, savedRecDeprec);
        return mainSection;
      }

      /// <summary>
      /// Prints the supplement details one coverage at a time. Each main coverage is followed by
      /// its additional coverages, and each coverage with differences gets its own section. When
      /// more than one coverage printed, a grand-total section follows.
      /// </summary>
      public static Section PrintPTSuppDetailsStandAloneByCov([NotNull] PTInfo ptInfo, Section baseSection, bool excludeRecDeprec)
      {
        List<double> savedRecDeprec = null;
        if (excludeRecDeprec)
        {
          savedRecDeprec = ResetAllRecDeprec(ptInfo);
        }

        var mainSection = (Section)baseSection.Copy();
        mainSection.ClearChildren();
        mainSection.Name = "SUPPLEMENTAL_DETAILS";

        CoverageDoc cov;
        var covsDoc = ptInfo.EstData.Adm.CoverageLossInfo.Coverages;
        CoverageDoc altCov = null;
        // GetFirst with false drives the main-coverage walk. The additional coverages of each main
        // coverage are walked separately, right after it.
        if (covsDoc.GetFirst(false, out cov))
        {
          float bottom = 0;

          var title = new TextToken();
          title.Font = _titleFont;
          title.Width = mainSection.Width;
          title.Alignment = TextAlign.Left;
          title.Left = 0;

          var forceRCVShare = ptInfo.EstData.Xm8State.ProfileCode == "6F";

          // Compute totals
          double grndTotalRCVDiff = 0;
          double grndTotalACVDiff = 0;
          int covCount = 0;

          do
          {
            // The last argument is the 6F share flag; the callee names this parameter isZenteLix and
            // uses it only to add an asterisk to the title.
            GenerateSuppDetailsCovSection(ptInfo, baseSection, mainSection, cov, ref grndTotalRCVDiff, ref grndTotalACVDiff, ref covCount, ref bottom, title, forceRCVShare);

            var id = cov.ID;
            var ok = covsDoc.GetFirstAdditionalCoverage(id, out altCov);
            if (ok)
              do
              {
                GenerateSuppDetailsCovSection(ptInfo, baseSection, mainSection, altCov, ref grndTotalRCVDiff, ref grndTotalACVDiff, ref covCount, ref bottom, title, forceRCVShare);
              } while (covsDoc.GetNextAdditionalCoverage(id, ref altCov));
          } while (covsDoc.GetNext(false, ref cov));

          // A single coverage section already shows its own totals, so the grand total is added
          // only for two or more.
          if (covCount > 1)
          {
            var printerForSubtotals = new PTPrintSuppDetailsWithRCV { AlignHeaderTokensRight = true, ChangeACVChangesToChanges = true, RemoveACVPmtFromNetChangeLabel = true, ShowQtyColumn = true, IndentSubtotalLines = true};
            var sectionForTotals = printerForSubtotals.GenerateTotalsSection(mainSection.Left, mainSection.Width, 0, grndTotalRCVDiff, grndTotalACVDiff);
            // Insert the totals into a "ground total" bucket
            sectionForTotals.Top = bottom + 0.25f;
            mainSection.Add(sectionForTotals);
          }
        }
        if (savedRecDeprec != null)
          ResetAllRecDeprec(ptInfo, savedRecDeprec);
        return mainSection;
      }

      /// <summary>
      /// Adds a section for one coverage when its difference list is not empty. It adds that
      /// coverage's replacement-cost and ACV totals to the running totals, counts it, and moves
      /// bottom down by the section's content height.
      /// </summary>
      private static void GenerateSuppDetailsCovSection(PTInfo ptInfo, Section baseSection, Section suppDetails, CoverageDoc cov, ref double totalRcvDiff, ref double totalAcvDiff, ref int covCount, ref float bottom, TextToken title, bool isZenteLix)
      {
        var covsToFilter = new CoverageIDList { cov.ID };
        var diff = PTInfo.GetListOfDifferences(ptInfo.PaymentTracker, ptInfo, covsToFilter, true, true, true, true);
        if (diff.ContainsDifferences())
        {
          totalRcvDiff += diff.TotalRCV;
          totalAcvDiff += diff.TotalACV;
          covCount += 1;

          var sec = new Section();
          sec.Left = baseSection.Left;
          sec.Width = baseSection.Width;
          sec.Top = bottom;
          sec.Name = "SUPP_DETAILS_COV";
          sec.DataPath = "CUSTOM";
          sec.PageBreakBefore = true;
          var covName = cov.Name;
          covName = ptInfo.EstData.Translator.CoverageDescToDisplay(covName);
          title.CurrentValue = Ixrerio.Data.Res.RS.PTD_SUP_DET_COV(covName);
          if (isZenteLix)
          {
            title.CurrentValue += "*";
          }
          // The shared title token is retitled for each coverage and copied into the section, so
          // every section keeps its own title.
          sec.Add(title.Copy());
          PTPrintSuppDetailsWithRCV printsd = new PTPrintSuppDetailsWithRCV { AlignHeaderTokensRight = true, ChangeACVChangesToChanges = true, RemoveACVPmtFromNetChangeLabel = true, ShowQtyColumn = true, IndentSubtotalLines = true, CoverageToAppendToNetChangeLabel = covName};
          var suppDetails2 = printsd.GenerateSection(diff, 0, sec.Left, sec.Width,  false, ptInfo.EstData.Info.ProfileCode == "71");
          suppDetails2.Top = title.Height + .25f;
          sec.Add(suppDetails2);
          suppDetails.Add(sec);
          // The next coverage section starts at the running bottom. Each section also carries a
          // page break before it.
          bottom += Section.TotalHeight(sec.Children);
        }
      }

    /// <summary>
    /// Prints the summary and then the current worksheet for the coverage chosen by the current
    /// tracker coverage. The worksheet walks every header (group -1) with the selected categories
    /// and the print-setting note options.
    /// </summary>
    public static Section PrintPTReportWorksheet([NotNull] PTInfo ptInfo, [NotNull] Section baseSection)  // NOTE!: This is "Print historical worksheet payment tracker" NOT "Test Payment Tracker Worksheet"
    {
      // create resturn section
      var mainSection = (Section)baseSection.Copy();
      mainSection.Children.Clear();
      mainSection.Name = "WORKSHEET_AND_SUMMARY";

      var summarySection = new Section();
      summarySection.Width = baseSection.Width;
      summarySection.Top = 0;
      summarySection.Name = "SUMMARY";
      // Build cov list.
      CoverageIDList covIDList = GetCovIDListFromCurrPTCov(ptInfo.EstData);
      var printSettings = ptInfo.EstData.Setting.PrintOpts;
      KeyList catList = null;
      if (!ptInfo.EstData.ShouldAllCategoriesPrint())
      {
        catList = ptInfo.EstData.Setting.PrintCategories.GetCategoriesSelected();
      }
      // Group -1 walks every header without the skipped-group notes pass. Print filters stay off.
      var data = CurrentWorksheetReport(ptInfo, covIDList, catList, -1, true, printSettings.PTIncludeLINotes, printSettings.PTIncludeSystemNotes, printSettings.PTIncludeInternalNotes, false);
      // Profile code "68" builds its summary from ptInfo through PTPrintSummaryTravelers. Every
      // other profile prints the summary amounts gathered for the worksheet.
      if (ptInfo.EstData.Info.ProfileCode.Equals("68"))
      {
        var printSummary = new PTPrintSummaryTravelers(ptInfo, summarySection);
        summarySection = printSummary.GetSection();
      }
      else
      {
        var printSummary = new PTPrintSummary(data.SummaryAmounts, summarySection, false){ IsTorsarix = ptInfo.EstData.Info.ProfileCode == "71" };
        summarySection = printSummary.GetSection();
      }
      summarySection.PageBreakAfter = false;
      mainSection.Add(summarySection.Copy());
      // The summary variable is reused. Its top is moved to the summary's bottom before it is
      // handed to the worksheet printer as the base section.
      summarySection.Top = summarySection.Top + summarySection.Height;
      //create next the receipt distribution (Worksheet)
      summarySection.Name = "WORKSHEET";
      var printWorksheet = new PTPrintWorksheetReport(data.Worksheet, summarySection, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Info.PTBenefitsWithinCoverage);
      printWorksheet.ShowLineNumbers = printSettings.PTIncludeLineNumbers;

      // ShowLines reflects the HonorPrintLineItems state, because this path runs with the bypass
      // setting on.
      if (data.ShowLines == null)
        throw new InvalidDataException("_showLines was never assigned");
      printWorksheet.ShowLines = data.ShowLines.Value;

      printWorksheet.DescWidth = 1.7f;
      printWorksheet.RecalulateWidths();

      summarySection = printWorksheet.GetSection();
      summarySection.PageBreakBefore = true; //manipulate pagination so we get our desired results.
      // the break after causes us to get blank page. 
      mainSection.Add(summarySection.Copy());
      return mainSection;
    }

    #endregion
  }
}
