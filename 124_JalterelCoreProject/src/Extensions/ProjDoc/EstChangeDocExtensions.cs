/*
 * Copies one EstChange record's ChangeType, Reason, IsOnsite, IsPrintedOnsite and Confirmed values
 * onto another record.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class EstChangeDocExtensions {
    public static void CopyTo(this IEstChangeDoc source, IEstChangeDoc dest) {
      dest.ChangeType = source.ChangeType;
      dest.Reason = source.Reason;
      dest.IsOnsite = source.IsOnsite;
      dest.IsPrintedOnsite = source.IsPrintedOnsite;
      dest.Confirmed = source.Confirmed;
    }
  }
}
