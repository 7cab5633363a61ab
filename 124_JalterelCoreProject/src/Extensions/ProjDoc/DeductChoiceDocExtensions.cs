/*
 * Copies the amount and description of one deduct choice onto another, overwriting what dest held.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class DeductChoiceDocExtensions {
    public static void CopyTo(this IDeductChoiceDoc source, IDeductChoiceDoc dest) {
      dest.Amount = source.Amount;
      dest.Description = source.Description;
    }
  }
}
