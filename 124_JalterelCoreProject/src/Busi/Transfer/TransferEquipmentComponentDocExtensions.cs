/*
 * Copies pricing and identity fields into a transfer equipment component doc, either from a
 * project component or from a price-list equipment component. The two FillFromEquProj overloads
 * copy the same fields. When the MinimalComponentQty flag is set, both leave Code, Desc and Unit
 * as they were. CreateFromEquProj fills the doc it is given rather than building a new one.
 * CreateFromPL gets an empty doc from a caller-supplied factory and fills it from the price list.
 */
using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Pricelist.Busi;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferEquipmentComponentDocExtensions
  {
    #region Fill Transfer Doc
    public static void FillFromEquProj(this ITransferEquipmentComponentDoc doc, IEquComponentDoc projCmp, ItemFlags flags)
    {
      doc.PLId = projCmp.PLId;
      // With MinimalComponentQty set, only the ID, price, tax and tag fields are copied, and Code,
      // Desc and Unit keep whatever the doc already held.
      if ((flags & ItemFlags.MinimalComponentQty) == 0)
      {
        doc.Code = projCmp.Code;
        doc.Desc = projCmp.Desc;
        doc.Unit = projCmp.Unit;
      }
      doc.BaseUnitPrice = projCmp.Base;
      doc.PriceModified = projCmp.PriceModified;
      doc.Taxable = projCmp.Taxable;
      doc.RefID = projCmp.ID;
      doc.Tags = projCmp.Tags;
    }
    #endregion

    #region Create and Fill
    /// <summary>
    /// Returns the same source instance after filling it, or null for a non-equipment component, in
    /// which case source is left untouched.
    /// </summary>
    public static ITransferEquipmentComponentDoc CreateFromEquProj(this ITransferEquipmentComponentDoc source, IComponentDoc component, ItemFlags flags)
    {
      if (component.IsEquipment())
      {
        FillFromEquProj(source, component, flags);
        return source;
      }
      return null;
    }
    public static void FillFromEquProj(this ITransferEquipmentComponentDoc source, IComponentDoc component, ItemFlags flags)
    {
      source.PLId = component.PLId;
      if ((flags & ItemFlags.MinimalComponentQty) == 0)
      {
        source.Code = component.Code;
        source.Desc = component.Desc;
        source.Unit = component.Unit;
      }
      source.BaseUnitPrice = component.Base;
      source.PriceModified = component.PriceModified;
      source.Taxable = component.Taxable;
      source.RefID = component.ID;
      source.Tags = component.Tags;
    }
    #endregion

    #region Fill From PL
    /// <summary>
    /// Unlike the project fill, this sets PLFeeTags, does not set PriceModified or RefID, and
    /// always overwrites Code, Desc and Unit.
    /// </summary>
    public static void FillFromEquPL(this ITransferEquipmentComponentDoc doc, IEquipmentComponentDoc plCmp)
    {
      doc.PLId = plCmp.IdString;
      doc.Code = plCmp.Code;
      doc.Desc = plCmp.Desc;
      doc.Unit = plCmp.Unit;
      doc.BaseUnitPrice = plCmp.UnitPrice;
      doc.Taxable = plCmp.Taxable;
      doc.PLFeeTags = plCmp.PLFeeTags;
      doc.Tags = plCmp.Tags;
    }
    #endregion

    /// <summary>
    /// The factory decides which concrete item is produced; the collection-level Add passes the
    /// collection's own CreateItem.
    /// </summary>
    public static ITransferEquipmentComponentDoc CreateFromPL(IEquipmentComponentDoc plEquCmp, Func<ITransferEquipmentComponentDoc> createFunc)
    {
      var doc = createFunc();
      doc.FillFromEquPL(plEquCmp);
      return doc;
    }
  }
}
