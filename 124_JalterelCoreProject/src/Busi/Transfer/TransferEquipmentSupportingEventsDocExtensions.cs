/*
 * Replaces a supporting-events collection's contents with per-item copies of another's, each made
 * by the destination's CreateItem and filled by the item's CopyTo.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferEquipmentSupportingEventsDocExtensions
  {
    #region Copy To
    public static void CopyTo(this ITransferEquipmentSupportingEventsDoc source, ITransferEquipmentSupportingEventsDoc dest)
    {
      dest.Items.Clear();
      foreach (var event1 in source.Items)
      {
        var newEvent = dest.CreateItem();
        event1.CopyTo(newEvent);
        dest.Items.Add(newEvent);
      }
    }
    #endregion
  }
}
