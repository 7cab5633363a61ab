/*
 * Checks that GridSearch moves the focused row of a DevExpress grid to the next case-insensitive
 * match and wraps around from the end. Also checks that SLGridUtils.ExcelExists detects an
 * Excel.Application key under the classes root.
 */
using System.Collections.Generic;
using System.Drawing;
using Core.UI.Extended;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Ixrerio.Tests
{
    public class GridSearchTests
    {
        public class Part
        {
            public string Name { get; set; }
        }

        [Fact]
        public void FindGoesToTheNextMatchingRowIgnoringCaseAndWrapsAtTheEnd()
        {
            var grid = new GridControl { Size = new Size(400, 300) };
            var view = new GridView();
            grid.MainView = view;
            grid.DataSource = new List<Part> { new Part { Name = "Bolt" }, new Part { Name = "Nut" }, new Part { Name = "Washer" } };

            using (var search = new GridSearch())
            {
                search.Initialize(view, Point.Empty);
                // "NUT" matches "Nut" at row handle 1 despite the difference in case.
                Assert.True(search.Search("NUT", true));
                Assert.Equal(1, view.FocusedRowHandle);
                // Focus is set on the last row, so the next match for "bolt" can only be reached
                // by wrapping to row 0.
                view.FocusedRowHandle = 2;
                Assert.True(search.Search("bolt", true));
                Assert.Equal(0, view.FocusedRowHandle);
                // A term found in no row returns false.
                Assert.False(search.Search("screw", true));
            }
        }

        [Fact]
        public void ExcelIsFoundByItsClassRegisteredUnderTheClassesRoot()
        {
            // As an Excel install registers it: HKEY_CLASSES_ROOT\Excel.Application.
            Assert.NotNull(Core.Sys.Registry.CreateSubKey(Core.Sys.RegistryRootEnum.ClassesRoot, "Excel.Application"));
            try
            {
                // Read in a lambda of its own, so SLGridUtils is initialized after the key exists.
                Assert.True(new System.Func<bool>(() => SLGridUtils.ExcelExists)());
            }
            finally
            {
                // The finally block removes the key even when the assertion fails, so later runs
                // start without it.
                Core.Sys.Registry.DeletePath(Core.Sys.RegistryRootEnum.ClassesRoot, "Excel.Application");
            }
        }
    }
}
