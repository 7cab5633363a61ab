using System;
using Jalterel.Core.Project.Busi.Transfer;
namespace Jalterel.Core.Project.Accumulation
{
  //-----------------------------------------------------------------------------
  public class RepairedByBreakdown
  {
    public enum Type
    {
      /// <summary>
      /// All being 0 makes it the default value, so an unset breakdown type selects both contractor
      /// and homeowner.
      /// </summary>
      All = 0,//must be 0, to be used as a flag
      Contractor = 1,
      Homeowner = 2
    };

    public RepairedByBreakdown() 
    {
    }//default ctor

    public RepairedByBreakdown(RepairedByBreakdown peer)//copy ctor
    {
      Assign(peer);
    }

    public void Assign(RepairedByBreakdown peer)
    {
      // Copies are deep: each side gets a new PaidIfIncurredBreakdown, so later Add or Subtract on
      // this object leaves the peer untouched.
      Contractor = peer.Contractor != null ? new PaidIfIncurredBreakdown(peer.Contractor) : null;
      Homeowner = peer.Homeowner != null ? new PaidIfIncurredBreakdown(peer.Homeowner) : null;
    }

    public void Add(RepairedByBreakdown peer)
    {
      // A side missing here is copied from the peer rather than shared, and a side missing on the
      // peer leaves this one as is.
      if (peer.Contractor != null)
      {//peer contractor exists
        if (Contractor == null)
        {//adding but this does not hold a contractor item
          Contractor = new PaidIfIncurredBreakdown(peer.Contractor);
        }
        else
        {//both have contractor
          Contractor.Add(peer.Contractor);
        }
      }

      if (peer.Homeowner != null)
      {//peer homeowner exists
        if (Homeowner == null)
        {//adding but this does not hold a homeowner item
          Homeowner = new PaidIfIncurredBreakdown(peer.Homeowner); 
        }
        else
        {//both have homeowner
          Homeowner.Add(peer.Homeowner);
        }
      }
    }

    public void Subtract(RepairedByBreakdown peer)
    {
      if (peer.Contractor != null)
      {//peer contractor exists
        if (Contractor == null)
        {//subtracting but this does not hold a contractor item
          // Subtracting from a missing side starts from an empty breakdown, so the result is the
          // negated peer amount rather than being dropped.
          Contractor = new PaidIfIncurredBreakdown();
        }
        Contractor.Subtract(peer.Contractor);
      }

      if (peer.Homeowner != null)
      {//peer homeowner exists
        if (Homeowner == null)
        {//subtracting but this does not hold a homeowner item
          Homeowner = new PaidIfIncurredBreakdown();
        }
        Homeowner.Subtract(peer.Homeowner);
      }
    }

    public PaidIfIncurredBreakdown Contractor { get; private set; }

    public PaidIfIncurredBreakdown Homeowner { get; private set; }

    internal void FillFromTransferItem(ItemFillParams itemFillParams)
    {
      // Items with a price note put nothing into either side, which leaves both Contractor and
      // Homeowner as they were.
      if (itemFillParams._trItem.PriceNote.Length > 0)
      {
        return;
      }

      // An item goes wholly to one side; it is never split between homeowner and contractor.
      if (itemFillParams._trItem.Homeowner)
      {
        Homeowner = new PaidIfIncurredBreakdown();
        Homeowner.FillFromTransferItem(itemFillParams);
      }
      else
      {
        Contractor = new PaidIfIncurredBreakdown();
        Contractor.FillFromTransferItem(itemFillParams);
      }
    }

    /// <summary>
    /// Each side applies the same lower level filters; sides that are null add nothing, so an empty
    /// breakdown gives an empty list.
    /// </summary>
    public LaborComponentList GetLabCompList(Settings settings, Type doRepairBy, PaidIfIncurredBreakdown.Type doPaidIfIncurredType, 
                                             ReplServicesBreakdown.Type replServType,
                                             ApplyFactorBreakdown.Type applyFactorType, OPBreakdown.Type doOPType, int doCov)
    {
      LaborComponentList labCompList = new LaborComponentList();
      if (doRepairBy == Type.All || doRepairBy == Type.Contractor)
      {//caller wants contractor or all
        if (Contractor != null)
        {
          labCompList.Add(Contractor.GetLabCompList(settings, doPaidIfIncurredType, replServType, applyFactorType, doOPType, doCov));
        }
      }
      if (doRepairBy == Type.All || doRepairBy == Type.Homeowner)
      {//caller wants homeowner or all
        if (Homeowner != null)
        {
          labCompList.Add(Homeowner.GetLabCompList(settings, doPaidIfIncurredType, replServType, applyFactorType, doOPType, doCov));
        }
      }

      return labCompList;
    }

