/*
 * Replaces dest's missing walls with copies of source's, clearing dest first and filling one
 * dest-created wall per source wall through the single-wall CopyTo.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class DimMissingWallsDocExtensions {
    public static void CopyTo(this IDimMissingWallsDoc source, IDimMissingWallsDoc dest) {
      dest.Items.Clear();
      foreach (IDimMissingWallDoc sourceItem in source.Items) {
        var wallDoc = dest.CreateItem();
        sourceItem.CopyTo(wallDoc);
        dest.Items.Add(wallDoc);
      }
    }
  }
}
