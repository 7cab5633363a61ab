/*
 * Replaces dest's change list with copies of source's: it is cleared first, then gets one
 * dest-created item per source item, filled by the single-change CopyTo.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class EstChangesDocExtensions {
    public static void CopyTo(this IEstChangesDoc source, IEstChangesDoc dest) {
      dest.Items.Clear();
      foreach (IEstChangeDoc sourceItem in source.Items) {
        var estChangeDoc = dest.CreateItem();
        sourceItem.CopyTo(estChangeDoc);
        dest.Items.Add(estChangeDoc);
      }
    }
  }
}
