/*
 * Tests a GridView bound to a list of Part objects or to a DataTable: columns, focus, sorting,
 * grouping, selection, summaries, filtering and cell editing. Bind gives each test a fresh grid
 * and view, so no state is shared between tests. VisibleNames reads rows in visible order, so it
 * reflects the current sort. The editing tests create the control and compute the layout before
 * opening an editor.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Ixrerio.Tests
{
    public class GridViewTests
    {
        /// <summary>
        /// Columns are made from the three public properties in declaration order, as the first
        /// test asserts.
        /// </summary>
        public class Part
        {
            public string Name { get; set; }
            public int Qty { get; set; }
            public decimal Price { get; set; }
        }

        static List<Part> Parts()
        {
            // Qty 3 appears twice, so grouping by Qty gives two groups; the prices sum to 1.5 +
            // 0.2 + 25 = 26.7.
            return new List<Part> {
                new Part { Name = "Bolt", Qty = 3, Price = 1.5m },
                new Part { Name = "Nut", Qty = 10, Price = 0.2m },
                new Part { Name = "Axe", Qty = 3, Price = 25m },
            };
        }

        /// <summary>
        /// The control is not created here; tests that open an editor call CreateControl
        /// themselves.
        /// </summary>
        static GridView Bind(object dataSource)
        {
            var grid = new GridControl { Size = new Size(400, 300) };
            var view = new GridView();
            grid.MainView = view;
            grid.DataSource = dataSource;
            return view;
        }

        static string VisibleNames(GridView view)
        {
            var names = new List<string>();
            // RowCount counts visible rows, and each visible index is turned into a row handle
            // first; the cast to Part assumes no group rows.
            for (int i = 0; i < view.RowCount; i++)
                names.Add(((Part)view.GetRow(view.GetVisibleRowHandle(i))).Name);
            return string.Join(",", names);
        }

        [Fact]
        public void BoundListShowsItsRowsAndFieldsAndFollowsTheFocusedRow()
        {
            var parts = Parts();
            var view = Bind(parts);
            int changes = 0;
            // Only the explicit move to handle 2 may raise FocusedRowChanged, since exactly one
            // change is expected.
            view.FocusedRowChanged += (s, e) => changes++;

            Assert.Equal(3, view.RowCount);
            Assert.Equal(new[] { "Name", "Qty", "Price" }, new[] { view.Columns[0].FieldName, view.Columns[1].FieldName, view.Columns[2].FieldName });
            Assert.Equal(0, view.FocusedRowHandle);
            view.FocusedRowHandle = 2;
            Assert.Same(parts[2], view.GetFocusedRow());
            // Unsorted, handle 1 is the second list item, Nut, whose Qty is 10.
            Assert.Equal(10, view.GetRowCellValue(1, view.Columns["Qty"]));
            Assert.Equal(1, changes);
        }

        [Fact]
        public void SortingAColumnOrdersTheVisibleRows()
        {
            var view = Bind(Parts());
            view.Columns["Name"].SortOrder = ColumnSortOrder.Ascending;
            Assert.Equal("Axe,Bolt,Nut", VisibleNames(view));
            view.Columns["Name"].SortOrder = ColumnSortOrder.Descending;
            Assert.Equal("Nut,Bolt,Axe", VisibleNames(view));
        }

        [Fact]
        public void EditingASortedPlainListResortsTheEditedRow()
        {
            var view = Bind(Parts());
            // As on a form: the grid's list gets a CurrencyManager.
            view.GridControl.BindingContext = new BindingContext();
            view.Columns["Name"].SortOrder = ColumnSortOrder.Ascending;
            // Focus sits on Nut, so the edited row (Axe at visible index 0) is not the focused
            // one.
            view.FocusedRowHandle = view.GetVisibleRowHandle(2);

            view.SetRowCellValue(view.GetVisibleRowHandle(0), view.Columns["Name"], "Zed");

            // Axe renamed "Zed" has to move from the first visible position to the last.
            Assert.Equal("Bolt,Nut,Zed", VisibleNames(view));
        }

        [Fact]
        public void GroupingAColumnMakesOneGroupRowPerValue()
        {
            var view = Bind(Parts());
            // Qty 3 (Bolt, Axe) and Qty 10 (Nut) make two collapsed group rows; expanding them
            // gives 2 + 3 = 5 rows. The grouped column leaves the visible columns, hence
            // VisibleIndex -1.
            view.Columns["Qty"].GroupIndex = 0;

            Assert.Equal(2, view.RowCount);
            int first = view.GetVisibleRowHandle(0);
            Assert.True(view.IsGroupRow(first));
            Assert.Equal("Qty: 3 ", view.GetRowGroupDisplayText(first));
            Assert.Equal(2, view.GetChildRowCount(first));
            Assert.Equal(-1, view.Columns["Qty"].VisibleIndex);

            view.ExpandAllGroups();
            Assert.Equal(5, view.RowCount);
        }

        [Fact]
        public void SelectRangeSelectsBothEndsInEitherOrderOnlyInMultiSelect()
        {
            var view = Bind(Parts());
            // Without MultiSelect only the focused row ends up selected, whatever range is asked
            // for.
            view.SelectRange(2, 0);
            Assert.Equal(1, view.SelectedRowsCount);
            Assert.Equal(new[] { view.FocusedRowHandle }, view.GetSelectedRows());

            view.BehaviorOptions |= BehaviorOptionsFlags.MultiSelect;
            // With MultiSelect a reversed range 2..0 selects all three rows, and 1..2 leaves row 0
            // out.
            view.SelectRange(2, 0);
            Assert.Equal(3, view.SelectedRowsCount);
            view.ClearSelection();
            view.SelectRange(1, 2);
            Assert.False(view.IsRowSelected(0));
            Assert.True(view.IsRowSelected(1) && view.IsRowSelected(2));
        }

        [Fact]
        public void ColumnSummaryTotalsTheColumn()
        {
            var view = Bind(Parts());
            var price = view.Columns["Price"];
            // Sum gives 26.7; switching to Count changes the text to "3", one for each row.
            price.SummaryItem.SummaryType = SummaryItemType.Sum;
            Assert.Equal(26.7m, price.SummaryItem.SummaryValue);
            price.SummaryItem.SummaryType = SummaryItemType.Count;
            Assert.Equal("3", price.SummaryText);
        }

        [Fact]
        public void ValueFilterOnATableKeepsMatchingRowsAndClearsAgain()
        {
            var table = new DataTable();
            table.Columns.Add("Code", typeof(string));
            table.Columns.Add("Amount", typeof(double));
            table.Rows.Add("A", 2.0);
            table.Rows.Add("B", 1.0);
            table.Rows.Add("A", 5.0);
            var view = Bind(table);

            // The value filter becomes the RowFilter expression shown; two of the three rows have
            // Code "A".
            view.Columns["Code"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, "A", "");
            Assert.Equal("[Code] = 'A'", view.RowFilter);
            Assert.Equal(2, view.RowCount);

            view.ClearColumnsFilter();
            Assert.Equal(3, view.RowCount);
        }

        [Fact]
        public void TheFilterPopupValuesOfATableIncludeItsDeletedRows()
        {
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add("Ann");
            table.Rows.Add("Bob");
            table.Rows.Add("Cy");
            // AcceptChanges marks the rows unchanged, so Delete below marks Bob as deleted instead
            // of removing the row, as it would for a newly added row.
            table.AcceptChanges();
            var view = Bind(table);

            table.Rows[1].Delete();
            int handle = view.DataController.Columns.GetColumnHandle("Name");
            Assert.Equal(new object[] { "Ann", "Bob", "Cy" }, view.DataController.GetUniqueColumnValues(handle, -1, true));
        }

        [Fact]
        public void EditingACellWritesTheConvertedValueToTheRow()
        {
            var parts = Parts();
            var view = Bind(parts);
            view.GridControl.CreateControl();
            view.LayoutChanged();
            view.FocusedRowHandle = 1;
            view.FocusedColumn = view.Columns["Qty"];
            view.ShowEditor();
            Assert.True(view.IsEditing);

            // The text "42" is converted to the int property and written to Nut when CloseEditor
            // ends the edit.
            view.ActiveEditor.Text = "42";
            view.CloseEditor();
            Assert.False(view.IsEditing);
            Assert.Equal(42, parts[1].Qty);
        }
    }
}
