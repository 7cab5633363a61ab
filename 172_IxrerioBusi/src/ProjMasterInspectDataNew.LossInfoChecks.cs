/*
 * Runs the required-input checks for an estimate's admin, loss, coverage, adjuster and inspection
 * data, and reports each result as a RequiredInputStatus value. Most checks read _estData and
 * first ask Xm8State.IsAvailable whether the field applies, returning OK when it does not.
 * Mortgage projects switch several checks on regardless of availability, or turn a missing value
 * into a failure. Three checks are asynchronous and deliver their status through an onComplete
 * callback via SysAction.RunAction instead of a return value. The signature check also sets the
 * shared _validatingSignature flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Busi.SmartObjects;
using Core.Busi.SollaTro;
using Core.Data;
using Core.Data.ContentsScope;
using Core.Data.SollaTro;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Sketch.Interface;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.InspRes;
using Ixrerio.Data.Res;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Xss.Busi;
using ClaimRepDoc = Ixrerio.Data.Contact.ClaimRepDoc;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi {
  public partial class ProjMasterInspectDataNew {
    /// <summary>
    /// Only the out status from CheckValidTOE is used. Its bool return value plays no part in the
    /// result.
    /// </summary>
    private RequiredInputStatus CheckAdminTypeOfEstimate() {
      RequiredInputStatus requiredEnum;
      CheckValidTOE(out requiredEnum);
      return requiredEnum;
    }
    
    /// <summary>
    /// The status stays OK unless WaterLossCategory is available, in which case CheckValidWaterLoss
    /// decides it.
    /// </summary>
    private RequiredInputStatus CheckAdminWaterLossCat() {
      RequiredInputStatus requiredEnum = RequiredInputStatus.OK;
      if (_estData.Xm8State.IsAvailable(AvailableEnum.WaterLossCategory)) {
        CheckValidWaterLoss(out requiredEnum);
      }
      return requiredEnum;
    }


    /// <summary>
    /// onComplete runs once on each path: on the synchronous path when the checklist is skipped,
    /// otherwise from inside the checklist callback.
    /// </summary>
    private void CheckCheckListAsync(Action<RequiredInputStatus> onComplete) {
      var requiredEnum = RequiredInputStatus.OK;
      // The checklist is skipped entirely when the feature is unavailable or the inspection was
      // not performed. In that case onComplete runs synchronously with OK.
      if(_estData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.UnderwritingChecklist)
        && !_edpl.ED.Adm.InspectionNotPerformed) {
        // The status is captured and changed inside the callback, and onComplete runs only after
        // the checklist document arrives. A failed load and an inside rep both leave it OK.
        _estData.GetUnderwritingChecklistDocAsync((success, uwChklstDoc) => {
          if (success) {
            if (!_estData.Xm8State.ProjDefaults.InsideRep) {
              // The loaded checklist document is what gets checked for unanswered questions, so
              // one missing answer is enough to give UNANSWERED.
              if (!_estData.Checklist.AllQuestionsAnswered(uwChklstDoc)) { 
                requiredEnum = RequiredInputStatus.UNANSWERED;
              }
            }
          }
          SysAction.RunAction(onComplete, requiredEnum);
        });
      }
      else {
        SysAction.RunAction(onComplete, requiredEnum);
      }
    }

    /// <summary>
    /// Both CoverageTitle and CoverageType must be available. Only the first coverage returned by
    /// GetFirst is examined, and EMPTY means its name is blank. With no coverage at all GetFirst
    /// returns false and the check passes.
    /// </summary>
    private RequiredInputStatus CheckCoverageAndLimits() {
      if (_estData.Xm8State.IsAvailable(AvailableEnum.CoverageTitle) && _estData.Xm8State.IsAvailable(AvailableEnum.CoverageType)) {
        CoverageDoc doc;
        if (_estData.Adm.CoverageLossInfo.Coverages.GetFirst(false, out doc)) {
          if (doc.Name.Length == 0) {
            return RequiredInputStatus.EMPTY;
          }
        }
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// ValidProjData.CheckValidAFO decides the status from the adjusting field office value when
    /// that option is available.
    /// </summary>
    private RequiredInputStatus CheckLossInfoAFO() {
      if (_estData.Xm8State.IsAvailable(AvailableEnum.AdjustingFieldOffice)) {
        return ValidProjData.CheckValidAFO(_estData.Adm.CoverageLossInfo.AdjustingFieldOffice, _estData.Xm8State);
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// Mortgage projects are always validated here, even when Catastrophe is not available. The
    /// project type is passed on so the validator can apply its own rules.
    /// </summary>
    private RequiredInputStatus CheckLossInfoCatastrophe() {
      if (_estData.Xm8State.IsAvailable(AvailableEnum.Catastrophe) || _estData.Info.ProjType == ProjectType.Mortgage) {
        return ValidProjData.CheckValidCatastrophe(_estData.Adm.CoverageLossInfo.Catastrophe, _estData.Xm8State, _estData.Info.ProjType);
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// When _estData.Info.IsAsgn is true and ClaimNumberEntered is unavailable, the claim number is
    /// not checked. Otherwise it is checked only when ClaimNumber is available, using the
    /// unformatted claim value. The ClaimNumberAutoGenerate flag is forwarded to
    /// GetClaimUnformatted.
    /// </summary>
    private RequiredInputStatus CheckLossInfoClaimNum() {
      if (_estData.Info.IsAsgn && !_estData.Xm8State.IsAvailable(AvailableEnum.ClaimNumberEntered)) {
        return RequiredInputStatus.OK;
      }
      if (_estData.Xm8State.IsAvailable(AvailableEnum.ClaimNumber)) {
        return ValidProjData.CheckValidClaimNum(_estData.Adm.CoverageLossInfo.GetClaimUnformatted(_estData.Xm8State.IsAvailable(AvailableEnum.ClaimNumberAutoGenerate)), _estData.Xm8State, _estData.Info.IsAsgn);
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// The status starts as OK and changes only if CheckValidCOL finds a problem. Mortgage projects
    /// are checked even without CauseOfLoss being available.
    /// </summary>
    private RequiredInputStatus CheckLossInfoCol() {
      var status = RequiredInputStatus.OK;
      if (_estData.Xm8State.IsAvailable(AvailableEnum.CauseOfLoss) || _estData.Info.ProjType == ProjectType.Mortgage) {
        CheckValidCOL(ref status);
      }
      return status;
    }

    /// <summary>
    /// status is written only on failure, so a caller's earlier value survives when the cause of
    /// loss passes. Example: a CauseOfLoss equal to RS.OTHER with an empty OtherCause gives
    /// INCOMPLETE and false, and an empty CauseOfLoss gives EMPTY and false.
    /// </summary>
    public bool CheckValidCOL(ref RequiredInputStatus status) {
      string causeOfLoss = _estData.Adm.CoverageLossInfo.CauseOfLoss;
      if (causeOfLoss.Length == 0) {
        status = RequiredInputStatus.EMPTY;
        return false;
      }
      if (causeOfLoss == RS.OTHER) {
        if (_estData.Adm.CoverageLossInfo.OtherCause.Length == 0) {
          status = RequiredInputStatus.INCOMPLETE;
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Missing policy dates fail only for mortgage projects, with INCOMPLETE. With both dates
    /// present, only an end before the start fails, so equal dates give OK.
    /// </summary>
    private RequiredInputStatus CheckPolicyDates() {
      var status = RequiredInputStatus.OK;
      var doc = _estData.Adm.CoverageLossInfo;
      var polStart = doc.PolicyStart;
      var polEnd = doc.PolicyEnd;
      if (polStart.IsEmpty || polEnd.IsEmpty) {
        if (_estData.Info.ProjType == ProjectType.Mortgage) {
          return RequiredInputStatus.INCOMPLETE;
        }
        return status;
      }
      // A negative result from CompareToIgnoreTimeIfNotEntered means the policy end comes before
      // the policy start.
      if (polEnd.CompareToIgnoreTimeIfNotEntered(polStart) < 0) {
        status = RequiredInputStatus.OUT_OF_SEQ;
      }
      return status;
    }

    /// <summary>
    /// Mortgage projects are checked even when TOLLookup is unavailable. Otherwise the check runs
    /// only with that lookup available.
    /// </summary>
    private RequiredInputStatus CheckLossInfoTol() {
      var status = RequiredInputStatus.OK;
      if (_estData.Xm8State.IsAvailable(AvailableEnum.TOLLookup) || _estData.Info.ProjType == ProjectType.Mortgage) {
        CheckValidTOL(ref status);
      }
      return status;
    }

    /// <summary>
    /// Like CheckValidCOL, status is set only on failure. Example: "?X" or an empty code gives
    /// INCOMPLETE. "NO TOL" passes only when _estData.Info.IsAsgn is true, and otherwise also gives
    /// INCOMPLETE.
    /// </summary>
    public bool CheckValidTOL(ref RequiredInputStatus status) {
      string tolCode = _estData.Adm.CoverageLossInfo.TOLCode;
      if (tolCode.Length == 0 || tolCode[0] == '?') {
        status = RequiredInputStatus.INCOMPLETE;
        return false;
      }
      if (!_estData.Info.IsAsgn && tolCode == "NO TOL") {
        status = RequiredInputStatus.INCOMPLETE;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Wrapper that turns the out-parameter overload below into a return value, for callers that
    /// want a plain status.
    /// </summary>
    private RequiredInputStatus CheckManagementInformationReview() {
      RequiredInputStatus reqStatus;
      CheckManagementInformationReview(out reqStatus);
      return reqStatus;
    }
    private void CheckManagementInformationReview(out RequiredInputStatus status) {
      // The check applies only when _checkManagementReview is set and the review option is
      // available. Otherwise the status is OK.
      if (!_checkManagementReview || !_estData.Xm8State.IsAvailable(AvailableEnum.ManagementInformationReview)) {
        status = RequiredInputStatus.OK;
        return;
      }

      if (!_estData.ManagementInformationReviewIsComplete()) {
        status = RequiredInputStatus.INCOMPLETE;
        return;
      }

      status = RequiredInputStatus.OK;
    }

    /// <summary>
    /// The two null-tolerant arguments are the price list name entered on the estimate and the list
    /// currently loaded. onComplete gets EMPTY, OK or NOT_FOUND.
    /// </summary>
    private void CheckPriceListAsync([CanBeNull] string pricelistText, [CanBeNull] PriceList priceList, [NotNull] Action<RequiredInputStatus> onComplete) {
      //If @Adm.PricelistText = '' 
      //Then Goto ERROR_PRICELIST_MISSING();

      if (String.IsNullOrEmpty(pricelistText)) {
        // No price list name is set, so EMPTY is reported at once without any lookup. onComplete
        // still runs exactly once.
        SysAction.RunAction(onComplete, RequiredInputStatus.EMPTY);
        return;
      }

      //If @Adm.PricelistText <> @PriceList.Name 
      //Then Let #temp.ExistsOnDb = @LocalDb.PriceList_Exists( 
      //@db.GetDbList(3, -1, false), 
      //@Adm.PricelistText)

      if (priceList == null || priceList.PLDoc == null || priceList.PLDoc.PLInfo.Name != pricelistText) {
        // The named price list differs from the loaded one, or none is loaded, so the name is
        // looked up among the price list profiles. A null profile set becomes an empty list, and
        // ExistsAsync then searches nothing and normally reports NOT_FOUND.
        _edpl.ED.Xm8State.GetPriceListProfilesAsync(true, profiles=>
          _edpl.ED.Xm8Tables.PriceList.ExistsAsync(profiles == null ? new List<string>() : profiles.ToList(), pricelistText, exists=>
          SysAction.RunAction(onComplete, exists ? RequiredInputStatus.OK : RequiredInputStatus.NOT_FOUND)));
      }
      else {
        // The loaded price list already has the entered name, so it is accepted without a profile
        // lookup.
        SysAction.RunAction(onComplete, RequiredInputStatus.OK);
      }
    }
    /// <summary>
    /// The stored signature document is looked up by the current user's Xid as a string. The result
    /// is delivered only through onComplete.
    /// </summary>
    private void CheckAdjusterSignatureAsync(Action<RequiredInputStatus> onComplete) {
      _validatingSignature = true;
      IGlobalData globalData = _estData.Xm8State.CoreTables.GlobalData;
      // get @Signature but only use if @Signature.UseByDefault
      globalData.GetAsync(GlobalDataType.SignatureDocument, _estData.Xm8State.UserRecord.Xid.ToString(), (success, val, signatureData) => {
        if (signatureData != null) {
          if (success) {
            // Returned data from a successful lookup is loaded into a new SignatureDoc. OK needs
            // both UseByDefault and a non-null Signature, and anything else gives INVALID.
            var signatureDoc = new SignatureDoc();
            signatureDoc.Load(signatureData, true);
            SysAction.RunAction(onComplete, signatureDoc.UseByDefault && signatureDoc.Signature != null
                        ? RequiredInputStatus.OK
                        : RequiredInputStatus.INVALID);
            return;
          }
        }
        // This path covers a failed lookup and a lookup that returns no data. Both report
        // INVALID, and only here is _validatingSignature reset to false.
        SysAction.RunAction(onComplete, RequiredInputStatus.INVALID);
        _validatingSignature = false;
      });
    }

    /// <summary>
    /// An empty default activity is accepted. A non-empty one must pass Act.IsLegal, or the check
    /// gives INVALID.
    /// </summary>
    private RequiredInputStatus CheckPRMActSelect() {
      RequiredInputStatus statusEnum = RequiredInputStatus.OK;
      string act = _estData.Prm.DefaultActivity;
      if (act.Length != 0 && !Act.IsLegal(act)) {
        statusEnum = RequiredInputStatus.INVALID;
      }
      return statusEnum;
    }

    /// <summary>
    /// CDM availability follows the country of the client's first address when one exists, and
    /// otherwise the parameterless IsCDMAvailable. EMPTY needs all three: WorkingDays available,
    /// notGreaterThan true and CDM available.
    /// </summary>
    private RequiredInputStatus CheckWorkingDays(bool notGreaterThan) {
      bool cdmAvail = _estData.Client.Addresses.Count > 0 ? EstData.IsCDMAvailable(_estData.Client.Addresses[0].Country) : EstData.IsCDMAvailable();
      if (_estData.Xm8State.IsAvailable(AvailableEnum.WorkingDays) && notGreaterThan && cdmAvail) {
        return RequiredInputStatus.EMPTY;
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// EMPTY when the option is available and check is false. RecommendedPaymentAmount is required
    /// even when InspectionNotPerformed is set, but every other option is skipped in that case.
    /// Example: RecommendedPaymentAmount, check false, inspection not performed gives EMPTY.
    /// </summary>
    private RequiredInputStatus OnsiteCheck(AvailableEnum availableEnum, bool check) {
      if (_estData.Xm8State.IsAvailable(availableEnum) && !check
        && (availableEnum == AvailableEnum.RecommendedPaymentAmount || !_edpl.ED.Adm.InspectionNotPerformed))
        return RequiredInputStatus.EMPTY;
      return RequiredInputStatus.OK;
    }

   
    /// <summary>
    /// Three groups of flags are tested. Wood posts and concrete slab from doc.Other count with the
    /// piles group. EMPTY needs every flag in all three groups clear. Example: only piers.Other set
    /// with a blank OtherDesc passes the first test and then gives INCOMPLETE.
    /// </summary>
    private RequiredInputStatus CheckFoundation(FoundationDoc doc) {
      FoundationPilesDoc piles = doc.Piles;
      FoundationPiersDoc piers = doc.Piers;
      FoundationWallsDoc walls = doc.Walls;
      
      bool pilesAndOtherNotFilledIn = !piles.Wood && !piles.Concrete && !piles.Steel && !piles.Other && !doc.Other.WoodPosts && !doc.Other.ConcreteSlab;
      bool bearingPiersNotFilledIn = !piers.ReinforcedConcrete && !piers.UnreinforcedBlock && !piers.ReinforcedBlock && !piers.Brick && !piers.Other;
      bool foundationWallsNotFilledIn = !walls.ReinforcedConcrete && !walls.ReinforcedConcreteShear && !walls.Block && !walls.Brick && !walls.TreatedPlywood && !walls.Other;
      
      //If @Claim.Foundation.Piles.Wood == 0 
      //And @Claim.Foundation.Piles.Concrete == 0 
      //And @Claim.Foundation.Piles.Steel == 0 
      //And @Claim.Foundation.Piles.Other == 0 
      //And @Claim.Foundation.Other.WoodPosts == 0 
      //And @Claim.Foundation.Other.ConcreteSlab == 0 
      //And @Claim.Foundation.Piers.ReinforcedConcrete == 0 
      //And @Claim.Foundation.Piers.UnreinforcedBlock == 0 
      //And @Claim.Foundation.Piers.ReinforcedBlock == 0 
      //And @Claim.Foundation.Piers.Brick == 0 
      //And @Claim.Foundation.Piers.Other == 0 
      //And @Claim.Foundation.Walls.ReinforcedConcrete == 0 
      //And @Claim.Foundation.Walls.ReinforcedConcreteShear == 0 
      //And @Claim.Foundation.Walls.Block == 0 
      //And @Claim.Foundation.Walls.Brick == 0 
      //And @Claim.Foundation.Walls.TreatedPlywood == 0 
      //And @Claim.Foundation.Walls.Other == 0 
      //Then Let #Status = CHOOSE TYPE();

      if (pilesAndOtherNotFilledIn
        && bearingPiersNotFilledIn
        && foundationWallsNotFilledIn) {
        return RequiredInputStatus.EMPTY;
      }

      //If (@Claim.Foundation.Piles.Other <> 0) 
      //And @Claim.Foundation.Piles.OtherDesc = '' 
      //Then Let #Status = STILL REQUIRED();
      //If (@Claim.Foundation.Piers.Other <> 0) 
      //And @Claim.Foundation.Piers.OtherDesc = '' 
      //Then Let #Status = STILL REQUIRED();
      //If (@Claim.Foundation.Walls.Other <> 0) 
      //And @Claim.Foundation.Walls.OtherDesc = '' 
      //Then Let #Status = STILL REQUIRED();

      if ((piles.Other && String.IsNullOrEmpty(piles.OtherDesc))
        || (piers.Other && string.IsNullOrEmpty(piers.OtherDesc))
        || (walls.Other && string.IsNullOrEmpty(walls.OtherDesc))) {
        return RequiredInputStatus.INCOMPLETE;
      }
      return RequiredInputStatus.OK;
    }


    /// <summary>
    /// EMPTY when none of the six construction types is ticked. INCOMPLETE when Other is ticked
    /// without a description.
    /// </summary>
    private RequiredInputStatus CheckExteriorStructure(ExtStructDoc doc) {
      //If @Claim.ExteriorStructure.ReinforcedConcrete == 0 
      //And @Claim.ExteriorStructure.SteelAndGlass == 0 
      //And @Claim.ExteriorStructure.ConcreteBlock == 0 
      //And @Claim.ExteriorStructure.BrickOrStone == 0 
      //And @Claim.ExteriorStructure.WoodStud == 0 
      //And @Claim.ExteriorStructure.Other == 0 
      //Then Let #Status = CHOOSE TYPE();

      if (!doc.ReinforcedConcrete && !doc.SteelAndGlass && !doc.ConcreteBlock && !doc.BrickOrStone && !doc.WoodStud && !doc.Other) {
        return RequiredInputStatus.EMPTY;
      }

      //If @Claim.ExteriorStructure.Other <> 0 
      //And @Claim.ExteriorStructure.Description = '' 
      //Then Let #Status = STILL REQUIRED();

      if (doc.Other && String.IsNullOrEmpty(doc.Description)) {
        return RequiredInputStatus.INCOMPLETE;
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// Same pattern as the exterior structure: EMPTY with no surface type ticked, INCOMPLETE for
    /// Other without a description, otherwise OK.
    /// </summary>
    private RequiredInputStatus CheckWallSurface(ExtWallsDoc doc) {
      //If @Claim.WallSurface.Unfinished == 0 
      //And @Claim.WallSurface.MetalSiding == 0 
      //And @Claim.WallSurface.StoneBrickVeneer == 0 
      //And @Claim.WallSurface.VinylSiding == 0 
      //And @Claim.WallSurface.Stucco == 0 
      //And @Claim.WallSurface.WoodSiding == 0 
      //And @Claim.WallSurface.Other == 0 
      //Then Let #Status = CHOOSE TYPE();

      if (!doc.Unfinished && !doc.MetalSiding && !doc.StoneBrickVeneer && !doc.VinylSiding && !doc.Stucco && !doc.WoodSiding && !doc.Other) {
        return RequiredInputStatus.EMPTY;
      }

      //If @Claim.WallSurface.Other <> 0 
      //And @Claim.WallSurface.Description = '' 
      //Then Let #Status = STILL REQUIRED();

      if (doc.Other && String.IsNullOrEmpty(doc.Description)) {
        return RequiredInputStatus.INCOMPLETE;
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// Only the flooding answer and, for Yes, the cause and characteristics in doc.Origin are read.
    /// </summary>
    private RequiredInputStatus CheckGeneralAndTempConditionOfFlooding(PreliminaryRptDoc doc) {
      FloodingEnum floodingEnum = doc.Origin.Flooding;
      switch (floodingEnum) {
        // With no flooding answer chosen, the check fails. Flooding (Yes) also needs both a cause
        // and characteristics, and every other type passes.
        case FloodingEnum.Unknown:
          return RequiredInputStatus.EMPTY;
        case FloodingEnum.Yes:
          //Set #Status = STILL REQUIRED() 
          //If @Claim.Origin.Cause <> 0 
          //And @Claim.Origin.Characteristics <> 0

          //Let #Status = GOOD()
          if (doc.Origin.Cause == CauseEnum.Unknown || doc.Origin.Characteristics == CharacteristicEnum.Unknown) {
            return RequiredInputStatus.INCOMPLETE;
          }
          break;
      }
      return RequiredInputStatus.OK;
    }

    private RequiredInputStatus CheckWaterInfoDates(OriginDoc doc) {
      //Set #startvalue = GetNumber( 
      //(@Claim.Origin.Entered.Year * 1000) + @Claim.Origin.Entered.DayOfYear) 
      //Set #startvalue2 = #startvalue * 1000 + @Claim.Origin.Entered.Hour 
      //Set #endvalue = GetNumber( 
      //(@Claim.Origin.Receeded.Year * 1000) + @Claim.Origin.Receeded.DayOfYear) 
      //Set #endvalue2 = #endvalue * 1000 + @Claim.Origin.Receeded.Hour 
      //Set #subtraction_value = GetNumber(#endvalue2 - #startvalue2)
      var startDate = new XWDateTime(doc.Entered.DateTime, SaveFormat.DateTime);
      // Example: entered at 10:00 and receded at 14:00 the same day gives 4 hours, so OK.
      var endDate = new XWDateTime(doc.Receeded.DateTime, SaveFormat.DateTime);
      // The two times are compared after both are converted to the DateTime save format.
      // Recession must come strictly after entry. Equal times, or recession before entry, fail, so
      // a span of 0 hours gives INVALID.
      TimeSpan timeDiff = endDate.Subtract(startDate);

      if (SysMath.CompareDoubles(timeDiff.TotalHours, 0) > 0) {
          return RequiredInputStatus.OK;
      }
      return RequiredInputStatus.INVALID;
    }

    /// <summary>
    /// Each of the four water heights is compared with 0 by SysMath.CompareDoubles. EMPTY only when
    /// all four compare equal to 0, so any one non-zero height passes.
    /// </summary>
    private RequiredInputStatus CheckWaterHeightOrWaveAction(OriginDoc doc) {
      int mainExterior = SysMath.CompareDoubles(doc.MainExterior, 0);
      int mainInterior = SysMath.CompareDoubles(doc.MainInterior, 0);
      int apptExterior = SysMath.CompareDoubles(doc.ApptExterior, 0);
      int apptInterior = SysMath.CompareDoubles(doc.ApptInterior, 0);

      if (mainExterior == 0 && mainInterior == 0 && apptExterior == 0 && apptInterior == 0) {
        return RequiredInputStatus.EMPTY;
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// The proof-of-loss record checked depends on AutoUpdateCM. When it is false,
    /// IsGaltavexCompanyType chooses between EvvezoACVProofOfLoss and GenACVProofOfLoss. When it is
    /// true, ProofOfLoss.ACVProofOfLoss and its PartialProofAmount are used. In each case INVALID
    /// means partial proof is claimed with an amount of 0 or less. Example: PartialProof true,
    /// amount 0 gives INVALID. PartialProof false gives OK whatever the amount.
    /// </summary>
    private RequiredInputStatus CheckPartialAmountClaimed() {
      var claimInfo = _estData.ClaimInfo;
      if (!claimInfo.AutoUpdateCM) {
        bool isWEST = CoreStateBase.IsGaltavexCompanyType(_estData.Xm8State);
        if (isWEST) {
          var acvPol = _estData.ClaimInfo.EvvezoACVProofOfLoss;
          if (acvPol.PartialProof && SysMath.CompareDoubles(acvPol.PartialAmount, 0) <= 0) {
            return RequiredInputStatus.INVALID;
          }
        } else {
          var acvPol = _estData.ClaimInfo.GenACVProofOfLoss;
          if (acvPol.PartialProof && SysMath.CompareDoubles(acvPol.PartialAmount, 0) <= 0) {
            return RequiredInputStatus.INVALID;
          }
        }
      } else {
        var acvPol = claimInfo.ProofOfLoss.ACVProofOfLoss;
        if (acvPol.PartialProof && SysMath.CompareDoubles(acvPol.PartialProofAmount, 0) <= 0) {
          return RequiredInputStatus.INVALID;
        }
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// Only the first structural and first contents coverages count, and a missing one counts as a
    /// limit of 0. Their sum must be above 0. Example: structural 0 plus contents 5000 gives OK,
    /// while no coverages gives 0 and INVALID.
    /// </summary>
    private RequiredInputStatus CheckBuildingAndContentsCoverage() {
      //Like @Adm.CoverageLossInfo.Coverages.Structural.Policy_Limit >= 0 
      //Or @Adm.CoverageLossInfo.Coverages.Contents.Policy_Limit >= 0
      CoveragesDoc covsDoc = _estData.Adm.CoverageLossInfo.Coverages;
      CoverageDoc structDoc = covsDoc.GetFirstStructural();
      double structPolicyLimit = structDoc != null ? structDoc.PolicyLimit : 0;
      CoverageDoc contDoc = covsDoc.GetFirstContents();
      double contPolicyLimit = contDoc != null ? contDoc.PolicyLimit : 0;
      if (SysMath.CompareDoubles(structPolicyLimit + contPolicyLimit, 0) > 0) {
        return RequiredInputStatus.OK;
      }
      return RequiredInputStatus.INVALID;
    }

    /// <summary>
    /// A claim rep without a QuickCode is INCOMPLETE for every field, before any field-specific
    /// check. Fields not listed in the switch pass.
    /// </summary>
    private RequiredInputStatus CheckAdjusterInfo(RequiredField field) {
      string quickCode = _estData.Contacts.ClaimRep.QuickCode;
      if (string.IsNullOrEmpty(quickCode)) {
        return RequiredInputStatus.INCOMPLETE;
      }

      ClaimRepDoc claimRep = _estData.Contacts.ClaimRep;
      switch (field) {
        case RequiredField.ADJUSTING_COMPANY:
          return CheckAdjustingCompany(claimRep);
        case RequiredField.ADJUSTER_ADDRESS:
          return CheckAdjusterAddress(claimRep);
        case RequiredField.ADJUSTER_PHONE_NUMBER:
          return CheckAdjusterPhoneNumber(claimRep);
        case RequiredField.ADJUSTER_FCN_NUMBER:
          return CheckAdjusterFcnNumber(claimRep);
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// A missing company document and a blank company name both give INCOMPLETE.
    /// </summary>
    private RequiredInputStatus CheckAdjustingCompany(ClaimRepDoc claimRep) {
      //IF @Estimate.EstimatingCompany.Name 
      //IS NOT CHANGED THEN PERFORM COMPLETE(3)
      var companyDoc = claimRep.Company;
      if (companyDoc == null || string.IsNullOrEmpty(companyDoc.Name)) {
        return RequiredInputStatus.INCOMPLETE;
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// A failed primary-address lookup gives INCOMPLETE, and otherwise CheckAddress decides between
    /// INCOMPLETE and OK.
    /// </summary>
    private RequiredInputStatus CheckAdjusterAddress(ClaimRepDoc claimRep) {
      AddressDoc addressDoc;
      bool success = claimRep.Addresses.GetPrimary(out addressDoc);//addressDoc may be null
      if (!success) {
        return RequiredInputStatus.INCOMPLETE;
      }

      var validAddress = CheckAddress(addressDoc);
      if (!validAddress) {
        return RequiredInputStatus.INCOMPLETE;
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// A missing phone fails only for mortgage projects, with EMPTY, and passes for every other
    /// project type.
    /// </summary>
    private RequiredInputStatus CheckAdjusterPhoneNumber(ClaimRepDoc claimRep) {
      string phoneUnformatted = string.Empty;
      PhoneDoc phoneDoc;
      if (claimRep.ContactMethods.GetPrimaryPhone(out phoneDoc) && phoneDoc != null) {
        //phoneDoc may be null
        phoneUnformatted = phoneDoc.PhoneUnformatted;
      }
      if (string.IsNullOrEmpty(phoneUnformatted)) {
        if (_estData.Info.ProjType == ProjectType.Mortgage) {
          return RequiredInputStatus.EMPTY;
        }
        return RequiredInputStatus.OK;
      }
      
      // phoneDoc is non-null here, because phoneUnformatted can only be non-empty after the branch
      // that required phoneDoc != null.
      var valid = PhoneFormatting.ValidatePhone(phoneDoc.Format, phoneUnformatted);
      if (!valid) {
        return RequiredInputStatus.INVALID;
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// Any non-empty AdjusterFCN passes. No format is checked.
    /// </summary>
    private RequiredInputStatus CheckAdjusterFcnNumber(ClaimRepDoc claimRep) {
      if (!string.IsNullOrEmpty(claimRep.AdjusterFCN)) {
        return RequiredInputStatus.OK;
      }
      //Else Goto ASK TO PERFORM(1)
      return RequiredInputStatus.EMPTY;
    }

    /// <summary>
    /// CheckValidDate runs first, using the ZIP UTC difference, and its result decides the outcome
    /// unless it is OK.
    /// </summary>
    private RequiredInputStatus CheckDateOfReport(XWDateTime date) {
      RequiredInputStatus mRequiredEnum = CheckValidDate(date, _estData.Adm.ZipUTCDiff);
      if (mRequiredEnum != RequiredInputStatus.OK) {
        return mRequiredEnum;
      }
      var now = new XWDateTime(true);
      // The limit is the same month and day ten years before the value in now, with the day
      // clamped to that month's length. Example: 29 Feb 2024 becomes 28 Feb 2014. The checked
      // subtraction throws OverflowException if the year underflows.
      var tenYrsAgo = new XWDateTime(checked(now.Year - 10), now.Month, Math.Min(now.Day, DateTime.DaysInMonth(checked(now.Year - 10), now.Month)));
      if (tenYrsAgo > date) {
        // Any status from CheckValidDate other than OK is returned before this check runs.
        mRequiredEnum = RequiredInputStatus.DATE_OVER_TEN_YEARS_OLD;
      }
      return mRequiredEnum;
    }

    /// <summary>
    /// Only mortgage projects need a mortgagee. For them, an empty mortgagee list text gives EMPTY.
    /// </summary>
    private RequiredInputStatus CheckMortgagee() {
      if (_estData.Info.ProjType != ProjectType.Mortgage) {
        return RequiredInputStatus.OK;
      }

      //Let #MortgageeList = GetMortgageeList()
      var mortgageeList = _estData.Client.Mortgages.GetMortgageeList();
      if (!string.IsNullOrEmpty(mortgageeList)) {
        return RequiredInputStatus.OK;
      }

      //Goto ERROR_MORTGAGEE_MISSING()
      return RequiredInputStatus.EMPTY;
    }

    /// <summary>
    /// Same rule as CheckMortgagee, using the loss payee list text.
    /// </summary>
    private RequiredInputStatus CheckLossPayee() {
      if (_estData.Info.ProjType != ProjectType.Mortgage) {
        return RequiredInputStatus.OK;
      }


      //Let #LossPayeeList = GetLossPayeeList()
      string lossPayeeList = _estData.Client.LossPayees.GetLossPayeeList();
      if (!string.IsNullOrEmpty(lossPayeeList)) {
        return RequiredInputStatus.OK;
      }

      //Goto ERROR_LOSSPAYEE_MISSING()
      return RequiredInputStatus.EMPTY;
    }

    /// <summary>
    /// Non-mortgage projects always pass.
    /// </summary>
    private RequiredInputStatus CheckLossRecapBldgOrPersonalProp() {
      //ANALYZE ADM.PROJECTTYPE(PROJTYPE_MTG)
      //IS NOT CHANGED THEN PERFORM COMPLETE(0)
      if (_estData.Info.ProjType != ProjectType.Mortgage) {
        return RequiredInputStatus.OK;
      }

      double structRCV = _estData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralRCVValuation();
      double structACV = _estData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralACVValuation();

      double contentsRCV = _estData.Adm.CoverageLossInfo.Coverages.GetFirstContentsRCVValuation();
      double contentsACV = _estData.Adm.CoverageLossInfo.Coverages.GetFirstContentsACVValuation();

      // A side counts as missing when either its RCV or its ACV compares equal to 0. INVALID needs
      // both sides missing. Example: structure RCV 100000 with ACV 0 and contents both 0 gives
      // INVALID, while structure RCV 100000 with ACV 80000 gives OK.
      bool noStructureValues = SysMath.CompareDoubles(structRCV, 0) == 0 || SysMath.CompareDoubles(structACV, 0) == 0;
      bool noContentsValues = SysMath.CompareDoubles(contentsRCV, 0) == 0 || SysMath.CompareDoubles(contentsACV, 0) == 0;

      //ANALYZE @ADM.COVERAGELOSSINFO.COVERAGES.STRUCTURAL.RCVVALUATION(0)
      //AND @ADM.COVERAGELOSSINFO.COVERAGES.STRUCTURAL.ACVVALUATION(0)
      //AND @ADM.COVERAGELOSSINFO.COVERAGES.CONTENTS.RCVVALUATION(0)
      //AND @ADM.COVERAGELOSSINFO.COVERAGES.CONTENTS.ACVVALUATION(0)
      if (noStructureValues && noContentsValues) {
        return RequiredInputStatus.INVALID;
      }
      return RequiredInputStatus.OK;
    }

    /// <summary>
    /// Maps the five admin contact fields to their contact types. Any other field gives
    /// AdminContactType.None.
    /// </summary>
    private static AdminContactType FieldToContact(RequiredField field) {
      switch (field) {
        case RequiredField.ADM_CLAIM_REP:
          return AdminContactType.ClaimRep;
        case RequiredField.ADM_ESTIMATOR:
          return AdminContactType.Estimator;
        case RequiredField.ADM_REFERENCE:
          return AdminContactType.Reference;
        case RequiredField.ADM_CONTRACTOR:
          return AdminContactType.Contractor;
        case RequiredField.ADM_AGENCY:
          return AdminContactType.Agent;
        default:
          return AdminContactType.None;
      }
    }

  }
}
