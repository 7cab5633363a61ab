/*
 * Fills transfer material components from a project component or from a price list component.
 * Unlike the labor versions, neither path sets markup or burden taxes, and only the project path
 * sets PriceModified and RefID.
 */
using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferMaterialComponentDocExtensions
  {
    public static void FillFromMatProj(this ITransferMaterialComponentDoc doc, ProjDoc.IMatComponentDoc projCmp, ItemFlags flags)
    {
      doc.PLId = projCmp.PLId;
      // When MinimalComponentQty is set, code, description and unit keep their current values;
      // every other field below is copied regardless of the flag.
      if ((flags & ItemFlags.MinimalComponentQty) == 0)
      {
        doc.Code = projCmp.Code;
        doc.Desc = projCmp.Desc;
        doc.Unit = projCmp.Unit;
      }
      doc.BaseUnitPrice = projCmp.Base;
      doc.PriceModified = projCmp.PriceModified;
      doc.Taxable = projCmp.Taxable;
      doc.ContractorSupplied = projCmp.ContractorSupplied;
      doc.RefID = projCmp.ID;
      doc.ContentsFlagString = projCmp.ContentsFlagString;
      doc.PLFeeTags = projCmp.PLFeeTags;
      doc.Tags = projCmp.Tags;
    }

    /// <summary>
    /// The factory decides which collection's item type is created; the filled item is returned
    /// without being added anywhere.
    /// </summary>
    public static ITransferMaterialComponentDoc CreateFromPL(IMaterialComponentDoc plCmp, Func<ITransferMaterialComponentDoc> createFunc)
    {
      var doc = createFunc();
      doc.FillFromMatPL(plCmp);
      return doc;
    }

    public static void FillFromMatPL(this ITransferMaterialComponentDoc doc, IMaterialComponentDoc plCmp)
    {
      doc.PLId = plCmp.IdString;
      doc.Code = plCmp.Code;
      doc.Desc = plCmp.Desc;
      doc.Unit = plCmp.Unit;
      // The price list unit price becomes the base price; PriceModified and RefID are left as they
      // were.
      doc.BaseUnitPrice = plCmp.UnitPrice;
      doc.Taxable = plCmp.Taxable;
      doc.ContractorSupplied = plCmp.ContractorSupplied;
      doc.ContentsFlagString = plCmp.ContentsFlagString;
      doc.PLFeeTags = plCmp.PLFeeTags;
      doc.Tags = plCmp.Tags;
      doc.ConsumptionRate = plCmp.ConsumptionRate;
    }
  }
}
