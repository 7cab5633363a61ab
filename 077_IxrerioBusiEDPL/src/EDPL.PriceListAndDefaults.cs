/*
 * Opens price lists by code, copies labor burden, sales taxes and fees from a price list into an
 * estimate's parameters, and writes an estimate component or supporting event back into the
 * estimate's price list. The write-back is a chain of callbacks. The list is locked for modify and
 * reread, then compared with the estimate item. The user is asked only when mandatory differences
 * exist. The change is applied and saved, the lock is released, and the list is reopened into PL
 * before the caller's completion runs. FillEstimateDefaults fills a new estimate from the state's
 * profile defaults in a fixed order, where the price list code chosen by the parameter defaults
 * drives the tax copy.
 */
using System;
using System.Linq;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using ComponentDoc = Ixrerio.Data.ProjDoc.ComponentDoc;
using IPriceList = Ixrerio.Interface.ITables.IPriceList;
using SalesTaxesDoc = Ixrerio.Data.ProjPLShared.SalesTaxesDoc;

namespace Ixrerio.Busi.EDPL
{
  public partial class EDPL: CSEDPLExchange
  {
    // Static estimate related methods
    #region public static
    // Read only pl, never assign to es.  This call is very fast since
    // it does not attempt to look from a collection for the pl.
    public static PLDoc OpenPL(string plCode, IXm8State xm8State)
    {
      // An empty or null code returns null before any lookup, and ApplicationData.Collect is then
      // left untouched; every other path sets it.
      if (string.IsNullOrEmpty(plCode)) return null;

      // Stays null when xm8State is null, because the lookup below is skipped, and is reset to
      // null when SelectDoc fails, so the caller only ever gets a list or null.
      PLDoc plDoc = null;

      string errorInfo;
      if (xm8State != null && !xm8State.Xm8Tables.PriceList.SelectDoc(plCode, out plDoc, out errorInfo))
        plDoc = null;

      ApplicationData.Collect = true;
      return plDoc;
    }
    public static void OpenPLDocAsync(string pricelistCode, IXm8State xm8State, Action<PLDoc> onComplete)
    {
      // Any missing link in the chain to the price list table completes at once, on the calling
      // path, with null instead of starting an async select.
      if (string.IsNullOrEmpty(pricelistCode) || xm8State == null || xm8State.Xm8Tables == null || xm8State.Xm8Tables.PriceList == null)
      {
        SysAction.RunAction(onComplete, null);
        return;
      }

      xm8State.Xm8Tables.PriceList.SelectDocAsync(pricelistCode, (doc, reason) =>
      {
        // A non-empty reason counts as failure even if a document came back, so onComplete
        // receives either a usable document or null.
        if (!string.IsNullOrEmpty(reason))
          doc = null;
        ApplicationData.Collect = true;
        SysAction.RunAction(onComplete, doc);
      });
    }
    public static void SetTaxesFromPL([NotNull] EstimateDoc projDoc, [NotNull] PriceList pl, bool overwrite)
    {
      // Runs in the order labor burden, sales taxes, fees. Only the sales tax step looks at
      // overwrite; burden and fees are always replaced from the list.
      SetLaborBurdenTaxesFromPL(projDoc, pl);
      SetSalesTaxesFromPL(projDoc, pl, overwrite);
      SetPLFeesFromPL(projDoc, pl);
    }

