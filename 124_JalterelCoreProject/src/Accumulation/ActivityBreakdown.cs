/*
 * Keeps one ActivityInfo per activity code in a sorted list, and merges, subtracts and sums those
 * entries. FillFromTransferItem clears the list and builds one entry per activity of a transfer
 * item, each filled with its own factor. The sum methods take an ActBDCalcSumValues and cover
 * every activity, one named activity, or, in CalculateSum only, the codes that match a bracketed
 * pattern. CalculateCoveragePercents changes fields of the caller's cValues for a while and
 * restores them in a finally block.
 */
using System;
using System.Text.RegularExpressions;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
  public class ActivityBreakdown : SysSortedList<string, ActivityInfo>
  {
    public ActivityBreakdown()
    { }

    public ActivityBreakdown(ActivityBreakdown peer)
    {
      Add(peer);
    }

    public ActivityBreakdown(string actCode, RepairedByBreakdown repairedBy)
    {
      Add(actCode, repairedBy);
    }

    public void Assign(ActivityBreakdown peer)
    {
      Clear();
      Add(peer);
    }

    /// <summary>
    /// Codes already present get a new ActivityInfo made from the peer's entry added into them.
    /// Codes not present get a new ActivityInfo built from the peer's totals. Either way, no
    /// ActivityInfo object ends up shared with the peer.
    /// </summary>
    public void Add(ActivityBreakdown peer)
    {
      int count = peer.Count;
      for(int i = 0; i < count; ++i)
      {
        string actCode = peer.Keys[i];
        ActivityInfo peerInfo = peer.Values[i];
        ActivityInfo hereInfo;
        if (TryGetValue(actCode, out hereInfo))
        {
          hereInfo.Add(new ActivityInfo(peerInfo));
        }
        else
        {
          Add(peerInfo.ActCode, peerInfo.ActTotals);
        }
      }
    }

    public void Add(string actCode, RepairedByBreakdown repairedBy)
    {
      var peerInfo = new ActivityInfo(actCode, repairedBy);
      Add(peerInfo, actCode);
    }

    /// <summary>
    /// Returns the stored entry only when actCode was new. For a code already present, an empty
    /// ActivityInfo is merged into the existing entry, and that unstored object is returned.
    /// </summary>
    public ActivityInfo Add(string actCode)
    {
      var peerInfo = new ActivityInfo(actCode);
      Add(peerInfo, actCode);
      return peerInfo;
    }

    /// <summary>
    /// Merges into the existing entry when the code is present. Otherwise peerInfo itself becomes
    /// the stored value.
    /// </summary>
    void Add(ActivityInfo peerInfo, string actCode)
    {
      ActivityInfo hereInfo;
      if (TryGetValue(actCode, out hereInfo))
      {
        hereInfo.Add(peerInfo);
      }
      else
      {
        this[actCode] = peerInfo;
      }
    }

    /// <summary>
    /// Codes found only in the peer get an empty entry first, so the peer's totals are subtracted
    /// from an empty breakdown rather than skipped.
    /// </summary>
    public void Subtract(ActivityBreakdown peer)
    {
      int count = peer.Count;
      for(int i = 0; i < count; ++i)
      {
        string actCode = peer.Keys[i];
        ActivityInfo hereInfo;
        if (!TryGetValue(actCode, out hereInfo))
        {
          hereInfo = this.Add(actCode);
        }

        ActivityInfo peerInfo = peer.Values[i];
        hereInfo.Subtract(peerInfo);
      }
    }

    /// <summary>
    /// Replaces the whole list with the activities of the transfer item, each filled through
    /// ItemFillParams with the factor chosen below.
    /// </summary>
    public void FillFromTransferItem(Settings settings, ITransferContainerWithItem trContainer)
    {
      var item = trContainer.Item;
      Clear();
      ITransferItemActivitiesDoc itemActivities = item.ItemActivities;
      ICoverageDoc coverage;
      bool foundCoverage = settings.EstData.Estimate.Get(item.KnownCoverageID, out coverage);
      bool isRoofingFactorOptionsAvailable = settings.GeneralDataProvider.IsAvailable(
        AvailableEnum.RoofingFactorOptions);

      // Per-activity factors apply only when the fixed code for this defect flag is on and at
      // least one of the factor-items, factor-only-replace-items or roofing-factor options is
      // available.
      bool isRestoreOptionsOneAvailable = settings.EstData.Estimate.UseFixedCodeForDefect(
        DefectFlags.Defect28Su14ResetReprice) &&
        (settings.GeneralDataProvider.IsAvailable(AvailableEnum.FactorItems) ||
        settings.GeneralDataProvider.IsAvailable(AvailableEnum.FactorOnlyReplaceItems)
        || isRoofingFactorOptionsAvailable);

      // Example: with roofing factor options available and item.ApplyFactor false, factor is 100
      // even if the coverage has its own factor. Without that option, or with ApplyFactor set, the
      // coverage factor is used when the coverage is found, and 100 otherwise.
      int factor = ((!isRoofingFactorOptionsAvailable || item.ApplyFactor) && foundCoverage) ? coverage.Factor : 100;

      foreach (var child in itemActivities.Items)
      {
        var actCode = child.Act;
        int actFactor = factor;
        if (isRestoreOptionsOneAvailable) 
        {
          // A per-activity factor replaces the coverage factor for this activity only.
          int? defectFactor = item.GetFactorForActivity(actCode);
          if (defectFactor.HasValue)
          {
            actFactor = defectFactor.Value;
          }
        }
        // Clear ran first, so this returns the stored entry for the first occurrence of each
        // activity code.
        var ai = this.Add(actCode);
        var itemFillParams = new ItemFillParams(settings, trContainer, child, child.Act) { Factor = actFactor };
        ai.FillFromTransferItem(itemFillParams);
      }
    }


    /// <summary>
    /// Three cases. A null act sums every activity. An act written as a bracket expression is used
    /// as a regular expression over the codes. Any other act is an exact key, and a missing key
    /// gives 0.
    /// </summary>
    public virtual double CalculateSum(ActBDCalcSumValues cValues)
    {
      if (cValues.act == null)
      {
        double sum = 0;
        foreach (var aI in Values)
        {
          sum += aI.CalculateSum(cValues);
        }
        return sum;
      }

      // The pattern is not anchored when applied, so a code matches if any of its characters fits
      // the bracket. Example: over codes R, C and D, "[RC]" sums R and C, and "[^R]" sums C and D.
      var unresolvedRe = new Regex(@"^\[\^?.+\]$");
      if (unresolvedRe.IsMatch(cValues.act))
      {
        var re = cValues.act;
        double sum = 0;
        foreach (var aI in Values)
        {
          if (Regex.IsMatch(aI.ActCode, re))
          {
            sum += aI.CalculateSum(cValues);
          }
        }
        return sum;
      }

      ActivityInfo actInfo;
      if (!TryGetValue(cValues.act, out actInfo))
        return 0;

      return actInfo.CalculateSum(cValues);
    }
    
    /// <summary>
    /// For a null act, the data of each activity is combined with the += operator of
    /// ExtendedPriceData, starting from the first non-null result. Unlike CalculateSum, bracket
    /// patterns are not expanded here.
    /// </summary>
    public ExtendedPriceData GetSummedEPD(ActBDCalcSumValues cValues)
    {
      ExtendedPriceData epd = null;
      if (cValues.act == null)
      {
        foreach (var actInfo in Values)
        {
          if (epd == null)
            epd = actInfo.GetExtPriceData(cValues);
          else
          {
            var temp = actInfo.GetExtPriceData(cValues);
            if (temp != null)
              epd += temp;
          }
        }
      }
      else 
      {
        // A named activity that is not present gives empty data, as it sums to zero in
        // CalculateSum. A bracketed pattern is looked up as a literal key.
        ActivityInfo actInfo;
        if (TryGetValue(cValues.act, out actInfo))
          epd = actInfo.GetExtPriceData(cValues);
      }
      // Never returns null. An empty list, or null results for every activity, gives a new
      // ExtendedPriceData.
      return epd ?? new ExtendedPriceData();
    }
    /// <summary>
    /// The breakdown is built first, and CoverageIDs is read after CalculateCoveragePercents has
    /// restored the caller's coverage filter, so the total covers the caller's coverages.
    /// </summary>
    public double CalculateCoveragePercent(ActBDCalcSumValues cValues, IProjectDoc estData)
    {
       var bd = CalculateCoveragePercents(cValues, estData);
       return bd.GetTotal(cValues.CoverageIDs);
    }

    /// <summary>
    /// Clears the coverage filter and switches the value type to quantity, so qtyTotal is the
    /// quantity summed with no coverage filter. Each coverage ID from the estimate is set to
    /// qty/qtyTotal*100, and AdjustTotal(100) is then applied. The caller's CoveragesAndSublimits
    /// and vType are restored in finally, even when a sum throws.
    /// </summary>
    public BreakdownByIdDoubleVal CalculateCoveragePercents(ActBDCalcSumValues cValues, IProjectDoc estData)
    {
      var oldCoveragesAndSublimits = cValues.CoveragesAndSublimits;
      var oldVType = cValues.vType;
      try
      {
        cValues.CoveragesAndSublimits = null;
        cValues.vType = ValueType.Qty;
        double qtyTotal = CalculateSum(cValues);
        var retBD = new BreakdownByIdDoubleVal();
        // A zero total would make the division below divide by zero, so an empty breakdown is
        // returned instead.
        if (SysMath.IsZero(qtyTotal))
          return retBD;

        SysSortedList<int,CovBaseType> covIDsAndTypes = estData.GetCoverageIDsAndTypes();
        for(int i = 0; i < covIDsAndTypes.Count; ++i)
        {
          int covID = covIDsAndTypes.Keys[i];
          double qty = CalculateSum(cValues);
          retBD.Set(covID, qty/qtyTotal*100);
        }
        retBD.AdjustTotal(100);
        return retBD;
      }
      finally
      {
        cValues.CoveragesAndSublimits = oldCoveragesAndSublimits;
        cValues.vType = oldVType;
      }
    }

    /// <summary>
    /// Selects activities the same way GetSummedEPD does: all of them for a null act, otherwise
    /// only an exact key. A missing key adds nothing to labCompList.
    /// </summary>
    public void AccumLabCompList(ActBDCalcSumValues cValues, LaborComponentList labCompList)
    {
      if (cValues.act == null)
      {
        foreach (var actInfo in Values)
        {
          actInfo.AccumLabCompList(cValues, labCompList);
        }
      }
      else 
      {
        ActivityInfo actInfo;
        if(TryGetValue(cValues.act, out actInfo))
        {
          actInfo.AccumLabCompList(cValues, labCompList);
        }
      }
    }
  }
}
