/*
 * Copies a dimension document's summed variables and its subrooms into another, and tells whether
 * a subroom sits at the head of the list.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class DimDocExtensions {
    public static void CopyTo(this IDimDoc source, IDimDoc dest) {
      source.DimVarsSum.CopyTo(dest.DimVarsSum);
      dest.Items.Clear();
      foreach (IDimSubroomDoc sourceItem in source.Items) {
        var dimSubroomDoc = dest.CreateItem();
        sourceItem.CopyTo(dimSubroomDoc);
        dest.Items.Add(dimSubroomDoc);
      }
    }

    public static bool IsFirst(this IDimDoc doc, IDimSubroomDoc subroom) {
      // False when subroom is not in Items, since IndexOf then gives -1.
      return doc.Items.IndexOf(subroom) == 0;
    }
  }
}