    public void SetTaxesFromPL([NotNull] PriceList pl, bool overwrite)
    {
      // Instance form that applies the static steps to ED.
      SetTaxesFromPL(ED, pl, overwrite);
    }
    public void SetTaxesExceptSalesFromPL([NotNull] PriceList pl)
    {
      // Same as SetTaxesFromPL but leaves the estimate's sales taxes as they are.
      SetLaborBurdenTaxesFromPL(ED, pl);
      SetPLFeesFromPL(ED, pl);
    }
    public static void SetLaborBurdenTaxesFromPL([NotNull] EstimateDoc projDoc, [NotNull] PriceList pl)
    {
      // A null list yields a burden accumulation of 0.0 rather than leaving the old value.
      projDoc.Prm.BurdenTaxesAccum = (pl != null ? pl.BurdenTaxAccum : 0.0);
    }
    public static void SetSalesTaxesFromPL([NotNull] ProjectDoc projDoc, PriceList pl, bool overwrite)
    {
      PrmDoc prmDoc = projDoc.Prm;
      // if the user has overridden the default taxes for the project, then we do not want to overlay the taxes from the pricelist
      if (prmDoc.IsCustomTaxes) return;
      // The steps below decide in turn. An empty or none jurisdiction clears the taxes. A list
      // without that jurisdiction changes nothing. When overwrite is false, existing taxes are
      // kept. Only then are the taxes copied from the list.
      SalesTaxesDoc destination = projDoc.SalesTaxes;

      string jurisdiction = prmDoc.Jurisdiction;
      if (jurisdiction.Length == 0 || jurisdiction == Core.Data.Res.RS.GTNONELT)
      {
        destination.RemoveAll();
        return;
      }
      JurisdictionDoc jurisdictionDoc;
      // Returns with the estimate's taxes untouched when there is no list or the list lacks the
      // jurisdiction, so a list change alone does not wipe taxes in that case.
      if (pl == null || !pl.PLDoc.Jurisdictions.Get(jurisdiction, out jurisdictionDoc)) return;

      // With overwrite false, an estimate that already has any tax row keeps it and the flags
      // below are not reset; with overwrite true the rows are always cleared first.
      if (overwrite)
        destination.RemoveAll();
      else if (destination.Count > 0) return;

      // The copy needs a price list code on the estimate and NoJurisdiction unset; otherwise the
      // taxes stay empty after an overwrite, while the flags below are still reset.
      if (projDoc.PLCode.Length > 0 && !prmDoc.NoJurisdiction)
      {
        // The jurisdiction's taxes pass through a TransferContainerDoc: they are added from the
        // list and then written into the project.
        TransferContainerDoc transfer = new TransferContainerDoc();
        transfer.Jurisdictions.AddFromPL(pl, jurisdiction);
        transfer.Jurisdictions.PutToEstimate(projDoc, jurisdiction);
      }
      // Marks the taxes as coming from the list: the user-modified flag is cleared and the
      // modified flag follows the list's own SalesTaxesModified.
      prmDoc.SalesTaxModifiedByUser = false;
      prmDoc.SalesTaxModified = pl.PLDoc.PLInfo.SalesTaxesModified;

      // The default job tax type survives only if it is positive and the new taxes contain
      // multiple tax job types. For example, a type of 2 with ContainsMultTaxJobTypes false
      // becomes 0.
      int tempJobTaxType = prmDoc.DefaultJobTaxType;
      prmDoc.DefaultJobTaxType = prmDoc.SalesTaxes.ContainsMultTaxJobTypes && tempJobTaxType > 0 ? tempJobTaxType : 0;
    }
    public static void SetPLFeesFromPL([NotNull] ProjectDoc projDoc, PriceList pl)
    {
      // A null list clears the fees; otherwise the fees are replaced by the list's fees through
      // Assign.
      if (pl == null)
      {
        projDoc.Prm.PLFees.RemoveAll();
        return;
      }
      projDoc.Prm.PLFees.Assign(pl.PLDoc.PLFees);
    }
    public void SetPLFeesFromPL(PriceList pl)
    {
      SetPLFeesFromPL(ED, pl);
    }
    public void VerifySalesTaxExistsSetIfNeeded()
    {
      // Refills taxes only when a real jurisdiction is set and there are no sales tax rows. The
      // call uses overwrite true, so labor burden and fees are also reset from PL.
      if (PL == null) return;
      PrmDoc prmDoc = ED.Prm;
      string jurisdiction = prmDoc.Jurisdiction;
      if (jurisdiction.Length > 0 && jurisdiction != Core.Data.Res.RS.GTNONELT && prmDoc.SalesTaxes.Count == 0)
        SetTaxesFromPL(PL, true);
    }
    [CanBeNull]
    public PriceList BaseXactOpenPl([NotNull] string plCode, [NotNull] string filters)
    {
      return BaseXactOpenPl(plCode, false, filters);
    }
    [CanBeNull]
    public PriceList BaseXactOpenPl([NotNull] string plCode, bool forceFullLoad, [NotNull] string filters)
    {
      // Returns PL itself when its name equals plCode, unless forceFullLoad is set. Otherwise it
      // reads the list fresh, wraps it in a new PriceList and filters it with the filters string.
      // The result is null when the tables or the select are missing.
      if (!forceFullLoad && PL != null && PL.PLDoc.PLInfo.Name == plCode) return PL;

      if (ED.Xm8Tables != null)
      {
        IPriceList rs = ED.Xm8Tables.PriceList;

        string errorInfo;
        PLDoc plDoc;
        if (rs != null && rs.SelectDoc(plCode, out plDoc, out errorInfo))
        {
          PriceList pl = new PriceList(plDoc);
          PLFilterData plData = new PLFilterData(ED.Xm8State, plDoc.PLInfo.Name);
          // Filtering changes the new PriceList wrapper. PL is not changed here; callers that want
          // it replaced must assign the result themselves.
          plData.FilterPricelist(pl, plData, filters);
          return pl;
        }
      }
      return null;
    }
    public void SetSalesTaxesFromPL(PriceList pl, bool overwrite)
    {
      SetSalesTaxesFromPL(ED, pl, overwrite);
    }
    public void ReflectChangesInPriceListAsync([NotNull] ComponentDoc componentDoc, [NotNull] Action<string> errorHandler, [NotNull] Action<string, Action<bool?>> askYesNo, [NotNull] Action onComplete)
    {
      // Nothing is done for a read-only or unlockable list: onComplete is passed as the read-only
      // handler, so the caller completes with no error report.
      GetWritablePricelistIfAvailable(onComplete, (priceList, code, locked) =>
        CheckForRepriceAndAskToApply(priceList, code, locked, componentDoc, errorHandler, askYesNo, onComplete));
    }
    public void ReflectChangesInPriceListAsync([NotNull] SuppEventDoc suppEventDoc, [NotNull] Action<string> errorHandler, [NotNull] Action<string, Action<bool?>> askYesNo, [NotNull] Action onComplete)
    {
      GetWritablePricelistIfAvailable(onComplete, (priceList, code, locked) =>
        CheckForRepriceAndAskToApply(priceList, code, locked, suppEventDoc, errorHandler, askYesNo, onComplete));
    }
    #endregion public static

