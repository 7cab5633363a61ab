/*
 * Builds payment tracker report data and print sections, and posts new payments into the tracker.
 * Public static entry points fill a PTReportData with project info, summary amounts and worksheet
 * rows. They do this by creating a PTReport over either the live tracker or a payment's stored
 * snapshot, setting its mode fields, and running WorksheetLoop or
 * WorksheetLoopForDisplayByCoverage with a WorksheetParams. Those loops filter headers, items and
 * acts, then write rows, notes, totals and column flags into the PTReportWorksheetData shared with
 * the caller. The Print* methods lay that data out as Section trees. The Post* methods create a
 * payment, update the live worksheet's acts and receipts, store a snapshot, and attach the
 * generated report body.
 */
using Sketch;
using Antlr4.StringTemplate;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Report;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;

namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// Each instance holds the mode flags and output target for one worksheet pass. Every public
    /// method is static and creates a fresh instance for each report it builds, so no state carries
    /// over between reports.
    /// </summary>
    public class PTReport
    {
        /// <summary>
        /// When false, SetShowColumns never turns on the replacement-cost benefit columns:
        /// previously paid, estimated total, paid, estimated remaining, pending and current
        /// payment.
        /// </summary>
        private bool _showRCB = true;
        private IPaymentTrackerDoc _pt;
        /// <summary>
        /// Coverages whose items are reported. Items outside it contribute only their following
        /// unattached notes, and every note lookup in this class is limited to it.
        /// </summary>
        private CoverageIDList _covIDList;
        /// <summary>
        /// Output target shared with the caller's PTReportData. Headers, running totals, the
        /// coverage cache and column flags are all written here by the loops.
        /// </summary>
        private PTReportWorksheetData _worksheetData;
        /// <summary>
        /// Selects the act filter in IsInFilter. 0 applies no payment-based test. A positive value
        /// treats that supplement's acts as the payment's ACV part. A negative value keeps only
        /// acts touched by the current payment.
        /// </summary>
        private int _supplementNum;
        /// <summary>
        /// Set only by ItemsWithEstimatedAmountsRemainingReport. While _supplementNum is 0, it
        /// makes IsInFilter drop acts whose estimated remaining amount is zero.
        /// </summary>
        private bool _estAmountRemainingOnly;
        /// <summary>
        /// When true, SetShowColumns picks the payment-report benefit columns (previously paid,
        /// remaining, current payment) instead of the worksheet ones.
        /// </summary>
        private bool _paymentColumns;
        private PTInfo _ptInfo;
        /// <summary>
        /// A positive value restricts the loops to headers of that group. 0, the default left by
        /// the four-argument constructor, also enables the pass that adds groups holding only
        /// unattached notes. -1 filters nothing and skips that pass.
        /// </summary>
        private int _groupID;
        /// <summary>
        /// Left null until a loop runs; every branch of both loops assigns it. Print methods throw
        /// InvalidDataException when a report comes back without it.
        /// </summary>
        private bool? _showLines;
        /// <summary>
        /// Both fonts are created once in the static constructor and shared by every section that
        /// prints titles and receipt headers.
        /// </summary>
        private static readonly Font _titleFont;
        private static readonly Font _tokenFont;

        /// <summary>
        /// Binds the report to a tracker (live or a payment snapshot), a coverage filter, a group
        /// and the worksheet data object that the loops fill.
        /// </summary>
        internal PTReport(PTInfo ptInfo, IPaymentTrackerDoc pt, CoverageIDList covIDList, int groupID, PTReportWorksheetData worksheetData)
        {
            _ptInfo = ptInfo;
            _pt = pt;
            _covIDList = covIDList;
            _worksheetData = worksheetData;
            _groupID = groupID;
        }

        /// <summary>
        /// Same as the five-argument form, but leaves _groupID at 0. WorksheetLoop treats 0 as all
        /// groups plus the unattached-notes pass for skipped groups.
        /// </summary>
        internal PTReport(PTInfo ptInfo, IPaymentTrackerDoc pt, CoverageIDList covIDList, PTReportWorksheetData worksheetData)
        {
            _ptInfo = ptInfo;
            _pt = pt;
            _covIDList = covIDList;
            _worksheetData = worksheetData;
        }

        static PTReport()
        {
            _titleFont = FontCache.GetFont("Times New Roman", 14, FontStyle.Bold);
            // The generic sans-serif family is only needed for its name. The using block disposes
            // it once the cached font has been obtained.
            using (FontFamily f = FontFamily.GenericSansSerif)
                _tokenFont = FontCache.GetFont(f.Name, 10, FontStyle.Bold);
        }

        /// <summary>
        /// Builds a worksheet report over the live tracker for the given categories. Note flags
        /// stay at their WorksheetParams defaults and _groupID stays 0.
        /// </summary>
        public static PTReportData CurrentWorksheetReport(PTInfo ptInfo, CoverageIDList covIDList, IReadOnlySet<string> catList, bool showRCB, bool usePrintFilters)
        {
            // Summary amounts come from the live tracker, with no payment and the current
            // worksheet amounts, so they reflect the tracker as it stands now.
            IPaymentTrackerDoc pt = ptInfo.EstData.Estimate.PaymentTracker;
            PTReportData data = new PTReportData();
            data._project.FillFromProject(ptInfo.EstData);
            data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);
            PTReport rptGen = new PTReport(ptInfo, pt, covIDList, data._worksheet);
            rptGen._showRCB = showRCB;
            WorksheetParams wkParam = new WorksheetParams();
            wkParam._categoryList = catList;
            wkParam._receiptARCIncludesAllACV = ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
            wkParam._usePrintFilters = usePrintFilters;
            // Bypassing print settings lets WorksheetLoop apply the
            // ExcludeLineItemNotesInPaymentTrackerReport switch. That switch forces every note
            // flag off and sets _showLines to true.
            wkParam._bypassPrintSettings = true;
            rptGen.WorksheetLoop(wkParam);
            // Copies the flag the loop set, so print code can later check that it was assigned
            // before using it.
            data.ShowLines = rptGen._showLines;

            return data;
        }

        /// <summary>
        /// An empty category set means no category filtering. All note options are off and print
        /// filters are not used.
        /// </summary>
        public static PTReportData CurrentWorksheetReport(PTInfo ptInfo, CoverageIDList covIDList, int groupID, bool showRCB)
        {
            return CurrentWorksheetReport(ptInfo, covIDList, new ReadOnlySet<String>(), groupID, showRCB, false, false, false, false);
        }

        /// <summary>
        /// Forwards to the full grouped form with usePrintFilters false.
        /// </summary>
        public static PTReportData CurrentWorksheetReport(PTInfo ptInfo, CoverageIDList covIDList, IReadOnlySet<string> catList, int groupID, bool showRCB, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printDescAsNote)
        {
            return CurrentWorksheetReport(ptInfo, covIDList, catList, groupID, showRCB, printNotes, printSystemNotes, printInternalNotes, printDescAsNote, false);
        }

        /// <summary>
        /// Full form of the grouped worksheet report. The five-argument constructor stores groupID,
        /// so WorksheetLoop restricts output to that group when it is positive.
        /// </summary>
        public static PTReportData CurrentWorksheetReport(PTInfo ptInfo, CoverageIDList covIDList, IReadOnlySet<string> catList, int groupID, bool showRCB, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printDescAsNote, bool usePrintFilters)
        {
            IPaymentTrackerDoc pt = ptInfo.EstData.Estimate.PaymentTracker;
            PTReportData data = new PTReportData();
            data._project.FillFromProject(ptInfo.EstData);
            data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);
            PTReport rptGen = new PTReport(ptInfo, pt, covIDList, groupID, data._worksheet);
            rptGen._showRCB = showRCB;
            WorksheetParams wkParam = new WorksheetParams();
            wkParam._printNotes = printNotes;
            wkParam._printSystemNotes = printSystemNotes;
            wkParam._printInternalNotes = printInternalNotes;
            wkParam._printDescAsNote = printDescAsNote;
            wkParam._categoryList = catList;
            wkParam._receiptARCIncludesAllACV = ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
            wkParam._usePrintFilters = usePrintFilters;
            wkParam._bypassPrintSettings = true;
            rptGen.WorksheetLoop(wkParam);
            data.ShowLines = rptGen._showLines;
            return data;
        }

        /// <summary>
        /// Uses the caller's WorksheetParams as given. Whether notes are suppressed and _showLines
        /// is set depends on the caller's _bypassPrintSettings. The loop may also clear note flags
        /// on the caller's object.
        /// </summary>
        public static PTReportData CurrentWorksheetReport(PTInfo ptInfo, CoverageIDList covIDList, int groupID, bool showRCB, WorksheetParams worksheetParams)
        {
            IPaymentTrackerDoc pt = ptInfo.EstData.Estimate.PaymentTracker;
            PTReportData data = new PTReportData();
            data._project.FillFromProject(ptInfo.EstData);
            data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);
            PTReport rptGen = new PTReport(ptInfo, pt, covIDList, groupID, data._worksheet);
            rptGen._showRCB = showRCB;
            rptGen.WorksheetLoop(worksheetParams);
            data.ShowLines = rptGen._showLines;
            return data;
        }

        /// <summary>
        /// Worksheet report with no category filter. When addSpace is true, a single-space spacer
        /// line follows each act.
        /// </summary>
        public static PTReportData CurrentWorksheetReport(PTInfo ptInfo, CoverageIDList covIDList, bool showRCB, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printDescAsNote, bool addSpace, bool usePrintFilters)
        {
            IPaymentTrackerDoc pt = ptInfo.EstData.Estimate.PaymentTracker;
            PTReportData data = new PTReportData();
            data._project.FillFromProject(ptInfo.EstData);
            data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);
            PTReport rptGen = new PTReport(ptInfo, pt, covIDList, data._worksheet);
            rptGen._showRCB = showRCB;
            WorksheetParams wkParam = new WorksheetParams();
            wkParam._printNotes = printNotes;
            wkParam._printSystemNotes = printSystemNotes;
            wkParam._printInternalNotes = printInternalNotes;
            wkParam._printDescAsNote = printDescAsNote;
            wkParam._addSpaceAfterEachAct = addSpace;
            wkParam._receiptARCIncludesAllACV = ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
            wkParam._usePrintFilters = usePrintFilters;
            wkParam._bypassPrintSettings = true;
            rptGen.WorksheetLoop(wkParam);
            data.ShowLines = rptGen._showLines;
            return data;
        }

        /// <summary>
        /// Worksheet report with quantity remaining and quantity paid columns, and optional marking
        /// of items in the given payment. Print filters and description-as-note are off.
        /// Depreciation is preset to print as one combined column with age, condition and life.
        /// </summary>
        public static PTReportData SFPTWorksheetReport(PTInfo ptInfo, CoverageIDList covIDList, IReadOnlySet<string> catList, 
                                                       bool printNotes, bool printSystemNotes, bool printInternalNotes, 
                                                       bool markItemsInCurrentPayment, int currentPaymentTrackerPayment)
        {
            IPaymentTrackerDoc pt = ptInfo.EstData.Estimate.PaymentTracker;
            PTReportData data = new PTReportData();
            data._project.FillFromProject(ptInfo.EstData);
            data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);
            // -1 disables both the group filter and the skipped-group notes pass in WorksheetLoop.
            PTReport rptGen = new PTReport(ptInfo, pt, covIDList, -1/*No groupID*/, data._worksheet);
            rptGen._showRCB = true;
            WorksheetParams wkParam = new WorksheetParams();
            wkParam._printNotes = printNotes;
            wkParam._printSystemNotes = printSystemNotes;
            wkParam._printInternalNotes = printInternalNotes;
            wkParam._printDescAsNote = false;
            wkParam._categoryList = catList;
            wkParam._receiptARCIncludesAllACV = ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
            wkParam._usePrintFilters = false;
            wkParam._bypassPrintSettings = true;
            wkParam._showQtyRemaining = true;
            wkParam._showQtyPaid = true;
            wkParam._markCurrentPayment = markItemsInCurrentPayment;
            wkParam._currentPayment = currentPaymentTrackerPayment;
            // These column flags are preset before the loop. SetShowColumns only ever turns flags
            // on, so it adds to them but never clears them.
            data.Worksheet.ShowColumns.NonRecDeprec = false;
            data.Worksheet.ShowColumns.RecDeprec = false;
            data.Worksheet.ShowColumns.CombineDeprec = true;
            data.Worksheet.ShowColumns.AgeCondLife = true;

            rptGen.WorksheetLoop(wkParam);
            data.ShowLines = rptGen._showLines;
            return data;
        }

        /// <summary>
        /// Convenience form with no receipt filter: receipt filtering off and receiptID -1.
        /// </summary>
        private static PTReportData PaymentDetailsReport(PTInfo ptInfo, IPTPaymentDoc payment, CoverageIDList covIDList, bool includeACV, WorksheetAmounts wsAmounts)
        {
            return PaymentDetailsReport(ptInfo, payment, false, -1, covIDList, includeACV, wsAmounts);
        }

        /// <summary>
        /// Builds the detail data for one payment from its stored snapshot rather than the live
        /// tracker. When FillFrom returns false, the result carries only project and summary data
        /// and has no payment list.
        /// </summary>
        private static PTReportData PaymentDetailsReport(PTInfo ptInfo, IPTPaymentDoc payment, bool filterByReceipt, int receiptID, CoverageIDList covIDList, bool includeACV, WorksheetAmounts wsAmounts)
        {
            PTReportData data = new PTReportData();
            data._project.FillFromProject(ptInfo.EstData);
            // Summary amounts are taken from the payment's snapshot, the payment itself and the
            // supplied per-payment worksheet amounts.
            data._summaryAmounts.FillFromPaymentTracker(payment.PaymentTrackerSnapShot, ptInfo, covIDList, payment, wsAmounts);
            PTReportPaymentData d = new PTReportPaymentData();

            if (d.FillFrom(ptInfo, payment, covIDList, includeACV, true))
            {
                PTReport rptGen = new PTReport(ptInfo, payment.PaymentTrackerSnapShot, covIDList, d.Worksheet);
                rptGen._paymentColumns = true;
                // Sets the act filter mode. ACV above zero with a positive supplement number keeps
                // that supplement's acts. ACV above zero without a supplement number leaves 0, so
                // there is no payment filter. ACV zero or below gives -1. For example, ACVAmount 0
                // with SupplementNum 3 gives -1.
                if (SysMath.CompareDoubles(payment.ACVAmount, 0) > 0)
                {
                    if (payment.SupplementNum > 0)
                        rptGen._supplementNum = payment.SupplementNum;
                }
                else
                    rptGen._supplementNum = -1;
                WorksheetParams wkParam = new WorksheetParams();
                // With receipt filtering on, the loop keeps only acts that pass IsInReceiptFilter
                // for this receipt or its group.
                if (filterByReceipt)
                {
                    wkParam._filterByReceipt = true;
                    wkParam._receiptID = receiptID;
                }

                string desc;
                // PrintSupp makes IsInFilter keep this supplement's acts outright. Deferred makes
                // ProcessItemAct compute quantity remaining, just as _showQtyRemaining would.
                PTPayTypeFlags flags = PTInfo.GetPaymentFlags(ptInfo, covIDList, payment, out desc);
                if ((flags & PTPayTypeFlags.PrintSupp) > 0)
                    wkParam._includeACVOnly = true;

                if ((flags & PTPayTypeFlags.Deferred) > 0)
                    wkParam._deferredPayment = true;

                wkParam._receiptARCIncludesAllACV = ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
                // For payment details, the note options come from the project's print settings
                // rather than from parameters.
                wkParam._printNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLINotes;
                wkParam._printInternalNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeInternalNotes;
                wkParam._printSystemNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeSystemNotes;
                wkParam._bypassPrintSettings = true;

                // Profile code "72" uses the flat header-by-header layout. Every other profile
                // regroups rows by grouping name and then coverage.
                if (ptInfo.EstData.Estimate.Info.ProfileCode == "72")
                {
                    rptGen.WorksheetLoop(wkParam); 
                }
                else
                {
                    rptGen.WorksheetLoopForDisplayByCoverage(wkParam); 
                }

                data.ShowLines = rptGen._showLines;
                // The single payment entry is exposed through _payments, so print code reads it as
                // PaymentList[0].
                PTReportPaymentListData list = new PTReportPaymentListData();
                list._list.Add(d);
                data._payments = list;
            }

            return data;
        }

        /// <summary>
        /// Maps item RefIDs to how each item takes part in the most recent non-voided payment,
        /// judged from that payment's snapshot. Example: the last payment has ACVAmount 500 and
        /// SupplementNum 2. An item whose act has SupplementNum 2 and RCBCurrentPayment 40 maps to
        /// ACVandRCB.
        /// </summary>
        private static Dictionary<int, PTItemCurrentPaymentType> GetCurrentPaymentItems(PTInfo ptInfo, CoverageIDList covIDList)
        {
            Dictionary<int, PTItemCurrentPaymentType> currentPaymentItems = new Dictionary<int, PTItemCurrentPaymentType>();
            // The result is empty when there are no payments or every payment is voided.
            IPTPaymentDoc lastPayment = ptInfo.PaymentTracker.Payments.Items.LastOrDefault(pmt => !pmt.Voided);

            if (lastPayment != null)
            {
                const int noSupplementPurposedPayment = -1;

                // Uses the same convention as _supplementNum: -1 marks a payment with no ACV part.
                // A payment with ACV keeps its supplement number, which may be 0.
                int paymentSupplementNum = lastPayment.ACVAmount > 0 ? lastPayment.SupplementNum : noSupplementPurposedPayment;

                PTReportPaymentData ptReportData = new PTReportPaymentData();

                if (ptReportData.FillFrom(ptInfo, lastPayment, covIDList, true, true))
                {
                    PTReport rptGen = new PTReport(ptInfo, lastPayment.PaymentTrackerSnapShot, covIDList, ptReportData.Worksheet);
                    rptGen._paymentColumns = true;

                    if (rptGen._pt != null)
                    {
                        foreach (IPTHeaderDoc header in rptGen._pt.Worksheet.Items)
                        {
                            PTReportWorksheetHeaderData d = new PTReportWorksheetHeaderData();
                            d._desc = header.Name;

                            foreach (IPTItemDoc item in header.Items)
                            {
                                if (item == null)
                                    continue;

                                PTItemCurrentPaymentType currentPaymentType = PTItemCurrentPaymentType.None;

                                foreach (IPTItemActDoc itemAct in item.Items)
                                {
                                    if (itemAct == null)
                                        continue;

                                    // Positive supplement: an act adds ACV when it belongs to that
                                    // supplement, and adds RCB when it carries a positive current
                                    // payment.
                                    if (paymentSupplementNum > 0)
                                    {
                                        if (itemAct.SupplementNum == paymentSupplementNum)
                                            currentPaymentType |= PTItemCurrentPaymentType.ACV;

                                        if (itemAct.RCBCurrentPayment > 0)
                                            currentPaymentType |= PTItemCurrentPaymentType.RCB;
                                    }
                                    else if (paymentSupplementNum < 0)
                                    {
                                        // No ACV part: only RCB is flagged, for any nonzero
                                        // current payment, positive or negative.
                                        if (SysMath.CompareDoubles(itemAct.RCBCurrentPayment, 0) != 0)
                                            currentPaymentType |= PTItemCurrentPaymentType.RCB;
                                    }
                                    else
                                    {
                                        // Supplement 0 with ACV: each act sets the type to ACV,
                                        // then adds RCB when its current payment is positive.
                                        currentPaymentType = PTItemCurrentPaymentType.ACV;

                                        if (itemAct.RCBCurrentPayment > 0)
                                            currentPaymentType |= PTItemCurrentPaymentType.RCB;
                                    }
                                }

                                // Deleted items are left out, and items with no flagged act get no
                                // entry.
                                if (currentPaymentType != PTItemCurrentPaymentType.None && !item.Deleted())
                                    currentPaymentItems.Add(item.RefID, currentPaymentType);
                            }
                        }
                    }
                }
            }

            return currentPaymentItems;
        }

        /// <summary>
        /// Lists every non-voided ACV/RC-deferred payment with a nonzero deferred amount, each
        /// built from its own snapshot. The summary is then replaced with the one for the last such
        /// payment.
        /// </summary>
        public static PTReportData HistoryOfDeferredPayments(PTInfo ptInfo, CoverageIDList covIDList)
        {
            IPaymentTrackerDoc pt = ptInfo.EstData.Estimate.PaymentTracker;
            PTReportData data = new PTReportData();
            data._project.FillFromProject(ptInfo.EstData);
            data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);
            PTReportPaymentListData plList = new PTReportPaymentListData();
            data._payments = plList;
            IPTPaymentDoc deferredPayment = null;
            // payIdx holds the index in the full payment list, skipped payments included. That is
            // the same index other callers pass to GetAmountsForPayment.
            int payIdx = 0;
            int listIdx = 0;

            foreach (IPTPaymentDoc payment in pt.Payments.Items)
            {
                bool acvPayment = payment.PaymentType == PTPaymentType.ACV_RCDeferred;

                if (acvPayment && !payment.Voided && SysMath.CompareDoubles(payment.RCDeferredAmount, 0) != 0)
                {
                    PTReportPaymentData paymentData = new PTReportPaymentData();

                    if (paymentData.FillFrom(ptInfo, payment, covIDList, false, true))
                    {
                        PTReport rptGen = new PTReport(ptInfo, payment.PaymentTrackerSnapShot, covIDList, paymentData.Worksheet);
                        rptGen._paymentColumns = true;
                        // -1 keeps only acts with a current payment, or with an ARC that differs
                        // from ARCAtLastPayment.
                        rptGen._supplementNum = -1;
                        WorksheetParams wkParam = new WorksheetParams();
                        wkParam._receiptARCIncludesAllACV = ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
                        wkParam._printNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLINotes;
                        wkParam._printSystemNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeSystemNotes;
                        wkParam._printInternalNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeInternalNotes;
                        wkParam._bypassPrintSettings = true;
                        rptGen.WorksheetLoop(wkParam);
                        data.ShowLines = rptGen._showLines;
                        plList._list.Add(paymentData);
                        deferredPayment = payment;
                        payIdx = listIdx;
                    }
                }

                listIdx++;
            }

            // Replaces the live-tracker summary with the last listed payment's summary. When no
            // payment matched, or its amounts are missing, the live summary stays.
            if (deferredPayment != null)
            {
                WorksheetAmounts a = ptInfo.Amounts.WSAmounts.GetAmountsForPayment(payIdx);
                if (a != null)
                    data._summaryAmounts.FillFromPaymentTracker(deferredPayment.PaymentTrackerSnapShot, ptInfo, covIDList, deferredPayment, a);
            }

            plList.UnionPaymentColumns();
            return data;
        }

        /// <summary>
        /// covIDList holds one entry per payment in list order, empty for payments that don't
        /// qualify, because entries are matched to payments by position. The summary uses the union
        /// of all entries.
        /// </summary>
        private static PTReportData HistoryOfSupplementPayments(PTInfo ptInfo, IList<CoverageIDList> covIDList)
        {
            IPaymentTrackerDoc pt = ptInfo.EstData.Estimate.PaymentTracker;
            CoverageIDList rptCovIDList = new CoverageIDList();

            foreach (CoverageIDList covs in covIDList)
                rptCovIDList.AddRange(covs);

            PTReportData data = new PTReportData();
            data._project.FillFromProject(ptInfo.EstData);
            data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, rptCovIDList, null, ptInfo.Amounts.WSAmounts);
            PTReportPaymentListData plList = new PTReportPaymentListData();
            data._payments = plList;
            IPTPaymentDoc supplementPayment = null;
            int payIdx = 0;
            int listIdx = 0;

            foreach (IPTPaymentDoc payment in pt.Payments.Items)
            {
                // This is the same test PrintPTHistSuppPayments uses when it builds the coverage
                // lists and supplement sections, which keeps those lists aligned with this one.
                if (payment.PaymentType == PTPaymentType.ACV_RCDeferred && !payment.Voided && SysMath.CompareDoubles(payment.ACVAmount, 0) != 0 && payment.SupplementNum > 0)
                {
                    PTReportPaymentData paymentData = new PTReportPaymentData();

                    // Passes false as FillFrom's last argument, which
                    // PrintPTApprovedOverridesReport labels printInDepthReport; the other FillFrom
                    // calls here pass true.
                    if (paymentData.FillFrom(ptInfo, payment, covIDList[listIdx], true, false))
                    {
                        PTReport rptGen = new PTReport(ptInfo, payment.PaymentTrackerSnapShot, covIDList[listIdx], paymentData.Worksheet);
                        rptGen._paymentColumns = true;
                        // With _supplementNum set, _includeACVOnly true and _suppOnly true,
                        // IsInFilter keeps acts of this supplement and drops every other act.
                        rptGen._supplementNum = payment.SupplementNum;
                        WorksheetParams wkParam = new WorksheetParams();
                        wkParam._includeACVOnly = true;
                        wkParam._printNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLINotes;
                        wkParam._printInternalNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeInternalNotes;
                        wkParam._printSystemNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeSystemNotes;
                        wkParam._bypassPrintSettings = true;
                        wkParam._suppOnly = true;
                        wkParam._receiptARCIncludesAllACV = ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
                        rptGen.WorksheetLoop(wkParam);

                        data.ShowLines = rptGen._showLines;
                        plList._list.Add(paymentData);
                        supplementPayment = payment;
                        payIdx = listIdx;
                    }
                }

                listIdx++;
            }

            if (supplementPayment != null)
            {
                WorksheetAmounts a = ptInfo.Amounts.WSAmounts.GetAmountsForPayment(payIdx);

                if (a != null)
                    data._summaryAmounts.FillFromPaymentTracker(supplementPayment.PaymentTrackerSnapShot, ptInfo, rptCovIDList, supplementPayment, a);
            }

            plList.UnionPaymentColumns();
            return data;
        }
        
        /// <summary>
        /// Worksheet of acts that still have an estimated remaining amount, with quantity remaining
        /// shown. Categories come from the project's print selection when CategorySelect is on;
        /// otherwise no category filter applies.
        /// </summary>
        public static PTReportData ItemsWithEstimatedAmountsRemainingReport(PTInfo ptInfo, CoverageIDList covIDList, bool showRCB)
        {
            IPaymentTrackerDoc pt = ptInfo.EstData.Estimate.PaymentTracker;
            PTReportData data = new PTReportData();

            data._project.FillFromProject(ptInfo.EstData);
            data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);

            PTReport rptGen = new PTReport(ptInfo, pt, covIDList, data._worksheet);

            // Benefit columns are dropped when benefits are tracked within coverage, whatever
            // showRCB says.
            rptGen._showRCB = showRCB && !ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage;
            // Works together with the 0 supplement mode left by the four-argument constructor:
            // IsInFilter drops acts whose estimated remaining is zero.
            rptGen._estAmountRemainingOnly = true;

            WorksheetParams wkParam = new WorksheetParams();
            wkParam._printNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLINotes;
            wkParam._printInternalNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeInternalNotes;
            wkParam._printSystemNotes = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeSystemNotes;
            wkParam._bypassPrintSettings = true;
            wkParam._showQtyRemaining = true;

            if (ptInfo.EstData.Estimate.Setting.PrintCategories.CategorySelect == true)
            {
                wkParam._categoryList = ptInfo.EstData.Estimate.Setting.PrintCategories.SelectedCategories;
            }

            wkParam._receiptARCIncludesAllACV = ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
            rptGen.WorksheetLoop(wkParam);

            data.ShowLines = rptGen._showLines;
            return data;
        }

        /// <summary>
        /// Walks the tracker's headers in order and filters by group, category and coverage. For
        /// each header that gets content it appends one header, with its rows, notes and totals, to
        /// _worksheetData, and it sets _showLines. Unattached group notes are inserted before each
        /// header. Groups with no header get theirs from the skipped-groups pass.
        /// </summary>
        private void WorksheetLoop(WorksheetParams workParams)
        {
            IPTWorksheetDoc wksheet = _pt.Worksheet;

            // Expands a receipt ID to the IDs of its group. When none come back, the single ID is
            // used, so for example -1 gives [-1].
            List<int> recIDs = PTInfo.GetGroupRecIDsFromRecID(_pt, workParams._receiptID);

            if (recIDs == null)
            {
                recIDs = new List<int>();
                recIDs.Add(workParams._receiptID);
            }

            // The note switch only applies when print settings are bypassed. In that case all
            // three note flags in workParams are cleared, and the caller sees this too because the
            // object is shared.
            if (workParams._bypassPrintSettings)
            {
                if(_ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ExcludeLineItemNotesInPaymentTrackerReport))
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

            // Group IDs from the estimate. The skipped-groups pass walks this list between the
            // previous header's group and the current header's group.
            List<int> groupIDs = _ptInfo.EstData.GetGroupIDs(null);
            // 0 means no header has been printed yet. The skipped-groups pass then starts at the
            // first group in the list.
            int prevGrpID = 0;
            // Unattached notes are printed only for room-type trackers. When grouping by coverage,
            // each header re-decides this from its first item's coverage.
            bool printUnattachedNotes = workParams._printNotes && _pt.Type == PaymentTrackerType.ByRoom;
            // Stays true only if no header passed the group filter. The trailing block then prints
            // the requested group's own notes.
            bool printAllGroups = true;

            foreach (IPTHeaderDoc header in wksheet.Items)
            {
                PTReportWorksheetHeaderData headerData = new PTReportWorksheetHeaderData();
                headerData._desc = header.Name;
                IPTItemDoc firstItem = header.Items.FirstOrDefault();

                // Headers with no items are skipped entirely and do not advance prevGrpID.
                if (firstItem != null)
                {
                    if (_pt.GroupByCoverage)
                        printUnattachedNotes = workParams._printNotes && _pt.GetGroupingTypeFromCoverageID(firstItem.CoverageID) == PaymentTrackerType.ByRoom;

                    int groupID = _groupID;
                    
                    // With a positive _groupID, headers of other groups are skipped. Otherwise the
                    // group comes from the first item, through the labor-minimum virtualizor.
                    if (_groupID > 0)
                    {
                        if (_ptInfo.GetHeaderGroupID(header) != _groupID)
                            continue;
                    }
                    else
                    {
                        groupID = _ptInfo.LaborMinimumVirtualizor.GetGroupingIDForItem(firstItem);
                    }

                    printAllGroups = false;

                    // The labor-minimum group gets no unattached notes. Before this header's
                    // notes, groups lying between the previous header and this one that hold only
                    // unattached notes get their own headers. That pass is skipped when _groupID
                    // is nonzero or this is the root group.
                    if (printUnattachedNotes && groupID != _ptInfo.LaborMinimumVirtualizor.LaborMinimumGroupId)
                    {
                        if (_groupID == 0 && groupID != _ptInfo.EstData.Estimate.RootGroup.ID)
                            ProcessSkippedGroupsForUnattachedNotes(workParams, groupIDs, prevGrpID, groupID, false);

                        AddUnattachedNotes(headerData, workParams, groupID);
                    }

                    // firstItem is reused as the loop variable for the category test.
                    foreach (IPTItemDoc item in header.Items)
                    {
                        firstItem = item;

                        // A null or empty category list lets every item through. Otherwise items
                        // whose Cat is not in the list are skipped; for example, a list of {A, B}
                        // skips an item in category C.
                        if (workParams._categoryList != null && workParams._categoryList.Count() != 0 && Enumerable.Contains(workParams._categoryList, firstItem.Cat) == false)
                            continue;

                        ProcessWorksheetItem(_worksheetData, workParams, recIDs, headerData, item);
                    }

                    // Only headers that gained rows or notes are kept, and their totals are added
                    // to the worksheet totals.
                    if (headerData.ItemCount > 0)
                    {
                        _worksheetData._headers.Add(headerData);
                        _worksheetData._amounts = _worksheetData._amounts.Add(headerData._amounts);
                    }

                    // Remembered so the next header's skipped-groups pass starts after this group.
                    prevGrpID = groupID;
                }
            }

                // This check sits after the header loop, so the trailing handling runs once.
                if (printUnattachedNotes)
                {
                    // Ends the skipped-groups pass at the last group ID, including that ID only
                    // when it isn't the group just printed. This way trailing note-only groups are
                    // still emitted. Example: groupIDs [4, 6, 8] with prevGrpID 4 processes 6 and
                    // 8.
                    if (_groupID == 0)
                    {
                        int grpID = groupIDs[groupIDs.Count - 1];
                        ProcessSkippedGroupsForUnattachedNotes(workParams, groupIDs, prevGrpID, grpID, prevGrpID != grpID);
                    }
                    else if (printAllGroups)
                    {
                        // Nothing matched the requested group, so its header is printed with only
                        // its unattached notes, when that group exists.
                        IGroupingDoc g = null;
                        if (_ptInfo.EstData.Estimate.Get(_groupID, out g) && g != null)
                            AddHeaderWithUnattachedNotes(workParams, g);
                    }
                }
                else if (printUnattachedNotes && _groupID != 0 && groupIDs.Count > 0)
                {
                    IGroupingDoc g = null;
                    if (_ptInfo.EstData.Estimate.Get(_groupID, out g) && g != null)
                        AddHeaderWithUnattachedNotes(workParams, g);
                }
        }

        /// <summary>
        /// Applies the same filtering as WorksheetLoop, but collects rows first, by grouping name
        /// and coverage. It then emits a grouping-name header followed by one header for each
        /// coverage that has rows.
        /// </summary>
        private void WorksheetLoopForDisplayByCoverage(WorksheetParams workParams)
        {
            IPTWorksheetDoc wksheet = _pt.Worksheet;
            List<int> recIDs = PTInfo.GetGroupRecIDsFromRecID(_pt, workParams._receiptID);

            if (recIDs == null)
            {
                recIDs = new List<int>();
                recIDs.Add(workParams._receiptID);
            }

            if (workParams._bypassPrintSettings)
            {
                if(_ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ExcludeLineItemNotesInPaymentTrackerReport))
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

            List<int> groupIDs = _ptInfo.EstData.GetGroupIDs(null);

            bool printUnattachedNotes = workParams._printNotes && _pt.Type == PaymentTrackerType.ByRoom;

            // Keys are header names, so headers that share a name merge into one grouping.
            Dictionary<string, Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>> groupingToCoverageDictionary = GetGroupingToCoverageDictionary(wksheet, workParams, recIDs, groupIDs, printUnattachedNotes);
            
            // When nothing was collected, the requested group may still print its unattached notes
            // under its own header.
            if(groupingToCoverageDictionary.Keys.Count > 0)
            {
                foreach(string groupName in groupingToCoverageDictionary.Keys)
                {
                    PTReportWorksheetHeaderData groupNameHeaderData = new PTReportWorksheetHeaderData();
                    groupNameHeaderData._desc = groupName;
                    groupNameHeaderData._type = PTReportWorksheetHeaderData.PTReportWorksheetHeaderType.GroupingName;

                    Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>> coveragetoItemsDictionary;

                    if(groupingToCoverageDictionary.TryGetValue(groupName, out coveragetoItemsDictionary))
                    {
                        PrintByCoverage(coveragetoItemsDictionary, workParams, groupNameHeaderData);
                    }
                }
            }
            else if(printUnattachedNotes && groupIDs.Count > 0)
            {
                IGroupingDoc g = null;
                if (_ptInfo.EstData.Estimate.Get(_groupID, out g) && g != null)
                    AddHeaderWithUnattachedNotes(workParams, g);
            }
        }

        /// <summary>
        /// Emits one coverage header per coverage that ends up with rows. The grouping-name header
        /// is added just before the first of them, so a grouping with no printable coverage leaves
        /// nothing behind.
        /// </summary>
        private void PrintByCoverage(Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>> coveragetoItemsDictionary, WorksheetParams workParams, PTReportWorksheetHeaderData groupNameHeaderData)
        {
            bool groupNameIsPrinted = false;

            foreach (int covID in coveragetoItemsDictionary.Keys)
            {
                PTReportWorksheetHeaderData coverageHeaderData = new PTReportWorksheetHeaderData();                
                // Coverage names print in upper case, using the name returned for the coverage ID.
                coverageHeaderData._desc = _ptInfo.EstData.GetCovNameFromID(covID, false).ToUpper();
                coverageHeaderData._type = PTReportWorksheetHeaderData.PTReportWorksheetHeaderType.Coverage;

                List<PTPaymentReportForDisplayByCoverageItem> items;

                if (coveragetoItemsDictionary.TryGetValue(covID, out items))
                {
                    foreach (PTPaymentReportForDisplayByCoverageItem item in items)
                    {
                        // LineNumber is only filled in description-as-note mode. In that mode the
                        // description prints first as a numbered note, and ProcessItemAct leaves
                        // the row's own description empty.
                        if (!item.IsNote)
                        {
                            if (!string.IsNullOrEmpty(item.LineNumber))
                            {
                                ProcessItemNote(item.Description, item.IsDeleted, item.IsDirectReplacement, false, coverageHeaderData, item.LineNumber, false);
                            }

                            ProcessItemAct(item.ItemDoc, item.ItemActDoc, coverageHeaderData, item.ItemDoc.Unit, item.EstItemDoc, workParams._printDescAsNote, item.PriceNote, workParams);
                        }
                        else
                        {
                            ProcessItemNote(item.Description, item.IsDeleted, item.IsDirectReplacement, false, coverageHeaderData, null, item.IsAttached);
                        }

                        // The spacer is a single-space attached note line with no amounts.
                        if (workParams._addSpaceAfterEachAct)
                        {
                            ProcessItemNote(" ", false, false, false, coverageHeaderData, null, true);
                        }
                    }
                }

                // Coverage totals roll into the worksheet totals only when the coverage header is
                // kept.
                if (coverageHeaderData.ItemCount > 0)
                {
                    if (!groupNameIsPrinted)
                    {
                        _worksheetData._headers.Add(groupNameHeaderData);
                        groupNameIsPrinted = true;
                    }

                    _worksheetData._headers.Add(coverageHeaderData);
                    _worksheetData._amounts = _worksheetData._amounts.Add(coverageHeaderData._amounts);
                }
            }
        }

        /// <summary>
        /// Collects rows and notes for each header into a grouping name → coverage ID → entries
        /// map, applying the same group, category, coverage and print-filter rules as
        /// WorksheetLoop. The printUnattachedNotes parameter is only a starting value; grouping by
        /// coverage can change it for each header.
        /// </summary>
        private Dictionary<string, Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>> GetGroupingToCoverageDictionary(IPTWorksheetDoc worksheet, WorksheetParams workParams, List<int> recIDs, List<int> groupIDs, bool printUnattachedNotes)
        {
            // noGroupID names the 0 value that turns on the skipped-groups pass.
            const int noGroupID = 0;
            bool printAllGroups = true;

            int prevGrpID = 0;
            Dictionary<string, Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>> groupingToCoverageDictionary = new Dictionary<string, Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>>();

            if (worksheet != null)
            {
                foreach (IPTHeaderDoc header in worksheet.Items)
                {
                    IPTItemDoc firstItem = header.Items.FirstOrDefault();

                    if (firstItem != null)
                    {
                        if (_pt.GroupByCoverage)
                            printUnattachedNotes = workParams._printNotes && _pt.GetGroupingTypeFromCoverageID(firstItem.CoverageID) == PaymentTrackerType.ByRoom;

                        int groupID = _groupID;

                        if (_groupID > 0)
                        {
                            if (_ptInfo.GetHeaderGroupID(header) != _groupID)
                                continue;
                        }
                        else
                        {
                            groupID = _ptInfo.LaborMinimumVirtualizor.GetGroupingIDForItem(firstItem);
                        }

                        printAllGroups = false;

                        if (printUnattachedNotes && groupID != _ptInfo.LaborMinimumVirtualizor.LaborMinimumGroupId)
                        {
                            if (_groupID == noGroupID && groupID != _ptInfo.EstData.Estimate.RootGroup.ID)
                                ProcessSkippedGroupsForUnattachedNotesForDisplayByCoverage(workParams, groupIDs, prevGrpID, groupID, false, groupingToCoverageDictionary);

                            // Notes go through ProcessNotesForDisplayByCoverage, which files each
                            // one under the note's own coverage ID rather than the header's.
                            AddUnattachedNotesForDisplayByCoverage(workParams, groupID, header.Name, groupingToCoverageDictionary);
                        }

                        foreach (IPTItemDoc item in header.Items)
                        {
                            firstItem = item;
                            if (workParams != null)
                            {
                                // Same category test as WorksheetLoop: a null or empty list lets
                                // every item through.
                                if (workParams._categoryList == null || workParams._categoryList.Count() == 0 || workParams._categoryList.Contains(firstItem.Cat))
                                {
                                    ProcessWorksheetItemForDisplayByCoverage(_worksheetData, workParams, recIDs, item, header.Name, groupingToCoverageDictionary);
                                }
                            }
                        }

                        prevGrpID = groupID;
                    }
                }

                // Trailing pass for groups after the last header, as in WorksheetLoop. When
                // nothing matched a nonzero group, that group's notes are filed under its
                // description.
                if (printUnattachedNotes)
                {
                    if (_groupID == noGroupID)
                    {
                        int grpID = groupIDs[groupIDs.Count - 1];
                        ProcessSkippedGroupsForUnattachedNotesForDisplayByCoverage(workParams, groupIDs, prevGrpID, grpID, prevGrpID != grpID, groupingToCoverageDictionary);
                    }
                    else if (printAllGroups)
                    {
                        IGroupingDoc g = null;
                        if (_ptInfo.EstData.Estimate.Get(_groupID, out g) && g != null)
                            AddUnattachedNotesForDisplayByCoverage(workParams, g.ID, g.Desc, groupingToCoverageDictionary);
                    }
                }
            }

            return groupingToCoverageDictionary;
        }

        /// <summary>
        /// Adds headers for groups that lie between prevGrpID and currGrpID in groupIDs and hold
        /// only unattached notes; processCurrGrp also includes currGrpID. Example: groupIDs [3, 5,
        /// 7, 9] with prevGrpID 3 and currGrpID 9 visits 5 and 7; with processCurrGrp true it also
        /// visits 9.
        /// </summary>
        private void ProcessSkippedGroupsForUnattachedNotes(WorksheetParams workParams, IList<int> groupIDs, int prevGrpID, int currGrpID, bool processCurrGrp)
        {
            // prevGrpID 0 means nothing has printed yet, so the walk starts at index 0. A nonzero
            // prevGrpID that is missing from the list stops the pass.
            bool noTabGroupsHavePrinted = prevGrpID == 0;
            int prevIdx = noTabGroupsHavePrinted ? -1 : groupIDs.IndexOf(prevGrpID);
            int currIdx = groupIDs.IndexOf(currGrpID);

            if (prevIdx != -1 || (noTabGroupsHavePrinted && currIdx != -1))
            {
                // Starts just after the previous group, or at index 0 when prevIdx was -1.
                ++prevIdx;

                for (; prevIdx < currIdx || (processCurrGrp && prevIdx == currIdx); ++prevIdx)
                {
                    int id = groupIDs[prevIdx];
                    IGroupingDoc gDoc = null;

                    // Only groups found in the estimate that hold nothing but unattached notes get
                    // a header here.
                    if (_ptInfo.EstData.Estimate.Get(id, out gDoc) && gDoc.OnlyContainsUnattachedNotes())
                        AddHeaderWithUnattachedNotes(workParams, gDoc);
                }
            }
        }

        /// <summary>
        /// Display-by-coverage twin of ProcessSkippedGroupsForUnattachedNotes. The index walk is
        /// the same, but notes are filed in the grouping map under the group's description.
        /// </summary>
        private void ProcessSkippedGroupsForUnattachedNotesForDisplayByCoverage(WorksheetParams workParams, IList<int> groupIDs, int prevGrpID, int currGrpID, bool processCurrGrp, Dictionary<string, Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>> groupingToCoverageDictionary)
        {
            bool noTabGroupsHavePrinted = prevGrpID == 0;
            int prevIdx = noTabGroupsHavePrinted ? -1 : groupIDs.IndexOf(prevGrpID);
            int currIdx = groupIDs.IndexOf(currGrpID);

            if (prevIdx != -1 || (noTabGroupsHavePrinted && currIdx != -1))
            {
                ++prevIdx;

                for (; prevIdx < currIdx || (processCurrGrp && prevIdx == currIdx); ++prevIdx)
                {
                    int id = groupIDs[prevIdx];
                    IGroupingDoc gDoc = null;

                    if (_ptInfo.EstData.Estimate.Get(id, out gDoc) && gDoc.OnlyContainsUnattachedNotes())
                        AddUnattachedNotesForDisplayByCoverage(workParams, gDoc.ID, gDoc.Desc, groupingToCoverageDictionary);
                }
            }
        }

        /// <summary>
        /// The header is named after the group's description and is kept only if at least one note
        /// was added.
        /// </summary>
        private void AddHeaderWithUnattachedNotes(WorksheetParams workParams, IGroupingDoc gDoc)
        {
            PTReportWorksheetHeaderData headerData = new PTReportWorksheetHeaderData();
            headerData._desc = gDoc.Desc;
            AddUnattachedNotes(headerData, workParams, gDoc.ID);

            if (headerData.ItemCount > 0)
            {
                _worksheetData._headers.Add(headerData);
            }
        }

        /// <summary>
        /// Appends the rows of one worksheet item to headerData. On room-type trackers,
        /// out-of-scope items and items whose coverage fails the print filters contribute only
        /// their following unattached notes. Otherwise each act that passes the receipt and payment
        /// filters becomes a row, optionally preceded by its description as a note. The item's
        /// notes come last.
        /// </summary>
        private void ProcessWorksheetItem(PTReportWorksheetData worksheet, WorksheetParams workParams, IList<int> recIDs, PTReportWorksheetHeaderData headerData, IPTItemDoc item)
        {
            // Receipt filtering overrides the coverage test here. IsInReceiptFilter applies its
            // own coverage check to acts whose GroupReceiptID is negative.
            if (!_covIDList.Contains(item.CoverageID) && !workParams._filterByReceipt)
            {
                if (workParams._printNotes)
                {
                    // Room-type check: uses the tracker type when not grouped by coverage,
                    // otherwise the grouping type of this item's coverage.
                    if ((!_pt.GroupByCoverage && _pt.Type == PaymentTrackerType.ByRoom) || (_pt.GroupByCoverage && _pt.GetGroupingTypeFromCoverageID(item.CoverageID) == PaymentTrackerType.ByRoom))
                        AddUnattachedNotesFollowingItem(headerData, workParams, item.RefID);
                }

                return;
            }

            IPTItemActDoc act = item.Items.FirstOrDefault();
            bool printedLine = false;
            EstDataBase estData = _ptInfo.EstData;
            LaborMinimumVirtualizor lmVirt = _ptInfo.LaborMinimumVirtualizor;
            bool lmItem = item.RefLabMinID > 0;

            if (act != null)
            {
                string priceNote = string.Empty;
                // Registers the item's coverage and sublimit in the worksheet before any act is
                // filtered, so even items that end up with no rows appear in the coverage cache.
                GetCoverages(worksheet, item);
                IItemDoc estItem;
                ITransferContainerWithItem estItemContainer;
                // The estimate item and its transfer copy supply the price note and the coverage
                // names used for print filtering. When either lookup fails, the item still prints,
                // with an empty price note and no print-filter test.
                if (lmVirt.Get(item, out estItem) && estItem != null && lmVirt.GetTransferItem(estItem, ItemFlags.LinFill, out estItemContainer))
                {
                    ITransferItemDoc estItemDoc = estItemContainer.Item;
                    // The price note is computed for the first act's Act value and reused for
                    // every act of the item.
                    estItemDoc.GetUnitPrice(act.Act, out priceNote, estData.GetUnitPriceDecPlaces());

                    if (workParams._usePrintFilters)
                    {
                        ICoveragePrintFilters filters = estData.Estimate.Setting.CoverageTypes.CoveragePrintFilters;
                        ICoveragePrintFilter filter;
                        // An empty filter list prints everything. Otherwise, an item whose
                        // coverage and sublimit match no filter is dropped, leaving only its
                        // following notes; labor-minimum items get none.
                        if (filters.Items.Count > 0 && !filters.Find(estItemDoc.CoverageName, estItemDoc.SubLimitCoverageName, estItemDoc.CoverageBaseType, estItemDoc.AdditionalCoverageType, out filter))
                        {
                            if (workParams._printNotes)
                            {
                                if ((!_pt.GroupByCoverage && _pt.Type == PaymentTrackerType.ByRoom) || (_pt.GroupByCoverage && _pt.GetGroupingTypeFromCoverageID(item.CoverageID) == PaymentTrackerType.ByRoom))
                                {
                                    if (!lmItem)
                                        AddUnattachedNotesFollowingItem(headerData, workParams, item.RefID);
                                }
                            }
                            return;
                        }
                    }
                }

                foreach (IPTItemActDoc itemAct in item.Items)
                {
                    act = itemAct;

                    // With receipt filtering, acts outside the selected receipts are skipped.
                    if (workParams._filterByReceipt && !IsInReceiptFilter(item, act, recIDs))
                        continue;

                    // The payment filter is applied unless a specific positive receipt is being
                    // filtered. The receipt pass with receiptID -1 still applies it.
                    if(!workParams._filterByReceipt || workParams._receiptID <= 0)
                        if (!IsInFilter(act, workParams._includeACVOnly, workParams._suppOnly))
                            continue;

                    if (workParams._printDescAsNote)
                    {
                        // The line number prints as "N. " only for items with a positive
                        // LineNumber; otherwise the note line has no number.
                        string linNum = item.LineNumber > 0 ? act.LineNumber(item) + ". " : null;
                        ProcessItemNote(_ptInfo.GetTranslatedItemDesc(item, act.Act, act.IsPWI, false), act.Deleted, act.IsDirectReplacement, false, headerData, linNum, false);
                    }

                    ProcessItemAct(item, act, headerData, item.Unit, estItem, workParams._printDescAsNote, priceNote, workParams);
                    // Marks that at least one act printed, which is what allows the item's notes.
                    printedLine = true;

                    if (workParams._addSpaceAfterEachAct)
                    {
                        ProcessItemNote(" ", false, false, false, headerData, null, true);
                    }
                }
            }

            // If a spacer was just added after the last act, it is removed so the notes follow
            // directly; ProcessNotes adds its own spacer after them. Labor-minimum items get null
            // notes, which adds nothing.
            if (workParams._printNotes & printedLine)
            {
                if (workParams._addSpaceAfterEachAct && headerData._items[headerData._items.Count - 1].Description == " ")
                {
                    headerData._items.RemoveAt(headerData._items.Count - 1);
                }

                List<NoteInfo> notes = !lmItem ? estData.GetNotesForItem(item.RefID, true, true, workParams._printSystemNotes, workParams._printInternalNotes, _covIDList) : null;
                ProcessNotes(headerData, workParams, notes, item.Deleted(), item.IsDirectReplacement());
            }

            // In description-as-note mode without per-act spacing, one spacer closes the item.
            if (workParams._printDescAsNote && !workParams._addSpaceAfterEachAct)
            {
                ProcessItemNote(" ", false, false, false, headerData, null, true);
            }
        }

        /// <summary>
        /// Display-by-coverage twin of ProcessWorksheetItem. Instead of rows, it files
        /// PTPaymentReportForDisplayByCoverageItem entries under the header name and the item's
        /// coverage, for PrintByCoverage to render later.
        /// </summary>
        private void ProcessWorksheetItemForDisplayByCoverage(PTReportWorksheetData worksheet, WorksheetParams workParams, IList<int> recIDs, IPTItemDoc item, string groupName, Dictionary<string, Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>> groupingToCoverageDictionary)
        {
            if (!_covIDList.Contains(item.CoverageID) && !workParams._filterByReceipt)
            {
                if (workParams._printNotes)
                {
                    if ((!_pt.GroupByCoverage && _pt.Type == PaymentTrackerType.ByRoom) || (_pt.GroupByCoverage && _pt.GetGroupingTypeFromCoverageID(item.CoverageID) == PaymentTrackerType.ByRoom))
                        AddUnattachedNotesFollowingItemForDisplayByCoverage(workParams, item.RefID, groupName, groupingToCoverageDictionary);
                }

                return;
            }

            IPTItemActDoc act = item.Items.FirstOrDefault();
            EstDataBase estData = _ptInfo.EstData;
            LaborMinimumVirtualizor lmVirt = _ptInfo.LaborMinimumVirtualizor;
            bool lmItem = item.RefLabMinID > 0;
            bool printedItemLine = false;

            if (act != null)
            {
                string priceNote = string.Empty;
                IItemDoc estItem;
                ITransferContainerWithItem estItemContainer;
                if (lmVirt.Get(item, out estItem) && estItem != null && lmVirt.GetTransferItem(estItem, ItemFlags.LinFill, out estItemContainer))
                {
                    ITransferItemDoc estItemDoc = estItemContainer.Item;
                    // Unlike the flat loop, the coverage is registered only when the estimate item
                    // lookup succeeds.
                    GetCoverages(worksheet, item);
                    estItemDoc.GetUnitPrice(act.Act, out priceNote, estData.GetUnitPriceDecPlaces());

                    if (workParams._usePrintFilters)
                    {
                        ICoveragePrintFilters filters = estData.Estimate.Setting.CoverageTypes.CoveragePrintFilters;
                        ICoveragePrintFilter filter;
                        if (filters.Items.Count > 0 && !filters.Find(estItemDoc.CoverageName, estItemDoc.SubLimitCoverageName, estItemDoc.CoverageBaseType, estItemDoc.AdditionalCoverageType, out filter))
                        {
                            if (workParams._printNotes)
                            {
                                if ((!_pt.GroupByCoverage && _pt.Type == PaymentTrackerType.ByRoom) || (_pt.GroupByCoverage && _pt.GetGroupingTypeFromCoverageID(item.CoverageID) == PaymentTrackerType.ByRoom))
                                {
                                    if(!lmItem)
                                        AddUnattachedNotesFollowingItemForDisplayByCoverage(workParams, item.RefID, groupName, groupingToCoverageDictionary);
                                }
                            }
                            return;
                        }
                    }
                }

                foreach (IPTItemActDoc itemAct in item.Items)
                {
                    act = itemAct;

                    if (workParams._filterByReceipt && !IsInReceiptFilter(item, act, recIDs))
                        continue;

                    if(!workParams._filterByReceipt || workParams._receiptID <= 0)
                        if (!IsInFilter(act, workParams._includeACVOnly, workParams._suppOnly))
                            continue;

                    PTPaymentReportForDisplayByCoverageItem reportItem = new PTPaymentReportForDisplayByCoverageItem();

                    reportItem.IsNote = false;
                    // The translated description is kept for the optional note line that
                    // PrintByCoverage prints before the row.
                    reportItem.Description = _ptInfo.GetTranslatedItemDesc(item, act.Act, act.IsPWI, false);
                    reportItem.IsDeleted = act.Deleted;
                    reportItem.IsDirectReplacement = act.IsDirectReplacement;
                    reportItem.ItemDoc = item;
                    reportItem.ItemActDoc = act;
                    reportItem.PriceNote = priceNote;
                    reportItem.EstItemDoc = estItem;
                    reportItem.LineNumber = null;

                    if (workParams._printDescAsNote)
                    {
                        // LineNumber is only set in description-as-note mode, which is what
                        // PrintByCoverage checks before printing the description line.
                        string linNum = item.LineNumber > 0 ? act.LineNumber(item) + ". " : null;
                        reportItem.LineNumber = linNum;
                    }

                    AddItemToGroupingDictionary(groupingToCoverageDictionary, item.CoverageID, groupName, reportItem);
                    printedItemLine = true;
                }
            }

            // Notes follow only when at least one act entry was filed for the item.
            if (workParams._printNotes & printedItemLine)
            {
                List<NoteInfo> notes = !lmItem ? estData.GetNotesForItem(item.RefID, true, true, workParams._printSystemNotes, workParams._printInternalNotes, _covIDList) : null;
                ProcessNotesForDisplayByCoverage(workParams, notes, item.Deleted(), item.IsDirectReplacement(), groupName, groupingToCoverageDictionary);
            }
        }

        /// <summary>
        /// Appends item to the list for groupName and coverageID, creating the inner map and the
        /// list when they are missing. Removing each key before adding it back lets Dictionary.Add
        /// succeed for keys that already exist. The stored objects are the ones found or created
        /// here.
        /// </summary>
        private static void AddItemToGroupingDictionary(Dictionary<string, Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>> groupingToCoverageDictionary, int coverageID, string groupName, PTPaymentReportForDisplayByCoverageItem item)
        {
            Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>> coverageDictionary;
            List<PTPaymentReportForDisplayByCoverageItem> items;

            if (groupingToCoverageDictionary.TryGetValue(groupName, out coverageDictionary))
            {
                if (coverageDictionary.TryGetValue(coverageID, out items))
                {
                    items.Add(item);
                    coverageDictionary.Remove(coverageID);
                }
                else
                {
                    items = new List<PTPaymentReportForDisplayByCoverageItem>();
                    items.Add(item);
                }
                coverageDictionary.Add(coverageID, items);
                groupingToCoverageDictionary.Remove(groupName);
            }
            else
            {
                items = new List<PTPaymentReportForDisplayByCoverageItem>();
                items.Add(item);
                coverageDictionary = new Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>();
                coverageDictionary.Add(coverageID, items);
            }

            groupingToCoverageDictionary.Add(groupName, coverageDictionary);
        }

        /// <summary>
        /// Caches display data in worksheet.Coverages, once per coverage ID and once per sublimit
        /// ID within it. Nothing is added when the coverage ID is not found, and a sublimit missing
        /// from the coverage is skipped.
        /// </summary>
        private void GetCoverages(PTReportWorksheetData worksheet, IPTItemDoc item)
        {
            EstDataBase estData = _ptInfo.EstData;

            int covID = item.CoverageID;
            ICoverageDoc covDoc;
            if (estData.Estimate.Get(covID, out covDoc))
            {
                if (!worksheet.Coverages.ContainsKey(covID))
                {
                    string covDisplay = _ptInfo.EstData.GetCovDisplayName(covDoc);
                    // The translator is optional here; without it the display name is used
                    // untranslated.
                    covDisplay = _ptInfo.EstData.GetGeneralDataProvider().GetTranslator() != null ? _ptInfo.EstData.GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(covDisplay) : covDisplay;
                    // Coverage entries carry the policy limit and deductible. Sublimit entries
                    // carry the single and aggregate amounts and whether the limit is additional.
                    PTReportWorksheetCoverageData covData = new PTReportWorksheetCoverageData(covID, covDisplay, _ptInfo.EstData.Estimate.GetPolicyLimitAmount(covDoc), covDoc.Deductible);
                    worksheet.Coverages.Add(covID, covData);
                }

                int sublimitID = item.SubCoverage;
                if (!worksheet.Coverages[covID].Sublimits.ContainsKey(sublimitID))
                {
                    ISubLimitDoc subLimit;
                    if ((subLimit = covDoc.SubLimits.GetByID(sublimitID)) != null)
                    {
                        string subCovName = _ptInfo.EstData.GetSubCovName(covID, sublimitID);
                        PTReportWorksheetSublimitData subLimitData = new PTReportWorksheetSublimitData(sublimitID, subCovName, subLimit.SingleAmount, subLimit.AggregateAmount, subLimit.IsAdditionalAmountLimit);
                        worksheet.Coverages[covID].Sublimits.Add(sublimitID, subLimitData);
                    }
                }
            }
        }

        /// <summary>
        /// Top-of-room notes not attached to any item, limited to the report's coverages.
        /// </summary>
        private void AddUnattachedNotes(PTReportWorksheetHeaderData headerData, WorksheetParams workParams, int groupID)
        {
            List<NoteInfo> notes = _ptInfo.EstData.GetUnattachedTopNotesForRoom(groupID, workParams._printSystemNotes, workParams._printInternalNotes, _covIDList);
            ProcessNotes(headerData, workParams, notes, false, false);
        }

        private void AddUnattachedNotesForDisplayByCoverage(WorksheetParams workParams, int groupID, string groupName, Dictionary<string, Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>> groupingToCoverageDictionary)
        {
            List<NoteInfo> notes = _ptInfo.EstData.GetUnattachedTopNotesForRoom(groupID, workParams._printSystemNotes, workParams._printInternalNotes, _covIDList);
            ProcessNotesForDisplayByCoverage(workParams, notes, false, false, groupName, groupingToCoverageDictionary);
        }

        /// <summary>
        /// Notes following the item. The second argument is false here, while the per-item call in
        /// ProcessWorksheetItem passes true.
        /// </summary>
        private void AddUnattachedNotesFollowingItem(PTReportWorksheetHeaderData headerData, WorksheetParams workParams, int itemID)
        {
            List<NoteInfo> notes = _ptInfo.EstData.GetNotesForItem(itemID, false, true, workParams._printSystemNotes, workParams._printInternalNotes, _covIDList);
            ProcessNotes(headerData, workParams, notes, false, false);
        }

        private void AddUnattachedNotesFollowingItemForDisplayByCoverage(WorksheetParams workParams, int itemID, string groupName, Dictionary<string, Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>> groupingToCoverageDictionary)
        {
            List<NoteInfo> notes = _ptInfo.EstData.GetNotesForItem(itemID, false, true, workParams._printSystemNotes, workParams._printInternalNotes, _covIDList);
            ProcessNotesForDisplayByCoverage(workParams, notes, false, false, groupName, groupingToCoverageDictionary);
        }

        /// <summary>
        /// Adds each note as a note line, flagged deleted or direct replacement like its item. A
        /// null list adds nothing. A non-null list, even an empty one, is followed by a spacer when
        /// _addSpaceAfterEachAct is set.
        /// </summary>
        private static void ProcessNotes(PTReportWorksheetHeaderData headerData, WorksheetParams workParams, IEnumerable<NoteInfo> notes, bool itemDeleted, bool directReplacement)
        {
            if (notes != null)
            {
                foreach (NoteInfo note in notes)
                {
                    ProcessItemNote(note.NoteText, itemDeleted, directReplacement, false, headerData, null, note.Attached);
                }

                if (workParams._addSpaceAfterEachAct)
                {
                    ProcessItemNote(" ", false, false, false, headerData, null, true);
                }
            }
        }

        /// <summary>
        /// Files each note under its own coverage ID, so notes can land in a coverage that has no
        /// item rows.
        /// </summary>
        private static void ProcessNotesForDisplayByCoverage(WorksheetParams workParams, IEnumerable<NoteInfo> notes, bool itemDeleted, bool directReplacement, string groupName, Dictionary<string, Dictionary<int, List<PTPaymentReportForDisplayByCoverageItem>>> groupingToCoverageDictionary)
        {
            if (notes != null)
            {
                foreach (NoteInfo note in notes)
                {
                    PTPaymentReportForDisplayByCoverageItem reportItem = new PTPaymentReportForDisplayByCoverageItem();
                    
                    reportItem.IsNote = true;
                    reportItem.Description = note.NoteText;
                    reportItem.IsDeleted = itemDeleted;
                    reportItem.IsDirectReplacement = directReplacement;
                    reportItem.LineNumber = null;
                    reportItem.IsAttached = note.Attached;

                    AddItemToGroupingDictionary(groupingToCoverageDictionary, note.CoverageID, groupName, reportItem);
                }
            }
        }

        /// <summary>
        /// Builds one row for an act: description, optional quantity remaining and paid figures,
        /// amounts, override data and line number. The description is empty when removeDesc is set,
        /// because it already printed as a note. Deleted acts are shown but not added to the header
        /// total, and column flags are updated from the row.
        /// </summary>
        private void ProcessItemAct(IPTItemDoc item, IPTItemActDoc itemAct, PTReportWorksheetHeaderData headerData, string unit, IItemDoc estItemDoc, bool removeDesc, string priceNote, WorksheetParams workParams)
        {
            PTReportWorksheetItemData itemData = new PTReportWorksheetItemData();
            itemData._itemRefID = item.RefID;
            itemData._condition = item.Condition;
            itemData._supplementNum = itemAct.SupplementNum;
            itemData._desc = removeDesc ? string.Empty : _ptInfo.GetTranslatedItemDesc(item, itemAct.Act, itemAct.IsPWI, true);
            // Quantity figures apply to deferred payments or when requested, and only to acts with
            // quantity above 1 and a positive ARC. A null ARC fails that test.
            if (workParams != null && (workParams._deferredPayment || workParams._showQtyRemaining))
            {
                if (itemAct.Quantity > 1 && itemAct.ARC > 0)
                {
                    itemData._showQtyRemaining = true;
                    // Receipt quantities are cast to int and summed, skipping null receipts.
                    // Example: Quantity 5 with receipts of 2 and 1 gives processedQty 3 and
                    // _qtyRemaining 2.
                    int processedQty = itemAct.Receipts.Items.Cast<IPTReceiptDoc>().Where(receipt => receipt != null).Select(receipt => (int)receipt.Qty).Sum();
                    if (processedQty > 0)
                        itemData._qtyRemaining = (int)itemAct.Quantity - processedQty;
                    else
                    {
                        // With no receipted quantity, the whole quantity counts as processed and
                        // nothing remains, so Quantity 5 gives processedQty 5 and _qtyRemaining 0.
                        itemData._qtyRemaining = 0;
                        processedQty = (int)itemAct.Quantity;
                    }
                    if (workParams._showQtyPaid)
                    {
                        itemData._showQtyPaid = true;
                        // The payment count is compared with _currentPayment.
                        // isntPrintingLastPayment is true when there are no payments or a
                        // different payment number was requested.
                        int paymentNum = _pt.Payments.Items.Count;
                        bool isntPrintingLastPayment = paymentNum == 0 || paymentNum != workParams._currentPayment;

                        // Acts with no receipts and nothing remaining are marked as a whole. With
                        // a group receipt, they are marked when it was paid on the check numbered
                        // like the payment count, or is still unpaid (-1) while an earlier payment
                        // prints. Without one, they are marked when ARC differs from
                        // ARCAtLastPayment.
                        if (itemAct.Receipts.Items.Count == 0 && itemData._qtyRemaining == 0 && workParams._markCurrentPayment)
                        {
                            if (itemAct.GroupReceiptID > 0)
                            {
                                IPTGroupReceiptDoc group = GetGroupReceipt(itemAct.GroupReceiptID);

                                if (group.PaidOnCheck == paymentNum ||
                                        (isntPrintingLastPayment && group.PaidOnCheck == -1))
                                {
                                    itemData._qtyCurrentPayment = processedQty;
                                }
                            }
                            else
                            {
                                if (SysMath.CompareDoubles(itemAct.ARC ?? 0, itemAct.ARCAtLastPayment) != 0)
                                    itemData._qtyCurrentPayment = processedQty;
                            }
                        }
                        else if (workParams._markCurrentPayment)
                        {
                            // Otherwise, the current quantity sums receipts paid by the check
                            // numbered like the payment count. Example: receipts of 2 (check 1)
                            // and 3 (check 2), with two payments, give current 3 and previously
                            // paid 2.
                            foreach (IPTReceiptDoc receipt in itemAct.Receipts.Items)
                            {
                                if (receipt.PaidByCheck == paymentNum)
                                    itemData._qtyCurrentPayment += (int)receipt.Qty;
                            }
                        }
                        // Previously paid is whatever processed quantity is not in the current
                        // payment. With marking off, it equals processedQty.
                        itemData._qtyPreviouslyPaid = processedQty - itemData._qtyCurrentPayment;
                    }
                }
            }

            itemData._amounts = GenerateLineAmountsFromItemAct(itemAct, estItemDoc);
            itemData._overrideDeferred = itemAct.RCBDeferredPaymentOverwritten;
            itemData._overrideNote = itemAct.RCBDeferredNote;
            // A free-text "other" reason takes precedence over the coded override reason.
            itemData._overrideReason = string.IsNullOrEmpty(itemAct.RCBDeferredOverrideReasonOther) ? itemAct.RCBDeferredOverrideReason : itemAct.RCBDeferredOverrideReasonOther;
            itemData._qty = itemAct.Quantity;
            itemData._unit = _ptInfo.EstData.GetGeneralDataProvider().GetTranslator().UnitCodeToDisplay(unit, _ptInfo.EstData.Estimate.EmbeddedPL.NonEnglishBased);
            itemData.Deleted = itemAct.Deleted;
            itemData.DirectReplacement = itemAct.IsDirectReplacement;
            itemData.PriceNote = priceNote;
            itemData._hasReceipts = itemAct.HasReceipts();
            itemData._coverageID = item.CoverageID;
            itemData._sublimitID = item.SubCoverage;

            // An empty line number gives an empty prefix; otherwise the prefix is the number
            // followed by ". ".
            if (itemAct.LineNumber(item).Length > 0)
            {
                itemData._linNum = itemAct.LineNumber(item) + ". ";
            }
            else
            {
                itemData._linNum = "";
            }

            headerData._items.Add(itemData);

            // Deleted acts still print a row but are left out of header totals.
            if (!itemAct.Deleted)
                headerData._amounts = headerData._amounts.Add(itemData._amounts);

            SetShowColumns(itemAct, itemData._amounts);
        }

        /// <summary>
        /// Searches every group receipt group for the receipt with this ID and returns the first
        /// match, or null when none match.
        /// </summary>
        private IPTGroupReceiptDoc GetGroupReceipt(int recID)
        {
            return _pt.GroupReceipts.Items.Cast<IPTGroupReceiptGroupDoc>().SelectMany(
                group => group.Items.Cast<IPTGroupReceiptDoc>(),
                (group, rec) => rec).FirstOrDefault(rec => rec.ID == recID);
        }

        /// <summary>
        /// Note lines carry supplement -1 and no amounts. The bold, attached, deleted and
        /// direct-replacement states are passed through as given.
        /// </summary>
        private static void ProcessItemNote(string note, bool isDeleted, bool directReplacement, bool isBold, PTReportWorksheetHeaderData headerData, string linNum, bool isAttached)
        {
            PTReportWorksheetItemData itemData = new PTReportWorksheetItemData();
            itemData._desc = note;
            itemData.IsNote = true;
            itemData.IsBold = isBold;
            itemData.Deleted = isDeleted;
            itemData.DirectReplacement = directReplacement;
            itemData._linNum = linNum;
            itemData._attached = isAttached;
            itemData._supplementNum = -1;
            headerData._items.Add(itemData);
        }

        /// <summary>
        /// Computes every amount of a row from the act returned by Estimate.Get for this act's ID,
        /// which replaces the parameter, along with its owning item. When an estimate item is
        /// given, it adds unit cost, life expectancy, and age or depreciation percentage.
        /// </summary>
        private PTReportWorksheetLineAmounts GenerateLineAmountsFromItemAct(IPTItemActDoc itemAct, IItemDoc estItemDoc)
        {
            IPTItemDoc procItemDoc = null;

            PTReportWorksheetLineAmounts lAmounts = new PTReportWorksheetLineAmounts();
            _ptInfo.EstData.Estimate.Get(itemAct.ID, out itemAct, out procItemDoc);

            lAmounts._estimateAmount = itemAct.BaseAmount;
            lAmounts._BSC = itemAct.BSCAmount;
            lAmounts._addons = itemAct.GetAddons();
            lAmounts._taxes = itemAct.GetSalesTax();
            lAmounts._replacementCost = itemAct.GetReplacementCost();
            lAmounts._recDeprec = itemAct.RecDepreciation;
            lAmounts._nonRecDeprec = itemAct.NonRecDepreciation;
            lAmounts._ACV = itemAct.GetACV();
            lAmounts._salvage = itemAct.SalvageInsured;
            lAmounts._adjustedTotal = itemAct.AdjustedTotal();
            // ARC is the act's ARC (0 when unset) if it has no receipts or receipt ARC includes
            // all ACV. Otherwise it is the receipts' total.
            lAmounts._ARC = !itemAct.HasReceipts() || _ptInfo.ReceiptARCIncludesAllACV ? itemAct.ARC ?? 0 : itemAct.Receipts.GetTotalReceiptsTotal();
            lAmounts._arcIsEmpty = !itemAct.ARC.HasValue;
            lAmounts._estimatedTotal = itemAct.RCBEstimatedTotal(_pt, procItemDoc);
            lAmounts._paid = itemAct.RCBPaid;
            lAmounts._previouslyPaid = itemAct.RCBPreviouslyPaid;
            lAmounts._estRemaining = itemAct.RCBEstimatedRemaining(_pt, procItemDoc);
            lAmounts._pendingPayment = itemAct.GetRCBDeferredPayment(_pt);
            lAmounts._currentPayment = itemAct.RCBCurrentPayment;
            // Allowed replacement is the receipts' allowed total when receipts count on their own.
            // Otherwise it is ARC, when ARC is set or depreciation is nonzero and ARC is below
            // ACV; failing that, it is ACV plus paid plus deferred. Example: ACV 1000 and ARC 800
            // give 800; ACV 1000, ARC 1200, paid 150 and deferred 50 give 1200.
            if (itemAct.HasReceipts() && !_ptInfo.ReceiptARCIncludesAllACV)
                lAmounts._receiptAllowedReplacement = itemAct.GetTotalAllowedTotal(itemAct.Receipts, _pt);
            else
            {
                if ((itemAct.ARC.HasValue || SysMath.CompareDoubles(itemAct.RecDepreciation, 0) != 0) && !((itemAct.ARC ?? 0) >= itemAct.GetACV()))
                    lAmounts._receiptAllowedReplacement = itemAct.ARC ?? 0;
                else
                    lAmounts._receiptAllowedReplacement = itemAct.GetACV() + itemAct.RCBPaid + itemAct.GetRCBDeferredPayment(_pt);
            }
            // Prior payments are ACV plus benefits paid, less the current payment. Example: ACV
            // 1000, paid 300 and current 100 give 1200.
            lAmounts._receiptPriorPayments = itemAct.GetACV() + itemAct.RCBPaid - itemAct.RCBCurrentPayment;
            lAmounts._receiptCurrPay = itemAct.RCBCurrentPayment;
            lAmounts._receiptTotal = itemAct.Receipts.GetTotalReceiptsTotal();

            if (estItemDoc != null)
            {
                lAmounts._unitCost = _ptInfo.LaborMinimumVirtualizor.GetUnitPrice(estItemDoc, itemAct.Act);
                lAmounts._lifeExp = _ptInfo.EstData.GetLifeExpectancy(estItemDoc, itemAct.Act);
                // Age and depreciation percent default to 0. Only the one matching the summary's
                // depreciation type is filled.
                lAmounts._age = 0;
                lAmounts._deprPct = 0;
                IItemSummaryRefDoc sumRef;
                if (estItemDoc.GetSummaryRef(out sumRef))
                {
                    if (sumRef.DepreciationType == DeprecType.Age)
                    {
                        lAmounts._age = sumRef.Age;
                    }
                    else if (sumRef.DepreciationType == DeprecType.Percent)
                    {
                        lAmounts._deprPct = sumRef.Depreciation;
                    }
                }
            }

            lAmounts._excessARC = itemAct.ExcessARC();
            lAmounts._excessRCPayment = itemAct.ExcessRCPayment();
            return lAmounts;
        }

        /// <summary>
        /// Turns column flags on from one row. Flags are never turned off here, so a column shows
        /// if any row needs it. Example: a row with BSC 12.5 turns on both the BSC and estimate
        /// amount columns.
        /// </summary>
        private void SetShowColumns(IPTItemActDoc itemAct, PTReportWorksheetLineAmounts rptAmounts)
        {
            PTReportWorksheetShowColumns showCols = _worksheetData.ShowColumns;

            if (itemAct.SupplementNum > 0)
            {
                showCols._supplement = true;
            }

            showCols._desc = true;

            if (!showCols._BSC && SysMath.CompareDoubles(rptAmounts.BSC, 0) != 0)
            {
                showCols._BSC = true;
                showCols._estimateAmount = true;
            }

            if (!showCols._addons && SysMath.CompareDoubles(rptAmounts.Addons, 0) != 0)
            {
                showCols._addons = true;
                showCols._estimateAmount = true;
            }

            if (!showCols._taxes && SysMath.CompareDoubles(rptAmounts.Taxes, 0) != 0)
            {
                showCols._taxes = true;
                showCols._estimateAmount = true;
            }

            // Replacement cost, description and ARC columns are always on once any row has been
            // added.
            showCols._replacementCost = true;

            // The separate depreciation columns stay off while depreciation is combined into one
            // column.
            if (!showCols._recDeprec && SysMath.CompareDoubles(rptAmounts.RecDeprec, 0) != 0 && !showCols._combineDeprec)
            {
                showCols._recDeprec = true;
                showCols._ACV = true;
            }

            if (!showCols._nonRecDeprec && SysMath.CompareDoubles(rptAmounts.NonRecDeprec, 0) != 0 && !showCols._combineDeprec)
            {
                showCols._nonRecDeprec = true;
                showCols._ACV = true;
            }

            if (!showCols._salvage && SysMath.CompareDoubles(rptAmounts.Salvage, 0) != 0)
            {
                showCols._salvage = true;
                showCols._adjustedTotal = true;
            }

            showCols._ARC = true;

            // Benefit columns need _showRCB and recoverable depreciation on the row. Payment
            // reports show previously paid, remaining and current payment. Worksheets show
            // estimated total, paid and remaining, plus pending payment once any row has one.
            if (_showRCB && SysMath.CompareDoubles(rptAmounts.RecDeprec, 0) != 0)
            {
                if (_paymentColumns)
                {
                    showCols._previouslyPaid = true;
                    showCols._estimatedRemaining = true;
                    showCols._currentPayment = true;
                }
                else
                {
                    showCols._estimatedTotal = true;
                    showCols._paid = true;
                    showCols._estimatedRemaining = true;
                    if(!showCols._pendingPayment && SysMath.CompareDoubles(rptAmounts.PendingPayment, 0) != 0)
                        showCols._pendingPayment = true;
                }
            }
        }

        /// <summary>
        /// Decides whether an act belongs in the report, according to _supplementNum. The act is
        /// first replaced by the one the estimate returns for its ID. Example: with _supplementNum
        /// -1, an act with no current payment whose ARC equals ARCAtLastPayment is dropped.
        /// </summary>
        private bool IsInFilter(IPTItemActDoc itemAct, bool includeACVOnly, bool suppItems)
        {
            IPTItemDoc procItemDoc = null;
            _ptInfo.EstData.Estimate.Get(itemAct.ID, out itemAct, out procItemDoc);

            if (_supplementNum > 0)
            {
                // An act of the payment's supplement is kept when includeACVOnly is set. Any other
                // act is dropped in supplement-only mode, or when it has no current payment and an
                // unchanged ARC.
                if (itemAct.SupplementNum != _supplementNum || !includeACVOnly)
                {
                    if (suppItems || (SysMath.CompareDoubles(itemAct.RCBCurrentPayment, 0) == 0 && SysMath.CompareDoubles(itemAct.ARC ?? 0, itemAct.ARCAtLastPayment) == 0))
                        return false;
                }
            }
            else if (_supplementNum < 0)
            {
                // Negative mode drops acts that have no current payment and whose ARC still equals
                // ARCAtLastPayment.
                if (SysMath.CompareDoubles(itemAct.RCBCurrentPayment, 0) == 0 && SysMath.CompareDoubles(itemAct.ARC ?? 0, itemAct.ARCAtLastPayment) == 0)
                    return false;
            }
            else if (_estAmountRemainingOnly && SysMath.CompareDoubles(itemAct.RCBEstimatedRemaining(_pt, procItemDoc), 0) == 0)
            {
                // With no payment mode, only the remaining-amount report drops acts, and only
                // those with zero estimated remaining.
                return false;
            }

            return true;
        }

        /// <summary>
        /// The act's GroupReceiptID must be one of recIDs. Negative IDs must also be in the
        /// report's coverages, have an ARC, and carry a deferred payment, a current payment or an
        /// ARC adjusted below ACV.
        /// </summary>
        private bool IsInReceiptFilter(IPTItemDoc item, IPTItemActDoc act, IList<int> recIDs)
        {
            if (!recIDs.Contains(act.GroupReceiptID))
                return false;

            if (act.GroupReceiptID < 0)
            {
                if (!_covIDList.Contains(item.CoverageID))
                    return false;

                if (!act.ARC.HasValue)
                    return false;

                if (SysMath.CompareDoubles(act.GetRCBDeferredPayment(_pt), 0) == 0 &&
                    SysMath.CompareDoubles(act.RCBCurrentPayment, 0) == 0 &&
                    !act.ARCAdjustedBelowACV)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Coverages for the current payment tracker coverage. -1 means all coverages. With
        /// coverage selection on, the current coverage is used only when the first print filter
        /// names it; otherwise the list stays empty. In every other case the list holds just the
        /// current coverage.
        /// </summary>
        public static CoverageIDList GetCovIDListFromCurrPTCov(EstDataBase estData)
        {
            CoverageIDList covIDList = new CoverageIDList();

            if (estData.CurrentPaymentTrackerCov == -1)
            {
                estData.Estimate.FillWithAllCoverages(covIDList);
            }
            else if (estData.Estimate.Setting.CoverageTypes.CoverageSelect)
            {
                ICoveragePrintFilter filter = estData.Estimate.Setting.CoverageTypes.CoveragePrintFilters.Items.First();
                ICoverageDoc covDoc = estData.Estimate.Adm.CoverageLossInfo.Coverages.GetByName(filter.CovName);

                if (covDoc != null && covDoc.ID == estData.CurrentPaymentTrackerCov)
                    covIDList.Add(estData.CurrentPaymentTrackerCov);
            }
            else
            {
                covIDList.Add(estData.CurrentPaymentTrackerCov);
            }

            return covIDList;
        }

        /// <summary>
        /// Changes the live worksheet's data: every recoverable depreciation is set to 0, or back
        /// to the values in restore, and the values replaced are returned.
        /// </summary>
        private static List<double> ResetAllRecDeprec(PTInfo ptInfo, List<double> restore = null)
        {
            // saved lists every act's value in traversal order, so restore must come from an
            // earlier call on the same, unchanged worksheet. Example: acts at 10 and 20 return
            // [10, 20] and become 0; passing [10, 20] back sets them to 10 and 20 and returns [0,
            // 0].
            var saved = new List<double>();
            foreach (IPTHeaderDoc header in ptInfo.PaymentTracker.Worksheet.Items)
            {
                foreach (IPTItemDoc item in header.Items)
                {
                    foreach (IPTItemActDoc act in item.Items)
                    {
                        saved.Add(act.RecDepreciation);
                        act.RecDepreciation = restore == null ? 0 : restore[saved.Count - 1];
                    }
                }
            }
            return saved;
        }

        /// <summary>
        /// Coverage list that honors print filters. It holds all coverages when
        /// ShouldAllCoveragesPrint is true. Otherwise it holds each filter's coverage, or the
        /// coverage containing a sublimit of that name; unmatched filters are skipped.
        /// </summary>
        private static CoverageIDList GetFilteredCovList(EstDataBase estData)
        {
            CoverageIDList covList = new CoverageIDList();

            if (estData.ShouldAllCoveragesPrint(false))
            {
                estData.Estimate.FillWithAllCoverages(covList);
            }
            else
            {
                foreach (ICoveragePrintFilter filter in estData.Estimate.Setting.CoverageTypes.CoveragePrintFilters.Items)
                {
                    ICoverageDoc coverage;
                    if ((coverage = estData.Estimate.Adm.CoverageLossInfo.Coverages.GetByName(filter.CovName)) != null)
                    {
                        covList.Add(coverage.ID);
                    }
                    else if (estData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageContainingSublimit(filter.CovName, out coverage))
                    {
                        covList.Add(coverage.ID);
                    }
                }
            }

            return covList;
        }

        /// <summary>
        /// Posts the combined payment, then hands the callback the second value the report step
        /// passes, which GetPaymentReportAsync sets to String.Empty.
        /// </summary>
        public static void PostCombinedACVRCDeferredPaymentsWithURL(
            ICurrentCultureInfo currentCultureInfo,
            PTInfo ptInfo, CoverageIDList covIDList, DateTime date, string checkNum, string note, 
            string currentUICulture,
            IFormsDataFactory formsDataFactory,
            Action<string> onComplete,
            IAttachmentPathProvider attachmentPathProvider,
            PageSize pageSize
            )
        {
            PostCombinedACVRCDeferredPayments(
                currentCultureInfo,
                ptInfo, covIDList, date, checkNum, note, 
                currentUICulture,
                formsDataFactory,
                attachmentPathProvider,
                pageSize,
                onCompleteReport: onComplete
                );
        }

        /// <summary>
        /// Posts the combined payment and calls onComplete with no arguments when it is done.
        /// </summary>
        public static void PostCombinedACVRCDeferredPayments(
            ICurrentCultureInfo currentCultureInfo,
            PTInfo ptInfo, CoverageIDList covIDList, DateTime date, string checkNum, string note, 
            string currentUICulture,
            IFormsDataFactory formsDataFactory,
            Action onComplete,
            IAttachmentPathProvider attachmentPathProvider,
            PageSize pageSize
            )
        {
            PostCombinedACVRCDeferredPayments(
                currentCultureInfo,
                ptInfo, covIDList, date, checkNum, note, 
                currentUICulture,
                formsDataFactory,
                attachmentPathProvider,
                pageSize,
                onCompleteNoReport: onComplete
                );
        }

        /// <summary>
        /// Posts one ACV/RC-deferred payment for the given coverages. It records references and
        /// distributions, moves deferred amounts into paid on the live acts, stamps receipts with
        /// the check number, and stores a renumbered snapshot. It then generates and attaches the
        /// report. Only one callback runs, and the report one takes precedence.
        /// </summary>
        private static void PostCombinedACVRCDeferredPayments(
            ICurrentCultureInfo currentCultureInfo,
            PTInfo ptInfo, 
            CoverageIDList covIDList, DateTime date, string checkNum, string note, 
            string currentUICulture,
            IFormsDataFactory formsDataFactory,
            IAttachmentPathProvider attachmentPathProvider,
            PageSize pageSize,
            Action onCompleteNoReport = null,
            Action<string> onCompleteReport = null)
        {
            // A copy taken before any change. SetAmountsFromWorksheetBeforePayment later reads
            // paid and deferred amounts from it.
            IPaymentTrackerDoc reportReference = ptInfo.EstData.CreateNewPaymentTrackerDoc();
            ptInfo.PaymentTracker.CopyTo(reportReference);

            IPTPaymentsDoc payments = ptInfo.PaymentTracker.Payments;
            // The payment is created here but joins payments.Items only after the worksheet pass
            // and distributions are done.
            IPTPaymentDoc newPayment = payments.CreateItem();
            newPayment.SupplementNum = ptInfo.PaymentTracker.SupplementNum;
            newPayment.PaymentType = PTPaymentType.ACV_RCDeferred;
            newPayment.Date = date;
            newPayment.CheckNumber = checkNum;
            newPayment.UserID = ptInfo.EstData.Estimate.Info.User;
            newPayment.Note = note;
            // Unpaid receipts are read before any change, so their acts can be referenced and
            // their group receipts stamped later.
            List<int> recIDsList = ptInfo.GetUpaidReceiptsForCoverages(covIDList);
            double ACVAmount, RCDeferredAmount, TotalAmount, OutstandingDeferred, OutstandingTotal;
            ptInfo.GetCombinedACVRCDeferredPaymentsAmounts(covIDList, out ACVAmount, out RCDeferredAmount, out TotalAmount, out OutstandingDeferred, out OutstandingTotal);
            // The ACV part is stored as the combined ACV figure less the total figure from the
            // same call.
            newPayment.ACVAmount = ACVAmount - TotalAmount;
            newPayment.RCDeferredAmount = RCDeferredAmount;

            string deferredNotes = "";
            PTCoverageList ptcList = ptInfo.GetCoverageList();
            CoverageIDList coveragePaid = new CoverageIDList();
            ItemActIDList fixARCAtLastPayment = new ItemActIDList();

            // Every act of a covered item is touched. It gets a payment reference when it has a
            // deferred amount, an ARC adjusted below ACV, or an unpaid receipt. In all cases it is
            // marked ACV paid and queued for the ARCAtLastPayment update.
            foreach (IPTHeaderDoc header in ptInfo.PaymentTracker.Worksheet.Items)
            {
                foreach (IPTItemDoc item in header.Items)
                {
                    if (covIDList.Contains(item.CoverageID))
                    {
                        foreach (IPTItemActDoc itemAct in item.Items)
                        {
                            double deferrdPayment = itemAct.GetRCBDeferredPayment(ptInfo.PaymentTracker);

                            // For a deferred amount above zero: its note joins the payment's
                            // deferred notes, the amount moves into RCBPaid, any manual override
                            // is cleared, and a reference records the amount.
                            if (SysMath.CompareDoubles(deferrdPayment, 0) > 0)
                            {
                                string deferredNote = itemAct.RCBDeferredNote;
                                // Notes from different items are separated by a line of equals
                                // signs, and each one starts with the item's description.
                                if (deferredNote.Length > 0)
                                {
                                    if (deferredNotes.Length > 0)
                                    {
                                        deferredNotes += "\n==================================\n";
                                    }

                                    deferredNotes += item.Desc + "\n" + deferredNote;
                                }

                                itemAct.RCBPaid += deferrdPayment;

                                if (itemAct.RCBDeferredPaymentOverwritten)
                                {
                                    itemAct.OverrideDeferredAmount(0, "", "", "");
                                }

                                IPTPaymentRefDoc refDoc = newPayment.PTPaymentRefs.CreateItem();
                                refDoc.refID = itemAct.ID;
                                refDoc.Amount = deferrdPayment;
                                refDoc.ARCAdjustedBelowACV = false;
                                refDoc.ARCAtLastPayment = itemAct.ARCAtLastPayment;

                                newPayment.PTPaymentRefs.Items.Add(refDoc);

                                if (!coveragePaid.Contains(item.CoverageID))
                                    coveragePaid.Add(item.CoverageID);
                            }
                            else if (itemAct.ARCAdjustedBelowACV)
                            {
                                // ARC lowered below ACV: a zero-amount reference flags it. ARC is
                                // then locked when the act is not partial, and unlocked when it
                                // is.
                                IPTPaymentRefDoc refDoc = newPayment.PTPaymentRefs.CreateItem();
                                refDoc.refID = itemAct.ID;
                                refDoc.Amount = 0;
                                refDoc.ARCAdjustedBelowACV = true;
                                refDoc.ARCAtLastPayment = itemAct.ARCAtLastPayment;

                                newPayment.PTPaymentRefs.Items.Add(refDoc);

                                if (!coveragePaid.Contains(item.CoverageID))
                                    coveragePaid.Add(item.CoverageID);

                                itemAct.ARCLocked = !itemAct.IsPartial;
                            }
                            else
                            {
                                // Acts on an unpaid receipt get a zero-amount reference. An
                                // unlocked ARC with no recoverable depreciation is then locked,
                                // unless the act is partial.
                                if (recIDsList.Contains(itemAct.GroupReceiptID))
                                {
                                    IPTPaymentRefDoc refDoc = newPayment.PTPaymentRefs.CreateItem();
                                    refDoc.refID = itemAct.ID;
                                    refDoc.Amount = 0;
                                    refDoc.ARCAtLastPayment = itemAct.ARCAtLastPayment;
                                    newPayment.PTPaymentRefs.Items.Add(refDoc);

                                    if (!coveragePaid.Contains(item.CoverageID))
                                        coveragePaid.Add(item.CoverageID);
                                }

                                if (!itemAct.ARCLocked)
                                {
                                    if (itemAct.ARC.HasValue && SysMath.CompareDoubles(itemAct.RecDepreciation, 0) == 0)
                                        itemAct.ARCLocked = !itemAct.IsPartial;
                                }
                            }

                            // These flags are set on every covered act, whether or not it got a
                            // reference.
                            fixARCAtLastPayment.Add(itemAct.ID);
                            itemAct.ACVPaid = true;
                            itemAct.SingleLimitWarned = true;
                            itemAct.ARCOverridden = false;
                        }
                    }
                }
            }

            newPayment.DeferredNotes = deferredNotes;

            // A distribution is added for each coverage with money outstanding, a shared limit, or
            // a reference above. Negative outstanding values are clamped to 0. Example:
            // TotalOutstanding -25 on a coverage with a reference gives Amount 0.
            foreach (int covID in covIDList)
            {
                PTCoverageInfo info = ptcList.GetFromCoverageID(covID);

                if (info != null)
                {
                    if (SysMath.CompareDoubles(info.TotalOutstanding, 0) > 0 ||
                        info.LimitIsShared ||
                        coveragePaid.Contains(covID))
                    {
                        IPTPaymentDistDoc dist = newPayment.PTPaymentDists.CreateItem();
                        dist.CoverageID = covID;
                        dist.Amount = Math.Max(info.TotalOutstanding, 0);
                        dist.Deferred = Math.Max(info.OutstandingDeferred, 0);

                        newPayment.PTPaymentDists.Items.Add(dist);

                        // Sublimit distributions use unclamped values and are added when either
                        // the outstanding or the deferred amount is nonzero.
                        if (ptInfo.EstData.SublimitsSupportedForCoverageType(dist.CoverageID))
                        {
                            foreach (ISubLimitDoc subLimit in ptInfo.EstData.GetAvailableSubCovs(covID).Items)
                            {
                                int subID = subLimit.ID;
                                PTSubCoverageInfo subInfo = info.GetFromSubCoverageID(subID);

                                if (subInfo != null)
                                {
                                    double outstandingFunds = subInfo.TotalOutstanding;
                                    double outstandingDeferredFunds = subInfo.OutstandingDeferred;

                                    if (SysMath.CompareDoubles(outstandingFunds, 0) != 0
                                        || SysMath.CompareDoubles(outstandingDeferredFunds, 0) != 0)
                                    {
                                        IPTPaymentSubDistDoc subDist = dist.PTPaymentSubDists.CreateItem();
                                        subDist.SubCoverageID = subID;
                                        subDist.Amount = outstandingFunds;
                                        subDist.Deferred = outstandingDeferredFunds;

                                        dist.PTPaymentSubDists.Items.Add(subDist);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            payments.Items.Add(newPayment);
            // pmtPosition is the 1-based check number, so the first payment gives 1. The receipt
            // stamps and the pos + 1 test in PrintPTReportDeferredPaymentDetails both use this
            // numbering.
            int pmtPosition = newPayment.GetPosition(payments) + 1;
            // Only receipts with PaidByCheck 0 and group receipts with PaidOnCheck below 0 are
            // stamped, so stamps from earlier payments stay.
            FillReceiptsWithPaidCheck(ptInfo, pmtPosition, covIDList);
            FillGroupReceiptsWithPaidCheck(ptInfo, pmtPosition, recIDsList);

            // The snapshot copies the updated tracker, drops nested payment snapshots, and
            // renumbers IDs. The live tracker then takes the snapshot's LastPTID.
            IPaymentTrackerDoc ptDoc = ptInfo.EstData.CreateNewPaymentTrackerDoc();
            ptInfo.PaymentTracker.CopyTo(ptDoc);
            ptDoc.StripPaymentSnapShots();
            ptDoc.RenumberIDs();

            ptInfo.PaymentTracker.LastPTID = ptDoc.LastPTID;
            // Snapshot acts take previously paid and current payment from the pre-payment copy, so
            // reports built from the snapshot see the amounts as they stood before posting.
            SetAmountsFromWorksheetBeforePayment(reportReference, ptDoc);
            ptDoc.CopyTo(newPayment.PaymentTrackerSnapShot);
            // ARCAtLastPayment is updated only in the callback, after the report has been built,
            // so the report still sees the values from before this payment.
            GetPaymentReportAsync(currentCultureInfo, ptInfo, newPayment, covIDList, currentUICulture, formsDataFactory, pageSize, (body, url) =>
            {
                if (body != null)
                {
                    // A null body skips the attachment but still finishes the payment and runs the
                    // callback.
                    string filename = newPayment.GetPDFReportFilename(true, attachmentPathProvider);
                    ptInfo.EstData.SetAttachment(filename, body);
                }

                FinishGetPaymentReport(ptInfo, covIDList, newPayment, fixARCAtLastPayment);

                if (onCompleteReport != null)
                {
                    onCompleteReport(url);
                    return;
                }
                
                if (onCompleteNoReport != null)
                {
                    onCompleteNoReport();
                }
            });
        }

        /// <summary>
        /// Writes the audit entry, made of the payment description and its currency-formatted
        /// amount. It then sets each queued act's ARCAtLastPayment to its ARC, or 0 when unset, and
        /// clears the below-ACV flag.
        /// </summary>
        private static void FinishGetPaymentReport(PTInfo ptInfo, CoverageIDList covIDList, IPTPaymentDoc newPayment, ItemActIDList fixARCAtLastPayment)
        {
            string desc;

            PTInfo.GetPaymentFlags(ptInfo, covIDList, newPayment, out desc);

            string auditInfo = string.Format("{0} {1}", desc, newPayment.GetAmount().ToString("C"));

            ptInfo.EstData.ProjectAuditTrail(AuditType.SubmitPayment, auditInfo);

            IPTItemActDoc itemActDoc = null;
            foreach (int itemActID in fixARCAtLastPayment)
            {
                if (ptInfo.EstData.Estimate.Get(itemActID, out itemActDoc))
                {
                    itemActDoc.ARCAtLastPayment = itemActDoc.ARC.HasValue ? itemActDoc.ARC.Value : 0;
                    itemActDoc.ARCAdjustedBelowACV = false;
                }
            }
        }

        /// <summary>
        /// Generates the payment report and calls onComplete with the bytes and String.Empty before
        /// returning. Both branches run synchronously.
        /// </summary>
        public static void GetPaymentReportAsync(
            ICurrentCultureInfo currentCultureInfo,
            PTInfo ptInfo, IPTPaymentDoc newPayment, 
            CoverageIDList covIDList, 
            string currentUICulture,
            IFormsDataFactory formsDataFactory,
            PageSize pageSize,
            Action<byte[],string> onComplete)
        {
            string desc;
            PTPayTypeFlags flags = PTInfo.GetPaymentFlags(ptInfo, covIDList, newPayment, out desc);

            // For the BraveBex pure-ACV case the project print settings are temporarily narrowed
            // to the paid coverages, the final draft is generated, and then the settings are
            // restored. The callback runs before the restore, so it sees the narrowed settings.
            if (ptInfo.IsBraveBex && flags == PTPayTypeFlags.ACV)
            {
                EstDataBase estData = ptInfo.EstData;
                IProjectSetting setting = estData.Estimate.Setting;
                ICoverageTypeSetting covTypeSetting = setting.CoverageTypes;
                // This holds a copy of the filter items taken before the collection is cleared
                // below; they are put back at the end.
                List<ICoveragePrintFilter> filters = covTypeSetting.CoveragePrintFilters.Items.ToList();
                bool hadCategoryFilter = setting.PrintCategories.CategorySelect;
                bool hadCoverageFilter = covTypeSetting.CoverageSelect;
                bool hadPrintFilters = setting.PrintFilters.FilterSelected;
                setting.PrintCategories.CategorySelect = false;
                covTypeSetting.CoverageSelect = true;
                setting.PrintFilters.FilterSelected = true;
                covTypeSetting.CoveragePrintFilters.Items.Clear();

                // Coverage IDs that are not found add no filter.
                foreach (int covID in covIDList)
                {
                    ICoverageDoc covDoc;
                    if ((covDoc = estData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID)) != null)
                    {
                        AdditionalCovType addType = covDoc.IsAdditionalCoverage() ? covDoc.AdditionalCoverageType : AdditionalCovType.None;
                        ICoveragePrintFilter filter = covTypeSetting.CoveragePrintFilters.CreateItem();
                        filter.CovName = covDoc.Name;
                        filter.CovType = covDoc.Type;
                        filter.AdditionalCoverageType = addType;
                        covTypeSetting.CoveragePrintFilters.Items.Add(filter);
                    }
                }

                byte[] body = CorePrintLib.GenerateBraveBexFinalDraft(currentCultureInfo, estData, currentUICulture, formsDataFactory);
                if (onComplete != null)
                    onComplete(body, String.Empty);

                setting.PrintCategories.CategorySelect = hadCategoryFilter;
                covTypeSetting.CoverageSelect = hadCoverageFilter;
                covTypeSetting.CoveragePrintFilters.Items.Clear();
                foreach (ICoveragePrintFilter savedFilter in filters)
                    covTypeSetting.CoveragePrintFilters.Items.Add(savedFilter);
                setting.PrintFilters.FilterSelected = hadPrintFilters;
            }
            else
            {
                // Other payments point the project at the payment and its last coverage, which
                // PrintPTReportPaymentDetails and GetCovIDListFromCurrPTCov read. A null coverage
                // list leaves the current coverage unchanged.
                if (covIDList != null)
                {
                    ptInfo.EstData.CurrentPaymentTrackerCov = covIDList[covIDList.Count - 1];
                }

                ptInfo.EstData.CurrentPaymentTrackerPayment = newPayment.GetPosition(ptInfo.PaymentTracker.Payments);

                string profileCode = ptInfo.EstData.GetGeneralDataProvider().GetProfileCode();
                Jalterel.Core.Project.Report.PaperOrientation orient;
                // A profile code of "2T" is passed as the isSolveLio flag, which picks the
                // alternate default report ID.
                string rpt = GetPaymentRpt(newPayment.PaymentType, ptInfo.IsBraveBex, flags, out orient, profileCode == "2T");
                byte[] body = CorePrintLib.GeneratePaymentReport(currentCultureInfo, ptInfo.EstData, rpt, currentUICulture, formsDataFactory, pageSize);

                if (onComplete != null)
                    onComplete(body, String.Empty);
            }
        }

        /// <summary>
        /// Stamps each receipt of a covered item that has no check yet (PaidByCheck 0) with
        /// checkPos.
        /// </summary>
        private static void FillReceiptsWithPaidCheck(PTInfo ptInfo, int checkPos, CoverageIDList covs)
        {
            foreach (IPTHeaderDoc header in ptInfo.PaymentTracker.Worksheet.Items)
            {
                foreach (IPTItemDoc item in header.Items)
                {
                    if (covs.Contains(item.CoverageID))
                    {
                        foreach (IPTItemActDoc itemAct in item.Items)
                        {
                            foreach (IPTReceiptDoc receipt in itemAct.Receipts.Items)
                            {
                                if (receipt.PaidByCheck == 0)
                                    receipt.PaidByCheck = checkPos;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stamps each listed group receipt that is still unpaid (PaidOnCheck below 0). IDs that
        /// are not found are skipped.
        /// </summary>
        private static void FillGroupReceiptsWithPaidCheck(PTInfo ptInfo, int checkPos, List<int> recIDs)
        {
            IPTGroupReceiptDoc groupDoc = null;
            foreach (int recID in recIDs)
            {
                if (ptInfo.EstData.Estimate.Get(recID, out groupDoc) && groupDoc.PaidOnCheck < 0)
                    groupDoc.PaidOnCheck = checkPos;
            }
        }

        /// <summary>
        /// Pairs headers, items and acts by position. Zip stops at the shorter side, so both
        /// trackers must share one layout for every act to be set.
        /// </summary>
        private static void SetAmountsFromWorksheetBeforePayment(IPaymentTrackerDoc beforeSnapshot, IPaymentTrackerDoc afterSnapshot)
        {
            IPTWorksheetDoc worksheetBefore = beforeSnapshot.Worksheet;
            IPTWorksheetDoc worksheetAfter = afterSnapshot.Worksheet;

            foreach (var headerPair in worksheetBefore.Items.Zip(worksheetAfter.Items, Tuple.Create))
            {
                IPTHeaderDoc headerBefore = headerPair.Item1;
                IPTHeaderDoc headerAfter = headerPair.Item2;

                foreach (var itemPair in headerBefore.Items.Zip(headerAfter.Items, Tuple.Create))
                {
                    IPTItemDoc itemBefore = itemPair.Item1;
                    IPTItemDoc itemAfter = itemPair.Item2;

                    foreach (var actPair in itemBefore.Items.Zip(itemAfter.Items, Tuple.Create))
                    {
                        IPTItemActDoc actBefore = actPair.Item1;
                        IPTItemActDoc actAfter = actPair.Item2;

                        actAfter.RCBPreviouslyPaid = actBefore.RCBPaid;
                        actAfter.RCBCurrentPayment = actBefore.GetRCBDeferredPayment(beforeSnapshot);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the string ID of the payment report. Finds the orientation of the payment report 
        /// too, and stores it in the "orient" out variable.
        /// </summary>
        /// <param name="payment">The payment to get the report ID for</param>
        /// <param name="ptInfo">Payment Tracker info used to determine the report type</param>
        /// <param name="orient">Orientation (Portrait or Landscape) of the report</param>
        /// <returns>string ID of the payment report</returns>
        public static string GetPaymentRpt(IPTPaymentDoc payment, PTInfo ptInfo, out PaperOrientation orient)
        {
            // Flags are only computed for IsBraveBex. Otherwise 0 is passed, and the other
            // overload ignores flags in that case.
            PTPayTypeFlags flags = 0;

            if (ptInfo.IsBraveBex)
            {
                string desc;
                flags = PTInfo.GetPaymentFlags(ptInfo, payment.PTPaymentDists.GetCoverageIDList(), payment, out desc);
            }

            // IsSolveLio only changes the default report ID.
            return GetPaymentRpt(payment.PaymentType, ptInfo.IsBraveBex, flags, out orient, ptInfo.IsSolveLio);
        }

        public static string GetPaymentRpt(PTPaymentType pmtType, bool isBraveBex, PTPayTypeFlags flags, out PaperOrientation orient, bool isSolveLio = false)
        {
            // Loss-of-use and advance payments always get their own report regardless of profile.
            // Otherwise the BraveBex deferred or mixed check wins over the plain ACV check, and
            // both use portrait.
            string rptId = isSolveLio
                ? "PMT_TRACKER_WORKSHEET_PSP_2T"
                : "PMT_TRACKER_PMT_DETAIL";
            // Landscape unless one of the IsBraveBex branches below switches to portrait.
            orient = PaperOrientation.Landscape;

            if (pmtType == PTPaymentType.LossOfUse)
            {
                rptId = "PMT_TRACKER_LOU_PMT_DETAILS";
            }
            else if (pmtType == PTPaymentType.Advanced)
            {
                rptId = "PMT_TRACKER_ADV_PMT_DETAIL";
            }
            else
            {
                // Deferred or PrintSupp flags take this branch before the plain ACV test, so a
                // payment with both Deferred and ACV flags gets the deferred report.
                if (isBraveBex && ((flags & PTPayTypeFlags.Deferred) > 0 || (flags & PTPayTypeFlags.PrintSupp) > 0))
                {
                    rptId = "PT_DEFERRED_PMT";
                    orient = PaperOrientation.Portrait;
                }
                else if (isBraveBex && ((flags & PTPayTypeFlags.ACV) > 0))
                {
                    rptId = "FINAL_DRAFT_BRAVEBEX";
                    orient = PaperOrientation.Portrait;
                }
            }

            return rptId;
        }

        /// <summary>
        /// Posts an advance payment that splits the user-entered amounts across the given
        /// coverages; with no coverages nothing is posted. The audit entry is written before the
        /// payment joins the list, and the report body is attached in the callback.
        /// </summary>
        public static void PostAdvancedPayment(
            ICurrentCultureInfo currentCultureInfo,
            PTInfo ptInfo, DateTime date, string checkNum, string note, PTCoverageList coverageList,
            string currentUICulture,
            IFormsDataFactory formsDataFactory,
            IAttachmentPathProvider attachmentPathProvider,
            PageSize pageSize)
        {
            int coverageCount = coverageList.Count;
            if (coverageCount == 0)
                return;

            IPTPaymentsDoc payments = ptInfo.PaymentTracker.Payments;
            CoverageIDList advCovList = new CoverageIDList();
            IPTPaymentDoc newPayment = payments.CreateItem();
            newPayment.SupplementNum = ptInfo.PaymentTracker.SupplementNum;
            newPayment.PaymentType = PTPaymentType.Advanced;
            newPayment.Date = date;
            newPayment.CheckNumber = checkNum;
            newPayment.UserID = ptInfo.EstData.Estimate.Info.User;
            newPayment.Note = note;

            for (int covIndex = 0; covIndex < coverageCount; covIndex++)
            {
                PTCoverageInfo coverageInfo = coverageList.GetNthCoverageInfo(covIndex);
                IPTPaymentDistDoc dist = newPayment.PTPaymentDists.CreateItem();
                dist.CoverageID = coverageInfo.CoverageID;
                dist.Amount = coverageInfo.UserEnteredAmount;
                newPayment.PTPaymentDists.Items.Add(dist);
                advCovList.Add(coverageInfo.CoverageID);
            }

            ptInfo.EstData.ProjectAuditTrail(AuditType.AdvancePaymentMade, newPayment.GetAmount().ToString("C"));

            payments.Items.Add(newPayment);
            GetPaymentReportAsync(currentCultureInfo, ptInfo, newPayment, advCovList, currentUICulture,
                formsDataFactory, pageSize, (body, unused) =>
                {
                    string filename = newPayment.GetPDFReportFilename(true, attachmentPathProvider);
                    ptInfo.EstData.SetAttachment(filename, body);
                }
            );
        }

        /// <summary>
        /// Posts a loss-of-use payment with one line per coverage kind and expense type whose
        /// amount to pay is above zero. No coverage list is passed to the report step.
        /// </summary>
        public static void PostLossOfUsePayment(
            ICurrentCultureInfo currentCultureInfo,
            PTInfo ptInfo, DateTime date, string checkNum, string note, PTLossOfUseInfo lossOfUseInfo,
            string currentUICulture,
            IFormsDataFactory formsDataFactory,
            IAttachmentPathProvider attachmentPathProvider,
            PageSize pageSize)
        {
            IPTPaymentsDoc payments = ptInfo.PaymentTracker.Payments;
            IPTPaymentDoc newPayment = payments.CreateItem();
            newPayment.PaymentType = PTPaymentType.LossOfUse;
            newPayment.Date = date;
            newPayment.CheckNumber = checkNum;
            newPayment.UserID = ptInfo.EstData.Estimate.Info.User;
            newPayment.Note = note;

            IPTPaymentLossOfUseListDoc lossOfUseList = newPayment.LossOfUseList;
            int numKinds = PTLossOfUseInfo.NumLossOfUseCoverages;
            int numTypes = PTLossOfUseInfo.NumExpenseTypes;
            // Loops over every kind and type index, casting each to its enum. Zero and negative
            // amounts are skipped.
            for (int kind = 0; kind < numKinds; kind++)
            {
                for (int type = 0; type < numTypes; type++)
                {
                    LossOfUseCoverageType locKind = (LossOfUseCoverageType)kind;
                    LossOfUseExpenseType locType = (LossOfUseExpenseType)type;
                    double amt = lossOfUseInfo.GetAmountToPay(locKind, locType);
                    if (SysMath.CompareDoubles(amt, 0) <= 0)
                        continue;
                    IPTPaymentLossOfUseDoc lossOfUse = lossOfUseList.CreateItem();
                    lossOfUse.LossOfUseCoverage = locKind;
                    lossOfUse.Expense = locType;
                    lossOfUse.Amount = amt;
                    lossOfUseList.Items.Add(lossOfUse);
                }
            }

            // "Type $#,#.##" = "Loss of Use $#,#.##" = "Additional Living Expense $#,#.##"
            string auditInfo = String.Format("{0} {1}",
                                             newPayment.PaymentType,
                                             newPayment.GetAmount().ToString("C"));
            ptInfo.EstData.ProjectAuditTrail(AuditType.SubmitPayment, auditInfo);

            payments.Items.Add(newPayment);
            GetPaymentReportAsync(currentCultureInfo, ptInfo, newPayment, null, currentUICulture,
                formsDataFactory, pageSize, (body, unused) =>
                {
                    string filename = newPayment.GetPDFReportFilename(true, attachmentPathProvider);
                    ptInfo.EstData.SetAttachment(filename, body);
                }
            );
        }

        /// <summary>
        /// Print section for the estimated-remaining worksheet over the selected coverages, with a
        /// 2.5 description width and line numbers taken from print options.
        /// </summary>
        public static Section PrintPTReportWorksheetEstRemain(PTInfo ptInfo, Section baseSection)
        {
            Section section = (Section)baseSection.Copy();
            section.Children.Clear();
            section.Name = "WORKSHEET";
            CoverageIDList covIDList = GetSelectedCoverages(ptInfo.EstData);
            PTReportData data = ItemsWithEstimatedAmountsRemainingReport(ptInfo, covIDList, true);
            Section rptSec = new Section(baseSection.OrientationData);
            rptSec.Width = baseSection.Width;
            rptSec.Top = 0;
            rptSec.Name = "WORKSHEET";

            PTPrintWorksheetReport rpt = new PTPrintWorksheetReport(data.Worksheet, rptSec, false, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
            rpt.DescWidth = 2.5F;
            rpt.RecalulateWidths();

            rpt.ShowLineNumbers = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLineNumbers;

            // ShowLines must have been set by the worksheet loop.
            if (!data.ShowLines.HasValue)
                throw new InvalidDataException("_showLines was never assigned");

            rpt.ShowLines = data.ShowLines.Value;

            rptSec = rpt.GetSection();
            section.Add(rptSec.Copy());
            section.SizeToContents = true;
            return section;
        }

        /// <summary>
        /// With coverage selection on, the list holds only coverages named by print filters;
        /// unmatched names are skipped, so it may be empty. Otherwise it holds all coverages.
        /// </summary>
        private static CoverageIDList GetSelectedCoverages(EstDataBase estData)
        {
            CoverageIDList covIDList = new CoverageIDList();

            if (estData.Estimate.Setting.CoverageTypes.CoverageSelect)
            {
                foreach (ICoveragePrintFilter filter in estData.Estimate.Setting.CoverageTypes.CoveragePrintFilters.Items)
                {
                    ICoverageDoc cov;
                    if ((cov = estData.Estimate.Adm.CoverageLossInfo.Coverages.GetByName(filter.CovName)) != null)
                    {
                        covIDList.Add(cov.ID);
                    }
                }
            }
            else
            {
                estData.Estimate.FillWithAllCoverages(covIDList);
            }

            return covIDList;
        }

        /// <summary>
        /// Deferred-payment detail layout. It builds one block per group receipt paid on this
        /// payment's check (pos + 1, since pos is the 0-based payment index), each headed by the
        /// receipt name and allowed replacement total. A block for ungrouped acts follows. Only the
        /// ARC, paid, current payment and remaining columns are shown.
        /// </summary>
        private static Section PrintPTReportDeferredPaymentDetails(PTInfo ptInfo, IPTPaymentDoc payment, Section baseSection, int pos, bool includeACV, WorksheetAmounts wsAmounts)
        {
            CoverageIDList covIDList = payment.PTPaymentDists.GetCoverageIDList();
            Section section = (Section)baseSection.Copy();
            section.Children.Clear();
            section.Name = "WORKSHEET_AND_SUMMARY";
            float top = 0;

            foreach (IPTGroupReceiptGroupDoc groupDoc in payment.PaymentTrackerSnapShot.GroupReceipts.Items)
            {
                Section groupRec = new Section(section.OrientationData);
                groupRec.Width = baseSection.Width;
                groupRec.Top = top;
                groupRec.Name = "DEFERRED_PAY_WORKSHEET";
                groupRec.SuppressIfEmpty = true;

                int printed = 0;
                foreach (IPTGroupReceiptDoc item in groupDoc.Items)
                {
                    // Selects group receipts stamped with this payment's 1-based check number.
                    if (item.PaidOnCheck == pos + 1)
                    {
                        ++printed;
                        // Each receipt gets its own filtered report, built from the payment
                        // snapshot.
                        PTReportData ptmain = PaymentDetailsReport(ptInfo, payment, /*filter*/true, item.ID, covIDList, includeACV, wsAmounts);

                        if (ptmain.PaymentList != null && ptmain.PaymentList.Count > 0 && ptmain.PaymentList[0].Worksheet.HeaderCount > 0)
                        {
                            /* Reset all to false */
                            ptmain.PaymentList[0].Worksheet.ShowColumns.ResetAll(false);

                            /* Enable only these columns */
                            ptmain.PaymentList[0].Worksheet.ShowColumns.ARC = true;
                            ptmain.PaymentList[0].Worksheet.ShowColumns.Paid = true;
                            ptmain.PaymentList[0].Worksheet.ShowColumns.CurrentPayment = true;
                            ptmain.PaymentList[0].Worksheet.ShowColumns.EstimatedRemaining = true;

                            Section paySection = new Section(section.OrientationData);
                            paySection.Width = baseSection.Width;
                            paySection.Top = 0;
                            paySection.Name = "WKST";
                            paySection.SizeToContents = true;
                            groupRec.SectionHeader = new Section(section.OrientationData);
                            groupRec.SectionHeader.Name = "SECTION_HEADER";
                            groupRec.SectionHeader.Width = baseSection.Width;
                            groupRec.SectionHeader.SizeToContents = true;
                            TextToken name = new TextToken(section.OrientationData);
                            name.Top = 0;
                            name.Height = 0.17F;
                            name.CurrentValue = "Receipt: " + groupDoc.Name;
                            name.Font = _tokenFont;
                            name.Width = section.Width / 2;
                            groupRec.SectionHeader.Add(name);
                            groupRec.PrintSecHeaderEachIteration = true;
                            NumericToken num = new NumericToken(section.OrientationData);
                            num.Top = 0;
                            num.Height = 0.17F;
                            // Invariant culture keeps the decimal point in the value string. The
                            // token formats it with commas and a currency symbol.
                            num.CurrentValue = ptmain.PaymentList[0].Worksheet.TotalAmounts.ReceiptAllowedReplacement.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            num.Font = _tokenFont;
                            num.Left = section.Width / 2;
                            num.Width = section.Width / 2;
                            num.UseCommas = true;
                            num.CurrencySymbol = true;
                            num.Alignment = TextAlign.Right;
                            groupRec.SectionHeader.Add(num);

                            PTDeferredPaymentWkst paymentDetails = new PTDeferredPaymentWkst(ptmain.PaymentList[0].Worksheet, baseSection, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
                            paymentDetails.ReceiptName = groupDoc.Name;
                            paymentDetails.PrintRCBenefitsLabels = false;

                            if (!ptmain.ShowLines.HasValue)
                                throw new InvalidDataException("_showLines was never assigned");

                            paymentDetails.ShowLines = ptmain.ShowLines.Value;
                            Section tempSec = paymentDetails.GetSection();
                            // Zeroes the first child's offsets so the worksheet starts at the top
                            // of its section.
                            tempSec.Children[0].LTop = 0;
                            tempSec.Children[0].PTop = 0;
                            tempSec.Width = baseSection.Width;
                            tempSec.Top = 0.1F;
                            tempSec.Name = "PAYMENT_" + groupDoc.Name.ToUpper();
                            tempSec.SizeToContents = true;
                            tempSec.Height = Section.TotalHeight(tempSec.Children);
                            paySection.Add(tempSec.Copy());

                            // Add blank space between payment summaries (for different groups). Summaries overlap without this line!
                            TextToken spacer = new TextToken(section.OrientationData);
                            spacer.CurrentValue = "Spacer";
                            spacer.NotShowOnUI = true;
                            spacer.Top = tempSec.Top + tempSec.Height;
                            paySection.Add(spacer);
                            groupRec.Add(paySection.Copy());
                        }
                    }
                }

                if (printed > 0)
                {
                    groupRec.SizeToContents = true;
                    section.Add(groupRec.Copy());
                    // The next group block starts 0.3 below this one.
                    top += groupRec.Height + 0.3f;
                }
            }

            // Ungrouped receipts
            {
                // receiptID -1 selects the acts that the receipt filter treats as ungrouped.
                PTReportData ptmain = PaymentDetailsReport(ptInfo, payment, /*filter*/true, -1, covIDList, includeACV, wsAmounts);

                if (ptmain.PaymentList != null && ptmain.PaymentList.Count > 0 && ptmain.PaymentList[0].Worksheet.HeaderCount > 0)
                {
                    /* Reset all to false */
                    ptmain.PaymentList[0].Worksheet.ShowColumns.ResetAll(false);

                    /* Enable only these columns */
                    ptmain.PaymentList[0].Worksheet.ShowColumns.ARC = true;
                    ptmain.PaymentList[0].Worksheet.ShowColumns.Paid = true;
                    ptmain.PaymentList[0].Worksheet.ShowColumns.CurrentPayment = true;
                    ptmain.PaymentList[0].Worksheet.ShowColumns.EstimatedRemaining = true;

                    TextToken name = new TextToken(section.OrientationData);
                    name.Top = top;
                    name.CurrentValue = RS.PT_DEF_UNGROUPED;
                    name.Font = _tokenFont;
                    name.Width = section.Width;
                    section.Add(name);
                    top += name.Height;

                    Section paySection = new Section(section.OrientationData);

                    PTDeferredPaymentWkst paymentDetails = new PTDeferredPaymentWkst(ptmain.PaymentList[0].Worksheet, baseSection, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
                    paymentDetails.ReceiptName = RS.PT_DEF_UNGROUPED;
                    paymentDetails.PrintRCBenefitsLabels = false;

                    if (!ptmain.ShowLines.HasValue)
                        throw new InvalidDataException("_showLines was never assigned");

                    paymentDetails.ShowLines = ptmain.ShowLines.Value;

                    paySection.Width = baseSection.Width;
                    paySection.Top = top;
                    paySection.Name = "PAYMENT_NON_RECEIPTS";

                    paySection = paymentDetails.GetSection();
                    paySection.Children[0].LTop = 0;
                    paySection.Children[0].PTop = 0;
                    paySection.Top = top;

                    section.Add(paySection.Copy());
                    section.SizeToContents = true;
                }
            }

            section.SizeToContents = true;
            return section;
        }

        /// <summary>
        /// Detail section for the project's current payment. It returns null when that payment or
        /// its amounts are missing, or when the report has no payment entry.
        /// </summary>
        public static Section PrintPTReportPaymentDetails(PTInfo ptInfo, Section baseSection)
        {
            int paymentNumber = ptInfo.EstData.CurrentPaymentTrackerPayment;
            IPTPaymentDoc payment;
            if (!ptInfo.PaymentTracker.Payments.GetNth(paymentNumber, out payment) || payment == null)
                return null;

            string desc;
            WorksheetAmounts wsAmounts = ptInfo.Amounts.WSAmounts.GetAmountsForPayment(paymentNumber);
            if (wsAmounts == null)
                return null;
            CoverageIDList covIDList = payment.PTPaymentDists.GetCoverageIDList();
            PTPayTypeFlags flags = PTInfo.GetPaymentFlags(ptInfo, covIDList, payment, out desc);

            // For profile code "72", ACV/RC-deferred payments flagged Deferred or PrintSupp use
            // the receipt-based deferred layout instead.
            if (ptInfo.EstData.Estimate.Info.ProfileCode == "72" && payment.PaymentType == PTPaymentType.ACV_RCDeferred)
            {
                if ((flags & PTPayTypeFlags.Deferred) > 0 || (flags & PTPayTypeFlags.PrintSupp) > 0)
                {
                    return PrintPTReportDeferredPaymentDetails(
                            ptInfo,
                            payment,
                            baseSection,
                            paymentNumber,
                            /*includeACV*/ true,
                            wsAmounts);
                }
            }

            PTReportData data = PaymentDetailsReport(
                    ptInfo,
                    payment,
                    covIDList,
                    /*includeACV*/ true,
                    wsAmounts);

            if (data.PaymentList != null && data.PaymentList.Count > 0)
            {
                Section section = (Section)baseSection.Copy();
                section.Children.Clear();
                section.Name = "WORKSHEET_AND_SUMMARY";
                Section rptSec = new Section(section.OrientationData);
                rptSec.Width = baseSection.Width;
                rptSec.Top = 0;
                rptSec.Name = "SUMMARY";
                PTPrintSummary rpt = new PTPrintSummary(data.SummaryAmounts, rptSec, true);
                rpt.IsTorsarix = ptInfo.EstData.Estimate.Info.ProfileCode == "71";
                rptSec = rpt.GetSection();
                rptSec.PageBreakAfter = false;
                section.Add(rptSec.Copy());
                // Worksheet details start after the summary, on a new page. The override page
                // follows 0.66 below, also on a new page.
                float top = rptSec.Height + rptSec.Top;
                rptSec.Name = "WORKSHEET";
                PTPrintPaymentDetailsReport rpt1 = new PTPrintPaymentDetailsReport(data.PaymentList[0], baseSection, ptInfo.IsBraveBex, !ptInfo.IsBraveBex || ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLINotes, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
                rptSec = rpt1.GetSection();
                rptSec.Top = top;
                rptSec.PageBreakBefore = true;
                rptSec.PageBreakAfter = false;
                section.Add(rptSec.Copy());
                top += rptSec.Height + 0.66f;

                PTPrintOverrideDeferredAmounts ptd = new PTPrintOverrideDeferredAmounts(data.PaymentList[0], baseSection, ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.PmtTrakkerPrintDeferredOverridesUnapprovedItems), false, (ptInfo.EstData.GetGeneralDataProvider().GetIsXactContentsOnline() && ptInfo.EstData.GetGeneralDataProvider().GetCompanyType() == CompanyTypeEnum.Zalravan));
                rptSec = ptd.GetSection();
                rptSec.Top = top;
                rptSec.PageBreakBefore = true;

                section.Add(rptSec.Copy());

                section.SizeToContents = true;
                return section;
            }
            return null;
        }

        /// <summary>
        /// Collects override data for every payment whose amounts exist, each from its snapshot
        /// with default loop settings. It prints them together, or prints a no-items notice when
        /// none qualify.
        /// </summary>
        public static Section PrintPTApprovedOverridesReport(PTInfo ptInfo, Section baseSection)
        {
            CoverageIDList covIDList = GetSelectedCoverages(ptInfo.EstData);
            PTReportPaymentListData dataList = new PTReportPaymentListData();
            foreach (IPTPaymentDoc payment in ptInfo.PaymentTracker.Payments.Items)
            {
                if (payment != null)
                {
                    WorksheetAmounts wsAmounts = ptInfo.Amounts.WSAmounts.GetAmountsForPayment(payment.GetPosition(ptInfo.PaymentTracker.Payments));

                    if (wsAmounts == null)
                        continue;

                    PTReportPaymentData reportData = new PTReportPaymentData();
                    if (reportData.FillFrom(ptInfo, payment, covIDList, /* includeACV */ true, /* printInDepthReport */ true))
                    {
                        PTReport rptGen = new PTReport(ptInfo, payment.PaymentTrackerSnapShot, covIDList, reportData.Worksheet);
                        rptGen._paymentColumns = true;
                        rptGen.WorksheetLoop(new WorksheetParams());
                        dataList._list.Add(reportData);
                    }
                }
            }

            Section section = (Section)baseSection.Copy();
            section.Children.Clear();
            section.Name = "APPROVED_OVERRIDES";
            Section rptSec = new Section(section.OrientationData);
            rptSec.Width = baseSection.Width;
            rptSec.Name = "APPROVED_OVERRIDES";

            if (dataList.Count > 0)
            {
                PTPrintOverrideDeferredAmounts ptd = new PTPrintOverrideDeferredAmounts(dataList._list, baseSection, ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.PmtTrakkerPrintDeferredOverridesUnapprovedItems), true, (ptInfo.EstData.GetGeneralDataProvider().GetIsXactContentsOnline() && ptInfo.EstData.GetGeneralDataProvider().GetCompanyType() == CompanyTypeEnum.Zalravan));
                rptSec = ptd.GetSection();
                rptSec.PageBreakBefore = true;
                rptSec.Top = rptSec.Height;
                section.Add(rptSec.Copy());
                section.SizeToContents = true;
            }
            else
            {
                TextToken text = new TextToken(section.OrientationData);
                text.Font = FontCache.GetFont("Times New Roman", 12);
                text.Left = 0;
                text.Top = 0;
                text.Width = 4;
                text.CurrentValue = RS.NO_ITEMS_TO_PRINT;
                rptSec.PageBreakBefore = true;
                rptSec.Add(text.Copy());
                section.Add(rptSec.Copy());
            }

            return section;
        }

        /// <summary>
        /// Lists deferred-payment history over all coverages, with a total of the payment amounts.
        /// IsBraveBex trackers are handed to the other layout.
        /// </summary>
        public static Section PrintPTHistDeferredPayments(ICurrentCultureInfo currentCultureInfo, PTInfo ptInfo, Section baseSection)
        {
            if (ptInfo.IsBraveBex)
            {
                return PrintPTBraveBexHistDeferredPayments(currentCultureInfo, ptInfo, baseSection);
            }

            CoverageIDList covIDList = new CoverageIDList();
            ptInfo.EstData.Estimate.FillWithAllCoverages(covIDList);
            PTReportData data = HistoryOfDeferredPayments(ptInfo, covIDList);
            float top = 0;
            Section section = (Section)baseSection.Copy();
            section.Children.Clear();
            Section rptSec = new Section(section.OrientationData);
            rptSec.Width = baseSection.Width;
            rptSec.Top = top;
            double total = 0;

            for (int i = 0; i < data.PaymentList.Count; i++)
            {
                rptSec.Name = "HISTORY";
                // Each returned section is reused as the base section for the next payment.
                rptSec = PTPrintHistDeferredPayments.GetSection(currentCultureInfo, data.PaymentList[i], rptSec, !ptInfo.IsBraveBex || ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLINotes, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, !ptInfo.IsBraveBex || (ptInfo.ReceiptARCIncludesAllACV ? ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLINotes : ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLINotes), !ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLineNumbers, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
                rptSec.PageBreakAfter = false;
                section.Add(rptSec.Copy());
                top += rptSec.Height;
                total += data.PaymentList[i].PaymentAmount;
            }

            if (data.PaymentList.Count > 0)
            {
                PTPrintWorksheetReport rpt1 = new PTPrintWorksheetReport(data.PaymentList[0].Worksheet, baseSection, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
                Section totSec = rpt1.GetSimpleTotal(RS.PTD_TOT_DEF_PAY, total);
                // The total is placed 0.55 below the last payment block.
                totSec.Top = top + 0.55f;
                section.Add(totSec);
            }

            section.SizeToContents = true;
            return section;
        }

        /// <summary>
        /// IsBraveBex deferred history. For each non-voided ACV/RC-deferred payment flagged
        /// Deferred, it adds a payment-info block, the payment note if any, and the receipt-based
        /// detail layout. The total deferred amount follows.
        /// </summary>
        public static Section PrintPTBraveBexHistDeferredPayments(ICurrentCultureInfo currentCultureInfo, PTInfo ptInfo, Section baseSection)
        {
            float top = 0;
            
            // grp section contains one or more payment sections; doesn't include blank spaces or total section
            // pmt section contains the payment info and pmt summary
            Section grpSection = (Section)baseSection.Copy();
            grpSection.Children.Clear();

            int printed = 0;
            double amt = 0;
            // counter tracks each payment's index in the full list for GetAmountsForPayment, and
            // is advanced on every path.
            int counter = 0;
            float nextTop = 0;

            foreach (IPTPaymentDoc pmt in ptInfo.PaymentTracker.Payments.Items)
            {
                CoverageIDList covIDList = pmt.PTPaymentDists.GetCoverageIDList();
                string desc;
                PTPayTypeFlags flags = PTInfo.GetPaymentFlags(ptInfo, covIDList, pmt, out desc);
                Section pmtSection = null;

                if (pmt.Voided || pmt.PaymentType != PTPaymentType.ACV_RCDeferred || (flags & PTPayTypeFlags.Deferred) == 0)
                {
                    ++counter;
                    continue;
                }

                WorksheetAmounts wsAmounts = ptInfo.Amounts.WSAmounts.GetAmountsForPayment(counter);
                if (wsAmounts == null)
                {
                    ++counter;
                    continue;
                }
                
                pmtSection = new Section(grpSection.OrientationData);
                pmtSection.Width = baseSection.Width;
                pmtSection.Top = top;
                pmtSection.SizeToContents = true;

                PTReportData data = PaymentDetailsReport(ptInfo, pmt, covIDList, false, wsAmounts);
                Section paymentSec = PTPrintHistDeferredPayments.GetPaymentInfo(currentCultureInfo, data.PaymentList[0], baseSection);
                paymentSec.ResizeToContents();
                // The first payment-info block starts at 0; later ones start at 0.25.
                paymentSec.Top = nextTop;

                nextTop = 0.25f; // referenced on next pass
                pmtSection.Add(paymentSec.Copy());

                TextToken note = new TextToken(grpSection.OrientationData);
                if (pmt.Note.Length > 0)
                {
                    note.CurrentValue = pmt.Note;
                    note.Left = 0.25f;
                    note.Top = paymentSec.Height + paymentSec.Top;
                    note.Width = baseSection.Width - 0.25f;
                    pmtSection.Add(note);
                }

                // does not include display of receipts or display of "Below ACV" paragraph
                Section paymentDetails = new Section(grpSection.OrientationData);
                paymentDetails.Width = baseSection.Width;
                paymentDetails.Top = 0;
                Section paySection = PrintPTReportDeferredPaymentDetails(
                    ptInfo, pmt, paymentDetails, pmt.GetPosition(ptInfo.PaymentTracker.Payments), /*includeACV*/ false, wsAmounts
                    );
                paySection.Width = baseSection.Width;

                if (pmt.Note.Length > 0)
                {
                    // Details start 0.1 below the note, or below the payment info when there is no
                    // note.
                    paySection.Top = note.Top + note.Height + 0.1f;
                }
                else
                {
                    paySection.Top = paymentSec.Height + paymentSec.Top + 0.1f;
                }

                paySection.PageBreakAfter = false;
                paySection.SizeToContents = true;
                paySection.ResizeToContents();
                pmtSection.Add(paySection.Copy());

                pmtSection.ResizeToContents();
                top += pmtSection.Height;
                amt += pmt.RCDeferredAmount;
                ++printed;
                ++counter;

                if (pmtSection != null)
                    grpSection.Add(pmtSection);
            }

            if (printed > 0)
            {
                // add one blank line before total
                TextToken blanktm = new TextToken(grpSection.OrientationData);
                blanktm.NotShowOnUI = true;
                blanktm.CurrentValue = "Spacer";
                blanktm.Top = top;
                blanktm.Width = baseSection.Width;
                grpSection.Add(blanktm);

                PTPrintWorksheetReport rpt1 = new PTPrintWorksheetReport(
                    new PTReportWorksheetData(), baseSection, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage
                    );
                Section totSec = rpt1.GetSimpleTotal(RS.PTD_TOT_DEF_PAY, amt);
                totSec.Top = blanktm.Top + blanktm.Height;
                grpSection.Add(totSec);
            }

            grpSection.SizeToContents = true;
            return grpSection;
        }

        /// <summary>
        /// Supplement payment history. For each non-voided ACV/RC-deferred payment with nonzero ACV
        /// and a positive supplement number, it builds a detail section and a coverage list.
        /// HistoryOfSupplementPayments uses the same test, so when every FillFrom succeeds, entry i
        /// of its payment list pairs with suppSec[i].
        /// </summary>
        public static Section PrintPTHistSuppPayments(ICurrentCultureInfo currentCultureInfo, PTInfo ptInfo, Section baseSection)
        {
            List<Section> suppSec = new List<Section>();
            List<CoverageIDList> covIDList = new List<CoverageIDList>();
            foreach (IPTPaymentDoc payment in ptInfo.PaymentTracker.Payments.Items)
            {
                CoverageIDList covs = new CoverageIDList();
                if (!payment.Voided && payment.PaymentType == PTPaymentType.ACV_RCDeferred && SysMath.CompareDoubles(payment.ACVAmount, 0) != 0 && payment.SupplementNum > 0)
                {
                    suppSec.Add(PrintPTSuppDetails(ptInfo, baseSection, payment));
                    foreach (IPTPaymentDistDoc dist in payment.PTPaymentDists.Items)
                    {
                        if (!covs.Contains(dist.CoverageID))
                            covs.Add(dist.CoverageID);
                    }
                }

                // A coverage list is added for every payment, empty for those that don't qualify,
                // which keeps positions aligned with the payment list.
                covIDList.Add(covs);
            }

            PTReportData data = HistoryOfSupplementPayments(ptInfo, covIDList);
            float top = 0;
            Section section = (Section)baseSection.Copy();
            section.Children.Clear();
            Section rptSec = new Section(section.OrientationData);
            rptSec.Width = baseSection.Width;
            rptSec.Top = top;
            double total = 0;

            for (int i = 0; i < data.PaymentList.Count; i++)
            {
                rptSec.Name = "HISTORY";
                // History sections show unit price and combined depreciation, and hide estimate
                // amount, ARC, remaining and current payment.
                data.PaymentList[i].Worksheet.ShowColumns.EstimateAmount = false;
                data.PaymentList[i].Worksheet.ShowColumns.UnitPrice = true;
                data.PaymentList[i].Worksheet.ShowColumns.ARC = false;
                data.PaymentList[i].Worksheet.ShowColumns.EstimatedRemaining = false;
                data.PaymentList[i].Worksheet.ShowColumns.CurrentPayment = false;
                data.PaymentList[i].Worksheet.ShowColumns.CombineDeprec = true;
                data.PaymentList[i].Worksheet.ShowColumns.RecDeprec = false;
                data.PaymentList[i].Worksheet.ShowColumns.NonRecDeprec = false;
                rptSec = PTPrintHistDeferredPayments.GetSection(currentCultureInfo, data.PaymentList[i], rptSec, true, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, !ptInfo.IsBraveBex || ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLINotes, !ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLineNumbers, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
                rptSec.Top = top;
                section.Add(rptSec.Copy());
                top += rptSec.Height;

                // Each history block is followed by its supplement section, on its own page.
                if (i < suppSec.Count)
                {
                    Section supp = suppSec[i];
                    supp.PageBreakBefore = true;
                    supp.PageBreakAfter = true;
                    supp.Top = rptSec.Top + rptSec.Height;
                    section.Add(supp);
                    top += suppSec[i].Height;
                }

                total += data.PaymentList[i].PaymentAmount;
            }

            if (data.PaymentList.Count > 0)
            {
                // The last child must not force a page break before the total, which sits 2.5
                // below the spacer.
                int index = section.Children.Count - 1;
                Section sec = section.Children[index] as Section;
                if (sec != null)
                {
                    sec.PageBreakAfter = false;
                    top = sec.Top + sec.Height;
                }

                TextToken spacer = new TextToken(section.OrientationData);
                spacer.NotShowOnUI = true;
                spacer.Height = 1;
                spacer.Top = top;
                section.Add(spacer);

                PTPrintWorksheetReport rpt1 = new PTPrintWorksheetReport(data.PaymentList[0].Worksheet, baseSection, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
                Section totSec = rpt1.GetSimpleTotal(RS.PTD_TOT_SUP_PAY, total);
                totSec.Top = top + 2.5f;
                section.Add(totSec);
            }

            return section;
        }

        /// <summary>
        /// Summary-only section over all coverages. The worksheet data is built, but only its
        /// summary amounts are printed.
        /// </summary>
        public static Section PrintPTSummary(PTInfo ptInfo, Section baseSection)
        {
            Section section = (Section)baseSection.Copy();
            section.Children.Clear();
            section.Name = "SUMMARY";
            Section rptSec = new Section(section.OrientationData);
            rptSec.Width = baseSection.Width;
            rptSec.Top = 0;
            rptSec.Name = "SUMMARY";
            CoverageIDList covIDList = new CoverageIDList();
            ptInfo.EstData.Estimate.FillWithAllCoverages(covIDList);
            PTReportData data = CurrentWorksheetReport(ptInfo, covIDList, null, true, false);
            PTPrintSummary summRpt = new PTPrintSummary(data.SummaryAmounts, rptSec, false);
            summRpt.IsTorsarix = ptInfo.EstData.Estimate.Info.ProfileCode == "71";
            rptSec = summRpt.GetSection();
            section.Add(rptSec.Copy());
            section.SizeToContents = true;
            return section;
        }

        /// <summary>
        /// Supplement details for the project's current payment.
        /// </summary>
        public static Section PrintPTSuppDetails(PTInfo ptInfo, Section baseSection)
        {
            int paymentNumber = ptInfo.EstData.CurrentPaymentTrackerPayment;
            IPTPaymentDoc payment;
            ptInfo.PaymentTracker.Payments.GetNth(paymentNumber, out payment);
            return PrintPTSuppDetails(ptInfo, baseSection, payment);
        }

        /// <summary>
        /// For payments with a positive supplement number, prints prior unpaid ACV when the payment
        /// holds more than its deferred amount. It then prints the supplement's changes when
        /// flagged PrintSupp or Supplement. Otherwise it returns an empty section of height 0.
        /// </summary>
        public static Section PrintPTSuppDetails(PTInfo ptInfo, Section baseSection, IPTPaymentDoc payment)
        {
            Section section = (Section)baseSection.Copy();
            section.ClearChildren();
            section.Name = "SUPPLEMENTAL_DETAILS";
            bool isTorsarix = ptInfo != null && ptInfo.EstData.Estimate.Info.ProfileCode == "71";

            // This section is needed in the scenario where the coverage cell is NOT checked and there is an ACV payment to be processed. Reported in ES-3883.
            Section acvSection = new Section(section.OrientationData);
            
            Section changesResult = new Section(section.OrientationData);
            CoverageIDList covIDList = payment.PTPaymentDists.GetCoverageIDList();

            if (payment.SupplementNum > 0)
            {
                string desc;
                PTPayTypeFlags flags = PTInfo.GetPaymentFlags(ptInfo, covIDList, payment, out desc);
                bool includeChanges = (flags & PTPayTypeFlags.PrintSupp) > 0 || (flags & PTPayTypeFlags.Supplement) > 0;

                // An amount that differs from the deferred amount means the payment has a
                // non-deferred part.
                if(SysMath.CompareDoubles(payment.GetAmount(), payment.RCDeferredAmount) != 0)
                { 
                    PTDiffs acvcDiffs = PTInfo.GetPriorUnpaidACV(payment.PaymentTrackerSnapShot, ptInfo, covIDList);
                
                    if (acvcDiffs.ItemCount > 0)
                    {
                        TextToken title = new TextToken(section.OrientationData);
                        title.Font = _titleFont;
                        title.Width = section.Width;
                        title.Alignment = TextAlign.Left;
                        title.Left = 0;
                        title.Top = 0;
                        title.CurrentValue = RS.PTD_OTHER_ACV;
                        acvSection.Add(title);

                        Section acvSec = (new PTPrintSuppDetailsWithRCV() { AlignHeaderTokensRight = true }).GenerateSection(acvcDiffs, payment.SupplementNum, baseSection.Left, baseSection.Width, true, isTorsarix, section.OrientationData);
                        acvSec.Top = title.Height + 0.25f;
                        acvSec.PageBreakAfter = true;
                        acvSection.Add(acvSec);
                        acvSection.ResizeToContents();

                        if (includeChanges)
                        {
                            // Changes start 0.05 below the ACV block.
                            changesResult.Top = acvSection.Height + 0.05f;
                        }
                    }
                }

                section.Add(acvSection);

                // Supplemental Items
                if (includeChanges)
                {
                    TextToken title = new TextToken(section.OrientationData);
                    title.Font = _titleFont;
                    title.Width = section.Width;
                    title.Alignment = TextAlign.Left;
                    title.Left = 0;
                    title.Top = 0;
                    title.CurrentValue = RS.PTD_SUP_DET_NUM(payment.SupplementNum.ToString());
                    changesResult.Add(title);

                    PTDiffs diffs = PTInfo.GetListOfDifferences(payment.PaymentTrackerSnapShot, ptInfo, covIDList, includeAcvPayments: false, printNotes: ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLINotes, printSystemNotes:ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeSystemNotes, printInternalNotes: ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeInternalNotes);

                    Section supSec = (new PTPrintSuppDetailsWithRCV() { AlignHeaderTokensRight = true }).GenerateSection(diffs, payment.SupplementNum, baseSection.Left, baseSection.Width, false, isTorsarix, section.OrientationData);
                    supSec.Top = title.Height + 0.25f;
                    changesResult.Add(supSec);

                    changesResult.ResizeToContents();
                    section.Add(changesResult);
                }
            }
            else
            {
                section.Height = 0;
            }

            return section;
        }

        /// <summary>
        /// Worksheet section for one group, with descriptions printed as notes. When
        /// excludeRecDeprec is set, recoverable depreciation is zeroed on the live worksheet for
        /// the report and restored afterwards.
        /// </summary>
        public static Section PrintPTItemsByGrouping(PTInfo ptInfo, Section baseSection, int groupID, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printLineNumbers, bool excludeRecDeprec, CoverageIDList covIDList, bool usePrintFilters)
        {
            var savedRecDeprec = excludeRecDeprec ? ResetAllRecDeprec(ptInfo) : null;
            Section section = (Section)baseSection.Copy();
            section.ClearChildren();
            section.Height = 0;
            section.Name = "PT_ITEMS_BY_GROUPING";
            Section rptSec = new Section(section.OrientationData);
            rptSec.Width = baseSection.Width;
            rptSec.Top = 0;
            rptSec.Height = 0;
            rptSec.Name = "WORKSHEET";

            WorksheetParams worksheetInfo = new WorksheetParams();
            worksheetInfo._categoryList = null;
            worksheetInfo._printNotes = printNotes;
            worksheetInfo._printSystemNotes = printSystemNotes;
            worksheetInfo._printInternalNotes = printInternalNotes;
            worksheetInfo._printDescAsNote = true;
            worksheetInfo._usePrintFilters = usePrintFilters;

            // The params built here go in as given. Note suppression and _showLines therefore
            // depend on their _bypassPrintSettings, which is left unset here.
            PTReportData data = CurrentWorksheetReport(ptInfo, covIDList, groupID, true, worksheetInfo);
            ProcessWorksheetHeader(ptInfo, printLineNumbers, rptSec, data, section);

            if (savedRecDeprec != null) { ResetAllRecDeprec(ptInfo, savedRecDeprec); }
            return section;
        }

        /// <summary>
        /// Shows only combined depreciation, ACV and unit price, plus BSC, add-ons and taxes when
        /// their totals are positive. It writes nothing when the worksheet has no headers.
        /// </summary>
        private static void ProcessWorksheetHeader(PTInfo ptInfo, bool printLineNumbers, Section s, PTReportData data, Section groupingSec)
        {
            if (data.Worksheet.HeaderCount > 0)
            {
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

                PTPrintWorksheetReport rpt1 = new PTPrintWorksheetReport(data.Worksheet, s, false, true, true, false, false, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
                rpt1.ShowLevelHeader = false;
                rpt1.ShowLines = false;
                rpt1.ShowLineNumbers = printLineNumbers;
                rpt1.ShowSubtotals = false;
                rpt1.ShowDoubleTotalLine = true;

                if (ptInfo.IsBraveBex)
                {
                    rpt1.ForceFontSize = 9;
                }

                s = rpt1.GetSection();
                groupingSec.Add(s);
                groupingSec.Height = s.Height;
            }
        }

        /// <summary>
        /// Like PrintPTItemsByGrouping, but limited to the project's selected categories and always
        /// using print filters.
        /// </summary>
        public static Section PrintPTItemsByGroupingByCat(PTInfo ptInfo, Section baseSection, int groupID, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printLineNumbers, bool excludeRecDeprec, CoverageIDList covIDList)
        {
            var savedRecDeprec = excludeRecDeprec ? ResetAllRecDeprec(ptInfo) : null;
            IReadOnlySet<string> catList = null;

            if (ptInfo.EstData.ShouldAllCategoriesPrint() == false)
            {
                catList = ptInfo.EstData.Estimate.Setting.PrintCategories.SelectedCategories;
            }

            Section section = (Section)baseSection.Copy();
            section.ClearChildren();
            section.Height = 0;
            section.Name = "PT_ITEMS_BY_GROUPING";
            Section rptSec = new Section(section.OrientationData);
            rptSec.Width = baseSection.Width;
            rptSec.Top = 0;
            rptSec.Height = 0;
            rptSec.Name = "WORKSHEET";

            WorksheetParams worksheetInfo = new WorksheetParams();
            worksheetInfo._categoryList = catList;
            worksheetInfo._printNotes = printNotes;
            worksheetInfo._printSystemNotes = printSystemNotes;
            worksheetInfo._printInternalNotes = printInternalNotes;
            worksheetInfo._printDescAsNote = true;
            worksheetInfo._receiptARCIncludesAllACV = ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
            worksheetInfo._usePrintFilters = true;
            PTReportData data = CurrentWorksheetReport(ptInfo, covIDList, groupID, true, worksheetInfo);
            ProcessWorksheetHeader(ptInfo, printLineNumbers, rptSec, data, section);

            if (savedRecDeprec != null) { ResetAllRecDeprec(ptInfo, savedRecDeprec); }
            return section;
        }

        /// <summary>
        /// Totals-only worksheet over the filtered coverages and selected categories, with benefit
        /// columns off.
        /// </summary>
        public static Section PrintPTGroupingTotals(PTInfo ptInfo, Section baseSection, bool usePrintfilters)
        {
            Section section = (Section)baseSection.Copy();
            section.ClearChildren();
            section.Height = 0;
            section.Name = "PT_GROUPING_TOTALS";
            Section rptSec = new Section(section.OrientationData);
            rptSec.Width = baseSection.Width;
            rptSec.Top = 0;
            rptSec.Height = 0;
            rptSec.Name = "WORKSHEET";
            CoverageIDList covIDList = GetFilteredCovList(ptInfo.EstData);
            IReadOnlySet<string> catList = null;

            if (ptInfo.EstData.ShouldAllCategoriesPrint() == false)
            {
                catList = ptInfo.EstData.Estimate.Setting.PrintCategories.SelectedCategories;
            }

            PTReportData data = CurrentWorksheetReport(ptInfo, covIDList, catList, false, usePrintfilters);

            if (data.Worksheet.HeaderCount > 0)
            {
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

                PTPrintWorksheetReport rpt1 = new PTPrintWorksheetReport(data.Worksheet, rptSec, false, true, true, false, false, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
                rpt1.ShowLevelHeader = false;
                rpt1.ShowLines = false;
                rpt1.ShowLineNumbers = false;
                rpt1.ShowSubtotals = false;
                rpt1.ShowDoubleTotalLine = true;
                rpt1.TotalsOnly = true;
                Section groupRptSec = rpt1.GetSection();
                section.Add(groupRptSec);
                section.Height = groupRptSec.Height;
            }

            return section;
        }

        /// <summary>
        /// Worksheet for one coverage, grouped by sublimit, with estimate amount, combined
        /// depreciation, ACV and unit price, plus extras when positive. Recoverable depreciation
        /// can be excluded as in PrintPTItemsByGrouping.
        /// </summary>
        public static Section PrintPTItemsByCoverage(PTInfo ptInfo, Section baseSection, int covID, bool printNotes, bool printSystemNotes, bool printInternalNotes, bool printLineNumbers, bool excludeRecDeprec, bool usePrintfilters, EstDataBase estData)
        {
            var savedRecDeprec = excludeRecDeprec ? ResetAllRecDeprec(ptInfo) : null;
            Section section = (Section)baseSection.Copy();
            section.ClearChildren();
            section.Height = 0;
            section.Name = "PT_ITEMS_BY_COVERAGE";
            Section rptSec = new Section(section.OrientationData);
            rptSec.Width = baseSection.Width;
            rptSec.Top = 0;
            rptSec.Height = 0;
            rptSec.Name = "WORKSHEET";
            CoverageIDList covIDList = new CoverageIDList();
            covIDList.Add(covID);
            // Uses the ungrouped overload, so _groupID is 0 and the skipped-groups notes pass
            // runs.
            PTReportData data = CurrentWorksheetReport(ptInfo, covIDList, /* showRCB */ true,
                printNotes, printSystemNotes, printInternalNotes, /* printDescAsNote */ false,
                /* addSpace */ false, usePrintfilters);

            if (data.Worksheet.HeaderCount > 0)
            {
                data.Worksheet.ShowColumns.ResetAll(false);
                data.Worksheet.ShowColumns.CombineDeprec = true;
                data.Worksheet.ShowColumns.EstimateAmount = true;
                data.Worksheet.ShowColumns.ACV = true;
                data.Worksheet.ShowColumns.UnitPrice = true;

                if (data.Worksheet.TotalAmounts.TotalExtras > 0)
                {
                    data.Worksheet.ShowColumns.Extras = true;
                }

                PTPrintWorksheetReport rpt1 = new PTPrintWorksheetReport(
                    data.Worksheet, rptSec,
                    /* includeColumnHeaders */ false,
                    /* showReplacementCost */ false, /* extrasEditable */
                    false, /* showLines */ true,
                    /* showDeprecation */true,
                    ptInfo.IsBraveBex,
                    ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
                rpt1.GroupSectionBySublimit = true;
                rpt1.DescWidth = 1.4f; // hacked this narrower width so 1.38f can be even spacing for all columns
                rpt1.QtyWidth = rpt1.QtyWidth - .15f; // hacked this narrower width so 1.38f can be even spacing for all columns
                rpt1.RecalulateWidths();
                rpt1.ShowLevelHeader = true;
                rpt1.ShowLines = false;
                rpt1.ShowLineNumbers = printLineNumbers;
                rpt1.PrintPriceNoteAsACV = true;
                rpt1.LessIndent = true;
                rpt1.ShowSubtotals = true;
                rpt1.ShowDoubleTotalLine = false;
                rpt1.AddRoomTitleToSubtotal = true;
                rpt1.DoubleWidthSubtotal = true;
                rpt1.ForceFontSize = 9;
                rpt1.FullLengthHeaderDescription = true;
                rpt1.BlankLineBeforeSubtotal = true;
                rpt1.BoldLineNumber = true;
                rpt1.AddSpacingBetweenLineItems = true;
                rpt1.ExtraSpaceAfterSubtotal = true;
                rpt1.ExcludeExtraDepreciationInfo = true;
                rpt1.EstData = estData;
                Section groupRptSec = rpt1.GetSection();
                section.Add(groupRptSec);
                section.Height = groupRptSec.Height;
            }

            if (savedRecDeprec != null) { ResetAllRecDeprec(ptInfo, savedRecDeprec); }
            return section;
        }

        /// <summary>
        /// Supplement changes across all coverages of the live tracker. Profile code "6F" adds a
        /// trailing asterisk and includes all note kinds. Other profiles use the simpler generator
        /// without notes.
        /// </summary>
        public static Section PrintPTSuppDetailsStandAlone(PTInfo ptInfo, Section baseSection, bool excludeRecDeprec)
        {
            bool isLibMut = ptInfo.EstData.GetGeneralDataProvider().GetProfileCode() == "6F";
            bool isTorsarix = ptInfo.EstData.Estimate.Info.ProfileCode == "71";

            var savedRecDeprec = excludeRecDeprec ? ResetAllRecDeprec(ptInfo) : null;
            Section section = (Section)baseSection.Copy();
            section.ClearChildren();
            section.Name = "SUPPLEMENTAL_DETAILS";
            TextToken header = new TextToken(section.OrientationData);
            header.Font = _titleFont;
            header.Width = section.Width;
            header.Alignment = TextAlign.Left;
            header.Left = 0;
            header.Top = 0;
            header.CurrentValue = RS.PTD_SUP_DET;

            if (isLibMut)
            {
                header.CurrentValue += "*";
            }
            section.Add(header);

            CoverageIDList covIDList = new CoverageIDList();
            ptInfo.EstData.Estimate.FillWithAllCoverages(covIDList);
            Section supSec;
            if (isLibMut)
            {
                PTDiffs diffs = PTInfo.GetListOfDifferences(ptInfo.PaymentTracker, ptInfo, covIDList, includeAcvPayments: true, printNotes: true, printSystemNotes: true, printInternalNotes: true);
                supSec = (new PTPrintSuppDetailsWithRCV() { AlignHeaderTokensRight = true, ChangeACVChangesToChanges = true, RemoveACVPmtFromNetChangeLabel = true }).GenerateSection(diffs, 0, baseSection.Left, baseSection.Width, /*suppOnly*/ false, isTorsarix, section.OrientationData);
            }
            else
            {
                PTDiffs diffs = PTInfo.GetListOfDifferences(ptInfo.PaymentTracker, ptInfo, covIDList, includeAcvPayments: true, printNotes: false, printSystemNotes: false, printInternalNotes: false);
                supSec = PTPrintSuppDetails.GenerateSection(diffs, 0, baseSection.Left, baseSection.Width, /*suppOnly*/false, isTorsarix, section.OrientationData);
            }
            supSec.Top = header.Height + 0.25f;
            section.Add(supSec);
            
            if (savedRecDeprec != null) { ResetAllRecDeprec(ptInfo, savedRecDeprec); }
            return section;
        }

        /// <summary>
        /// Prints one supplement-changes section per coverage that has differences, each on a new
        /// page. It walks the top-level coverages and, after each one, its additional coverages. A
        /// combined totals section is added only when more than one coverage printed.
        /// </summary>
        public static Section PrintPTSuppDetailsStandAloneByCov(PTInfo ptInfo, Section baseSection, bool excludeRecDeprec)
        {
            var savedRecDeprec = excludeRecDeprec ? ResetAllRecDeprec(ptInfo) : null;
            Section section = (Section)baseSection.Copy();
            section.ClearChildren();
            section.Name = "SUPPLEMENTAL_DETAILS";
            ICoveragesDoc covDocs = ptInfo.EstData.Estimate.Adm.CoverageLossInfo.Coverages;
            float top = 0;
            TextToken header = new TextToken(baseSection.OrientationData);
            header.Font = _titleFont;
            header.Width = section.Width;
            header.Alignment = TextAlign.Left;
            header.Left = 0;
            bool isLibMut = ptInfo.EstData.GetGeneralDataProvider().GetProfileCode() == "6F";
            double totalRcvDiff = 0;
            double totalAcvDiff = 0;
            int covCount = 0;

            foreach (ICoverageDoc covDoc in covDocs.GetList(/*includeAdditionalCoverages*/ false))
            {
                GenerateSuppDetailsCovSection(ptInfo, baseSection, section, covDoc, ref totalRcvDiff, ref totalAcvDiff, ref covCount, ref top, header, isLibMut);

                // now do each of this coverages' additional coverages
                int parentCovID = covDoc.ID;
                foreach (ICoverageDoc addCovDoc in covDocs.GetListOfAdditionalCoverages(/*includeDisabled*/ true, parentCovID))
                {
                    GenerateSuppDetailsCovSection(ptInfo, baseSection, section, addCovDoc, ref totalRcvDiff, ref totalAcvDiff, ref covCount, ref top, header, isLibMut);
                }
            }

            if (covCount > 1)
            {
                Section totalsSec = (new PTPrintSuppDetailsWithRCV() { AlignHeaderTokensRight = true, ChangeACVChangesToChanges = true, RemoveACVPmtFromNetChangeLabel = true, ShowQtyColumn = true, IndentSubtotalLines = true }).GenerateTotalsSection(section.Left, section.Width, 0, totalRcvDiff, totalAcvDiff, baseSection.OrientationData);
                totalsSec.Top = top + 0.25f;
                section.Add(totalsSec);
            }

            if (savedRecDeprec != null) { ResetAllRecDeprec(ptInfo, savedRecDeprec); }
            return section;
        }

        /// <summary>
        /// Adds one coverage's section when it has differences. It adds the coverage's totals to
        /// the running sums and moves bottom down by the section's height. The shared title token
        /// is copied, so each section keeps its own text.
        /// </summary>
        private static void GenerateSuppDetailsCovSection(PTInfo ptInfo, Section baseSection, Section suppDetails, ICoverageDoc cov, ref double totalRcvDiff, ref double totalAcvDiff, ref int covCount, ref float bottom, TextToken title, bool isZenteLix)
        {
            CoverageIDList covIDList = new CoverageIDList();
            covIDList.Add(cov.ID); // hacked this in here so just one coverage is passed here
            PTDiffs diffs = PTInfo.GetListOfDifferences(ptInfo.PaymentTracker, ptInfo, covIDList, includeAcvPayments: true, printNotes: true, printSystemNotes: true, printInternalNotes: true);

            if (diffs.ContainsDifferences())
            {
                totalRcvDiff += diffs.TotalRCV;
                totalAcvDiff += diffs.TotalACV;
                ++covCount;

                Section sec = new Section(suppDetails.OrientationData);
                sec.Left = baseSection.Left;
                sec.Width = baseSection.Width;
                sec.Top = bottom;
                sec.Name = "SUPP_DETAILS_COV";
                sec.DataPath = "CUSTOM";
                sec.PageBreakBefore = true;
                string name = cov.Name;
                name = ptInfo.EstData.GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(name);

                title.CurrentValue = RS.PTD_SUP_DET_COV(name);

                if(isZenteLix)
                {
                    title.CurrentValue += "*";
                }

                sec.Add(title.Copy());
                Section paySec = (new PTPrintSuppDetailsWithRCV() { AlignHeaderTokensRight = true, ChangeACVChangesToChanges = true, RemoveACVPmtFromNetChangeLabel = true, ShowQtyColumn = true, IndentSubtotalLines = true, CoverageToAppendToNetChangeLabel = name }).GenerateSection(diffs, 0, sec.Left, sec.Width, /*suppOnly*/ false, ptInfo.EstData.Estimate.Info.ProfileCode == "71", suppDetails.OrientationData);
                paySec.Top = title.Height + 0.25f;
                sec.Add(paySec);
                suppDetails.Add(sec);
                bottom += Section.TotalHeight(sec.Children);
            }
        }

        /// <summary>
        /// Full worksheet variant. returnEmptySection short-circuits to an empty section.
        /// </summary>
        public static Section PrintSolveLioPTWorksheet(PTInfo ptInfo, Section baseSection, bool markItemsInCurrentPayment, bool returnEmptySection = false, int currentPaymentNumber = 0)
        {
            return SFPTWRHelper(ptInfo, baseSection, markItemsInCurrentPayment, returnEmptySection, currentPaymentNumber, false);
        }

        /// <summary>
        /// Worksheet limited to items in the latest payment. That is the payment at
        /// currentPaymentNumber when printing from the tracker, otherwise the last non-voided one.
        /// No payment, or one equal to the first ACV/RC-deferred payment, gives an empty section.
        /// </summary>
        public static Section PrintPTWorksheetItemsInLatestPayment(PTInfo ptInfo, Section baseSection, int currentPaymentNumber = 0, bool printingFromPaymentTracker = false)
        {
            IPTPaymentDoc lastPayment = printingFromPaymentTracker ? 
                ptInfo.PaymentTracker.Payments.Items[currentPaymentNumber] :
                ptInfo.PaymentTracker.Payments.Items.LastOrDefault(pmt => !pmt.Voided);
            IPTPaymentDoc firstPayment = ptInfo.PaymentTracker.Payments.Items.FirstOrDefault(pmt => pmt.PaymentType == PTPaymentType.ACV_RCDeferred);
            bool isSullPayment = lastPayment == null || lastPayment.Equals(firstPayment);
            return SFPTWRHelper(ptInfo, baseSection, false, isSullPayment, currentPaymentNumber, true);
        }

        /// <summary>
        /// Shared body. It returns an empty section when asked to. Otherwise it prints either only
        /// the items of the latest payment, or the full worksheet, with current-payment items
        /// marked when requested.
        /// </summary>
        private static Section SFPTWRHelper(PTInfo ptInfo, Section baseSection, bool markItemsInCurrentPayment, bool returnEmptySection, int currentPaymentNumber, bool onlyLatestPaymentItems)
        {
            Section section = (Section)baseSection.Copy();
            section.Children.Clear();
            section.Name = "WORKSHEET_AND_SUMMARY";

            if (returnEmptySection)
            {
                return section;
            }

            Section newSection= new Section(section.OrientationData);
            newSection.Width = baseSection.Width;
            newSection.Top = 0;
            newSection.Name = "WORKSHEET";
            CoverageIDList covIDList = new CoverageIDList();
            ptInfo.EstData.Estimate.FillWithAllCoverages(covIDList);

            PTPrintWorksheetReport rpt = CreateSFPTWRGenerator(ptInfo, newSection, covIDList, markItemsInCurrentPayment, currentPaymentNumber);

            if (onlyLatestPaymentItems)
                newSection = rpt.GetSectionWithOnlyPaymentItems(GetCurrentPaymentItems(ptInfo, covIDList));
            else
                newSection = markItemsInCurrentPayment ? rpt.GetSection(GetCurrentPaymentItems(ptInfo, covIDList)) : rpt.GetSection();

            section.Add(newSection.Copy());

            return section;
        }

        /// <summary>
        /// Builds the worksheet data over the live tracker, with notes from print options, the
        /// selected categories, quantity columns and combined depreciation. It then configures the
        /// print report for that data.
        /// </summary>
        private static PTPrintWorksheetReport CreateSFPTWRGenerator(PTInfo ptInfo, Section baseSection, CoverageIDList covIDList, bool markItemsInCurrentPayment, int currentPaymentNumber)
        {
            IPrintOptionSettings printOpts = ptInfo.EstData.Estimate.Setting.PrintOpts;
            IReadOnlySet<string> catList = null;

            if (ptInfo.EstData.ShouldAllCategoriesPrint() == false)
            {
                catList = ptInfo.EstData.Estimate.Setting.PrintCategories.SelectedCategories;
            }

            IPaymentTrackerDoc pt = ptInfo.EstData.Estimate.PaymentTracker;
            PTReportData data = new PTReportData();
            data._project.FillFromProject(ptInfo.EstData);
            data._summaryAmounts.FillFromPaymentTracker(pt, ptInfo, covIDList, null, ptInfo.Amounts.WSAmounts);
            data.Worksheet.ShowColumns.NonRecDeprec = false;
            data.Worksheet.ShowColumns.RecDeprec = false;
            data.Worksheet.ShowColumns.CombineDeprec = true;
            data.Worksheet.ShowColumns.AgeCondLife = true;

            WorksheetParams worksheetInfo = new WorksheetParams();
            worksheetInfo._printNotes = printOpts.PTIncludeLINotes;
            worksheetInfo._printSystemNotes = printOpts.PTIncludeSystemNotes;
            worksheetInfo._printInternalNotes = printOpts.PTIncludeInternalNotes;
            worksheetInfo._printDescAsNote = false;
            worksheetInfo._categoryList = catList;
            worksheetInfo._receiptARCIncludesAllACV = ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
            worksheetInfo._usePrintFilters = false;
            worksheetInfo._bypassPrintSettings = true;
            worksheetInfo._showQtyRemaining = true;
            worksheetInfo._showQtyPaid = true;
            worksheetInfo._markCurrentPayment = markItemsInCurrentPayment;
            worksheetInfo._currentPayment = currentPaymentNumber;

            PTReport rptGen = new PTReport(ptInfo, pt, covIDList, -1, data._worksheet);
            rptGen._showRCB = true;
            rptGen.WorksheetLoop(worksheetInfo);
            data.ShowLines = rptGen._showLines;

            if (!data.ShowLines.HasValue)
                throw new InvalidDataException("_showLines was never assigned");

            PTPrintWorksheetReport rpt = new PTPrintWorksheetReport(
                data.Worksheet, baseSection, true, // includeColumnHeaders
                  ptInfo.IsBraveBex,
                  ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage)
            {
                ShowLineNumbers = printOpts.PTIncludeLineNumbers,
                GroupSectionBySublimit = true,
                ExcludeExtraDepreciationInfo = true,
                PrintPriceNoteAsACV = true,
                ShowLines = data.ShowLines.Value,
                DescWidth = 1.7F,
                ForSolveLioPTWR = true
            };

            rpt.RecalulateWidths();
            return rpt;
        }

        /// <summary>
        /// Current worksheet report: a summary block (a different summary for profile code "68"),
        /// then the worksheet on a new page. It covers the coverages of the current payment tracker
        /// coverage.
        /// </summary>
        public static Section PrintPTReportWorksheet(PTInfo ptInfo, Section baseSection)
        {
            Section section = (Section)baseSection.Copy();
            section.Children.Clear();
            section.Name = "WORKSHEET_AND_SUMMARY";
            Section rptSec = new Section(section.OrientationData);
            rptSec.Width = baseSection.Width;
            rptSec.Top = 0;
            rptSec.Name = "SUMMARY";
            CoverageIDList covIDList = GetCovIDListFromCurrPTCov(ptInfo.EstData);

            IPrintOptionSettings printOpts = ptInfo.EstData.Estimate.Setting.PrintOpts;
            IReadOnlySet<string> catList = null;

            if (ptInfo.EstData.ShouldAllCategoriesPrint() == false)
            {
                catList = ptInfo.EstData.Estimate.Setting.PrintCategories.SelectedCategories;
            }

            PTReportData data = CurrentWorksheetReport(ptInfo, covIDList, catList, -1, true,
                printOpts.PTIncludeLINotes, printOpts.PTIncludeSystemNotes, printOpts.PTIncludeInternalNotes, false);
            if(ptInfo.EstData.Estimate.Info.ProfileCode.Equals("68"))
            {
                PTPrintSummaryTravelers summary = new PTPrintSummaryTravelers(ptInfo, rptSec);
                rptSec = summary.GetSection();
            }
            else
            {
                PTPrintSummary summary = new PTPrintSummary(data.SummaryAmounts, rptSec, false);
                summary.IsTorsarix = ptInfo.EstData.Estimate.Info.ProfileCode == "71";
                rptSec = summary.GetSection();
            }
            rptSec.PageBreakAfter = false;
            section.Add(rptSec.Copy());

            rptSec.Top = rptSec.Top + rptSec.Height;
            rptSec.Name = "WORKSHEET";
            
            PTPrintWorksheetReport rpt1 = new PTPrintWorksheetReport(data.Worksheet, rptSec, ptInfo.IsBraveBex, ptInfo.ReceiptARCIncludesAllACV, ptInfo.EstData.Estimate.Info.PTBenefitsWithinCoverage);
            rpt1.ShowLineNumbers = printOpts.PTIncludeLineNumbers;

            if (!data.ShowLines.HasValue)
                throw new InvalidDataException("_showLines was never assigned");

            rpt1.ShowLines = data.ShowLines.Value;
            rpt1.DescWidth = 1.7F;
            rpt1.RecalulateWidths();
            rptSec = rpt1.GetSection();
            rptSec.PageBreakBefore = true;
            section.Add(rptSec.Copy());

            return section;
        }

        /// <summary>
        /// Notes block with a bold label and the comment text indented 0.3 and sized to its
        /// computed height. Empty comments give an empty section.
        /// </summary>
        public static Section GetCommentsSection(string comments, float left, float top, float width, OrientationData orientation)
        {
            float newLeft = left + 0.3F;
            Section retSec = new Section(orientation);
            retSec.Top = top;
            if (!String.IsNullOrEmpty(comments))
            {
                TextToken label = new TextToken(orientation);
                label.Font = new Font("Times New Roman", 8, FontStyle.Bold);
                label.Left = left;
                label.Top = 0.1F;
                label.Height = 0.07F;
                label.CurrentValue = RS.PTD_NOTES;
                retSec.Add(label);

                TextToken noteText = new TextToken(orientation);
                noteText.Font = new Font("Times New Roman", 8, FontStyle.Regular);
                noteText.Top = label.Top + label.Height;
                noteText.Left = newLeft;
                noteText.Width = width - newLeft;
                noteText.CurrentValue = comments;
                noteText.Height = noteText.CalculateHeight();
                retSec.Add(noteText);
            }
            retSec.ResizeToContents();

            return retSec;
        }

        /// <summary>
        /// Entry collected by the display-by-coverage pass. It is either an act row (item, act,
        /// estimate item, price note and optional line number) or a note line.
        /// </summary>
        private class PTPaymentReportForDisplayByCoverageItem
        {
            public IPTItemDoc ItemDoc;
            public IPTItemActDoc ItemActDoc;
            public bool IsNote;
            public string Description;
            public bool IsDeleted;
            public bool IsDirectReplacement;
            public bool IsAttached;
            public string LineNumber;
            public IItemDoc EstItemDoc;
            public string PriceNote;
        }

        /// <summary>
        /// ACVandRCB equals ACV | RCB, so an item flagged for both compares equal to it.
        /// </summary>
        [Flags]
        public enum PTItemCurrentPaymentType
        {
            None = 0,
            ACV = 1,
            RCB = 2,
            ACVandRCB = 3
        }
    }
}
