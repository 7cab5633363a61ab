#region Using Directives
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Core.Sys;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.UI.Low;
#endregion

namespace Ixrerio.UI.WorkOrder
{
    #region Percent Row

    /// <summary>
    /// Object that holds the data for the rows.
    /// </summary>
    public class CatPercentRow
    {
        #region Private Fields
        private bool _checked;
        private string _code;
        private string _desc;
        private double _percent;
        #endregion

        #region Constructor
        public CatPercentRow(bool isChecked, string code, string desc, double percent)
        {
            _checked = isChecked;
            _code = code;
            _desc = desc;
            _percent = percent;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Whether the row is checked or not ("included").
        /// </summary>
        public bool Checked
        {
            get { return _checked; }
            set 
            { 
                // Checking a row with no positive percent gives it 100, or 0 while
                // AllowZeroPercent is set (blank work order mode); unchecking always forces the
                // percent to 0. A row that is checked and has a positive percent keeps its value.
                if (value && _percent <= 0)
                {
                    // Occurs when percent of category is not set.

                    // Can only be one of two numbers, 100 or 0.
                    _percent = AllowZeroPercent ? 0 : 100;
                }
                else if (!value)
                    _percent = 0;

                _checked = value; 
            }
        }

        /// <summary>
        /// Gets or sets the category code of this row.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Gets or sets the category description of this row.
        /// </summary>
        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        /// <summary>
        /// Gets or sets the percentage for this row.
        /// </summary>
        public double Percent
        {
            get { return _percent; }
            set { _percent = value; }
        }

        /// <summary>
        /// Gets or sets whether a zero percent should set the checkbox.
        /// This is set to TRUE when the grid is in blank work order mode.
        /// </summary>
        public static bool AllowZeroPercent { get; set; }
        #endregion
    }
    #endregion

    #region Grid

    public partial class CatPercentGrid : Xm8UserControl
    {
        #region Private Fields
        private List<CatPercentRow> _catPercentData;
        private bool _blankMode;
        #endregion

        #region Constructor
        public CatPercentGrid()
        {
            // Init gui.
            InitializeComponent();
        }
        #endregion

        public override void Initialize(Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            base.Initialize(xm8State);

            _colCheck.Caption = Ixrerio.Data.Res.RS.WO_UI_COL_CHECK;
            _colCode.Caption = Ixrerio.Data.Res.RS.WO_UI_COL_CODE;
            _colDesc.Caption = Ixrerio.Data.Res.RS.WO_UI_COL_DESC;

            // The grid is bound to this one list instance, and LoadCats clears and refills it in
            // place, so this binding must not be replaced.
            _catPercentData = new List<CatPercentRow>();
            _grid.DataSource = _catPercentData;
        }

        #region Dispose

        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Unhooks the validation handler before the view is disposed. The disposed flag
                // makes a second call do nothing but reach the base class.
                if (disposing &&_gridView != null)
                {
                    _gridView.ValidatingEditor -= new ValidatingEditorEventHandler(_gridView_ValidatingEditor);
                    _gridView.Dispose();
                    _gridView = null;
                }

                disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets or sets the read only state of the grid.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly
        {
            set
            {
                if (value)
                {
                    _gridView.BehaviorOptions &= ~BehaviorOptionsFlags.Editable;

                    _grid.Styles["Row"].BackColor = SystemColors.ControlLight;
                    _grid.Styles["Empty"].BackColor = SystemColors.ControlLight;

                    // The focused cell takes the focused-row colours so that no single cell looks
                    // editable while the grid is read-only.
                    _grid.Styles["FocusedCell"].BackColor = _grid.Styles["FocusedRow"].BackColor;
                    _grid.Styles["FocusedCell"].ForeColor = _grid.Styles["FocusedRow"].ForeColor;
                    _textEdit.Properties.Style.BackColor = SystemColors.ControlLight;
                    _checkEdit.Properties.Style.BackColor = SystemColors.ControlLight;

                    _grid.Styles["FocusedCell"].DrawFocusRect = false;

                    _checkEdit.Properties.Style.DrawFocusRect = false;
                    _textEdit.Properties.Style.DrawFocusRect = false;
                }
                else
                {
                    _gridView.BehaviorOptions |= BehaviorOptionsFlags.Editable;

                    _grid.Styles["Row"].BackColor = SystemColors.Window;
                    _grid.Styles["Empty"].BackColor = SystemColors.Window;

                    _grid.Styles["FocusedCell"].BackColor = SystemColors.Window;
                    _grid.Styles["FocusedCell"].ForeColor = _grid.Styles["Row"].ForeColor;
                    _textEdit.Properties.Style.BackColor = SystemColors.Window;
                    _checkEdit.Properties.Style.BackColor = SystemColors.Window;

                    _grid.Styles["FocusedCell"].DrawFocusRect = true;

                    _checkEdit.Properties.Style.DrawFocusRect = true;
                    _textEdit.Properties.Style.DrawFocusRect = true;
                }
            }
        }