    #region private
    private void CheckForRepriceAndAskToApply([NotNull] PriceList priceList, [NotNull] string code, bool locked, [NotNull] ComponentDoc componentDoc, [NotNull] Action<string> errorHandler, [NotNull] Action<string, Action<bool?>> askYesNo, [NotNull] Action onComplete)
    {
      bool differences = false, mandatoryDifferences = false;
      MaterialComponentDoc matCmpDoc = null;
      EquipmentComponentDoc equCmpDoc = null;
      LaborComponentDoc labCmpDoc = null;
      // Div "M" looks up a material component and "E" an equipment component; any other value,
      // empty included, is treated as labor. Only the out variable for the matching division can
      // end up non-null.
      if (priceList != null)
      {
        switch (componentDoc.Div)
        {
          case "M":
            if (priceList.GetMaterialComponent(componentDoc.Code, out matCmpDoc))
              TransferMaterialComponentDoc.IsDifferent(componentDoc, matCmpDoc, out differences, out mandatoryDifferences);
            break;
          case "E":
            if (priceList.GetEquipmentComponent(componentDoc.Code, out equCmpDoc))
              TransferEquipmentComponentDoc.IsDifferent(componentDoc, equCmpDoc, out differences, out mandatoryDifferences);
            break;
          default:
            if (priceList.GetLaborComponent(componentDoc.Code, out labCmpDoc))
              TransferLaborComponentDoc.IsDifferent(componentDoc, labCmpDoc, out differences, out mandatoryDifferences);
            break;
        }
      }
      // Only mandatory differences lead to a question. Ordinary differences alone, no match, or no
      // list all reach FinishEditingPriceList with null, which saves nothing and only releases the
      // modify lock taken earlier.
      if (mandatoryDifferences)
      {
        // OK to update PL?
        SysAction.RunAction(askYesNo, RS.EWD2_COMPONENT_DIFFERS_FROM_PL(componentDoc.Code), ok =>
        {
          if (ok != true)
          {
            errorHandler(RS.EWD2_CANT_MATCH_COMPONENT2(componentDoc.Code));
            matCmpDoc = null;
            equCmpDoc = null;
            labCmpDoc = null;
          }
          // A null or No answer means the user declined. The component references are then cleared, so
          // the call below applies nothing and FinishEditingPriceList gets a null list, which only
          // unlocks it and does not save.
          CheckForRepriceAndAskToApply(priceList, componentDoc, matCmpDoc, equCmpDoc, labCmpDoc, differences, mandatoryDifferences);
          FinishEditingPriceList(code, matCmpDoc != null || equCmpDoc != null || labCmpDoc != null ? priceList : null,
            (success, reason) => OpenEditedPriceListAndComplete(code, success, reason, errorHandler, onComplete));
        });
      }
      else
      {
        FinishEditingPriceList(code, null, (success, reason) => OpenEditedPriceListAndComplete(code, success, reason, errorHandler, onComplete));
      }
    }

