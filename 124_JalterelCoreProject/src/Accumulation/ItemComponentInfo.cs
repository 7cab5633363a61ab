using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Accumulation
{
  /// <summary>
  /// This class holds the component infos of a line item together with the line item's ID so that the Estimate settings report
  /// can say what line item should receive what amount. The issue is that there may be multiple components of the same code
  /// in a stage and as such the breakdown lines would have to contain two amounts for the same component.
  /// </summary>
  public class ItemComponentInfo : ItemComponentTotalAmts, IComparable
  {

    /// <summary>
    /// Starts with the one component; more may be added to ComponentInfos before totals are
    /// accumulated.
    /// </summary>
    public ItemComponentInfo(int itemID, bool isFee, ComponentInfo cmpInfo, DateTime dateTagValue)
    {
      ComponentInfos = new List<ComponentInfo>();
      ItemID = itemID;
      IsFee = isFee;
      ComponentInfos.Add(cmpInfo);
      DateTagValue = dateTagValue;
    }

    /// <summary>
    /// Totals are reset first, so repeated calls never add twice. Each component adds both its
    /// total-price and its PWI amount.
    /// </summary>
    public void AccumulateTotals()
    {
      Initialize();
      for (int i = 0, count = ComponentInfos.Count; i < count; i++)
      {
        ComponentInfo info = ComponentInfos[i];
        double tpExtAmt = info.GetExtendedAmount(-1, true, false, false);
        double pwiExtAmt = info.GetExtendedAmount(-1, false, true, false);
        // Fee items go wholly to the fee total whatever their division; other divisions than L, H
        // and M count as equipment.
        if (IsFee)
        {
          FeeTotal.Add(tpExtAmt, false);
          FeeTotal.Add(pwiExtAmt, true);
        }
        else if (info.Div == "L")
        {
          RetLaborTotal.Add(tpExtAmt, false);
          RetLaborTotal.Add(pwiExtAmt, true);
        }
        else if (info.Div == "H")
        {
          HOLaborTotal.Add(tpExtAmt, false);
          HOLaborTotal.Add(pwiExtAmt, true);
        }
        else if (info.Div == "M")
        {
          MaterialTotal.Add(tpExtAmt, false);
          MaterialTotal.Add(pwiExtAmt, true);
        }
        else
        {
          EquipmentTotal.Add(tpExtAmt, false);
          EquipmentTotal.Add(pwiExtAmt, true);
        }
      }
    }

    public int CompareTo(object obj)
    {
      ItemComponentInfo other = obj as ItemComponentInfo;
      if (other == null)
      {
        return 1;
      }

      // A non-item-component object sorts before this one.
      return DateTagValue.CompareToIgnoreTimeIfNotEntered(other.DateTagValue);
    }

    #region Properties

    public int ItemID { get; set; }

    public bool IsFee { get; set; }

    public DateTime DateTagValue { get; private set; }

    public List<ComponentInfo> ComponentInfos { get; private set; }

    #endregion
  }

  public class ItemComponentTotalAmts
  {
    #region Properties
    
    /// <summary>
    /// Total Price equipment amounts + Pwi equipment amounts
    /// </summary>
    public NonPwiAndPwiAmts EquipmentTotal { get; internal set; }

    /// <summary>
    /// homeowner labor
    /// </summary>
    public NonPwiAndPwiAmts HOLaborTotal { get; internal set; }

    /// <summary>
    /// Total Price Labor amounts + Pwi labor amounts
    /// </summary>
    public NonPwiAndPwiAmts RetLaborTotal { get; internal set; }

    /// <summary>
    /// Total Price material amounts + Pwi material amounts
    /// </summary>
    public NonPwiAndPwiAmts MaterialTotal { get; internal set; }

    /// <summary>
    /// Total Price fee amounts + Pwi fee amounts
    /// </summary>
    public NonPwiAndPwiAmts FeeTotal { get; internal set; }

    /// <summary>
    /// contractor labor + homeowner labor
    /// </summary>
    public NonPwiAndPwiAmts LaborTotal
    {
      // Either side may be null before Initialize; the result is shared when only one side exists
      // and new when both exist.
      get
      {
        if (RetLaborTotal == null && HOLaborTotal == null)
        {
          return new NonPwiAndPwiAmts();
        }

        if (RetLaborTotal == null)
        {
          return HOLaborTotal; // no need to create a new instance...
        }

        if (HOLaborTotal == null)
        {
          return RetLaborTotal; // no need to create a new instance...
        }

        return RetLaborTotal + HOLaborTotal; // create a new instance...

      }
    }
    
    #endregion

    public void Initialize()
    {
      // create temp totals...
      EquipmentTotal = new NonPwiAndPwiAmts();
      HOLaborTotal = new NonPwiAndPwiAmts();
      RetLaborTotal = new NonPwiAndPwiAmts();
      MaterialTotal = new NonPwiAndPwiAmts();
      FeeTotal = new NonPwiAndPwiAmts();
    }
  }
}
