/*
 * Fills and compares transfer labor component documents, using either a price list component or a
 * project component as the source, and derives a labor burden figure from their fields. Filling
 * from the price list replaces the whole burden tax list with entries built from the price list's
 * taxes. Filling from the project copies the burden taxes unless the minimal-quantity flag is set.
 * CreateFromPL awaits the price list's burden taxes before filling, so the component is complete
 * when its task finishes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferLaborComponentDocExtensions
  {
    /// <summary>
    /// Passes the base unit price, the accumulated burden tax rate, and the workers comp, fringe
    /// and liability values to Calculate.CmpLabBrd, so the result depends only on this component's
    /// fields.
    /// </summary>
    public static double ComputeLabBur(this ITransferLaborComponentDoc cmp)
    {
      return Calculate.CmpLabBrd(cmp.BaseUnitPrice, cmp.BurdenTaxes.GetAccumulatedRate(), cmp.WorkersCompType, cmp.WorkersCompAmount, cmp.FringeBenefitsAmount, cmp.FringeBenefitsPercent, cmp.GeneralLiabilityPercent);
    }

    /// <summary>
    /// The caller's factory supplies the new instance, so its type comes from whichever collection
    /// that factory belongs to; the filled item is returned without being added.
    /// </summary>
    public static async Task<ITransferLaborComponentDoc> CreateFromPL(ILaborComponentDoc plCmp, LaborEfficienciesType labEff, IPriceListBaseAsync pl, Func<ITransferLaborComponentDoc> creatFunc)
    {
      var xferCmp = creatFunc();
      FillFromLabPL(xferCmp, plCmp, labEff, await pl.GetBurdenTaxes());
      return xferCmp;
    }

    public static void FillFromLabProj(this ITransferLaborComponentDoc doc, ProjDoc.IComponentDoc projCmp, ItemFlags flags)
    {
      doc.PLId = projCmp.PLId;
      // When MinimalComponentQty is set, code, description, unit, the BSC fields and the burden
      // taxes keep their current values; pricing, markup, fringe, compensation and liability
      // fields are copied either way.
      if ((flags & ItemFlags.MinimalComponentQty) == 0)
      {
        doc.Code = projCmp.Code;
        doc.Desc = projCmp.Desc;
        doc.Unit = projCmp.Unit;
      }
      doc.BaseUnitPrice = projCmp.Base;
      doc.Markup = projCmp.LabMarkup;
      doc.PriceModified = projCmp.PriceModified;
      doc.Taxable = projCmp.Taxable;
      if ((flags & ItemFlags.MinimalComponentQty) == 0)
      {
        doc.BSCDesc = projCmp.BscDesc;
        doc.BSCQty = projCmp.BscQty;
        doc.BSCApplies = projCmp.BscApplies;
        doc.BSCAppliesUserAnswer = projCmp.BscAppliesUserAnswer;
        doc.BSCQtyModified = projCmp.BscQtyModified;
      }
      doc.LaborEfficiency = projCmp.LaborEfficiency;
      doc.IsHomeowner = projCmp.IsHomeownerLabor();
      doc.RefID = projCmp.ID;
      doc.FringeBenefitsAmount = projCmp.FringeBenefitsAmount;
      doc.FringeBenefitsPercent = projCmp.FringeBenefitsPercent;
      doc.WorkersCompType = projCmp.WorkersCompType;
      doc.WorkersCompAmount = projCmp.WorkersCompAmount;
      doc.GeneralLiabilityPercent = projCmp.GeneralLiabilityPercent;
      if ((flags & ItemFlags.MinimalComponentQty) == 0)
        projCmp.BurdenTaxes.CopyTo(doc.BurdenTaxes);
      doc.Tags = projCmp.Tags;
    }

    public static bool CompareLaborSpecificFieldsTo(this ITransferLaborComponentDoc doc, ITransferLaborComponentDoc other)
    {
      if (
        doc.IsHomeowner != other.IsHomeowner ||
        doc.BSCApplies != other.BSCApplies ||
        doc.BSCAppliesUserAnswer != other.BSCAppliesUserAnswer ||
        doc.BSCQtyModified != other.BSCQtyModified ||
        doc.LaborEfficiency != other.LaborEfficiency ||
        doc.BurdenTaxes.Items.Count != other.BurdenTaxes.Items.Count
      ) 
      {
        return false;
      }

      // Taxes are compared by position, so the same taxes in a different order count as different.
      foreach (var pair in doc.BurdenTaxes.Items.Zip(other.BurdenTaxes.Items, Tuple.Create))
      {
        if (!pair.Item1.CompareTo(pair.Item2))
          return false;
      }

      return true;
    }

    /// <summary>
    /// Copies exactly the fields that CompareLaborSpecificFieldsTo checks, and copies the burden
    /// taxes through their own CopyTo.
    /// </summary>
    public static void CopyLaborSpecificFieldsTo(this ITransferLaborComponentDoc source, ITransferLaborComponentDoc dest)
    {
      dest.IsHomeowner = source.IsHomeowner;
      dest.BSCApplies = source.BSCApplies;
      dest.BSCAppliesUserAnswer = source.BSCAppliesUserAnswer;
      dest.BSCQtyModified = source.BSCQtyModified;
      dest.LaborEfficiency = source.LaborEfficiency;
      source.BurdenTaxes.CopyTo(dest.BurdenTaxes);
    }

    public static void FillFromLabPL(this ITransferLaborComponentDoc dest, ILaborComponentDoc plCmp, LaborEfficienciesType laborEffType, IBurdenTaxesDoc plBurdenTaxes)
    {
      dest.PLId = plCmp.IdString;
      dest.Code = plCmp.Code;
      dest.Desc = plCmp.Desc;
      dest.Unit = plCmp.Unit;
      dest.BaseUnitPrice = plCmp.LabBase;
      dest.Markup = plCmp.LabMarkup;
      dest.Taxable = plCmp.Taxable;
      dest.BSCDesc = plCmp.BSCDesc;
      dest.BSCQty = plCmp.BSCQty;
      // Labor efficiency comes from the caller, not from the price list component; PriceModified,
      // RefID and the BSC applies flags are not set here.
      dest.LaborEfficiency = laborEffType;
      dest.FringeBenefitsAmount = plCmp.FringeBenefitsAmount;
      dest.FringeBenefitsPercent = plCmp.FringeBenefitsPercent;
      dest.WorkersCompType = plCmp.WorkersCompType;
      dest.WorkersCompAmount = plCmp.WorkersCompAmount;
      dest.GeneralLiabilityPercent = plCmp.GeneralLiabilityPercent;
      dest.PLFeeTags = plCmp.PLFeeTags;
      dest.Tags = plCmp.Tags;
      dest.ConsumptionRate = plCmp.ConsumptionRate;
      FillBurdenTaxesDoc(plBurdenTaxes, dest.BurdenTaxes);
    }

    /// <summary>
    /// Clears the target list, then adds one new item per price list tax carrying its type and PL
    /// id, with its rate stored as Percent; an empty source leaves an empty list.
    /// </summary>
    private static void FillBurdenTaxesDoc(IBurdenTaxesDoc plTaxes, ProjDoc.IBurdenTaxesDoc burdenTaxesDoc)
    {
      burdenTaxesDoc.Items.Clear();
      foreach (var plTax in plTaxes.Items)
      {
        var projTax = burdenTaxesDoc.CreateItem();
        projTax.Type = plTax.Type;
        projTax.Percent = plTax.Rate;
        projTax.PLId = plTax.PLId;
        burdenTaxesDoc.Items.Add(projTax);
      }
    }
  }
}
