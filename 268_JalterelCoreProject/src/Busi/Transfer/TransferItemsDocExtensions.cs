/*
 * Rebuilds the destination's item list as copies of the source's items, in source order, after
 * dropping any items it already held.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferItemsDocExtensions
  {
    public static void CopyTo(this ITransferItemsDoc source, ITransferItemsDoc dest)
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
