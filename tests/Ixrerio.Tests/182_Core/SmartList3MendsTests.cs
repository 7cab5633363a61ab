/*
 * Checks two selection cases of SmartList3 lists built by Filled. SelectFirst on an Int32 key
 * column picks the first row added. SelectRows, given a first key that matches no row, still
 * selects the row of the key that does match, and only that row. Filled takes alternating key and
 * name values and fills the table after all rows are in.
 */
using System.Data;
using Core.UI.WinForms;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Ixrerio.Tests
{
    public class SmartList3MendsTests
    {
        [Fact]
        public void SelectFirstOnANumericKeySelectsTheFirstRow()
        {
            // Key 7 is added before key 3, so the expected Seven shows selection takes the first
            // row in insertion order, not the smallest key.
            using (var list = Filled(DataType.Int32, 7, "Seven", 3, "Three"))
            {
                list.SelectFirst();

                Assert.Equal("Seven", Assert.Single(list.GetSelectedRows())["name"]);
            }
        }

        [Fact]
        public void AnUnknownKeyBeforeAKnownOneSelectsOnlyTheKnownRow()
        {
            using (var list = Filled(DataType.String, "A", "Alpha", "B", "Bravo"))
            {
                // Multi-select is switched on so that Assert.Single would catch a second row being
                // selected.
                list.Grid.BehaviorFlags |= BehaviorOptionsFlags.MultiSelect;
                list.SelectRows(new[] { "Z", "B" });

                Assert.Equal("Bravo", Assert.Single(list.GetSelectedRows())["name"]);
            }
        }

        static SmartList3 Filled(DataType keyType, params object[] pairs)
        {
            var list = new SmartList3();
            list.Initialize(null, SmartListIDEnum.StateNotSavedID, new[] {
                new SmartListColumn("code", "Code", 60, keyType, true),
                new SmartListColumn("name", "Name", 140, false) });
            // pairs must have an even length: pairs[i] is the key and pairs[i + 1] the name.
            for (int i = 0; i < pairs.Length; i += 2)
            {
                DataRow row = list.NewRow();
                row["code"] = pairs[i];
                row["name"] = pairs[i + 1];
                list.AddRow(row);
            }
            list.FillTable();
            return list;
        }
    }
}
