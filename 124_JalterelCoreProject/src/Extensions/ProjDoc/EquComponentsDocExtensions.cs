/*
 * Replaces dest's components with copies of source's. dest is cleared first, then each
 * dest-created item is filled through ComponentDocExtensions.CopyTo, called in static form.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class EquComponentsDocExtensions {
    public static void CopyTo(this IEquComponentsDoc source, IEquComponentsDoc dest) {
      dest.Items.Clear();
      foreach (IEquComponentDoc sourceItem in source.Items) {
        var equComponentDoc = dest.CreateItem();
        ComponentDocExtensions.CopyTo(sourceItem, equComponentDoc);
        dest.Items.Add(equComponentDoc);
      }
    }
  }
}
