/*
 * Taxes builds a SalesTaxesDoc with one 8% tax on DIV_MAT for each job given; the tests cover
 * switching MultipleTaxRates and comparing tax lists.
 */
using Ixrerio.Data.ProjPLShared;
using Xunit;

namespace Ixrerio.Tests
{
    public class SalesTaxMendsTests
    {
        private static SalesTaxesDoc Taxes(params SalesTaxDoc.TaxJobType[] jobs)
        {
            var taxes = new SalesTaxesDoc();
            foreach (var job in jobs)
                taxes.Add(new SalesTaxDoc { Type = "Tax" + taxes.Count, Base = "DIV_MAT", Rate = 8, Result = "", TaxOP = SalesTaxDoc.TaxOPType.Neither, TaxJob = job });
            return taxes;
        }

        [Fact]
        public void MultipleTaxRatesCanBeTurnedOnWhileATaxIsOnTheSecondJob()
        {
            var taxes = Taxes(SalesTaxDoc.TaxJobType.Tax1, SalesTaxDoc.TaxJobType.Tax2);
            taxes.MultipleTaxRates = true;
            Assert.True(taxes.MultipleTaxRates);
            // Turning the setting off while a tax is on job Tax2 throws.
            Assert.Throws<SalesTaxesDoc.Tax2InUseException>(() => taxes.MultipleTaxRates = false);
        }

        [Fact]
        public void TaxesWithAnExtraTaxAtTheEndAreNotEqual()
        {
            var one = Taxes(SalesTaxDoc.TaxJobType.Both);
            var two = Taxes(SalesTaxDoc.TaxJobType.Both, SalesTaxDoc.TaxJobType.Both);
            Assert.False(one.Equals(two, true));
            // An extra trailing tax makes the lists unequal whichever side it is on and for either
            // flag value.
            Assert.False(two.Equals(one, false));
            Assert.True(one.Equals(Taxes(SalesTaxDoc.TaxJobType.Both), true));
        }
    }
}
