/*
 * Tests four DevExpress editor behaviours, each on objects it builds for itself, so no state is
 * shared between tests. A grid editor still posts a valid value after a post that threw, a measure
 * value reads back equal from its own string, a progress bar's percent caption is measured from
 * the minimum, and a multi-key lookup picks the row whose extra field matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Ixrerio.Tests
{
    public class GridEditorsMendsTests
    {
        public class Item
        {
            int qty;
            public int Qty
            {
                get { return qty; }
                // Rejecting negatives is what makes the first PostEditor call below throw; zero
                // and positive values are stored.
                set { if (value < 0) throw new ArgumentException("negative"); qty = value; }
            }
        }

        [Fact]
        public void AFailedPostStillLetsTheNextEditBeSaved()
        {
            var items = new List<Item> { new Item { Qty = 1 } };
            var grid = new GridControl { Size = new Size(400, 300) };
            var view = new GridView();
            grid.MainView = view;
            grid.DataSource = items;
            // The control is created and its layout computed before ShowEditor, because the test
            // then uses ActiveEditor without a null check.
            grid.CreateControl();
            view.LayoutChanged();
            view.FocusedColumn = view.Columns["Qty"];
            view.ShowEditor();

            view.ActiveEditor.Text = "-5";
            // "-5" reaches the setter and throws; the test then requires that "7" still posts and
            // lands in the item.
            Assert.ThrowsAny<Exception>(() => view.PostEditor());
            view.ActiveEditor.Text = "7";
            view.PostEditor();

            Assert.Equal(7, items[0].Qty);
        }

        [Fact]
        public void MeasureDataWithFractionsReadsBackFromItsString()
        {
            var saved = new SkMeasureData(2, 1.5, 0.25, 10.5, 0.5, 0.75);
            var read = new SkMeasureData();

            // FromString must report success and rebuild a value equal to the saved one,
            // fractional parts included.
            Assert.True(read.FromString(saved.ToString()));
            Assert.Equal(saved, read);
        }

        [Fact]
        public void PercentCaptionCountsFromTheMinimum()
        {
            var props = new PersistentProgressBar();
            props.Maximum = 150;
            props.Minimum = 50;
            props.ShowTitle = true;
            props.PercentView = true;
            var vi = (ProgressBarViewInfo)props.CreateViewInfo();
            // With the range 50 to 150 and value 100 the caption is (100 - 50) / (150 - 50) = 50%;
            // counting from zero would give about 67%.
            vi.EditValue = 100;
            vi.Calc(MouseButtons.None, Point.Empty, new Rectangle(0, 0, 200, 20));

            Assert.Equal("50%", vi.ProgressText);
        }

        [Fact]
        public void MultiKeyLookUpSkipsARowWithAnEmptyExtraField()
        {
            var table = new DataTable();
            table.Columns.Add("Key", typeof(int));
            table.Columns.Add("Sub", typeof(string));
            table.Columns.Add("Name", typeof(string));
            // Both rows have Key 1, but only the second has Sub "B", so the row with the null Sub
            // must not match the lookup below.
            table.Rows.Add(1, null, "Blank");
            table.Rows.Add(1, "B", "Bee");
            var lookUp = new PersistentLookUpEdit();
            lookUp.LookUpData.DataSource = table;
            lookUp.LookUpData.KeyField = "Key";
            lookUp.LookUpData.DisplayField = "Name";

            Assert.Equal("Bee", lookUp.GetDisplayValueByMultiplyKeyValues(1, new object[] { "B" }, new[] { "Sub" }));
        }
    }
}
