/*
 * Fills the SALES_TAXES container from the estimate's sales-tax list, one line per tax.
 */
#region Using Directives
using Core.Sys;
using Ixrerio.Busi.EstimateData;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    public class JVSalesTaxesDoc : XactDocContainer<JVSalesTaxDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SALES_TAXES");

        public JVSalesTaxesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        public void Load([NotNull] EstData estData, [NotNull] ProjAB ab)
        {
            var localTaxesDoc = estData.Prm.SalesTaxes; // Estimate data sales taxes

            // taxIndex pairs the n-th tax in the estimate list with the n-th per-tax total in the
            // report totals. It starts at 0 and rises by one per tax.
            int taxIndex = 0;
            foreach (Ixrerio.Data.ProjPLShared.SalesTaxDoc localTaxDoc in localTaxesDoc)
            {
                var jvTaxDoc = new JVSalesTaxDoc();
                jvTaxDoc.Desc = localTaxDoc.Type; // Description
                jvTaxDoc.Rate = localTaxDoc.Rate;
                jvTaxDoc.Base = ab.ProjAmounts.ReportTots.GetSalesTaxSubtotalBaseTotalByTax(taxIndex);
                // Only the amount is rounded to two decimals; the base is copied as computed.
                jvTaxDoc.Amount = SysMath.Round(ab.ProjAmounts.ReportTots.GetSalesTaxSubtotalAmountTotalByTax(taxIndex), 2);
                Add(jvTaxDoc);
                taxIndex++;
            }
        }
    }
}
