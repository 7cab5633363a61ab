/*
 * Replaces dest's choices with copies of source's: it clears dest, then adds one dest-created item
 * per source item, filled by the single-choice CopyTo.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class DeductChoicesDocExtensions {
    public static void CopyTo(this IDeductChoicesDoc source, IDeductChoicesDoc dest) {
      dest.Items.Clear();
      foreach (var sourceItem in source.Items) {
        var deductChoiceDoc = dest.CreateItem();
        sourceItem.CopyTo(deductChoiceDoc);
        dest.Items.Add(deductChoiceDoc);
      }
    }
  }
}
