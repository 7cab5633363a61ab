using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.PLDoc
{
    /// <summary>
    /// Helper methods for PLBurdenTaxesDoc adds to the Pricelist IBurdenTaxesDoc interface
    /// </summary>
    public static class PLBurdenTaxesDocExtensions
    {
        /// <summary>
        /// Take a burden and taxes doc from a pricelist and put them into the provided burdenTax doc
        /// </summary>
        public static void FillBurdenTaxesDoc(this Jalterel.Core.Pricelist.IBurdenTaxesDoc plTaxes, Jalterel.Core.Project.ProjDoc.IBurdenTaxesDoc burdenTaxesDoc)
        {
            // The target list is cleared first, so after the fill it mirrors the price list
            // exactly rather than accumulating duplicates.
            burdenTaxesDoc.Clear();

            foreach (var t in plTaxes.Items)
            {
                var btDoc = burdenTaxesDoc.CreateItem();
                btDoc.Type = t.Type;
                // The price list's Rate becomes the project's Percent; the value is copied as-is,
                // with no scaling.
                btDoc.Percent = t.Rate;
                burdenTaxesDoc.Items.Add(btDoc);
            }
        }
    }
}
