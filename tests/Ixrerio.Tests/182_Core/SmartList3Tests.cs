/*
 * Fills a SmartList3 through NewRow, AddRow and a final FillTable, with keys added out of order.
 * It then selects by key and expects exactly one row, the Bravo row, so selection matches on the
 * code value rather than on row position.
 */
using System.Data;
using Core.UI.WinForms;
using Xunit;

namespace Ixrerio.Tests
{
    public class SmartList3Tests
    {
        [Fact]
        public void ListFilledByTheCallerSelectsTheRowOfTheGivenKey()
        {
            using (var list = new SmartList3())
            {
                list.Initialize(null, SmartListIDEnum.StateNotSavedID, new[] {
                    new SmartListColumn("code", "Code", 60, true),
                    new SmartListColumn("name", "Name", 140, false) });
                // Keys go in as C, A, B, so row position and key order differ.
                foreach (var pair in new[] { new[] { "C", "Charlie" }, new[] { "A", "Alpha" }, new[] { "B", "Bravo" } })
                {
                    DataRow row = list.NewRow();
                    row["code"] = pair[0];
                    row["name"] = pair[1];
                    list.AddRow(row);
                }
                list.FillTable();

                list.SelectRows(new[] { "B" });

                DataRow[] selected = list.GetSelectedRows();
                Assert.Single(selected);
                Assert.Equal("Bravo", selected[0]["name"]);
            }
        }
    }
}