        /// <summary>
        /// Return's whether or not a change has been made in the grid.
        /// </summary>
        public bool Changed { get; private set; }

        /// <summary>
        /// Gets the selected rows in the grid.
        /// </summary>
        public CatPercentRow[] SelectedRows
        {
            get
            {
                int[] selectedHandles = _gridView.GetSelectedRows();

                if (selectedHandles != null && selectedHandles.Length > 0)
                {
                    CatPercentRow[] rows = new CatPercentRow[selectedHandles.Length];
                    // Filled up to SelectedRowsCount, which is assumed to equal the number of
                    // handles returned. The result is null, not an empty array, when nothing is
                    // selected.
                    for (int i = 0; i < _gridView.SelectedRowsCount; i++)
                        rows[i] = (CatPercentRow)_gridView.GetRow(selectedHandles[i]);

                    return rows;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Get all of the rows in the grid.
        /// </summary>
        public CatPercentRow[] AllRows
        {
            get
            {
                // Returns a copy, so callers can change the row objects but not the list itself.
                // The result is null when the list is empty, so callers must test for null.
                if (_catPercentData != null && _catPercentData.Count > 0)
                    return _catPercentData.ToArray();
                else
                    return null;
            }
        }

        /// <summary>
        /// Is this grid in Blank Work Order Mode?
        /// </summary>
        public bool BlankWorkOrderMode
        {
            get { return _blankMode; }
            set { SetBlankMode(value); }
        }

        /// <summary>
        /// Sets the read only mode.
        /// </summary>
        /// <param name="readOnly"></param>
        public void SetReadOnly(bool readOnly)
        {
            // The checkbox editor is disabled on its own, since the ReadOnly setter only removes
            // the grid's Editable option and changes colours.
            _checkEdit.Properties.Enabled = !readOnly;
            ReadOnly = readOnly;
        }

        /// <summary>
        /// Change the blank mode of this grid.
        /// </summary>
        /// <param name="blankMode"></param>
        private void SetBlankMode(bool blankMode)
        {
            _blankMode = blankMode;

            // Hide %
            if (blankMode)
                _colPercent.VisibleIndex = -1;
            else // Show % - make sure it comes after the description column.
                _colPercent.VisibleIndex = _colDesc.VisibleIndex + 1;
        }

        /// <summary>
        /// Set the grid to be in a Zero Percent state.
        /// </summary>
        /// <param name="blank"></param>
        public void SetZeroPercent(bool blank)
        {
            // The mode has to be set before the rows are updated so that the percent column is
            // hidden or shown to match, and AllowZeroPercent is static, so it changes the setting
            // for every CatPercentRow.
            BlankWorkOrderMode = blank;
            CatPercentRow.AllowZeroPercent = blank;

            // Set all zero percents.
            CatPercentRow[] rows = this.AllRows;
            if (rows != null && rows.Length > 0)
            {
                foreach (CatPercentRow row in rows)
                    // NOTE: Checked will always be seen as checked. We want to
                    // preserve the not-checked status if it exists already.
                    // If blank is false.
                    row.Percent = !blank && row.Checked ? 100 : 0;
            }

            _grid.RefreshDataSource();
        }

        public void ApplyDefaults(bool applyToSelected, bool useDefaults, WorkOrderCatsDoc defaultCats, double percentage)
        {
            // Start
            CatPercentRow[] rows;

            // Get rows to use.
            if (applyToSelected)
                rows = this.SelectedRows;
            else
                rows = this.AllRows;

            WorkOrderCatDoc cat = null;

            // Apply changes.
            if (rows != null && rows.Length > 0)
            {
                foreach (CatPercentRow row in rows)
                {
                    if (useDefaults && defaultCats != null)
                    {
                        // Defaults are matched by the stored category code, so the display code is
                        // translated back first. A category with no default gets 100.
                        if (defaultCats.Get(
                            Xm8State.Translator.CatCodeFromDisplay(row.Code), out cat))
                        {
                            row.Percent = cat.Percent;
                        }
                        else
                        {
                            // This will never happen b/c the Defaults doc is
                            // made from the grid itself. The grid is made from
                            // the CatALL seed data, so the category always
                            // exists.

                            // Default to 100% (easy solution).

                            row.Percent = 100;
                        }
                    }
                    else
                        row.Percent = percentage;
                }

                // Update grid.
                _grid.RefreshDataSource();
            }
        }
        #endregion

        #region Load / Save
        /// <summary>
        /// Load the categories into the grid into a new list.
        /// </summary>
        /// <param name="catsDoc"></param>
        public void LoadCats(WorkOrderCatsDoc catsDoc)
        {
            _catPercentData.Clear();

            foreach (WorkOrderCatDoc cat in catsDoc)
            {
                // A row starts checked if it has a positive percent or is flagged Blank, which
                // keeps a blank 0% category included. Codes and descriptions are shown in display
                // form and turned back with CatCodeFromDisplay when saving.
                _catPercentData.Add(new CatPercentRow(
                    cat.Percent > 0 || cat.Blank,
                    Xm8State.Translator.CatCodeToDisplay(cat.Code),
                    Xm8State.Translator.CatDescToDisplay(cat.Code, cat.Desc),
                    cat.Percent
                    ));
            }

            _grid.RefreshDataSource();
            // Loading new data is not a user edit, so the change flag is reset here and again
            // after Save.
            Changed = false;
        }

        /// <summary>
        /// Save the grid cells to the appropriate doc's object.
        /// </summary>
        /// <param name="catsDocToSaveTo"></param>
        /// <param name="removeDefaulted"></param>
        public void Save(WorkOrderCatsDoc catsDocToSaveTo, bool removeDefaulted)
        {
            // Cats: only update percent and blank.
            WorkOrderCatDoc cat = null;
            foreach (CatPercentRow row in _catPercentData)
            {
                if (catsDocToSaveTo.Get(
                    Xm8State.Translator.CatCodeFromDisplay(row.Code),
                    out cat))
                {
                    // A row at exactly 100 is treated as defaulted and its category is taken out
                    // of the doc, so its blank flag is never written. Rows whose code is not found
                    // in the doc are skipped.
                    if (removeDefaulted && row.Percent == 100)
                        // Remove defaulted percentages.
                        catsDocToSaveTo.Remove(cat);
                    else
                    {
                        // Make sure the percentage is set.
                        cat.Percent = row.Percent;

                        // Check blank status (no-check takes blank priority).
                        cat.Blank = row.Percent == 0 && row.Checked;
                    }
                }
            }
            Changed = false;
        }
        #endregion

        #region Editor Events

        private void _textEdit_ValueChanging(object sender, ChangingEventArgs e)
        {
            string txt = e.NewValue.ToString();
            int length = txt.Length;

            // Don't allow more than three input.
            if (length > 3)
            {
                e.Cancel = true;
                return;
            }

            // Allow numbers only.
            for (int i = 0; i < length; i++)
            {
                if (!char.IsNumber(txt, i))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void _checkEdit_ValueChanging(object sender, ChangingEventArgs e)
        {
            // Move checkbox selection to the percentage col only if 100.
            CatPercentRow row = (CatPercentRow)_gridView.GetRow(_gridView.FocusedRowHandle);

            // Runs before the grid commits the checkbox, so the percent cell shows 100 or 0 at
            // once. In blank mode a checked row gets 0, which Save later stores as Blank.
            row.Percent = (bool)e.NewValue && !_blankMode ? 100 : 0;
            _gridView.SetRowCellValue(_gridView.FocusedRowHandle, _colPercent, row.Percent);
        }

        private void _gridView_ValidatingEditor(object sender, ValidatingEditorEventArgs e)
        {
            CatPercentRow row = (CatPercentRow)_gridView.GetRow(_gridView.FocusedRowHandle);

            if (_gridView.FocusedColumn == _colPercent)
            {
                // Trim off non-number input.
                string val = e.Value.ToString();
                // An empty cell is committed as 0 instead of being left for conversion.
                if (val.Trim().Length == 0)
                {
                    e.Value = 0;
                }
                else
                {
                    int i;
                    SysConvert.StringToInt(val, out i);
                    // A negative parse result is clamped to 0. Changed is only ever set to true
                    // here, never cleared, until the next Load or Save.
                    if (i < 0)
                        e.Value = 0;
                }

                // Record change
                if (!Changed && Convert.ToDouble(e.Value) != row.Percent)
                    Changed = true;
            }
            else if (_gridView.FocusedColumn == _colCheck)
            {
                // Record change
                if ((bool)e.Value != row.Checked)
                    Changed = true;

                // Does the same as the ValueChanging handler, so the percent stays in step even
                // when the check value is committed without that event.
                row.Percent = (bool)e.Value && !_blankMode ? 100 : 0;
            }
        }
        #endregion Editor Events
    }
    #endregion

}
