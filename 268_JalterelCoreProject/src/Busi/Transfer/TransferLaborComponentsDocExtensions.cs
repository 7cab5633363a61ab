/*
 * Adds labor components to a transfer collection by price list code, and copies whole collections.
 */
using System;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferLaborComponentsDocExtensions
  {
    public static void CopyTo(this ITransferLaborComponentsDoc source, ITransferLaborComponentsDoc dest)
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
    /// Returns -1 when the price list has no component for the code. Otherwise it builds the item
    /// through the container's labor component factory and returns the result of AddWithNewID.
    /// </summary>
    public static async Task<int> Add(this ITransferLaborComponentsDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, string code, LaborEfficienciesType laborEffType)
    {
      var plCmp = await pl.GetLaborComponent(code);

      if (plCmp == null)
        return -1;

      var xferCmp = await TransferLaborComponentDocExtensions.CreateFromPL(plCmp, laborEffType, pl, container.Components.LaborComponents.CreateItem);
      return doc.AddWithNewID(xferCmp, container);
    }
  }
}