    public double CalculateSum(ActBDCalcSumValues cValues)
    {
      double calcSum = 0.0;
      if (cValues.rbType == Type.All || cValues.rbType == Type.Contractor)
      {//caller wants contractor or all
        if (Contractor != null)
        {
          calcSum += Contractor.CalculateSum(cValues);
        }
      }
      if (cValues.rbType == Type.All || cValues.rbType == Type.Homeowner)
      {//caller wants homeowner or all
        if (Homeowner != null)
        {
          calcSum += Homeowner.CalculateSum(cValues);
        }
      }

      return (calcSum);
    }

    public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
    {
      // Stays null when no selected side has data, so callers must handle a null result rather
      // than a zero price.
      ExtendedPriceData extPriceData = null;
      if (cValues.rbType == Type.All || cValues.rbType == Type.Contractor)
      {//caller wants contractor or all
        if (Contractor != null)
        {
          extPriceData = Contractor.GetExtPriceData(cValues);
        }
      }
      if (cValues.rbType == Type.All || cValues.rbType == Type.Homeowner)
      {//caller wants homeowner or all
        if (Homeowner != null)
        {
          // The first non-null side becomes the result; the second is added with the operator only
          // when both exist, which keeps a null from either side out of the sum.
          if (extPriceData == null)
          {
            extPriceData = Homeowner.GetExtPriceData(cValues);
          }
          else
          {
            ExtendedPriceData peerXPD = Homeowner.GetExtPriceData(cValues);
            if (peerXPD != null)
            {
              extPriceData += peerXPD;
            }
          }
        }
      }
      return extPriceData;
    }

    public void AccumLabCompList(ActBDCalcSumValues cValues, LaborComponentList labCompList)
    {
      if (cValues.rbType == Type.All || cValues.rbType == Type.Contractor)
      {//caller wants contractor or all
        if (Contractor != null)
        {
          Contractor.AccumLabCompList(cValues, labCompList);
        }
      }
      if (cValues.rbType == Type.All || cValues.rbType == Type.Homeowner)
      {//caller wants homeowner or all
        if (Homeowner != null)
        {
          Homeowner.AccumLabCompList(cValues, labCompList);
        }
      }
    }
  }//class RepairedByBreakdown

  //-----------------------------------------------------------------------------
  public class ReplServicesBreakdown
  {
    public enum Type
    {
      /// <summary>
      /// Both being 0 makes it the default value, so an unset filter includes replacement and
      /// non-replacement items.
      /// </summary>
      Both = 0,//must be 0, to be used as a flag
      ReplServ = 1,
      NoReplServ = 2
    };

    public ReplServicesBreakdown() 
    {
    }//default ctor

    public ReplServicesBreakdown(ReplServicesBreakdown peer)//copy ctor
    {
      Assign(peer);
    }

    public void Assign(ReplServicesBreakdown peer)
    {
      ReplService = peer.ReplService != null ? new ApplyFactorBreakdown(peer.ReplService) : null;
      NoReplService = peer.NoReplService != null ? new ApplyFactorBreakdown(peer.NoReplService) : null;
    }

    public void Add(ReplServicesBreakdown peer)
    {
      //if peer Rp exists
      if (peer.ReplService != null)
      {
        //if local Rp doesn't exist
        if (ReplService == null)
        { 
          //copy in the Rp from peer
          ReplService = new ApplyFactorBreakdown(peer.ReplService);
        }
        else//they both have Rp items
        {
          ReplService.Add(peer.ReplService);
        }
      }

      //if peer NoRp exist
      if (peer.NoReplService != null)
      { 
        //if local NoRp does not exist
        if (NoReplService == null)
        { 
          //copy in the NoRp from peer
          NoReplService = new ApplyFactorBreakdown(peer.NoReplService);
        }
        else//they both have NoRp items
        {
          NoReplService.Add(peer.NoReplService);
        }
      }
    }

