/*
 * Collection-level helpers for transfer equipment components: adding one from the price list by
 * code, copying a whole collection, finding items by ID or code, and creating an item from a
 * project component. Add returns -1 when the price list has no equipment component for the code,
 * and otherwise returns the result of AddWithNewID. GetActivityFromComponent uses that result as
 * the component ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Pricelist.Busi;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferEquipmentComponentsDocExtensions
  {
    #region Add
    public static async Task<int> Add(this ITransferEquipmentComponentsDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, string code)
    {
      var plCmp = await pl.GetEquipmentComponent(code);
      if (plCmp == null) return -1;

      // The item is created through the collection's CreateItem and filled from the price list,
      // then handed to AddWithNewID together with the container and false.
      return doc.AddWithNewID(TransferEquipmentComponentDocExtensions.CreateFromPL(plCmp, doc.CreateItem), container, false);
    }
    #endregion
    #region Copy To
    public static void CopyTo(this ITransferEquipmentComponentsDoc source, ITransferEquipmentComponentsDoc dest)
    {
      // Clearing first means dest ends up with copies of source's items only, in source order,
      // each built by dest's own factory.
      dest.Items.Clear();
      foreach (var cmp in source.Items)
      {
        var newCmp = dest.CreateItem();
        cmp.CopyTo(newCmp);
        dest.Items.Add(newCmp);
      }
    }
    #endregion
    #region Get Component Doc
    public static ITransferEquipmentComponentDoc GetByID(this ITransferEquipmentComponentsDoc doc, int id)
    {
      return doc.Items.FirstOrDefault(i => i.ID == id);
    }
    public static ITransferEquipmentComponentDoc GetByCode(this ITransferEquipmentComponentsDoc doc, string code)
    {
      // The comparison is ordinal and case-sensitive; the first match wins, and the result is null
      // when no item has the code.
      return doc.Items.FirstOrDefault(i => string.Equals(i.Code, code, StringComparison.Ordinal));
    }
    #endregion
    #region Create
    public static ITransferEquipmentComponentDoc CreateFromEquProj(this ITransferEquipmentComponentsDoc doc, IComponentDoc projCmp, ItemFlags flags)
    {
      // Creates a fresh item through CreateItem but does not add it to Items; the caller gets null
      // for a non-equipment component.
      if (projCmp.IsEquipment())
      {
        var component = doc.CreateItem();
        component.FillFromEquProj(projCmp, flags);
        return component;
      }
      return null;
    }
    #endregion
  }
}