    /// <summary>
    /// Same flow as the component overload, applied to a supporting event and its material,
    /// equipment or labor counterpart in the list.
    /// </summary>
    public void CheckForRepriceAndAskToApply(PriceList priceList, string code, bool locked, [NotNull] SuppEventDoc suppEventDoc,
      [NotNull] Action<string> errorHandler, [NotNull] Action<string, Action<bool?>> askYesNo, [NotNull] Action onComplete)
    {
      bool differences = false, mandatoryDifferences = false;
      MaterialSupportingEventDoc matCmpDoc = null;
      EquipmentSupportingEventDoc equCmpDoc = null;
      LaborSupportingEventDoc labCmpDoc = null;
      if (priceList != null)
      {
        switch (suppEventDoc.Div)
        {
          case "M":
            if (priceList.GetMaterialSupportingEvent(suppEventDoc.Code, out matCmpDoc))
              TransferSupportingEventDoc.IsDifferent(suppEventDoc, matCmpDoc, out differences, out mandatoryDifferences);
            break;
          case "E":
            if (priceList.GetEquipmentSupportingEvent(suppEventDoc.Code, out equCmpDoc))
              TransferSupportingEventDoc.IsDifferent(suppEventDoc, equCmpDoc, out differences, out mandatoryDifferences);
            break;
          default:
            if (priceList.GetLaborSupportingEvent(suppEventDoc.Code, out labCmpDoc))
              TransferSupportingEventDoc.IsDifferent(suppEventDoc, labCmpDoc, out differences, out mandatoryDifferences);
            break;
        }
      }
      if (mandatoryDifferences)
      {
        // OK to update PL?
        SysAction.RunAction(askYesNo, RS.EWD2_COMPONENT_DIFFERS_FROM_PL(suppEventDoc.Code), ok =>
        {
          // A null answer (dialog dismissed) is handled like No, because only true passes the
          // check.
          if (ok != true)
          {
            errorHandler(RS.EWD2_CANT_MATCH_COMPONENT2(suppEventDoc.Code));
            matCmpDoc = null;
            equCmpDoc = null;
            labCmpDoc = null;
          }
          CheckForRepriceAndAskToApply(priceList, suppEventDoc, matCmpDoc, equCmpDoc, labCmpDoc, differences, mandatoryDifferences);
          FinishEditingPriceList(code, matCmpDoc != null || equCmpDoc != null || labCmpDoc != null ? priceList : null,
            (success, reason) => OpenEditedPriceListAndComplete(code, success, reason, errorHandler, onComplete));
        });
      }
      else
      {
        FinishEditingPriceList(code, null, (success, reason) => OpenEditedPriceListAndComplete(code, success, reason, errorHandler, onComplete));
      }
    }

    // Applies the estimate's component (or supporting event) to the price list's copy that was found for it,
    // as the price-list editor does (ModifyPL, price fields only); a copy cleared by a cancelled answer is
    // left alone, and nothing is applied when the two did not differ.
    private void CheckForRepriceAndAskToApply([NotNull] PriceList priceList, [NotNull] ComponentDoc componentDoc, MaterialComponentDoc matCmpDoc,
      EquipmentComponentDoc equCmpDoc, LaborComponentDoc labCmpDoc, bool differences, bool mandatoryDifferences)
    {
      // Applies at most one of the three copies, in material, equipment, labor order; only the
      // division's own copy can be set, so the order does not pick between several.
      if (!differences && !mandatoryDifferences) return;
      if (matCmpDoc != null)
        TransferMaterialComponentDoc.ModifyPL(componentDoc, priceList, matCmpDoc, true, null, false);
      else if (equCmpDoc != null)
        TransferEquipmentComponentDoc.ModifyPL(componentDoc, priceList, equCmpDoc, true, null, false);
      else if (labCmpDoc != null)
        TransferLaborComponentDoc.ModifyPL(componentDoc, priceList, labCmpDoc, true, null, false);
    }

    private void CheckForRepriceAndAskToApply([NotNull] PriceList priceList, [NotNull] SuppEventDoc suppEventDoc, MaterialSupportingEventDoc matSptDoc,
      EquipmentSupportingEventDoc equSptDoc, LaborSupportingEventDoc labSptDoc, bool differences, bool mandatoryDifferences)
    {
      // Mirrors the component overload: returns when no difference was found, then applies the one
      // supporting event copy that is set.
      if (!differences && !mandatoryDifferences) return;
      if (matSptDoc != null)
        TransferSupportingEventDoc.ModifyPL(priceList, suppEventDoc, matSptDoc, true, null, false);
      else if (equSptDoc != null)
        TransferSupportingEventDoc.ModifyPL(priceList, suppEventDoc, equSptDoc, true, null, false);
      else if (labSptDoc != null)
        TransferSupportingEventDoc.ModifyPL(priceList, suppEventDoc, labSptDoc, true, null, false);
    }

    private void FinishEditingPriceList([NotNull] string code, [CanBeNull] PriceList priceList, [NotNull] Action<bool, string> onComplete)
    {
      // The lock is released on every path here, whether nothing was saved, the save worked or it
      // failed. Only a failed AddOrUpdateDoc turns success to false.
      IPriceList rs = ED.Xm8Tables.PriceList;
      bool success = true;
      string reason = string.Empty;
      if (priceList != null)
      {
        // The list's modified time and user are stamped before saving, so they are stored with the
        // edited document.
        priceList.PLDoc.PLInfo.Modified = new XWDateTime(true);
        priceList.PLDoc.PLInfo.User = ED.Xm8State.UserCode;
        if (!rs.AddOrUpdateDoc(true, code, priceList.PLDoc))
        {
          reason = RS.EWD2_CANT_SAVE_PL;
          success = false;
        }
      }
      rs.Unlock(code);
      onComplete(success, reason);
    }

