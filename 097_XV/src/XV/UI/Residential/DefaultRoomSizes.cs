/*
 * Shows a read-only table of room sizes in a fixed dialog. The caller passes room-type rows
 * through Initialize, which builds the grid columns, adds one row per valid entry and then shades
 * the rows alternately. The COL_ constants tie together three things that must stay in step: the
 * order in which columns are added to the grid, the index into _columnWidths, and the cell index
 * written in AddRow. Rows with a null key, a null size array, or a size array without exactly four
 * entries are left out. Nothing can be edited or selected, and the only action is closing the
 * form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Core.UI;
using Core.Sys;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Global;
using Xceed.Grid;

namespace XV.UI.Residential {

    public class DefaultRoomSizes : FormBase {

        #region Constants

        /// <summary>
        /// Each constant is both a cell index in a data row and an index into _columnWidths. They
        /// match the order in which InitColumns adds the columns, so reordering one without the
        /// others puts values under the wrong header.
        /// </summary>
        private const int COL_ROOM_TYPE = 0;
        private const int COL_SMALL = 1;
        private const int COL_MEDIUM = 2;
        private const int COL_LARGE = 3;
        private const int COL_XLARGE = 4;

        #endregion

        #region Fields

        private int[]                                 _columnWidths = null;
        private ColumnManagerRow                      _cmRow = null;
        private Column                                _colRoomType = null;
        private Column                                _colSmall = null;
        private Column                                _colMedium = null;
        private Column                                _colLarge = null;
        private Column                                _colXLarge = null;
        /// <summary>
        /// Holds each room type paired with its four size strings, in small, medium, large,
        /// extra-large order. Initialize sets it and only InitRows reads it.
        /// </summary>
        private KeyValuePair<string, string[]>[]      _roomSizeData = null;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.Label _lblHeader;
        private Ixrerio.UI.Global.XWGrid _grdRoomSizeData;

        #endregion

        #region Constructor

        public DefaultRoomSizes() {
            InitializeComponent();
            LanguageReplacer.Replace(this);
            // Widths in pixels, indexed by the COL_ constants: 125 for the room type and 75 for
            // each size column, 425 in total inside the 440-pixel grid.
            _columnWidths = new int[5] { 125, 75, 75, 75, 75 };
        }

        #endregion

        #region Overridables

        /// <summary>
        /// Must be called after construction and before the form is shown, since the grid has no
        /// columns or rows until then.
        /// </summary>
        public void Initialize(KeyValuePair<string, string[]>[] roomSizeData) {
            _roomSizeData = roomSizeData;
            InitGrid();
        }

        #endregion

        #region Implementation

        private void InitGrid() {
            _grdRoomSizeData.RowSelectorPane.Visible = false;

            // Columns have to exist before InitRows writes cells by index. Colors are applied last
            // so that every added row gets shaded.
            InitColumns();
            InitRows();
            ResetColors();
        }

        private void InitColumns() {
            _cmRow = new ColumnManagerRow();

            _colRoomType = new Column("_colRoomType", typeof(string));
            _colRoomType.ReadOnly = true;
            _colRoomType.Title = XVRS.ROOM_TYPE;
            _colRoomType.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
            _colRoomType.Width = _columnWidths[COL_ROOM_TYPE];

            _colSmall = new Column("_colSmall", typeof(string));
            _colSmall.ReadOnly = true;
            _colSmall.Title = XVRS.SMALL;
            _colSmall.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            _colSmall.Width = _columnWidths[COL_SMALL];

            _colMedium = new Column("_colMedium", typeof(string));
            _colMedium.ReadOnly = true;
            _colMedium.Title = XVRS.MEDIUM;
            _colMedium.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            _colMedium.Width = _columnWidths[COL_MEDIUM];

            _colLarge = new Column("_colLarge", typeof(string));
            _colLarge.ReadOnly = true;
            _colLarge.Title = XVRS.LARGE;
            _colLarge.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            _colLarge.Width = _columnWidths[COL_LARGE];

            _colXLarge = new Column("_colXLarge", typeof(string));
            _colXLarge.ReadOnly = true;
            _colXLarge.Title = XVRS.EXTRA_LARGE;
            _colXLarge.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            _colXLarge.Width = _columnWidths[COL_XLARGE];

            // The column manager row is added as a fixed header, so the titles stay above the data
            // rows.
            _grdRoomSizeData.FixedHeaderRows.Add(_cmRow);

            _grdRoomSizeData.Columns.Add(_colRoomType);
            _grdRoomSizeData.Columns.Add(_colSmall);
            _grdRoomSizeData.Columns.Add(_colMedium);
            _grdRoomSizeData.Columns.Add(_colLarge);
            _grdRoomSizeData.Columns.Add(_colXLarge);
        }

        private void InitRows() {
            // Entries with a null room type or a null size array are skipped, so the grid may show
            // fewer rows than the array holds.
            foreach (var pair in _roomSizeData) {
                if ((pair.Key != null) && (pair.Value != null)) {
                    AddRow(pair.Key, pair.Value);
                }
            }
        }

        private void AddRow(string roomType, [NotNull] string[] sizeData) {
            // Only arrays of exactly four sizes are shown. Any other length drops the row quietly
            // instead of leaving cells blank or reading past the end of the array.
            if (sizeData.Length != 4) {
                return;
            }

            var small = sizeData[0];
            var medium = sizeData[1];
            var large = sizeData[2];
            var extraLarge = sizeData[3];

            var dataRow = _grdRoomSizeData.DataRows.AddNew();

            // Values are written between BeginEdit and EndEdit so the row is committed once, with
            // all five cells set.
            dataRow.BeginEdit();

            dataRow.Cells[COL_ROOM_TYPE].Value = roomType;
            dataRow.Cells[COL_SMALL].Value = small;
            dataRow.Cells[COL_MEDIUM].Value = medium;
            dataRow.Cells[COL_LARGE].Value = large;
            dataRow.Cells[COL_XLARGE].Value = extraLarge;

            dataRow.Visible = true;
            // Rows can't be selected, which together with the read-only columns keeps the table
            // display-only.
            dataRow.CanBeSelected = false;

            dataRow.EndEdit();
        }

        private void ResetColors() {
            // Even positions keep the grid's own back color and odd positions use the system
            // control color. For example, with three rows the first and third are plain and the
            // second is gray.
            var white = _grdRoomSizeData.BackColor;
            var gray = Color.FromKnownColor(KnownColor.Control);

            // Shading follows the sorted display order rather than insertion order, so the stripes
            // alternate as the user sees them.
            var sortedRows = _grdRoomSizeData.GetSortedDataRows(false);
            int count = sortedRows.Count;
            for (int i = 0; i < count; ++i) {
                var dataRow = sortedRows[i];
                dataRow.BackColor = (i % 2 == 0) ? white : gray;
            }
        }

        private void _btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        #endregion

        #region Clean Up

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Code generated by Visual Studio

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultRoomSizes));
            this._lblHeader = new System.Windows.Forms.Label();
            this._grdRoomSizeData = new Ixrerio.UI.Global.XWGrid();
            this._btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._grdRoomSizeData)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblHeader
            // 
            this._lblHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblHeader.Location = new System.Drawing.Point(12, 9);
            this._lblHeader.Name = "_lblHeader";
            this._lblHeader.Size = new System.Drawing.Size(440, 69);
            this._lblHeader.TabIndex = 0;
            this._lblHeader.Text = resources.GetString("_lblHeader.Text");
            // 
            // _grdRoomSizeData
            // 
            this._grdRoomSizeData.ControlAEnabled = false;
            this._grdRoomSizeData.DragGroup = null;
            this._grdRoomSizeData.DragRow = null;
            this._grdRoomSizeData.ExtraRow = null;
            this._grdRoomSizeData.Location = new System.Drawing.Point(12, 80);
            this._grdRoomSizeData.Name = "_grdRoomSizeData";
            this._grdRoomSizeData.Size = new System.Drawing.Size(440, 180);
            this._grdRoomSizeData.TabIndex = 0;
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.Location = new System.Drawing.Point(377, 273);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 23);
            this._btnClose.TabIndex = 1;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
            // 
            // DefaultRoomSizes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 308);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._lblHeader);
            this.Controls.Add(this._grdRoomSizeData);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultRoomSizes";
            this.Text = "Room Size Information";
            ((System.ComponentModel.ISupportInitialize)(this._grdRoomSizeData)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
