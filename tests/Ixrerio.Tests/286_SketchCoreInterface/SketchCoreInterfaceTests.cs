/*
 * Tests take-off lists, roof-class parsing and unit display. Line builds a non-metric, linear-foot
 * item that also carries an extra "color" entry. The collate test traces how equal lines merge
 * before the list is written out as XML.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Xunit;

namespace Ixrerio.Tests
{
    public class SketchCoreInterfaceTests
    {
        private static TakeOffItem Line(string desc, double qty, bool labor = false)
        {
            // Every line is built the same way, so two lines with the same text and labor flag
            // differ only in quantity and LinIDs.
            var item = new TakeOffItem(false) { Desc = desc, Qty = qty, Unit = TakeOffItemUnit.LF, IsLabor = labor, LinIDs = "" };
            // The extra "color" entry is expected to be written as an attribute after the fixed
            // ones.
            item.Ext["color"] = "red";
            return item;
        }

        [Fact]
        public void TakeOffMergesDuplicateLinesAndWritesMaterialsBeforeLabor()
        {
            var items = new TakeOffItemCollection { Line("Install", 1, labor: true), Line("Trim & cap", 2), Line("Trim & cap", 3) };
            items[1].LinIDs = "4";
            items[2].LinIDs = "9";

            // Collate should merge the two "Trim & cap" lines: quantities 2 + 3 give 5, and LinIDs
            // "4" and "9" join as "4|9". The labor line stays apart.
            items.Collate();

            Assert.Equal(2, items.Count);
            Assert.Equal(5, items[1].Qty);
            Assert.Equal("4|9", items[1].LinIDs);
            // Materials are written before labor even though the labor line is first in the list,
            // and the '&' in the text is escaped as &amp;.
            Assert.Equal("<TAKEOFF><MATERIALS><MATERIAL desc='Trim &amp; cap' qty='5' unit='LF' code='' linIDs='4|9' laborDesc='' color='red' /></MATERIALS>"
                + "<LABOR_ITEMS><LABOR desc='Install' qty='1' unit='LF' code='' linIDs='' laborDesc='' color='red' /></LABOR_ITEMS></TAKEOFF>", items.ToString());
        }

        /// <summary>
        /// Only "1" to "3" count; "2" maps to ThreeTab, while "4" or non-numeric text gives false
        /// and None.
        /// </summary>
        [Theory]
        [InlineData("2", true, RoofClass.ThreeTab)]
        [InlineData("4", false, RoofClass.None)]
        [InlineData("x", false, RoofClass.None)]
        public void RoofClassAcceptsOnlyOneToThree(string value, bool valid, RoofClass expected)
        {
            Assert.Equal(valid, ItemDef2Constants.IsValidRoofClass(value, out RoofClass roofClass));
            Assert.Equal(expected, roofClass);
        }

        [Theory]
        [InlineData(TakeOffItemUnit.LF, "LM")]
        [InlineData(TakeOffItemUnit.SY, "M2")]
        [InlineData(TakeOffItemUnit.CY, "M3")]
        [InlineData(TakeOffItemUnit.EA, "EA")]
        public void MetricTakeOffShowsMetricUnits(TakeOffItemUnit unit, string shown)
        {
            // A metric item swaps LF, SY and CY for LM, M2 and M3 and leaves EA as it is; a
            // non-metric item shows the enum name.
            Assert.Equal(shown, new TakeOffItem(true) { Unit = unit }.UnitDisplay);
            Assert.Equal(unit.ToString(), new TakeOffItem(false) { Unit = unit }.UnitDisplay);
        }
    }
}