    private void GetPriceListForEditing([NotNull] string code, [CanBeNull] Action<bool, PriceList, string> onComplete)
    {
      var rs = ED.Xm8State.Xm8Tables.PriceList;
      string[] lockOwners;
      // On a failed lock, the reason names the current lock owners joined by commas, and no list
      // is handed on.
      if (!rs.Lock(code, LockTypeEnum.Modify, null, out lockOwners))
      {
        SysAction.RunAction(onComplete, false, null, RS.EWD2_CANT_GET_MODIFY_LOCK(string.Join(", ", lockOwners) + "'"));
        return;
      }
      PLDoc plDoc;
      string errorInfo;
      // When SelectDoc fails, IsReadOnly is not reached, so errorInfo is the select's reason. When
      // the list is read-only, errorInfo carries the read-only reason. Both cases unlock before
      // reporting, so the lock is never left held here.
      if (!rs.SelectDoc(code, out plDoc, out errorInfo) || IsReadOnly(plDoc, out errorInfo))
      {
        rs.Unlock(code);
        SysAction.RunAction(onComplete, false, null, errorInfo);
        return;
      }

      SysAction.RunAction(onComplete, true, new PriceList(plDoc), string.Empty);
    }

    private void GetWritablePricelistIfAvailable(Action onPriceListReadOnly, Action<PriceList, string, bool> onComplete)
    {
      // The code is trimmed before it is compared with PL's name and used for locking, so
      // surrounding spaces in the estimate's code do not cause a mismatch.
      var code = ED.PLCode.Trim();
      // A cached PL that is the estimate's list and read-only stops here. Otherwise the list is
      // locked and reread before it is handed on, whether or not it was cached.
      string readOnlyReason;
      if (PL != null && PL.PLDoc.PLInfo.Name == code && IsReadOnly(PL.PLDoc, out readOnlyReason))
      {
        SysAction.RunAction(onPriceListReadOnly);
        return;
      }
      GetPriceListForEditing(code, (locked, priceList, reason) =>
      {
        // A false first argument means the lock or read failed, or the list is read-only; all of
        // these take the read-only path and the reason is not passed on.
        if (!locked)
        {
          SysAction.RunAction(onPriceListReadOnly);
          return;
        }
        SysAction.RunAction(onComplete, priceList, code, true);
      });
    }

    private static bool IsReadOnly(PLDoc plDoc, out string reason)
    {
      // Either flag alone makes the list read-only and sets the shared read-only reason; otherwise
      // the reason is empty.
      if (plDoc.PLInfo.FendanexPricing || plDoc.PLInfo.ProtectModify)
      {
        reason = RS.EWD2_PL_READ_ONLY;
        return true;
      }
      reason = string.Empty;
      return false;
    }

    private void LockPriceListIfNeeded(bool locked, string code, PriceList priceList, Action<bool, PriceList, string> onComplete)
    {
      // Takes the lock and rereads only when not yet locked; an already-locked list is passed
      // straight on with success.
      if (!locked)
      {
        GetPriceListForEditing(code, onComplete);
        return;
      }
      SysAction.RunAction(onComplete, true, priceList, string.Empty);
    }

    private void OpenEditedPriceListAndComplete(string code, bool success, string reason, Action<string> errorHandler, Action onComplete)
    {
      // On a failed save the error is reported and the caller still completes, so onComplete runs
      // on both paths.
      if (!success)
      {
        SysAction.RunAction(errorHandler, reason);
        SysAction.RunAction(onComplete);
        return;
      }
      // After a save, the list is reopened with a forced load and the estimate's filter selection,
      // and the result replaces PL. That way PL holds the saved edits instead of the copy read
      // before editing.
      BaseXactOpenPriceListAsync(code, true, ED.Prm.PLFilterSelection, (plNew, message) =>
      {
          PL = plNew;
          SysAction.RunAction(onComplete);
      });
    }

    #endregion private


