using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using Part = Ixrerio.Tests.GridViewTests.Part;

namespace Ixrerio.Tests
{
    // Issue 97's mends of the grid's data layer (156_DevExpress/src/Data), driven through a bound GridView.
    public class GridDataMends97Tests
    {
        static GridView Bind(object dataSource)
        {
            var grid = new GridControl { Size = new Size(400, 300), BindingContext = new BindingContext() };
            var view = new GridView();
            grid.MainView = view;
            grid.DataSource = dataSource;
            return view;
        }

        static List<Part> Parts(params string[] names)
        {
            return names.Select(n => new Part { Name = n, Qty = 1 }).ToList();
        }

        static string VisibleNames(GridView view)
        {
            var names = new List<string>();
            for (int i = 0; i < view.RowCount; i++)
                names.Add(((Part)view.GetRow(view.GetVisibleRowHandle(i))).Name);
            return string.Join(",", names);
        }

        [Fact]
        public void EditingASortedPlainListResortsTheEditedRow()
        {
            var view = Bind(Parts("Bolt", "Nut", "Axe"));
            view.Columns["Name"].SortOrder = ColumnSortOrder.Ascending;
            Assert.Equal("Axe,Bolt,Nut", VisibleNames(view));
            view.FocusedRowHandle = view.GetVisibleRowHandle(2);

            view.SetRowCellValue(view.GetVisibleRowHandle(0), view.Columns["Name"], "Zed");

            Assert.Equal("Bolt,Nut,Zed", VisibleNames(view));
        }

        [Fact]
        public void TheFilterPopupValuesOfATableIncludeItsDeletedRows()
        {
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add("Ann");
            table.Rows.Add("Bob");
            table.Rows.Add("Cy");
            table.AcceptChanges();
            var view = Bind(table);

            table.Rows[1].Delete();
            int handle = view.DataController.Columns.GetColumnHandle("Name");
            Assert.Equal(new object[] { "Ann", "Bob", "Cy" }, view.DataController.GetUniqueColumnValues(handle, -1, true));
        }
    }
}
