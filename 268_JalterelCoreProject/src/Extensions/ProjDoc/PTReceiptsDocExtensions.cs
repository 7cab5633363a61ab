/*
 * Applies the per-receipt tax conversion to every receipt in the collection, overwriting each
 * receipt's total and rate in place.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTReceiptsDocExtensions
    {
        public static void ConvertTaxDollarsToRate(this IPTReceiptsDoc doc)
        {
            foreach (var receipt in doc.Items)
            {
                receipt.ConvertTaxDollarsToRate();
            }
        }
    }
}