    [NotNull]
    public string GetCoverageOrSubCoverageForCombo(int covID, int subCovID)
    {
      string ret;
      // A sub-coverage with a non-empty translated name is returned indented by SUB_SPACES. An
      // empty sub name falls back to the parent coverage's name.
      if (subCovID > 0)
      {
        ret = ED.GetSubCovName(covID, subCovID);
        ret = ED.Translator.CoverageDescToDisplay(ret);
        if (ret.Length > 0) return SUB_SPACES + ret;
      }
      ret = ED.GetCovNameFromID(covID);
      ret = ED.Translator.CoverageDescToDisplay(ret);
      CoverageDoc covDoc;
      // The coverage name is indented only for an additional coverage, and only when the name is
      // non-empty; an empty name comes back empty and without the prefix.
      if (ret.Length > 0 && ED.Get(covID, out covDoc) && covDoc.IsAdditionalCoverage) ret = SUB_SPACES + ret;
      return ret;
    }

    public static void FillEstimateDefaults(string estCode, [NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State)
    {
      FillEstimateDefaults(estCode, estDoc, xm8State, null, false);
    }
    public static void FillEstimateDefaults(string estCode, [NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State, string plCode, bool isAsgn)
    {
      AdmDoc adm;
      ProjectSetting settings;
      ClaimInfoDoc claimInfo;
      // The shared step fills identity, dates and inspection defaults and hands back the
      // sub-documents that the later steps change.
      ProjInfoDoc projInfo = FillEstimateDefaultsShared(estDoc, estCode, xm8State, out adm, out settings, out claimInfo);
      EstDataHelper.LoadEstimateCoveragesDefaults(estCode, estDoc, xm8State, adm, projInfo, isAsgn);
      string plCodeNew;
      // Must run before the tax step: it decides plCodeNew, the list whose taxes, burden and fees
      // are copied below.
      LoadEstimateParametersDefaults(estDoc, xm8State, plCode, out plCodeNew);
      EstData.FillGroupingDefaultsIfNeeded(estDoc);

      string errorInfo;
      PLDoc pl;
      // Overwrite is false, so sales taxes are only filled when the estimate has none yet; a
      // failed select leaves taxes, burden and fees as they were.
      if (plCodeNew.Length > 0 && xm8State.Xm8Tables.PriceList.SelectDoc(plCodeNew, out pl, out errorInfo))
        SetTaxesFromPL(estDoc, new PriceList(pl), false);

      projInfo.IsMetric = xm8State.IsGlobalVersion;
      settings.AccumulateRemovalWithCategory = xm8State.IsAvailable(AvailableEnum.AccumRemovalWithCat);

      estDoc.SetDefaultPrintSettings();
      LastUsedDoc lastUser = xm8State.ProfileLastUsed;
      // Print settings come from the last-used profile only when the defaults set just above left
      // the report name empty and the profile has print settings; all four option groups are then
      // taken together.
      if (settings.PrintOpts.ReportName.Length == 0 && lastUser.HasPrintSettings)
      {
        settings.PrintOpts = lastUser.PrintOpts;
        settings.LinPrefixOpts = lastUser.LineItemPrefixSettings;
        settings.ImageOpts = lastUser.ImageOpts;
        settings.SktOpts = lastUser.SketchOpts;
      }
      // Auto-update of CM and loss recap is switched on only while no loss recap has run; the
      // flood branch below switches both on in any case.
      if (!claimInfo.HasLossRecapRun())
      {
        claimInfo.AutoUpdateCM = true;
        claimInfo.AutoUpdateLossRecap = true;
      }
      bool isFemaFlood = projInfo.IsFemaFlood;
      if (isFemaFlood)
      {
        var addlAmountInsurance = adm.CoverageLossInfo.Coverages.ShouldAddlAmountInsuranceBeCheckedForFema();
        claimInfo.AutoUpdateLossRecap = true;
        claimInfo.AutoUpdateCM = true;
        claimInfo.ProofOfLoss.ACVProofOfLoss.IncludeOtherStructure = true;
        claimInfo.ProofOfLoss.ACVProofOfLoss.AddlAmtInsurance = addlAmountInsurance;
        claimInfo.ReplacementCostRpt.IncludeOtherStructures = true;
        claimInfo.ReplacementCostRpt.AddlAmountInsurance = addlAmountInsurance;
        claimInfo.ReplacementCostRpt.IncludeContents = true;
        settings.MergeLists = xm8State.UserLastUsed.DocumentMergeLists;
      }
      // These four flags are set on both branches, so a non-flood estimate gets the NFIP header,
      // the form number and the NFIP fee schedule off, and percent of loss on.
      claimInfo.PrintNFIPHeader = isFemaFlood;
      claimInfo.PrintFormNumber = isFemaFlood;
      claimInfo.BillingSheet.PctOfLoss.IsChecked = !isFemaFlood;
      claimInfo.BillingSheet.NfipFeeSchedule.IsChecked = isFemaFlood;
      EstData.LoadDefaultLossData(estDoc, xm8State);

      AddressesDoc addresses = estDoc.Client.Addresses;
      AddressDoc addrDoc;
      // The "Property" address is tried first and "Home" second. If neither exists, addrDoc is
      // checked for null below and the default region settings are used.
      if (!addresses.Get("Property", out addrDoc))
        addresses.Get("Home", out addrDoc);

      if (addrDoc != null && addrDoc.PostalUnformatted.Length > 0) {
        RegionSettingsDoc regionSettings;
        // Try to get region settings based on located address
        if (!RegionProperties.GetRegionSettingsDoc(xm8State, addrDoc.Country, addrDoc.PostalUnformatted, out regionSettings))
          regionSettings = RegionProperties.GetDefaultRegionSettingsDoc(xm8State);
        // An address with a postal code but no matching region settings still falls back to the
        // default settings, so RegionSettingsDoc is set on every path.
        estDoc.RegionSettingsDoc = regionSettings;
      }
      else
        estDoc.RegionSettingsDoc = RegionProperties.GetDefaultRegionSettingsDoc(xm8State);

      claimInfo.UseNewFloodFormUI = true;
      // The coverage factor pass runs last, after the coverage defaults and the loss data have
      // been loaded.
      SetCoverageFactorDefaults(estDoc, xm8State);
    }

    // Written from the coverage page's roofing factor default (AllCoveragesPresenter.HandleSettingRoofingFactorDefault):
    // where coverage factors are available, each coverage set to take the roofing factor default, and not taking
    // its limit from another coverage, gets the factor that the roofing factor table gives for the estimate's roof
    // age and type.
    private static void SetCoverageFactorDefaults([NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State)
    {
      CovLossInfoDoc lossInfo = estDoc.Adm.CoverageLossInfo;
      RoofingFactorsDoc factors = xm8State.RoofingFactors;
      int factor;
      CoverageDoc coverage;
      // Nothing changes if the coverage factor feature is off, no percentage exists for the roof
      // age and type, or there is no first coverage.
      if (!xm8State.IsAvailable(AvailableEnum.CoverageFactor)
          || !factors.GetPercentage(lossInfo.RoofAge, factors.GetRoofingType(lossInfo.RoofType), out factor)
          || !lossInfo.Coverages.GetFirst(false, out coverage))
        return;
      // A do-while is used because GetFirst already delivered the first coverage. The loop stops
      // when GetNext returns false.
      do
      {
        if (coverage.SetRoofingFactorDefault && coverage.SharedLimitRefID == 0)
          coverage.Factor = factor;
      } while (lossInfo.Coverages.GetNext(false, ref coverage));
    }

    // Written from FillEstimateDefaults: the estimate's parameters start from the profile's project defaults.
    // The price list given wins over the default one (plCodeNew is the one chosen); the default jurisdiction
    // goes with the default list only, as EstimateManager does. Then O&P or margin/markup, the default
    // activity, depreciation, repaired-by, labor and BSC choices.
    private static void LoadEstimateParametersDefaults([NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State, string plCode, out string plCodeNew)
    {
      ProjDefaultsDoc projDefs = xm8State.ProjDefaults;
      PrmDoc prm = estDoc.Prm;
      // A null or empty plCode selects the profile's default list. For example, a plCode of null
      // gives the default list and its default jurisdiction. A different code keeps the estimate's
      // existing jurisdiction, and a code equal to the default also takes the default
      // jurisdiction.
      plCodeNew = string.IsNullOrEmpty(plCode) ? projDefs.PriceList : plCode;
      prm.PriceList = plCodeNew;
      if (plCodeNew == projDefs.PriceList)
        prm.Jurisdiction = projDefs.PriceListJurisdiction;
      prm.Overhead = projDefs.Overhead;
      prm.Profit = projDefs.Profit;
      prm.CumulativeOP = projDefs.CumulativeOP;
      prm.Margin = projDefs.Margin;
      prm.Markup = projDefs.Markup;
      prm.IsMargin = projDefs.IsMargin;
      prm.IsPostAddon = projDefs.IsPostAddon;
      prm.DefaultActivity = projDefs.Activity;
      prm.DefaultRecoverable = projDefs.DepreciateRecover;
      prm.DefaultDepreciateByValue = projDefs.DepreciateBy;
      prm.DefaultRepairedBy = projDefs.RepairedByPreferenceDefault;
      prm.LaborEfficienciesTypeValue = projDefs.LaborEfficienciesType;
      prm.LaborCostModel = projDefs.LaborCostModel;
      prm.ApplyLaborMinimums = projDefs.ApplyLaborMinimums;
      prm.DefaultBSCChoice = projDefs.ApplyBSC;
      prm.IncludeAdvancePayments = projDefs.IncludeAdvancePayments;
    }

    public static void FillEstimateDefaultsAsync(string estCode, [NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State, Action<EstimateDoc> onComplete)
    {
      FillEstimateDefaultsAsync(estCode, estDoc, xm8State, null, false, onComplete);
    }

    public static void FillEstimateDefaultsAsync(string estCode, [NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State, string plCode, bool isAsgn, Action<EstimateDoc> onComplete)
    {
      // Not asynchronous in itself: the defaults are filled on the calling path and onComplete
      // then receives the same estDoc.
      FillEstimateDefaults(estCode, estDoc, xm8State, plCode, isAsgn);
      SysAction.RunAction(onComplete, estDoc);
    }

    internal static ProjInfoDoc FillEstimateDefaultsShared(EstimateDoc estDoc, string estCode, IXm8State xm8State, out AdmDoc adm, out ProjectSetting settings, out ClaimInfoDoc claimInfo)
    {
      estDoc.SetVersionIndependantFlags();
      estDoc.SetConvertTag("V8DateTimeRelated", true);

      ProjInfoDoc projInfo = estDoc.Info;
      adm = estDoc.Adm;
      PrmDoc prmDoc = estDoc.Prm;
      claimInfo = estDoc.ClaimInfo;
      settings = estDoc.Setting;
      projInfo.ProjCode = estCode;
      estDoc.Info.BuildType = BuildType.Product;
      estDoc.Info.InstanceProduct = xm8State.InstanceProduct;
      estDoc.Info.AppType = ApplicationType.Generic;
      // The company type enum is stored as its int value.
      projInfo.CompanyType = (int)xm8State.CompanyType;
      projInfo.ProfileCode = xm8State.ProfileCode;
      projInfo.User = xm8State.UserCode;
      projInfo.UserName = xm8State.UserRecord.UserDoc.UserName;
      estDoc.Info.Version = "16";
      projInfo.Status = ProjectStatus.New;
      // One timestamp serves as both created and last-modified time, and as the entry date in the
      // non-online branch below.
      XWDateTime dateTime = new XWDateTime(true, SaveFormat.TimeZone);
      projInfo.DateTimeCreated = dateTime;
      projInfo.DateTimeLastModified = dateTime;

      // setup the address timezone info and time setting options
      string tempGMTOffset;
      bool dstUsed;
      TimeSpan tempTimeSpan = new TimeSpan();
      // The zip's GMT offset and its time span are stored only in non-online builds, and only when
      // an offset is found; otherwise GMTOffset and ZipUTCDiff are not set here.
      if (EstData.GetZipGmtOffset(estDoc, xm8State, out tempGMTOffset, out dstUsed) &&
          BuildType.Online == BuildOnlineEnum.NotOnline)
      {
        projInfo.GMTOffset = tempGMTOffset;
        EstData.GetTimeSpan(tempGMTOffset, out tempTimeSpan);
        adm.ZipUTCDiff = tempTimeSpan;
      }

      if (BuildType.Online != BuildOnlineEnum.NotOnline)
      {
        // Online builds use the creation time cut to the minute, shifted by adm.ZipUTCDiff as it
        // stands, plus one hour when the local zone is in daylight saving. For example, 10:37:45
        // with a diff of -5 hours becomes 05:37, then 06:37 in daylight saving.
        DateTime createTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, DateTimeKind.Local);
        createTime = createTime.Add(adm.ZipUTCDiff);
        estDoc.Adm.InDaylightSavings = TimeZoneInfo.Local.IsDaylightSavingTime(createTime);
        if (estDoc.Adm.InDaylightSavings)
          createTime = createTime.Add(new TimeSpan(1, 0, 0));
        adm.DateEntered = new XWDateTime(createTime, SaveFormat.TimeZone);
      }
      else
        adm.DateEntered = dateTime;

      ProjDefaultsDoc projDefs = xm8State.ProjDefaults;
      // Inspection
      adm.InspectionNotPerformed = (xm8State.IsAvailable(AvailableEnum.InsideClaimHandler) && projDefs.InsideClaimHandler) || projDefs.InspectionNotPerformed;
      if (adm.InspectionNotPerformed)
      {
        adm.IsOnsite = false;
        adm.IsOnsitePayment = false;
        adm.IsPrintedOnsite = false;
        adm.EstimatedOnsite = false;
      }
      // Preset price list filter
      prmDoc.PLFilterSelection = projDefs.PriceListFilter;

      // Load other defaults
      EstData.LoadDefaultClaimRep(estDoc, xm8State);
      // The claim rep, reference and contractor defaults are loaded in that order, after the
      // parameters above are set.
      EstData.LoadDefaultReference(estDoc, xm8State);
      EstData.LoadDefaultContractor(estDoc, xm8State);

      // The returned info, together with the adm, settings and claimInfo outputs, are the
      // sub-documents FillEstimateDefaults goes on to change.
      return projInfo;
    }
  }
}
