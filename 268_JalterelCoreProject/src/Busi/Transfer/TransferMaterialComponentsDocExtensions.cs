/*
 * Adds material components by price list code, copies whole collections, and finds a component by
 * its code.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferMaterialComponentsDocExtensions
  {
    /// <summary>
    /// Returns -1 if the price list does not know the code. Otherwise the item created by this
    /// collection's own factory is passed to AddWithNewID.
    /// </summary>
    public static async Task<int> Add(this ITransferMaterialComponentsDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, string code)
    {
      var plCmp = await pl.GetMaterialComponent(code);

      if (plCmp == null)
        return -1;

      var xferCmp = TransferMaterialComponentDocExtensions.CreateFromPL(plCmp, doc.CreateItem);
      return doc.AddWithNewID(xferCmp, container);
    }

    public static void CopyTo(this ITransferMaterialComponentsDoc source, ITransferMaterialComponentsDoc dest)
    {
      dest.Items.Clear();

      foreach (var srcItem in source.Items)
      {
        var destItem = dest.CreateItem();
        srcItem.CopyTo(destItem);
        dest.Items.Add(destItem);
      }
    }

    /// <summary>
    /// The match is ordinal and case-sensitive; it returns the first item with that code, or null
    /// if there is none.
    /// </summary>
    public static ITransferMaterialComponentDoc GetByCode(this ITransferMaterialComponentsDoc doc, string code)
    {
      return doc.Items.FirstOrDefault(i => string.Equals(i.Code, code, StringComparison.Ordinal));
    }
  }
}
