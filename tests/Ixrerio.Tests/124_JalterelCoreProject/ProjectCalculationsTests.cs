/*
 * Checks the unit and price arithmetic of the project core. It covers inch lengths formatted as
 * feet, inches and fractions, and typed lengths parsed back to inches. It also covers metric text
 * stored as sketch coordinates and printed again, factored labour split back into base and markup,
 * and quantity conversion between unit codes. Each test builds its own converter or values, so no
 * state passes between them.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Calculations;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjectCalculationsTests
    {
        /// <summary>
        /// Traced rows: 41.5 is 3 feet and 5.5 inches, and 0.01 rounds to zero at sixteenths. Under
        /// quarter rounding 10.3 becomes 10 1/4 and 10.9 becomes 11, and under foot rounding 18
        /// inches, a foot and a half, goes up to 2'. Whole feet print with no inch part, and a
        /// minus sign leads the whole string.
        /// </summary>
        [Theory]
        [InlineData(41.5, InchRoundingEnum.Sixteenth, ConvertFormat.FtInch, "3' 5 1/2\"")]
        [InlineData(41.5, InchRoundingEnum.Sixteenth, ConvertFormat.Inches, "41 1/2\"")]
        [InlineData(12.0, InchRoundingEnum.Sixteenth, ConvertFormat.FtInch, "1'")]
        [InlineData(-13.0, InchRoundingEnum.Sixteenth, ConvertFormat.FtInch, "-1' 1\"")]
        [InlineData(0.01, InchRoundingEnum.Sixteenth, ConvertFormat.FtInch, "0\"")]
        [InlineData(10.3, InchRoundingEnum.Quarter, ConvertFormat.FtInch, "10 1/4\"")]
        [InlineData(10.9, InchRoundingEnum.Quarter, ConvertFormat.FtInch, "11\"")]
        [InlineData(18.0, InchRoundingEnum.Foot, ConvertFormat.FtInch, "2'")]
        public void LengthsPrintAsFeetInchesAndRoundedFractions(double inches, InchRoundingEnum rounding, ConvertFormat format, string expected)
        {
            Assert.Equal(expected, UnitConvert.MakeEnglishString(inches, format, SketchDimensionUnit.Inch, rounding));
        }

        /// <summary>
        /// A bare number, whole or decimal, is read as feet, so 5 gives 60 and 2.5 gives 30. A
        /// whole number with a fraction and no mark is read as inches, so 5 1/2 gives 5.5. An
        /// improper fraction alone and plain words are refused.
        /// </summary>
        [Theory]
        [InlineData("5", 60.0)]
        [InlineData("5'6\"", 66.0)]
        [InlineData("6 1/2'", 78.0)]
        [InlineData("5 1/2", 5.5)]
        [InlineData("3.5\"", 3.5)]
        [InlineData("2.5", 30.0)]
        [InlineData("-1'", -12.0)]
        [InlineData("3/2", null)]
        [InlineData("abc", null)]
        public void TypedLengthsParseToInches(string text, double? expectedInches)
        {
            var convert = new UnitConvert { ConvertUnits = SketchDimensionUnit.Inch, Rounding = InchRoundingEnum.Sixteenth };
            double inches = 0;

            // MakeUnit reports success through its return value and writes the length into the ref
            // argument.
            bool parsed = convert.MakeUnit(text, ref inches);

            Assert.Equal(expectedInches.HasValue, parsed);
            if (parsed)
                Assert.Equal(expectedInches.Value, inches, 9);
        }

        [Fact]
        public void MetricTextRoundsAndStoresAsSketchCoordinates()
        {
            var convert = new UnitConvert(true);
            double coordinates = 0;

            // The stored 6250 matches 1.25 m rather than 1.254 m, since the centimetre test below
            // stores 125 cm as the same 6250; the text is rounded before it is scaled.
            Assert.True(convert.MakeMetricUnit("1.254 m", ref coordinates));
            Assert.Equal(6250.0, coordinates, 6);
            // With no format argument the value prints in metres to two decimals; the same
            // coordinates print as 125.00 in centimetres.
            Assert.Equal("1.25 m", convert.MakeMetricString(coordinates));
            Assert.Equal("125.00 cm", convert.MakeMetricString(coordinates, ConvertFormat.Centimeters));
            // A number with two decimal points is refused.
            Assert.False(convert.MakeMetricUnit("1.2.5", ref coordinates));
        }

        [Fact]
        public void MetricTextInCentimetreFormatIsReadAsCentimetres()
        {
            // With Format set to centimetres, a bare number is taken as centimetres, so 125 lands
            // on the same coordinates as 1.25 m.
            var convert = new UnitConvert(true) { Format = ConvertFormat.Centimeters };
            double coordinates = 0;

            Assert.True(convert.MakeMetricUnit("125", ref coordinates));
            Assert.Equal(6250.0, coordinates, 6);
            Assert.Equal("125.00 cm", convert.MakeMetricString(coordinates, ConvertFormat.Centimeters));
        }

        /// <summary>
        /// Worked rows: 19.99 times 1.07 rounds to 21.39 and 3.33 times 1.07 to 3.56, but the
        /// markup ends at 3.57 so the total meets the rounded target. 31.11 and 2.71 give 33.29 and
        /// 2.90, and the markup is taken down to 2.89. With no markup the base itself moves, from
        /// 33.29 to 33.28.
        /// </summary>
        [Theory]
        [InlineData(19.99, 3.33, 21.39, 3.57)]
        [InlineData(31.11, 2.71, 33.29, 2.89)]
        [InlineData(31.11, 0.0, 33.28, 0.0)]
        public void FactoredLaborKeepsTheFactoredPriceByNudgingMarkupThenBase(double labBase, double labMarkup, double expectedBase, double expectedMarkup)
        {
            const double factor = 1.07, burdenRate = 0.117, workersCompPercent = 9.3;
            // The target is the factored total of base, markup and burden, rounded to cents;
            // burden is recomputed from the new base afterwards, so it moves with the base.
            double target = Jalterel.Core.Calculations.SysMath.Round(
                (labBase + labMarkup + Jalterel.Core.Pricelist.Calculations.Calculate.CmpLabBrd(labBase, burdenRate, WorkersCompType.Percent, workersCompPercent, 0, 0, 0)) * factor, 2);

            // FactorLabCmp rewrites both amounts in place through its ref arguments.
            Adjust.FactorLabCmp(factor, ref labBase, ref labMarkup, burdenRate, WorkersCompType.Percent, workersCompPercent, 0, 0, 0);

            Assert.Equal(expectedBase, labBase, 6);
            Assert.Equal(expectedMarkup, labMarkup, 6);
            double burden = Jalterel.Core.Pricelist.Calculations.Calculate.CmpLabBrd(labBase, burdenRate, WorkersCompType.Percent, workersCompPercent, 0, 0, 0);
            Assert.Equal(target, labBase + labMarkup + burden, 6);
        }

        /// <summary>
        /// The cases that end before the estimate's unit tags are read: a unit of another kind is
        /// refused, an unknown target unit or a zero quantity lets everything pass unchanged.
        /// </summary>
        [Theory]
        [InlineData("SF", "LF", 3.0, false)]
        [InlineData("EA", "SF", 3.0, false)]
        [InlineData("HR", "SY", 3.0, false)]
        [InlineData("LM", "M2", 3.0, false)]
        [InlineData("XX", "SF", 3.0, false)]
        [InlineData("SF", "XX", 3.0, true)]
        [InlineData("SF", "SF", 3.0, true)]
        [InlineData("SF", "SY", 0.0, true)]
        public void QuantitiesConvertOnlyBetweenUnitsOfOneKind(string from, string to, double qty, bool expected)
        {
            double converted = qty;

            Assert.Equal(expected, ItemQuantityConverter.TryConvertToUnit(from, to, null, ref converted));
            // The quantity is left as it was in every row, including the rows that return true.
            Assert.Equal(qty, converted);
        }
    }
}
