/*
 * Drives SktUnitConvert both ways between dimension text and sketch units. It checks the
 * attach-point lookup for roof squares in both measuring systems and the attach-type tag lookup.
 * It also compares the deck defaults SetAllDefaults gives with no profile and with "5R".
 */
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Convert;
using Sketch.Interface.Extras;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Interface: dimension entry (feet/inch and metric strings to and from sketch units,
    // 127 a inch, 5000 a meter), the V1-to-V3 attach-point conversion tables, and the option defaults.
    public class SketchInterfaceTests
    {
        /// <summary>
        /// Parses with the non-metric converter, fails the test if MakeUnit returns false, and
        /// returns the units it wrote through ref.
        /// </summary>
        static double Parse(string text)
        {
            double units = 0;
            Assert.True(new SktUnitConvert(false).MakeUnit(text, ref units));
            return units;
        }

        [Fact]
        public void FeetAndInchesBecomeSketchUnits()
        {
            // 10' 6" is 10.5 feet, or 126 inches, so 126 × 127 = 16002 units.
            Assert.Equal(10.5 * 12 * 127, Parse("10' 6\""));
        }

        [Fact]
        public void InchFractionParsesAndFormatsBack()
        {
            // 6 1/2 inches is 6.5 × 127 = 825.5 units, and formatting that value gives the same
            // text back.
            Assert.Equal(6.5 * 127, Parse("6 1/2\""));
            Assert.Equal("6 1/2\"", new SktUnitConvert(false).MakeEnglishString(6.5 * 127));
        }

        [Fact]
        public void LoneNumberIsTakenAsFeet()
        {
            // With no foot or inch mark, 10 is read as feet: 120 inches, or 15240 units.
            Assert.Equal(10 * 12 * 127, Parse("10"));
        }

        [Fact]
        public void TextIsNotADimension()
        {
            double units = 0;
            // Only the false result is checked; the units value after a failed parse is not.
            Assert.False(new SktUnitConvert(false).MakeUnit("abc", ref units));
        }

        [Fact]
        public void MetricStringIsInMetersWithTwoDecimals()
        {
            // 12500 units at 5000 a meter is 2.5, written with two decimals and a space before
            // "m".
            Assert.Equal("2.50 m", new SktUnitConvert(true).MakeMetricString(2.5 * 5000));
        }

        [Fact]
        public void RoofSquaresAttachPointUsesTheUnitCodeOfTheSystem()
        {
            var imperial = new AttachPtDef();
            // The last argument picks the unit code: non-metric gives SQ and metric gives M2 for
            // the same roof squares entry.
            Assert.True(imperial.Lookup("Roof", "squares", false));
            Assert.Equal(SKT_ATTACH_TYPE.APTYPE_SQUARES, imperial._atype);
            Assert.Equal("SQ", imperial._dimType);

            var metric = new AttachPtDef();
            Assert.True(metric.Lookup("Roof", "squares", true));
            Assert.Equal("M2", metric._dimType);
        }

        [Fact]
        public void AttachTypeTagValueIsEmptyForATypeOutsideTheTable()
        {
            Assert.Equal("RB", AttachTypeDef.LookupNewTagValue(SKT_ATTACH_TYPE.APTYPE_BLOCK));
            // APTYPE_SHAPE is expected to have no tag entry, so the result is an empty string
            // rather than null.
            Assert.Equal("", AttachTypeDef.LookupNewTagValue(SKT_ATTACH_TYPE.APTYPE_SHAPE));
        }

        [Fact]
        public void Profile5RGetsItsOwnDeckDefaults()
        {
            var general = new SketchAllOpts();
            general.SetAllDefaults(null, null, "", false);
            var profile = new SketchAllOpts();
            profile.SetAllDefaults(null, null, "5R", false);

            Assert.Equal(FloorConstructionID.FLC_FRAMED, general.DeckOpts.DeckConstruction);
            // 635 units is 5 inches at 127 a inch; the "5R" profile's 508 is 4 inches, and it
            // switches to cast beam with no end-board framing.
            Assert.Equal(635d, general.DeckOpts.RailingBalusterSpacing);
            Assert.Equal(FloorConstructionID.FLC_CASTBEAM, profile.DeckOpts.DeckConstruction);
            Assert.Equal(508d, profile.DeckOpts.RailingBalusterSpacing);
            Assert.Equal(DeckEndBoardFraming.None, profile.DeckOpts.DeckEndBoardFraming);
        }
    }
}
