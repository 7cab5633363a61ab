/*
 * Replaces every event in the destination with fresh copies of the source's events, keeping their
 * order; the destination's old events are discarded.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferLaborSupportingEventsDocExtensions
  {
    public static void CopyTo(this ITransferLaborSupportingEventsDoc source, ITransferLaborSupportingEventsDoc dest)
    {
      dest.Items.Clear();

      foreach (var srcItem in source.Items)
      {
        var destItem = dest.CreateItem();
        srcItem.CopyTo(destItem);
        dest.Items.Add(destItem);
      }
    }
  }
}
