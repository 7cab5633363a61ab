/*
 * Copies chosen parts of another project's estimate (admin data, coverages, parameters, claim
 * info, scope, payment tracker, images) into the estimate held by an EDPL. Either SetProjectCode
 * overload first checks and opens the source project, keeps it in _copyFromEstData, and calls
 * SetOptionAvailability. The caller's Copy* flags only take effect where the matching *Available
 * property is true. PerformCopyAsync then runs the copy as a chain of continuations (Part2 to
 * Part4), because scope and image files are moved asynchronously. The XSS caches are opened at the
 * start of that chain and closed in its last step. CovAndSublimit orders pairs by coverage ID,
 * then by sublimit ID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Core.Sys;
using Core.Data;
using Core.Interface.ITables;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.XssCache;

namespace Ixrerio.Busi.EDPL
{
  /// <summary>
  /// The opened source project is kept between SetProjectCode and PerformCopyAsync, so one instance
  /// serves one selection-then-copy sequence. Each copy step runs only when its flag and its
  /// availability property are both true.
  /// </summary>
  public class CopyFromProjData
  {
    EDPL _curEDPL;
    /// <summary>
    /// Null until a project opens and passes the currency and labor checks. It is set back to null
    /// when either of those checks fails after opening.
    /// </summary>
    EstData _copyFromEstData;
    PriceList _comparePL;
    bool _copyAdmin = false;
    bool _mergeCoverage = false;
    bool _copyParams = false;
    bool _copyScope = false;
    bool _copyClaimManager = false;
    bool _copyPaymentTracker = false;
    bool _copyDigitalImages = false;
    bool _appendDigitalImages = false;
    bool _reprice = false;
    /// <summary>
    /// True only when PerformCopyAsync had to open the target's XSS cache itself, because
    /// AttachmentCache was null. PerformCopyAsyncPart4 then closes only a cache this class created.
    /// </summary>
    bool _needToCleanupCurEstDataXSSCache;

    public CopyFromProjData(EDPL edPL)
    {
      _curEDPL = edPL;
      _copyFromEstData = null;
    }

    public string ProjectCode { get; private set; }

    /// <summary>
    /// Checks run in this order: a blank or unchanged code (reported as success, with no reload),
    /// self, lookup, exclusive lock, opening, currency, labor cost model. Each failure reports
    /// false and its error through OnComplete. ProjectCode changes only on full success. The self
    /// test compares only the project code against the current estimate.
    /// </summary>
    public void SetProjectCode(string projCode, string profileCode, Action<bool, CopyFromProjDataError> OnComplete)
    {
      if (projCode == ProjectCode || projCode.Trim().Length == 0)
      {
        SysAction.RunAction(OnComplete, true, CopyFromProjDataError.NoError);
        return;
      }

      EstData ed = this._curEDPL.ED;

      if (projCode == ed.Info.ProjCode)
      {
        SysAction.RunAction(OnComplete, false, CopyFromProjDataError.ProjectIsSelf);
        return;
      }

      ed.Xm8Tables.Estimate.GetAsync(projCode, profileCode, (success, record) =>
      {
        if (!success)
        {
          SysAction.RunAction(OnComplete, false, CopyFromProjDataError.ProjectNotFound);
          return;
        }

        ed.Xm8Tables.Estimate.IsLockedAsync(record.Profile, projCode, LockTypeEnum.Exclusive, islocked =>
        {
          if (islocked)
          {
            SysAction.RunAction(OnComplete, false, CopyFromProjDataError.ProjectInUse);
            return;
          }

          EstData.SelectEstDataAsync(ed.Xm8State, record.Profile, projCode, (opened, estData, reason) =>
          {
            if (!opened)
            {
              SysAction.RunAction(OnComplete, false, CopyFromProjDataError.UnableToOpenProject);
              return;
            }

            _copyFromEstData = estData;

            if (!CurrencyDoc.IsValidForPaste(_copyFromEstData.Info.Currency, ed.Info.Currency))
            {
              _copyFromEstData = null;
              SysAction.RunAction(OnComplete, false, CopyFromProjDataError.MismatchedCurrency);
              return;
            }

            // The labor cost model check applies only when the source has contractor or homeowner
            // labor components. A source with no labor pastes whatever its labor cost model is.
            if (_copyFromEstData.Components.ContractorLabComponents.Count > 0 || _copyFromEstData.Components.HomeownerLabComponents.Count > 0)
            {
              // project to copy from has labor data

              if (!EstData.IsLaborMinimumValidForPaste(_copyFromEstData.Prm.LaborCostModel, ed.Prm.LaborCostModel))
              {
                _copyFromEstData = null;
                SysAction.RunAction(OnComplete, false, CopyFromProjDataError.MismatchedLCM);
                return;
              }
            }

            ProjectCode = projCode;
            SetOptionAvailability();
            SysAction.RunAction(OnComplete, true, CopyFromProjDataError.NoError);
          });
        });
      });
    }

    /// <summary>
    /// Synchronous counterpart of the callback overload. It clears ProjectCode before any check, so
    /// every failure, and also a blank code (which still returns true), leaves ProjectCode null.
    /// Its self test matches both profile and project code.
    /// </summary>
    public bool SetProjectCode(string profile, string projCode, out CopyFromProjDataError error)
    {
      error = CopyFromProjDataError.NoError;

      if (projCode == ProjectCode)
        return true;
      ProjectCode = null;
      if (projCode.Trim().Length == 0)
        return true;

      if (profile == _curEDPL.ED.Info.ProfileCode && projCode == _curEDPL.ED.Info.ProjCode)
      {
        error = CopyFromProjDataError.ProjectIsSelf;
        return false;
      }

      IEstimate estTable = _curEDPL.ED.Xm8Tables.Estimate;
      EstimateRecord estRec;

      if (!estTable.Get(profile, projCode, out estRec))
      {
        error = CopyFromProjDataError.ProjectNotFound;
        return false;
      }

      if (estTable.IsLocked(profile, projCode, LockTypeEnum.Exclusive))
      {
        error = CopyFromProjDataError.ProjectInUse;
        return false;
      }

      // A fresh EstData on the current estimate's state is created first, so that SelectDoc can
      // fill it in place.
      _copyFromEstData = new EstData(_curEDPL.ED.Xm8State);
      string msg;

      if (!estTable.SelectDoc(profile, projCode, _copyFromEstData, true, out msg))
      {
        _copyFromEstData = null;
        error = CopyFromProjDataError.UnableToOpenProject;
        return false;
      }

      if (!CurrencyDoc.IsValidForPaste(_copyFromEstData.Info.Currency, _curEDPL.ED.Info.Currency))
      {
        _copyFromEstData = null;
        error = CopyFromProjDataError.MismatchedCurrency;
        return false;
      }

      if (_copyFromEstData.Components.ContractorLabComponents.Count > 0 || _copyFromEstData.Components.HomeownerLabComponents.Count > 0)
      {
        // project to copy from has labor data

        if (!EstData.IsLaborMinimumValidForPaste(_copyFromEstData.Prm.LaborCostModel, _curEDPL.ED.Prm.LaborCostModel))
        {
          _copyFromEstData = null;
          error = CopyFromProjDataError.MismatchedLCM;
          return false;
        }
      }

      ProjectCode = projCode;
      SetOptionAvailability();
      return true;
    }

    public bool CopyAdmin
    {
      get { return _copyAdmin; }
      set { _copyAdmin = value; }
    }
    public bool MergeCoverage
    {
      get { return _mergeCoverage; }
      set { _mergeCoverage = value; }
    }
    public bool CopyParams
    {
      get { return _copyParams; }
      set { _copyParams = value; }
    }
    public bool CopyScope
    {
      get { return _copyScope; }
      set { _copyScope = value; }
    }
    public bool CopyClaimManager
    {
      get { return _copyClaimManager; }
      set { _copyClaimManager = value; }
    }
    public bool CopyPaymentTracker
    {
      get { return _copyPaymentTracker; }
      set { _copyPaymentTracker = value; }
    }
    public bool CopyDigitalImages
    {
      get { return _copyDigitalImages; }
      set { _copyDigitalImages = value; }
    }
    public bool AppendDigitalImages
    {
      get { return _appendDigitalImages; }
      set { _appendDigitalImages = value; }
    }
    public bool Reprice
    {
      get { return _reprice; }
      set { _reprice = value; }
    }
    public PriceList ComparePL
    {
      get { return _comparePL; }
      set { _comparePL = value; }
    }
    /// <summary>
    /// Reads the source's price list, so it throws a NullReferenceException while no source project
    /// is open.
    /// </summary>
    public string PriceList
    {
      get { return _copyFromEstData.Prm.PriceList; }
    }

    /// <summary>
    /// Set by PerformCopyAsync only when parameters are copied with Reprice on. It holds the
    /// target's price list code from before Prm.Assign overwrote it.
    /// </summary>
    public string OldPriceList { get; private set; }
    public bool CopyAdminAvailable { get; private set; }
    public bool MergeCoverageAvailable { get; private set; }
    public bool CopyParamsAvailable { get; private set; }
    public bool CopyClaimManagerAvailable { get; private set; }
    public bool CopyScopeAvailable { get; private set; }
    public bool CopyPaymentTrackerAvailable { get; private set; }
    public bool CopyDigitalImagesAvailable { get; private set; }
    public bool DigitalImageOptionsAvailable { get; private set; }
    public bool RepriceAvailable { get; private set; }

    /// <summary>
    /// True when a source is open and at least one of admin, coverage, parameters, scope, images or
    /// claim manager is both available and selected. Payment tracker, append-images and reprice
    /// alone do not count. For example, only CopyPaymentTracker selected gives false.
    /// </summary>
    public bool CopyAvailable
    {
      get
      {
        if (_copyFromEstData == null)
          return false;

        if ((!CopyAdminAvailable || !CopyAdmin) &&
            (!MergeCoverageAvailable || !MergeCoverage) &&
            (!CopyParamsAvailable || !CopyParams) &&
            (!CopyScopeAvailable || !CopyScope) &&
            (!CopyDigitalImagesAvailable || !CopyDigitalImages) &&
            (!CopyClaimManagerAvailable || !CopyClaimManager))
          return false;

        return true;
      }
    }

    public bool WarnPaymentTrackerLoss { get; private set; }

    public bool CopyHasPaymentTrackerData
    {
      get
      {
        bool flag = false;
        if ((this._copyFromEstData != null) && (this._copyFromEstData.PaymentTracker.Worksheet.Count > 0))
          flag = true;

        return flag;
      }

    }

    /// <summary>
    /// Resets every availability property and the warning to false, then derives them from the
    /// source, the target and the current _copyScope, _copyParams and _copyDigitalImages flags. The
    /// flag setters do not call it, so it has to be called again after those flags change.
    /// </summary>
    public void SetOptionAvailability()
    {
      CopyAdminAvailable = false;
      MergeCoverageAvailable = false;
      CopyParamsAvailable = false;
      CopyScopeAvailable = false;
      CopyPaymentTrackerAvailable = false;
      CopyClaimManagerAvailable = false;
      CopyDigitalImagesAvailable = false;
      DigitalImageOptionsAvailable = false;
      RepriceAvailable = false;
      WarnPaymentTrackerLoss = false;

      // Assignment estimates (Info.IsAsgn) never offer admin, coverage, parameter or claim manager
      // copying.
      if (_copyFromEstData != null && !_curEDPL.ED.Info.IsAsgn)
      {
        CopyAdminAvailable = true;
        MergeCoverageAvailable = true;
        CopyParamsAvailable = true;
        CopyClaimManagerAvailable = true;
      }

      if (_copyFromEstData != null)
      {
        // Scope is offered only between projects of the same type, both Sketch or both Change, and
        // only when the source has sum items or root group entries.
        if ((_curEDPL.ED.Info.ProjType == ProjectType.Sketch && _copyFromEstData.Info.ProjType == ProjectType.Sketch) ||
            (_curEDPL.ED.Info.ProjType == ProjectType.Change && _copyFromEstData.Info.ProjType == ProjectType.Change))
        {
          if (_copyFromEstData.SumItems.Count > 0 || _copyFromEstData.RootGroup.Count > 0)
          {
            CopyScopeAvailable = true;
          }
        }
      }

      // The payment tracker is offered only when scope is both available and selected, and the
      // source worksheet has rows.
      if (_copyFromEstData != null && CopyScopeAvailable && _copyScope)
      {
        if (_copyFromEstData.PaymentTracker.Worksheet.Count > 0)
        {
          CopyPaymentTrackerAvailable = true;
        }
      }

      if (_copyFromEstData != null && _copyFromEstData.Images.Count > 0)
      {
        CopyDigitalImagesAvailable = true;
        // The append-or-replace choice is offered only when image copying is selected and the
        // target already holds images.
        if (_curEDPL.ED.Images.Count > 0 && _copyDigitalImages)
        {
          DigitalImageOptionsAvailable = true;
        }
      }

      // Repricing needs parameters copied without scope, target sum items, and a non-empty source
      // price list that differs from the target's. For example, target "A" and source "B" with
      // parameters on and scope off make it available.
      if (_copyFromEstData != null && _copyParams && !_copyScope && _curEDPL.ED.SumItems.Count > 0 && _copyFromEstData.Prm.PriceList.Length > 0 && _copyFromEstData.Prm.PriceList != _curEDPL.ED.Prm.PriceList)
      {
        RepriceAvailable = true;
      }

      //set payment tracker data loss warning
      if (_copyFromEstData != null && _copyScope && CopyScopeAvailable && _curEDPL.ED.PaymentTracker.Worksheet.Count > 0 && !_copyPaymentTracker)
      {
        WarnPaymentTrackerLoss = true;
      }
    }

    /// <summary>
    /// Requires an open source project, since _copyFromEstData is used without a null check.
    /// onComplete receives false only when merging coverages fails. Otherwise the chain ends in
    /// PerformCopyAsyncPart4, which reports true.
    /// </summary>
    public void PerformCopyAsync(Action<bool> onComplete)
    {
      // MergeCoverages fills these maps. ChangeItemAssocIDs then reads each sublimit key and value
      // list as index 0 for the coverage ID and index 1 for the sublimit. They are applied to the
      // copied items after the scope transfer.
      Dictionary<int, int> coverageChangeIDs = new Dictionary<int, int>();
      Dictionary<List<int>, List<int>> sublimitChangeIDs = new Dictionary<List<int>, List<int>>();

      _copyFromEstData.UnsetArchiveForAllAttachments();

      var curEstData = _curEDPL.ED;

      //Initialize XSS cache to optimize transfer.
      //Will clean up after transfer is done.
      _copyFromEstData.InitXSSCache(true);
      // Records whether the target's cache existed beforehand, so that its state is restored after
      // the copy.
      _needToCleanupCurEstDataXSSCache = curEstData.AttachmentCache == null;
      if (_needToCleanupCurEstDataXSSCache)
        curEstData.InitXSSCache(true);

      if (CopyAdminAvailable && CopyAdmin)
      {
        _curEDPL.ED.Adm.Assign(_copyFromEstData.Adm);
        _curEDPL.ED.Contacts.Assign(_copyFromEstData.Contacts);
        _curEDPL.ED.Info.Notes = _copyFromEstData.Info.Notes;
      }

      // Coverages are merged before the scope copy because the ID maps produced here are applied
      // to the copied sum items inside the scope continuation.
      if (MergeCoverageAvailable && MergeCoverage)
      {
        CovLossInfoDoc clInfo = new CovLossInfoDoc(_copyFromEstData.Adm);

        if (clInfo.Coverages != null)
        {
          if (!curEstData.MergeCoverages(
            clInfo.Coverages, ref coverageChangeIDs, ref sublimitChangeIDs))
          {
            SysAction.RunAction(onComplete, false);
            return;
          }
        }
      }


      // Parameters
      UnlockCurrentPLs();

      if (CopyParamsAvailable && CopyParams)
      {
        // Captured before Prm.Assign, which replaces the target's price list code with the
        // source's.
        if (RepriceAvailable && Reprice)
          OldPriceList = _curEDPL.ED.Prm.PriceList;
        _curEDPL.ED.Prm.Assign(_copyFromEstData.Prm);
      }

      if (CopyClaimManagerAvailable && CopyClaimManager)
      {
        _curEDPL.ED.ClaimInfo.Assign(_copyFromEstData.ClaimInfo);
      }

      if (CopyScopeAvailable && CopyScope)
      {
        // Make sure external files are touched
        ItemImageDoc image;
        // Touches the external files of every source image item before the root group and its XSS
        // files are copied.
        if (_copyFromEstData.GetFirstImageItem(out image))
        {
          do
          {
            image.TouchAllExternalFiles();
          }
          while (_copyFromEstData.GetNextImageItem(image, out image));
        }

        curEstData.EmbeddedPL.Assign(_copyFromEstData.EmbeddedPL);
        curEstData.RootGroup.Assign(_copyFromEstData.RootGroup);

        // Runs once the item files are in the target. Coverage and sublimit IDs are remapped
        // first, then price flags are recomputed against ComparePL, and then the source sketch DOM
        // is serialized to bytes and opened in the target sketch document.
        curEstData.CopyXSSFilesToThisEstDataAsync(curEstData.RootGroup, _copyFromEstData, () =>
        {
          ChangeItemAssocIDs(coverageChangeIDs, sublimitChangeIDs);
          ResetPriceFlags();
          byte[] domBytes;
          _copyFromEstData.GetDOM().Write(out domBytes, false, true);
          curEstData.SketchDocument.OpenDocument(domBytes);

          if (CopyPaymentTrackerAvailable && CopyPaymentTracker)
            curEstData.PaymentTracker = _copyFromEstData.PaymentTracker;
          // The target takes the source's last line number, matching the line items it just
          // received.
          curEstData.Info.LastLineNumber = _copyFromEstData.Info.LastLineNumber;

          curEstData.Info.ScopeCopiedFromAnotherProject = true;

          PerformCopyAsyncPart2(onComplete);
        });
      }
      else
      {
        PerformCopyAsyncPart2(onComplete);
      }
    }

    void PerformCopyAsyncPart2(Action<bool> onComplete)
    {
      EstData curEstData = _curEDPL.ED;

      if (CopyScopeAvailable && CopyScope)
      {
        // Attached documents are replaced outright, never merged, and only when scope is copied.
        curEstData.AttachedDocs.RemoveAll();
        curEstData.AttachedDocs.Assign(_copyFromEstData.AttachedDocs);
        PerformCopyAsyncPart3(onComplete);
      }
      else
      {
        PerformCopyAsyncPart3(onComplete);
      }
    }

    void PerformCopyAsyncPart3(Action<bool> onComplete)
    {
      EstData curEstData = _curEDPL.ED;

      if (CopyDigitalImagesAvailable && CopyDigitalImages)
      {
        // The images are wrapped in a new ProjImagesDoc built from the source collection, which is
        // then used both for the file transfer and for the assignment.
        var imagesToCopy = new ProjImagesDoc(_copyFromEstData.Images);

        curEstData.CopyXSSFilesToThisEstDataAsync(imagesToCopy, _copyFromEstData, () =>
            {
              // Append mode gives each image a new ID from the target's NextAvailID before adding
              // it, so it does not take an ID already in use. Replace mode clears the target's
              // images and assigns the copied set.
              if (AppendDigitalImages)
              {
                ProjImagesDoc images = imagesToCopy;
                ProjImageDoc image;
                if (images.GetFirst(out image))
                {
                  do
                  {
                    ProjImageDoc newImage = new ProjImageDoc(image);
                    newImage.ID = this._curEDPL.ED.Images.NextAvailID;
                    newImage.TouchAllExternalFiles();
                    curEstData.Images.Add(newImage);
                  }
                  while (images.GetNext(ref image));
                }
              }
              else
              {
                curEstData.Images.RemoveAll();
                curEstData.Images.Assign(imagesToCopy);
              }

              PerformCopyAsyncPart4(onComplete);
            });
      }
      else
      {
        PerformCopyAsyncPart4(onComplete);
      }
    }

    void PerformCopyAsyncPart4(Action<bool> onComplete)
    {
      EstData curEstData = _curEDPL.ED;

      // Marks the estimate as changed and rebuilds its quick lookup after all copied data is in
      // place, before the audit entry and the closing of the caches.
      curEstData.Changed = true;
      curEstData.GenerateQuickLookup();

      string projCode = _copyFromEstData.Info.ProjCode;
      // Counts the source's line items only when scope was copied. For example, a scope copy of 25
      // items logs "25", and any other copy logs "0". InvariantCulture keeps the digits free of
      // local formatting.
      int numLines = ((this.CopyScopeAvailable) && (this.CopyScope)) ? this._copyFromEstData.TotalLineItems : 0;
      curEstData.ProjectAuditTrailFromTo(AuditType.CopyFromEstimate, projCode, curEstData.Info.ProjCode,
                                              numLines.ToString(CultureInfo.InvariantCulture), projCode, _copyFromEstData.Info.User);

      _copyFromEstData.CloseXSSCache();
      if (this._needToCleanupCurEstDataXSSCache)
        curEstData.CloseXSSCache();

      SysAction.RunAction(onComplete, true);
    }

    /// <summary>
    /// Unlocks the current and checkpoint price lists in the price list table, skipping either code
    /// when it is empty.
    /// </summary>
    void UnlockCurrentPLs()
    {
      string plCode = _curEDPL.ED.PLCode;

      if (plCode.Length > 0)
        _curEDPL.ED.Xm8Tables.PriceList.Unlock(plCode);

      plCode = _curEDPL.ED.ChkPntPLCode;

      if (plCode.Length > 0)
        _curEDPL.ED.Xm8Tables.PriceList.Unlock(plCode);
    }

    /// <summary>
    /// Returns at once when both maps are empty or there are no sum items. Each sum's sublimit is
    /// remapped before its coverage, because the sublimit match uses the old coverage ID. For
    /// example, the pair [3,7]→[5,9] and the map {3:5} turn coverage 3 / sublimit 7 into coverage 5
    /// / sublimit 9. Pairs whose old and new sublimit are equal are skipped.
    /// </summary>
    void ChangeItemAssocIDs([NotNull] Dictionary<int, int> coverageChangeIDs, [NotNull] Dictionary<List<int>, List<int>> sublimitChangeIDs)
    {
      if (coverageChangeIDs.Count <= 0 && sublimitChangeIDs.Count <= 0)
        return;

      SumItemsDoc sums = _curEDPL.ED.SumItems;
      SumItemDoc sum;

      if (!sums.GetFirst(out sum))
        return;

      do
      {
        foreach (KeyValuePair<List<int>, List<int>> pair in sublimitChangeIDs)
        {
          if (sum.CoverageID == pair.Key[0] &&
              sum.SublimitCoverage == pair.Key[1] &&
              pair.Key[1] != pair.Value[1])
          {
            sum.SublimitCoverage = pair.Value[1];
            break; //we should only need to do this once as each sum can only have a single sublimit.
          }
        }

        int newCovID;

        if (coverageChangeIDs.TryGetValue(sum.CoverageID, out newCovID))
          sum.CoverageID = newCovID;
      }
      while (sums.GetNext(ref sum));
    }

    /// <summary>
    /// For each sum item, a transfer item is built and EDPL.SetPriceFlags sets its flags against
    /// ComparePL. The results are then copied back onto the sum and onto its activities, matched by
    /// Act. A sum whose GetFromSum fails keeps its existing flags.
    /// </summary>
    void ResetPriceFlags()
    {
      SumItemsDoc sums = _curEDPL.ED.SumItems;
      SumItemDoc sum;

      if (!sums.GetFirst(out sum))
        return;

      do
      {
        Ixrerio.Busi.Transfer.TransferItemDoc tiItem = Ixrerio.Busi.Transfer.TransferItemDoc.Create();

        if (tiItem.GetFromSum(_curEDPL.ED, sum) == Ixrerio.Busi.Transfer.ErrorStatus.Success)
        {
          this._curEDPL.SetPriceFlags(tiItem, null, this.ComparePL);

          sum.UnitModified = tiItem.UnitModified;

          SumActivitiesDoc sumActivities = sum.SumActivities;
          SumActivityDoc sumActivity;

          if (sumActivities.GetFirst(out sumActivity))
          {
            do
            {
              Ixrerio.Busi.Transfer.TransferItemActivityDoc tiItemActivity = null;

              // An activity with no match in the transfer item keeps its current UnitPriceModified
              // and SoftCostsModified values.
              if (tiItem.ItemActivities.Get(sumActivity.Act, out tiItemActivity))
              {
                sumActivity.UnitPriceModified = tiItemActivity.UnitPriceModified;
                sumActivity.SoftCostsModified = tiItemActivity.SoftCostsModified;
              }
            }
            while (sumActivities.GetNext(ref sumActivity));
          }
        }

      }
      while (sums.GetNext(ref sum));
    }
  }

  /// <summary>
  /// Struct is used in the context of sorting a sorted dictionary.
  /// </summary>
  struct CovAndSublimit : IComparable
  {
    public int _covID;
    public int _sublimitID;

    public CovAndSublimit(int covID, int sublimitID)
    {
      _covID = covID;
      _sublimitID = sublimitID;
    }

    /// <summary>
    /// Orders by coverage ID, then by sublimit ID. For example, (2,5) against (2,8) gives a
    /// negative result. Null, or any object that is not a CovAndSublimit, gives 1, so this value
    /// sorts after it.
    /// </summary>
    public int CompareTo(object other)
    {
      if (other == null || !(other is CovAndSublimit))
        return 1;

      CovAndSublimit otherCov = (CovAndSublimit)other;
      int result = _covID.CompareTo(otherCov._covID);
      if (result == 0)
        result = _sublimitID.CompareTo(otherCov._sublimitID);
      return result;
    }
  }
}
