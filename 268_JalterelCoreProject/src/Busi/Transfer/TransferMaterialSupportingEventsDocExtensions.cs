/*
 * Rebuilds the destination's supporting events as copies of the source's, in the same order, after
 * removing whatever the destination held.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferMaterialSupportingEventsDocExtensions
  {
    public static void CopyTo(this ITransferMaterialSupportingEventsDoc source, ITransferMaterialSupportingEventsDoc dest)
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
