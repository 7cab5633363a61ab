using System;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi
{
  public static class ProjectUtils
  {
    /// <summary>
    /// When loss recap calculates totals, it does it through steps with CalculateProjAmounts which could trigger the dwelling item CoverageC being updated.
    /// This function will be temporarily used during loss recap to skip that trigger.
    /// </summary>
    public static bool LockedByLossRecap { get; set; }

    public static bool DetermineIfCoverageLimitExceeded(EstData estData)
    {
      var coverageLimitInfo = new CoverageLimitInfo(estData);

      if (estData.Adm.CoverageLossInfo.Coverages.ApplyLimits)
      {
        ProjAmounts projAmts;
        ProjAccumUtils.CalculateProjAmounts(estData, ProjAmountsIgnore.NonReportable, out projAmts);
        
        // Set the information..
        coverageLimitInfo.SetCoverageLimitInfo(projAmts);

        return coverageLimitInfo.OverLimit;
      }
      
      return false;
    }

    public static string GetProjCodeMask(bool isValuation, bool formattedProjectNames)
    {
      return GetProjCodeMask(isValuation, formattedProjectNames, 20, "X");
    }
    public static string GetProjCodeMask(bool isValuation, bool formattedProjectNames, int length, string filterChar)
    {
      // A length of 20 and "X" give "20X".
      string mask = length + filterChar;
      if (formattedProjectNames)
      {
        if (isValuation)
        {
          mask = "nn:-:TTTT:-:TTTT\\V";
        }
        else
        {
          mask = "nn:-:TTTT:-:TTTTT";
        }
      }

      return mask;
    }

    public static string GetClaimNumberMask(bool formattedProjectNames)
    {
      string mask = 20 + "X";
      if (formattedProjectNames)
      {
        mask = "nn:-:TTTT:-:TTTTT";
      }

      return mask;
    }

    public static void CalculateAndSetGrandTotalAmounts(EstData estData, bool updateRecapAndSOL = true)
    {
      ProjAmounts projAmts;
      ProjAccumUtils.CalculateProjAmounts(estData, ProjAmountsIgnore.NonReportable, out projAmts);

      // Save the grand totals
      ProjectUtils.SetGrandTotalAmounts(estData, projAmts);

      // Estimate, Multifamily Estimate, and Loss Recap projects all require this update
      if (updateRecapAndSOL && !ProjectUtils.LockedByLossRecap)
      {
        if (estData.Info.ProjType == ProjectType.Standard || estData.Info.ProjType == ProjectType.Multifamily)
        {
          StatementOfLossCalc.UpdateLossRecapAndSOL(estData, projAmts);
        }

      }
    }

    public static void SetGrandTotalAmounts(EstData estData, ProjAmounts projAmts)
    {
      estData.LastCalculatedGrandTotal = projAmts.ReportTots.GrandTotal;
      estData.TotalLineItems = projAmts.TotalLineItems;
    }

    /// <summary>
    /// Check the given XactNet address to see whether we are allowed to send to a 2.5 or previous version
    /// by the company type.
    /// 
    /// Invokes "del"; if it returns TRUE,
    ///   the estimate cannot be sent to the server.
    /// </summary>
    public static bool ValidateRemoteServerVersion([NotNull] IXm8State xm8State, Ixrerio.Interface.ITables.RemoteServerIsPreviousVersionHandler del, out string infoString)
    {
      infoString = "";
      
      
      // Only Calvonor companies are checked. A missing handler blocks the send, and a true return
      // from it also blocks the send.
      if (xm8State.CompanyType == CompanyTypeEnum.Calvonor)
      {
        if (del == null)
        {
          infoString = RS.CANNOT_DETERMINE_REMOTE_SERVER_VERSION;
          return false;
        }

        if (del())
        {
          infoString = RS.REGION_REQUIRES_JALTEREL_26;
          return false;
        }
      }
      return true;
    }
    /// <summary>
    /// This method is consolidating some copy and paste code that existed in many parts of the application.
    /// </summary>
    /// <param name="profileCode"></param>
    /// <param name="xm8State"></param>
    public static void SwitchProfile(string profileCode, IXm8State xm8State)
    {
      SwitchProfile(profileCode, xm8State, true);
    }
    /// <param name="profileCode">The new profile.</param>
    /// <param name="xm8State"></param>
    /// <param name="setLastUsedProfile">True if this new profile should be remembered as the users last used profile.</param>
    public static void SwitchProfile(string profileCode, IXm8State xm8State, bool setLastUsedProfile)
    {
      // An empty profile code leaves both the last used profile and the current profile unchanged.
      if (String.IsNullOrEmpty(profileCode))
      {
        return;
      }
      
      if(setLastUsedProfile)
      {
        xm8State.UserRecord.UserDoc.SetLastUsedProfile(xm8State.Application, profileCode);
      }

      string reason;
      //this will set the environment and showing.
      xm8State.ChangeProfile(profileCode, out reason);
    }

  }

}
