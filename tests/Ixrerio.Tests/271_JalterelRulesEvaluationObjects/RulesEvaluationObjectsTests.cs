/*
 * Checks the objects that estimate rules query. InspectableFields counts estimate items by
 * category-selector pattern and by activity; InspectableGroup does the same over a group's items
 * and derives roof measures; and Diff reports which fields, recorded violations included, differ
 * from another instance or from default values. The Item helper builds items that differ only in
 * the fields a query looks at.
 */
using System.Collections.Generic;
using Jalterel.Rules.EvaluationObjects;
using Jalterel.Rules.EvaluationObjects.Enums;
using Xunit;

namespace Ixrerio.Tests
{
    public class RulesEvaluationObjectsTests
    {
        /// <summary>
        /// Every item gets unit SF, and activity defaults to +.
        /// </summary>
        private static InspectableItem Item(string category, string selector, string activity = "+", bool opable = false, bool labor = false)
            => new InspectableItem { Category = category, Selector = selector, Activity = activity, AreOverheadAndProfitApplicable = opable, HasLaborComponent = labor, Unit = "SF" };

        [Fact]
        public void EstimateRulesCountTheItemsThatMatchCatSelAndActivity()
        {
            var fields = new InspectableFields
            {
                EstimateItems =
                {
                    Item("DRY", "1/2", "+", opable: true),
                    Item("DRY", "1/2", "-", labor: true),
                    Item("PNT", "W", "+", opable: true, labor: true),
                    Item("FCC", "AV", "+"),
                }
            };

            // Comma-separated patterns may carry spaces; DRY* takes both DRY items and PNT* the
            // paint item, making 3.
            Assert.Equal(3, fields.GetItemCount("DRY*, PNT*"));
            // Of those, only DRY 1/2 + and PNT W + have activity +, giving 2.
            Assert.Equal(2, fields.GetItemCountWithActivity("DRY*,PNT*", "+"));
            Assert.False(fields.DoesItemExistWithActivity("FCC*", "-"));
            // * matches all four items, and two of them have overhead and profit applicable.
            Assert.Equal(2, fields.GetOpableItemCount("*"));
            Assert.Equal(1, fields.GetItemWithLaborComponentCount("DRY*"));
            Assert.True(fields.EstimateItems[0].UnitHasTag(UnitTags.SF));
        }

        [Fact]
        public void GroupRulesWorkOnTheGroupsItemsAndMeasures()
        {
            var group = new InspectableGroup { GroupItems = new List<InspectableItem> { Item("RFG", "300", "+"), Item("RFG", "FELT15", "-") }, RoofSquareFoot = 2000, RoofingFeltSquares = 2.5 };

            // Only FELT15 has activity -.
            Assert.Equal(1, group.GetItemCountByActivity("RFG*", "-"));
            // The exact pattern is the category and selector run together.
            Assert.True(group.DoesItemExist("RFG300"));
            Assert.Equal(2300.005, group.AllowedRoofWaste(15), 6);
            // 2.5 felt squares give an area of 250, that is 100 per square.
            Assert.Equal(250, group.RoofingFeltArea);
        }

        [Fact]
        public void ViolationsAndChangedValuesAreReportedByDiff()
        {
            var fields = new InspectableFields { MaxValue = 10, RuleRelatedString = "DRY" };
            // As the JSON below shows, violations are kept as key-and-number pairs: 1 from
            // SetViolation and 0 from RequireNote.
            fields.SetViolation(fields.ResourceStrings.GENERIC_INSP_VIOLATION_HELP);
            fields.RequireNote("NOTE_KEY");

            // MaxValue is equal on both sides, so it is left out.
            var diff = fields.Diff(new InspectableFields { MaxValue = 10 });

            Assert.Equal(new[] { "RuleRelatedString", "Violations" }, diff.Keys);
            Assert.Equal("[{\"Item1\":\"GENERIC_INSP_VIOLATION_HELP\",\"Item2\":1},{\"Item1\":\"NOTE_KEY\",\"Item2\":0}]", diff["Violations"]);
            // With no argument, every field that differs from its default is reported.
            Assert.Equal(new[] { "MaxValue", "RuleRelatedString" }, new InspectableFields { MaxValue = 0.5, RuleRelatedString = "x" }.Diff().Keys);
        }

        /// <summary>
        /// Matching ignores case; a pattern without * must equal category plus selector exactly;
        /// D*Y matches category DRY with no selector but not DR with AY; blank entries between
        /// commas are skipped; and an empty query matches nothing.
        /// </summary>
        [Theory]
        [InlineData("DRY*", "DRY", "WALL", 1)]
        [InlineData("DRY*", "DRY", "", 1)]
        [InlineData("dry*", "DRY", "WALL", 1)]
        [InlineData("D*Y", "DRY", "", 1)]
        [InlineData("D*Y", "DR", "AY", 0)]
        [InlineData("DRY", "DRY", "WALL", 0)]
        [InlineData("DRYWALLS", "DRY", "WALL", 0)]
        [InlineData(" , DRYWALL ,", "DRY", "WALL", 1)]
        [InlineData("", "DRY", "WALL", 0)]
        public void CatSelFiltersFollowTheWildcardRules(string query, string category, string selector, int expected)
        {
            var fields = new InspectableFields { EstimateItems = { Item(category, selector) } };
            Assert.Equal(expected, fields.GetItemCount(query));
        }

        [Fact]
        public void ActivityMustMatchExactly()
        {
            // Activity is compared exactly, case included, and * accepts any activity.
            var fields = new InspectableFields { EstimateItems = { Item("DRY", "1/2", "R&R") } };
            Assert.Equal(1, fields.GetItemCountWithActivity("DRY*", "R&R"));
            Assert.Equal(0, fields.GetItemCountWithActivity("DRY*", "r&r"));
            Assert.Equal(1, fields.GetItemCountWithActivity("DRY*", "*"));
        }
    }
}
