/*
 * Accumulates the RCV amounts of line-item activities into contractor-supplied material,
 * non-contractor-supplied material, contractor or homeowner labor, equipment and soft costs, and
 * feeds each item into a component list. For each price division that an activity does not cover
 * with components, it also records a non-component line with description, unit, unit cost,
 * quantity and amount. Every list is created on first read, and GetNonCompInfoListByDiv maps a
 * one-letter division code to its list.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
  public class InfoByAddonType
  {
    #region Private fields

    ComponentList _compList;
    NonComponentInfoList _nonCompRetLabor;
    NonComponentInfoList _nonCompHOLabor;
    NonComponentInfoList _nonCompCSMaterial;
    NonComponentInfoList _nonCompNCSMaterial;
    NonComponentInfoList _nonCompEquip;

    #endregion

    #region Methods

    /// <summary>
    /// Every sum is limited to actCode with value type RCV, and one ActBDCalcSumValues object is
    /// reused by changing only its price type. All of the labor goes to homeowner labor or to
    /// contractor labor according to the item's Homeowner flag, never split.
    /// </summary>
    public void Add(string actCode, RepairedByBreakdown totals,
                    Settings settings, ITransferContainerWithItem trContainer)
    {
      var trItemDoc = trContainer.Item;

      ActBDCalcSumValues calcValues = new ActBDCalcSumValues();
      calcValues.act = actCode;
      calcValues.vType = ValueType.RCV;
      calcValues.epType = ExtPriceType.MatContSupply;
      ContSuppMaterial += totals.CalculateSum(calcValues);

      calcValues.epType = ExtPriceType.MatNonContSupply;
      NonContSuppMaterial += totals.CalculateSum(calcValues);

      calcValues.epType = ExtPriceType.Labor;
      double laborAmt = totals.CalculateSum(calcValues);
      if (trItemDoc.Homeowner)
      {
        HomeownerLabor += laborAmt;
      }
      else
      {
        ContractorLabor += laborAmt;
      }

      calcValues.epType = ExtPriceType.Equipment;
      Equipment += totals.CalculateSum(calcValues);

      calcValues.epType = ExtPriceType.SoftCosts;
      SoftCosts += totals.CalculateSum(calcValues);

      CompList.Add(settings, trContainer, actCode);

      AddItemToNonComponentAmounts(actCode, totals, trContainer);
    }

    /// <summary>
    /// Does nothing when the item has no activity for actCode. Otherwise a division gets a line
    /// only when ComponentTypesUsed reports no components for it and its RCV sum is positive.
    /// </summary>
    private void AddItemToNonComponentAmounts(string actCode, RepairedByBreakdown rbBD, ITransferContainerWithItem trContainer)
    {
      ITransferItemDoc trItem = trContainer.Item;
      var trItemActivityDoc = trItem.ItemActivities.GetByActivity(actCode);

      if (trItemActivityDoc != null)
      {
        bool compLaborUsed, compMatUsed, compEquipUsed;
        trItemActivityDoc.ComponentTypesUsed(trContainer.Container, out compLaborUsed
          , out compMatUsed, out compEquipUsed);

        double qty = trItem.Qty;
        // Left null so that the first GetUnitCostAndAmount call builds it with the activity code
        // and RCV; later calls reuse it and change only the price type.
        ActBDCalcSumValues cValues = null;
        double unitCost;
        double amt;

        if (!compLaborUsed)
        {
          // Both branches compute labor the same way, with GetLabTotal for the item's homeowner
          // flag; only the destination list differs.
          bool homeOwner = trItem.Homeowner;
          if (trItem.Homeowner)
          {
            if (GetUnitCostAndAmount(ref cValues, actCode, qty
              , ExtPriceType.Labor, rbBD, trItemActivityDoc.GetLabTotal(homeOwner)
              , out unitCost, out amt))
            {
              NonCompHOLaborList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
            }
          }
          else
          {
            if (GetUnitCostAndAmount(ref cValues, actCode, qty
              , ExtPriceType.Labor, rbBD, trItemActivityDoc.GetLabTotal(homeOwner)
              , out unitCost, out amt))
            {
              NonCompRetLaborList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
            }
          }
        }

        if (!compMatUsed)
        {
          if (GetUnitCostAndAmount(ref cValues, actCode, qty
            , ExtPriceType.MatContSupply, rbBD, trItemActivityDoc.MatCS
            , out unitCost, out amt))
          {
            NonCompContSuppMaterialList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
          }

          if (GetUnitCostAndAmount(ref cValues, actCode, qty
            , ExtPriceType.MatNonContSupply, rbBD, trItemActivityDoc.MatNCS
            , out unitCost, out amt))
          {
            NonCompNonContSuppMaterialList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
          }
        }

        if (!compEquipUsed)
        {
          if (GetUnitCostAndAmount(ref cValues, actCode, qty
            , ExtPriceType.Equipment, rbBD, trItemActivityDoc.Equipment, out unitCost, out amt))
          {
            NonCompEquipList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
          }
        }
      }
    }

    /// <summary>
    /// Returns false and a unit cost of 0 unless the summed amount is positive, so zero and
    /// negative amounts add no line. A positive amount gives a unit cost of amount / qty, or
    /// divTotal when qty compares equal to zero, which avoids dividing by zero. Example: amount 150
    /// with qty 3 gives 50; with qty 0 it gives divTotal.
    /// </summary>
    private static bool GetUnitCostAndAmount(ref ActBDCalcSumValues cValues
      , string actCode, double qty, ExtPriceType extPriceType
      , RepairedByBreakdown rbBD, double divTotal
      , out double unitCost, out double amt)
    {
      if (cValues == null)
      {
        cValues = new ActBDCalcSumValues();
        cValues.act = actCode;
        cValues.vType = ValueType.RCV;
      }
      cValues.epType = extPriceType;

      amt = rbBD.CalculateSum(cValues);
      unitCost = 0.0;
      if (SysMath.CompareDoubles(amt, 0.0) > 0)
      {
        unitCost = SysMath.CompareDoubles(qty, 0.0) == 0 ? divTotal : (amt / qty);

        return true;
      }

      return false;
    }

    /// <summary>
    /// M returns the two material lists joined with +. An unknown code gets a new empty list, so
    /// the result is never null.
    /// </summary>
    public NonComponentInfoList GetNonCompInfoListByDiv(string div)
    {
      switch (div)
      {
        case "M":
          return NonCompContSuppMaterialList + NonCompNonContSuppMaterialList;
        case "C":
          return NonCompContSuppMaterialList;
        case "N":
          return NonCompNonContSuppMaterialList;
        case "L":
          return NonCompRetLaborList;
        case "H":
          return NonCompHOLaborList;
        case "E":
          return NonCompEquipList;
        default:
          return new NonComponentInfoList();
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Each list property creates its list on first read, so it never returns null.
    /// </summary>
    public ComponentList CompList
    {
      get { return _compList ?? (_compList = new ComponentList()); }
    }

    public NonComponentInfoList NonCompRetLaborList
    {
      get { return _nonCompRetLabor ?? (_nonCompRetLabor = new NonComponentInfoList()); }
    }

    public NonComponentInfoList NonCompHOLaborList
    {
      get { return _nonCompHOLabor ?? (_nonCompHOLabor = new NonComponentInfoList()); }
    }

    public NonComponentInfoList NonCompContSuppMaterialList
    {
      get { return _nonCompCSMaterial ?? (_nonCompCSMaterial = new NonComponentInfoList()); }
    }

    public NonComponentInfoList NonCompNonContSuppMaterialList
    {
      get { return _nonCompNCSMaterial ?? (_nonCompNCSMaterial = new NonComponentInfoList()); }
    }

    public NonComponentInfoList NonCompEquipList
    {
      get { return _nonCompEquip ?? (_nonCompEquip = new NonComponentInfoList()); }
    }

    public double Subtotal
    {
      get { return Material + Labor + Equipment + SoftCosts; }
    }

    /// <summary>
    /// Combines the two material amounts through Calculate.Mat rather than adding them directly.
    /// </summary>
    public double Material
    {
      get { return Jalterel.Core.Pricelist.Calculations.Calculate.Mat(ContSuppMaterial, NonContSuppMaterial); }
    }

    /// <summary>
    /// These running totals start at zero and change only in Add; nothing resets them.
    /// </summary>
    public double ContSuppMaterial { get; private set; } = 0.0;

    public double NonContSuppMaterial { get; private set; } = 0.0;

    public double Labor
    {
      get { return ContractorLabor + HomeownerLabor; }
    }

    public double ContractorLabor { get; private set; } = 0.0;

    public double HomeownerLabor { get; private set; } = 0.0;

    public double Equipment { get; private set; } = 0.0;

    public double SoftCosts { get; private set; } = 0.0;

    #endregion
  }
}