    public void Subtract(ReplServicesBreakdown peer)
    {
      if (peer.ReplService != null)
      {//peer Rp exists
        if (ReplService == null)
        {//if local Rp doesn't exist
          ReplService = new ApplyFactorBreakdown();
        }
        ReplService.Subtract(peer.ReplService);
      }

      if (peer.NoReplService != null)
      {//peer NoRp exists
        if (NoReplService == null)
        {//if local NoRp doesn't exist
          NoReplService = new ApplyFactorBreakdown();
        }
        NoReplService.Subtract(peer.NoReplService);
      }
    }

    public ApplyFactorBreakdown ReplService { get; private set; }

    public ApplyFactorBreakdown NoReplService { get; private set; }

    internal void FillFromTransferItem(ItemFillParams itemFillParams)
    {
      // Both sides are cleared first so a refill cannot leave data from a previous item on the
      // side that this item does not use.
      ReplService = null;
      NoReplService = null;
      // Exactly one side is non-null after filling, chosen by whether the item is marked for
      // replacement.
      if (itemFillParams._trItem.MarkedForReplacement)
      {
        ReplService = new ApplyFactorBreakdown();
        ReplService.FillFromTransferItem(itemFillParams);
      }
      else
      {
        NoReplService = new ApplyFactorBreakdown();
        NoReplService.FillFromTransferItem(itemFillParams);
      }
    }

    public LaborComponentList GetLabCompList(Settings settings, Type replServType,
                                             ApplyFactorBreakdown.Type applyFactorType, OPBreakdown.Type doOPtype, int doCov)
    {
      LaborComponentList labCompList = new LaborComponentList();
      if (replServType == Type.Both || replServType == Type.ReplServ)
      {//caller wants Rp or both
        if (ReplService != null)
        {
          labCompList.Add(ReplService.GetLabCompList(settings, applyFactorType, doOPtype, doCov));
        }
      }
      if (replServType == Type.Both || replServType == Type.NoReplServ)
      {//caller wants NoRp or both
        if (NoReplService != null)
        {
          labCompList.Add(NoReplService.GetLabCompList(settings, applyFactorType, doOPtype, doCov));
        }
      }

      return labCompList;
    }

    public double CalculateSum(ActBDCalcSumValues cValues)
    {
      double calcSum = 0.0;
      if (cValues.replServType == Type.Both || cValues.replServType == Type.ReplServ)
      {//caller wants Rp or both
        if (ReplService != null)
        {
          calcSum += ReplService.CalculateSum(cValues);
        }
      }
      if (cValues.replServType == Type.Both || cValues.replServType == Type.NoReplServ)
      {//caller wants NoRp or both
        if (NoReplService != null)
        {
          calcSum += NoReplService.CalculateSum(cValues);
        }
      }

      return (calcSum);
    }

    public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
    {
      // Null when neither selected side holds data, as with the repaired by level.
      ExtendedPriceData extPriceData = null;
      if (cValues.replServType == Type.Both || cValues.replServType == Type.ReplServ)
      {//caller wants Rp or both
        if (ReplService != null)
        {
          extPriceData = ReplService.GetExtPriceData(cValues);
        }
      }
      if (cValues.replServType == Type.Both || cValues.replServType == Type.NoReplServ)
      {//caller wants NoRp or both
        if (NoReplService != null)
        {
          if (extPriceData == null)
          {
            extPriceData = NoReplService.GetExtPriceData(cValues);
          }
          else
          {//have Rp but now want NoRp too
            ExtendedPriceData peerXPD = NoReplService.GetExtPriceData(cValues);
            if (peerXPD != null)
            {
              extPriceData += peerXPD;
            }
          }
        }
      }
      return extPriceData;
    }

    public void AccumLabCompList(ActBDCalcSumValues cValues, LaborComponentList labCompList)
    {
      if (cValues.replServType == Type.Both || cValues.replServType == Type.ReplServ)
      {//caller wants Rp or both
        if (ReplService != null)
        {
          ReplService.AccumLabCompList(cValues, labCompList);
        }
      }
      if (cValues.replServType == Type.Both || cValues.replServType == Type.NoReplServ)
      {//caller wants NoRp or both
        if (NoReplService != null)
        {
          NoReplService.AccumLabCompList(cValues, labCompList);
        }
      }
    }
  }//class ReplServicesBreakdown
}
