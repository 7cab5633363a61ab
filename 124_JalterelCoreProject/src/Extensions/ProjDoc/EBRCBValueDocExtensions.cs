/*
 * Copies the four payment figures of one EBRCB value record onto another: replacement cost value,
 * depreciation, NetACVPayment and recoverable depreciation.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class EBRCBValueDocExtensions {
    public static void CopyTo(this IEBRCBValueDoc source, IEBRCBValueDoc dest) {
      dest.ReplacementCostValue = source.ReplacementCostValue;
      dest.Depreciation = source.Depreciation;
      dest.NetACVPayment = source.NetACVPayment;
      dest.RecoverableDepreciation = source.RecoverableDepreciation;
    }
  }
}
