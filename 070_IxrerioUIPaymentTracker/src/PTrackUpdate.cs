/*
 * Static helpers for the payment tracker stored in an estimate. They wrap the EstData in a PTInfo,
 * generate tracker data when none exists yet, accumulate amounts, and render the reports of
 * non-voided payments into one PDF. CreatePaymentTracker is the common entry point for the payment
 * methods. A true result from it means the data was generated just for that call, so the caller
 * blanks LastGenerated and, in a finally block, clears everything except payments. Several checks
 * return true early when no tracker has been generated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Core.UI;
using Core.UI.Reporting;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.DataParse.PaymentTracker;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.PaymentTracker
{
  static public class PTrackUpdate
  {
    #region Methods

    /// <summary>
    /// An existing tracker is regenerated with the type it already has. A tracker that was never
    /// generated is created as an advance-payment tracker only when create is true; otherwise
    /// nothing happens and false is returned. The result is that of GenerateDataIfNecessary, and
    /// whether the data was new is discarded.
    /// </summary>
    static public bool UpdatePaymentTracker(EstData estData, bool create)
    {
      var ptInfo = new PTInfo(estData);
      PaymentTrackerType reason;
      if (ptInfo.PaymentTracker.Generated)
        reason = ptInfo.PaymentTracker.Type;
      else if (create)
        reason = PaymentTrackerType.AdvancePayment;
      else
        return false;
      var wasNew = false;
      return ptInfo.GenerateDataIfNecessary(reason, out wasNew);
    }

    static public bool MakeAdvancePayment(IWin32Window parent, EstData estData)
    {
      var ok = false;

      PTInfo ptInfo;
      // True here means the tracker was generated by this call, not loaded.
      var clear = CreatePaymentTracker(estData, out ptInfo);
      if (clear)
        ptInfo.PaymentTracker.LastGenerated = XWDateTime.MinValue; // Don't overwrite loaded data with generated data when we cancel out

      try
      {
        var cvgList = ptInfo.GetCoverageList();

        if (cvgList.Count == 0)
        {
          MessageBoxOld.Warning(parent, RS.PMT_TRACKER_ADVANCE_PMNT);
          return false;
        }
      }
      finally
      {
        // This also runs on the early return, so generated non-payment data never outlives the
        // call.
        if (clear)
          ptInfo.ClearAllButPayments();
      }

      return ok;
    }

    static public bool MakeALEPayment(IWin32Window parent, EstData estData)
    {
      var ok = false;

      PTInfo ptInfo;
      var clear = CreatePaymentTracker(estData, out ptInfo);
      if (clear)
        ptInfo.PaymentTracker.LastGenerated = XWDateTime.MinValue; // Don't overwrite loaded data with generated data when we cancel out

      try
      {
      }
      finally
      {
        if (clear)
          ptInfo.ClearAllButPayments();
      }

      return ok;
    }

    /// <summary>
    /// Each coverage ID is collected once, and only from items with at least one act not marked
    /// deleted. An item with no acts, or only deleted ones, adds nothing.
    /// </summary>
    static public CoverageIDList GetCovIDList(PTInfo ptInfo)
    {
      var idList = new CoverageIDList();

      foreach (PTHeaderDoc header in ptInfo.PaymentTracker.Worksheet)
      {
        foreach (PTItemDoc item in header)
        {
          foreach (PTItemActDoc act in item)
          {
            if (!idList.Contains(item.CoverageID) && !act.Deleted)
              idList.Add(item.CoverageID);
          }
        }
      }

      return idList;
    }

    static public bool SetPTChangeType(IWin32Window parent, EstData estData)
    {
      var ptInfo = new PTInfo(estData);
      if (!ptInfo.PaymentTracker.Generated)
        return true;

      // No prompt is needed when removing an extra payment is available and the last calculated
      // grand total compares equal to zero.
      var flag = estData.Xm8State.IsAvailable(AvailableEnum.ARCRemoveExtraPayment) 
        && SysMath.CompareDoubles(estData.LastCalculatedGrandTotal, 0) == 0;

      if (flag)
        return true;

      var ok = false; 

      return ok;
    }

    static public bool ConfirmPTChangeReason(IWin32Window parent, EstData estData)
    {
      var ptInfo = new PTInfo(estData);
      if (!ptInfo.PaymentTracker.Generated)
        return true;

      EstChangeDoc chg;
      // There is nothing to confirm when no change is recorded or the latest change is already
      // confirmed.
      if ((!estData.EstChanges.GetLast(out chg)) || chg.Confirmed)
        return true;

      var ok = false; 

      return ok;
    }

    /// <summary>
    /// Returns true only when no tracker existed and one was generated as an advance payment.
    /// Amounts are accumulated in both branches, so callers see current totals.
    /// </summary>
    static public bool CreatePaymentTracker(EstData estData, out PTInfo ptInfo)
    {
      ptInfo = new PTInfo(estData);
      if (!ptInfo.PaymentTracker.Generated)
      {
        bool wasNew;
        ptInfo.GenerateDataIfNecessary(PaymentTrackerType.AdvancePayment, out wasNew);
        ptInfo.Amounts.AccumulateAll(true);
        return true;
      }
      else
      {
        ptInfo.Amounts.AccumulateAll(true);
        return false;
      }
    }

    static public void ClearPaymentTrackerData(EstData estData)
    {
      estData.PaymentTracker.Assign(new PaymentTrackerDoc());
    }

    static public bool ClearPaymentTrackerData(string profile, string estCode, IXm8State xm8State)
    {
      string error;
      EstData estData;
      // Fails on a load error or a null estimate. Otherwise the tracker is replaced with an empty
      // document, and the result is whether the save succeeded.
      if (!EstData.LoadFromDatabase(profile, estCode, xm8State, out estData, out error) || estData == null)
        return false;
      estData.PaymentTracker.Assign(new PaymentTrackerDoc());
      return estData.SaveToDatabase();
    }

    static public DialogResult ShowChangeWarn(IWin32Window parent, EstChangeType chg)
    {
      DialogResult ok = DialogResult.No; 

      return ok;
    }

    static public bool DedsOK(IWin32Window parent, EstData estData, bool completing)
    {
      bool isZero = true;
      var cvgsDoc = estData.Adm.CoverageLossInfo.Coverages;
      // If any of the deductibles are not zero, then it's not zero
      CoverageDoc coverage;
      // An empty coverage list leaves isZero true. A negative deductible does not count as
      // non-zero, so either case leads to the Yes/No prompt.
      if (cvgsDoc.GetFirst(false, out coverage))
      {
        do
        {
          if (SysMath.CompareDoubles(coverage.Deductible, 0) > 0)
          {
            isZero = false;
            break;
          }
        } while (cvgsDoc.GetNext(false, ref coverage));
      }

      if (isZero)
      {
        string msg;
        if (completing)
          msg = RS.PT_ZERO_DED_COMP(0.0);
        else
          msg = RS.PT_ZERO_DED(0.0);
        return MessageBoxOld.YesNoQuestion(parent, msg) == DialogResult.Yes;
      }
      else
        return true;
    }

    static public void OpenPaymentTracker(IWin32Window parent, EstData estData, bool updateOnly, bool readOnly, bool create, ref bool package, 
      ref bool ptSaveAndClose, bool openFromCollaborateInProgress, out bool cancelAfterOpenFromCollaborateInProgress,
      out bool saveAndSendAfterOpenFromCollaborate, Action setTimedBackup)
    {
      package = false;
      cancelAfterOpenFromCollaborateInProgress = false;
      saveAndSendAfterOpenFromCollaborate = false;

      // The out values and package are reset before this early return, so callers never read stale
      // flags.
      if (estData.Info.Status == ProjectStatus.Open && !estData.IsCollaborateInProgress()) return;

      if (updateOnly && !readOnly)
        package = UpdatePaymentTracker(estData, create);
    }

    static public bool GetCompletePaymentDetailsPDF(PTInfo ptInfo, out string retValue)
    {
      retValue = string.Empty;

      var reports = new List<Report>();
      var payments = ptInfo.PaymentTracker.Payments;
      PTPaymentDoc payment;
      PaperOrientation paperOrientation = default(PaperOrientation);
      ParseTemplate pt = null;
      if (payments.GetFirst(out payment))
      {
        var i = 0;
        do
        {
          if (!payment.Voided)
          {
            // i also counts voided payments, so the index stored on the estimate matches the
            // payment's position in the list.
            ptInfo.EstData.CurrentPaymentTrackerPayment = i;

            var rptName = PTReport.GetPaymentRpt(payment, ptInfo, out paperOrientation);
            if (rptName.Length > 0)
            {
              var ok = Ixrerio.Rpt.DataParse.PrintLib.RunDataEngine(ptInfo.EstData, null, null, null, true, false, rptName, paperOrientation, false, out pt, null, null);
              if (ok)
              {
                var rptResult = PrintLibUI.GetMainResultDoc(pt, ptInfo.EstData.Xm8State.CultureCode);
                if (rptResult != null)
                  reports.Add(rptResult);
              }
            }
          }
          ++i;
        } while (payments.GetNext(ref payment));
      }

      // With no reports, retValue stays empty and true is returned. False comes only from a failed
      // render.
      if (reports.Count > 0)
      {
        var status = Print.RenderReports(ptInfo.EstData.Xm8State, reports, PrintFormat.PDF, ptInfo.EstData.Translator.Culture, false, false, null, null, null, null, null, null, null, null, out retValue);
        if (status != PrintStatus.Ok)
          return false;
      }
      return true;
    }
    #endregion Methods
  }
}
