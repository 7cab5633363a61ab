/*
 * Checks the price list's pricing arithmetic, with each expected value worked out by hand. The
 * cases cover activity price sums, overhead and profit, margin and markup, and labor burden. They
 * also cover assembly unit price, depreciation by age, the coinsurance penalty, permit fees, the
 * unit price difference and life expectancy.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Xunit;

namespace Ixrerio.Tests
{
    public class PricelistPricingTests
    {
        [Fact]
        public void RemoveAndReplacePricesAddUpToTheActivityTotal()
        {
            var remove = new ItemActivityPrices { LaborBase = 10, LaborMarkup = 2, LaborBurden = 1.5, Equipment = 1 };
            var replace = new ItemActivityPrices { LaborBase = 20, LaborBurden = 3, MaterialCS = 40, MaterialNCS = 5, MarketConditions = 4 };
            var both = remove + replace;
            // Labor is base + markup + burden: (10 + 2 + 1.5) + (20 + 3) = 36.5. Material is 40 +
            // 5 = 45, hard costs add equipment for 36.5 + 45 + 1 = 82.5, and the total adds market
            // conditions 4 to give 86.5.
            Assert.Equal(36.5, both.Labor, 6);
            Assert.Equal(45.0, both.Material, 6);
            Assert.Equal(82.5, both.HardCosts, 6);
            Assert.Equal(86.5, both.Total, 6);
        }

        [Theory]
        [InlineData(false, 200.0)]
        [InlineData(true, 210.0)]
        public void CumulativeOverheadAndProfitAlsoChargesProfitOnOverhead(bool cumulative, double expected)
        {
            // With 10% overhead and 10% profit on 1000, plain rates give 200. The cumulative form
            // also charges profit on the overhead: 1000 × (1.1 × 1.1 − 1) = 210.
            Assert.Equal(expected, Calculate.OP(1000, Calculate.OPCombinedRate(0.10, 0.10, cumulative)), 6);
        }

        [Fact]
        public void MarginIsTakenFromThePriceAndMarkupFromTheCost()
        {
            // A 20% margin is taken from the price: 100 / (1 − 0.2) − 100 = 25. A 20% markup is
            // taken from the cost: 100 × 0.2 = 20.
            Assert.Equal(25.0, Calculate.Margin(100, 0.20), 6);
            Assert.Equal(20.0, Calculate.Markup(100, 0.20), 6);
        }

        // Stored workers comp type 0 is a percent of the labor base, 1 a fixed amount per unit.
        [Theory]
        [InlineData(0, 50.0, 13.0)]
        [InlineData(1, 50.0, 17.0)]
        [InlineData(0, 0.0, 0.0)]
        public void LaborBurdenAddsGlobalWorkersCompFringeAndLiability(int storedWcType, double labBase, double expected)
        {
            // Type 0 gives 13 and type 1 gives 17. The difference of 4 is the 8 read as a percent
            // of the base 50 against the 8 read as a fixed amount. A zero base gives zero burden.
            Assert.Equal(expected, Calculate.CmpLabBrd(labBase, 0.10, (WorkersCompType)storedWcType, 8, 2, 3, 1));
        }

        [Theory]
        [InlineData(true, 5.0, 1.05)]
        [InlineData(false, 5.0, 1.053)]
        [InlineData(false, 100.0, 0.0)]
        public void AssemblyPricePerUnitDividesByTheYieldLeftAfterSupport(bool isLab, double sptPercent, double expected)
        {
            // 10 / (10 × 0.95) ≈ 1.0526, which comes back as 1.05 for labor and 1.053 otherwise. A
            // 100% support share leaves no yield and gives 0.
            Assert.Equal(expected, Calculate.AsmPricePerUnit(10, 10, sptPercent, true, isLab));
        }

        [Theory]
        [InlineData(DeprecCondition.Average, 0.5, false)]
        [InlineData(DeprecCondition.AboveAverage, 0.3, false)]
        [InlineData(DeprecCondition.BelowAverage, 0.6, true)]
        [InlineData(DeprecCondition.New, 0.0, false)]
        public void DepreciationByAgeFollowsTheConditionUpToTheMaximum(DeprecCondition condition, double expected, bool expectedCapped)
        {
            // At age 5 of 10 years, average condition gives 0.5, above average 0.3, and new 0.
            // Below average reaches the maximum of 60, so it gives 0.6 with capped set.
            double rate = Calculate.DepreciationByAgeRate(5, 10, condition, 60, 1.0, out bool capped);
            Assert.Equal(expected, rate, 6);
            Assert.Equal(expectedCapped, capped);
        }

        [Theory]
        [InlineData(false, 80, 2500.0)]
        [InlineData(true, 80, 2250.0)]
        [InlineData(false, 0, 0.0)]
        public void CoinsurancePenaltyScalesTheLossByLimitOverRequiredInsurance(bool afterDeductible, int coinsPercent, double expected)
        {
            // For a loss of 10000, limit 60000 and value 100000, 80% coinsurance requires 80000 of
            // insurance. The paid share is then 60000 / 80000 = 0.75, so the penalty is 10000 ×
            // 0.25 = 2500, or (10000 − 1000) × 0.25 = 2250 after the deductible. A 0% coinsurance
            // gives no penalty.
            Assert.Equal(expected, Calculate.CoinsPenalty(10000, afterDeductible, 1000, coinsPercent, 60000, 100000), 6);
        }

        [Theory]
        [InlineData(PermitFeeCalcType.Flat, 150.0, 150.0)]
        [InlineData(PermitFeeCalcType.PercentOfCoverage, 2.0, 100.0)]
        public void PermitFeeIsFlatOrAPercentOfTheBase(PermitFeeCalcType type, double amountOrPercent, double expected)
        {
            // Flat returns the amount as it is; percent of coverage takes 2% of the base 5000,
            // which is 100.
            Assert.Equal(expected, Calculate.XVPermit(type, amountOrPercent, 5000));
        }

        [Theory]
        [InlineData(10.0, 10.25, 3)]
        [InlineData(10.0, 10.22, 2)]
        [InlineData(10.0, 10.0, 0)]
        [InlineData(0.0, 5.0, int.MaxValue)]
        public void UnitPriceDifferenceIsAWholePercentOfTheFirstPrice(double price1, double price2, int expected)
        {
            // The difference is taken relative to price1 and rounded to a whole percent: 0.25 / 10
            // = 2.5% gives 3, and 0.22 / 10 = 2.2% gives 2. A price1 of 0 returns int.MaxValue.
            Assert.Equal(expected, Calculate.ItemActUnitPricePercentDiff(price1, price2));
        }

        [Theory]
        [InlineData(2.5, false, 40.0)]
        [InlineData(7.0, true, 15.0)]
        [InlineData(7.0, false, 14.2857)]
        [InlineData(0.0, false, 0.0)]
        public void LifeExpectancyComesFromTheTableOrFromTheAnnualPercent(double annualPercent, bool zeroDecimalTest, double expected)
        {
            // 2.5% a year gives 100 / 2.5 = 40 years, and 7% gives 100 / 7 ≈ 14.2857. With
            // zeroDecimalTest, 7% gives 15 instead, and 0% gives 0.
            Assert.Equal(expected, Item.GetCorrectedLifeExpectancy(annualPercent, zeroDecimalTest), 4);
        }
    }
}
