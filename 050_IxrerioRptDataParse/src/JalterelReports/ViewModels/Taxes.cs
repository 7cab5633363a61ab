/*
 * Builds the report's tax lines. Each sales tax document becomes a TaxData with a name, rate and
 * calculated amount. The taxes are listed once in full and once split by how O&P is treated. A
 * tax's ID is its index in the sales tax list, which is also the key the calculator uses.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Core.Sys;
    using TaxCalc = Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Taxes;
    using Jalterel.Core.Pricelist;

    public class TaxData
    {
        public int TaxId { get; set; }

        public string TaxName { get; set; }

        public string TaxRate { get; set; }

        public string TaxAmount { get; set; }
    }

    public class Taxes
    {
        public TaxData[] AllTaxes { get; }

        public TaxData[] WithOandPTaxed { get; }

        public TaxData[] WithOandPOnTheTax { get; }

        public Taxes(CultureInfo cultureInfo, TaxCalc.ISalesTaxCalculator calculator, ISalesTaxesDoc salesTaxes)
        {
            // The split lists and AllTaxes each get their own TaxData objects, so
            // CalculateTaxTotal runs twice for every tax.
            this.SortTaxes(cultureInfo, calculator, salesTaxes, out var taxedOandP, out var withOandPonTax);
            this.WithOandPTaxed = taxedOandP;
            this.WithOandPOnTheTax = withOandPonTax;

            // The indexed Select keeps IDs in step with SortTaxes, which uses the same loop index.
            this.AllTaxes = salesTaxes.Items.Select((taxDoc, index) => MakeTaxData(cultureInfo, calculator, index, taxDoc)).ToArray();
        }

        private void SortTaxes(CultureInfo cultureInfo, TaxCalc.ISalesTaxCalculator calculator, ISalesTaxesDoc salesTaxes, out TaxData[] taxedOandP, out TaxData[] withOandPonTax)
        {
            var allTaxes = salesTaxes.Items;
            var tempTaxedOandP = new List<TaxData>();
            var tempWithOandPonTax = new List<TaxData>();
            for (int index = 0; index < allTaxes.Count; index++)
            {
                var taxDoc = allTaxes[index];
                var taxData = MakeTaxData(cultureInfo, calculator, index, taxDoc);

                // Only OPOnTax goes to the second list; every other TaxOP value is treated as
                // O&P being taxed.
                if (taxDoc.TaxOP == TaxOPType.OPOnTax)
                {
                    tempWithOandPonTax.Add(taxData);
                    continue;
                }

                tempTaxedOandP.Add(taxData);

            }
            taxedOandP = tempTaxedOandP.ToArray();
            withOandPonTax = tempWithOandPonTax.ToArray();
        }


        private TaxData MakeTaxData(CultureInfo cultureInfo, TaxCalc.ISalesTaxCalculator calculator, int taxId, ISalesTaxDoc taxDoc)
        {
            return new TaxData
            {
                TaxId = taxId,
                TaxName = taxDoc.Type,
                TaxRate = (taxDoc.Rate / 100).ToString("P0", cultureInfo),
                TaxAmount = calculator.CalculateTaxTotal(taxId).Map(amount => this.FormatNumber(cultureInfo, amount))
            };
        }

        private string FormatNumber(CultureInfo cultureInfo, double number)
        {
            return number.ToString("N2", cultureInfo);
        }

    }
}
