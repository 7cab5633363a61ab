/*
 * Copies both value sets, PreviouslyCalculated and ManuallyOverridden, into dest's existing sets
 * through their own CopyTo.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class EBRCBValuesDocExtensions {
    public static void CopyTo(this IEBRCBValuesDoc source, IEBRCBValuesDoc dest) {
      source.PreviouslyCalculated.CopyTo(dest.PreviouslyCalculated);
      source.ManuallyOverridden.CopyTo(dest.ManuallyOverridden);
    }
  }
}
