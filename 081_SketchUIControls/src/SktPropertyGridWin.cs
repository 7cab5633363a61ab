using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Interop;

using Xceed.Grid;
using Xceed.Editors;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Grid.Viewers;
using Xceed.Utils.Collections;

using Core.Sys;
using Core.Data;
using Core.Data.Estimation;
using Core.UI;
using Core.Win32;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Data.Res;


namespace Sketch.UI.Controls
{
    public class SktPropertyGridWin : System.Windows.Forms.UserControl
    {
        // The column name definitions.
        internal static readonly string COL_NAME_CAT = "Category";
        internal static readonly string COL_NAME_SORT = "Sort";
        internal static readonly string COL_NAME_PROP_NAME = "Property Name";
        internal static readonly string COL_NAME_VALUE = "Value";
        internal static readonly string COL_NAME_OPTIONS = "Options";
        internal static readonly string COL_NAME_LOCK = "Lock";
        // Assign some headers to the Detail grid for dimension fields 
        // and other properties as well.
        internal static readonly string DETAIL_GRID_TITLE = "DetailGrid";
        // Some metrics involved in the user resizing of grid columns.
        private const int COL_DEFAULT_WIDTH = 155;
        // The minimum width of a column must be 10 pixels or division by zero
        // can result during a reset of the grid.
        internal const int COL_MIN_WIDTH = 10;
        private const int CHEVRON_WIDTH = 6;
        private const int CHEVRON_HEIGHT = 6;
        private const int CHEVRON_SPACING = 4;

        private List<PopUpButtonEditor> _unhookList = new List<PopUpButtonEditor>();
        private static bool _skipColWidthChanged = false;
        // The properties currently shown, or null if none.
        private Properties _propsShown = null;
        private List<string> _imageResIds = null;
        private bool _useMetric = false;
        private SktPropertyIllustrationWin _illustWindow = null;
        // Set to false once we're done loading the Items collection.
        private bool _loading = true;
        private bool _illustExplicitlyClosed = false;

        // Initialization data.
        private IHost _iHost = null;
        private Control _owner = null;
        private bool _changingCollapsed = false;
        private string _title = null;
        private bool _undoActive = false;
        private DataCell _clearReadOnlyCell = null;

        private bool _eaveCollapsed = true;
        private bool _ridgeCollapsed = true;
        private bool _slopeCollapsed = true;
        private bool _deductOpeningCollapsed = true;


        // The main Xceed grid control
        private GridControl _grid = null;
        private DetailGrid _detailGrid = null;

        // Templates for the main row in the grid that has the cells and 
        // the detail grid that hangs off the opening and roof dimensioning rows.
        private SizeableDataRow _rowTemplate;
        private Column _catCol = null;
        private Column _sortCol = null;
        private Column _nameCol = null;

        // A single GridElementStyle object is used for all data and groupby
        // row templates to save resources.
        private VisualGridElementStyle _gridElementStyle = null;
        // The text rows used to separate groups of properties.
        private Group _group = null;
        private GroupManagerRow _groupRowTmpl = null;
        // Variables used when tabbing from cell to cell.
        private int _focusCellIndex = -1;
        private PopUpButtonEditor _allVarsPube = null;
        private PopUpButtonEditor _staircaseRefPube = null;
        private PopUpButtonEditor _customRoofPube = null;

        // Allow a prop review window to be supported.
        private object _wksp;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip _toolStrip;
        private System.Windows.Forms.ToolStripButton _groupTsb;
        private System.Windows.Forms.ToolStripButton _alphaSortTsb;
        private System.Windows.Forms.ToolStripButton _imageTsb;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _undoTsb;
        private System.Windows.Forms.ImageList _lockIl;

        // Event handler hook-ups.
        #region Events

        // The grid wants to invoke this event when the based grid value is about to change.
        public System.EventHandler<PropertyEventWCancelArgs> EnteringPropertyValueEdit = null;

        public event System.EventHandler BeforePropertyValueChange;
        public event System.EventHandler<PropertyEventArgs> AfterPropertyValueChange;
        public event System.EventHandler PropertyGroupingChanged;
        public event System.EventHandler UndoLastChange;
        public event System.EventHandler AllVarsButtonClicked;
        public event System.EventHandler StairRefWinButtonClicked;
        public event System.EventHandler RailRefWinButtonClicked;
        public event System.EventHandler CustomRoofButtonClicked;
        #endregion

        // Public methods.
        #region Constructors

        // Initializes a new instance of the PropertyGridWin class.
        public SktPropertyGridWin()
        {
            // This call is required by the Windows.Forms designer.
            InitializeComponent();
            InitializeXceedGrid();
            _propsShown = new Properties(50);
            this._grid.BringToFront();
            _eaveCollapsed = true;
            _ridgeCollapsed = true;
            _slopeCollapsed = true;
            _deductOpeningCollapsed = true;
            // Use the $Name[lang.xml] file to get control names.
            LanguageReplacer.Replace(this);
            // Support mouse scrolling when WPF child window disables Windows messages.
            System.Windows.Interop.ComponentDispatcher.ThreadIdle += new EventHandler(ComponentDispatcher_ThreadIdle);
        }

        // Called to initialize after the constructor.
        public void Initialize(object wksp)
        {
            _wksp = wksp;
        }
        #endregion

        // Raise the Windows Forms idle processing while WPF is idle.
        private static void ComponentDispatcher_ThreadIdle(object sender, EventArgs ea)
        {
            System.Windows.Forms.Application.RaiseIdle(ea);
        }

        #region Xceed Initialization
        // Initialize the Xceed Grid, including all of its sub-grids.
        private void InitializeXceedGrid()
        {
            _grid = new GridControl();
            // Must create the tooltip control to display text for truncated text.
            var toolTipControl = new ToolTipControl(_grid);
            // IMPORTANT: Row templates must be created before the grid is initialized.
            _rowTemplate = GetRowTemplate(true, toolTipControl);
            var detailGridRowTemplate = GetRowTemplate(false, toolTipControl);
            // Create the shared element style used by both detail and main grids
            // for the row template and groupby row template prior to 
            // beginning grid panel initialization.
            this._gridElementStyle = new VisualGridElementStyle();
            // One style, group and header template are shared by both grids, so any change to them
            // shows in the main and detail grids alike.
            this._group = new Group();
            this._groupRowTmpl = new GroupManagerRow();
            (this._grid as System.ComponentModel.ISupportInitialize).BeginInit();
            this.SuspendLayout();

            // 
            // _grid
            // 
            this._grid.BackColor = System.Drawing.Color.White;
            this._grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Add columns to the grid and initialize the column object to hold 
            // metadata about them.
            this.AddColumns(this._grid.Columns, true, 0);
            this._grid.DataRowTemplate = this._rowTemplate;
            this._grid.DataRowTemplateStyles.Add(this._gridElementStyle);
            this._grid.Dock = DockStyle.Fill;
            // This is the default error display. UpdateErrorDisplay(false) switches it to a glyph
            // only.
            this._grid.ErrorBehaviors = ErrorBehaviors.BackColor | ErrorBehaviors.ForeColor;
            this._grid.Font = new System.Drawing.Font("Arial", 9F);
            this._grid.ForeColor = System.Drawing.Color.Black;
            this._grid.GridLineColor = System.Drawing.Color.White;
            this._grid.GroupTemplates.Add(this._group);
            this._grid.HideSelection = false;
            this._grid.InactiveSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this._grid.InactiveSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this._grid.Location = new System.Drawing.Point(0, 0);
            this._grid.Name = "_grid";
            this._grid.RowSelectorPane.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this._grid.RowSelectorPane.Visible = false;
            this._grid.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this._grid.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this._grid.ShowFocusRectangle = false;
            this._grid.SingleClickEdit = true;
            // Hide the vertical lines that join the groups.
            this._grid.ShowTreeLines = false;
            // This is the margin used for region sorting.
            this._grid.SideMargin.Width = 0;
            this._grid.Size = new System.Drawing.Size(403, 429);
            this._grid.TabIndex = 0;
            this._grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
            this._grid.CurrentRowChanged += new EventHandler(this.Grid_CurrentRowChanged);

            // 
            // _gridElementStyle
            // 
            this._gridElementStyle.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);

            // 
            // _groupingGroup
            // 
            this._group.GroupBy = SktPropertyGridWin.COL_NAME_CAT;
            this._group.HeaderRows.Add(this._groupRowTmpl);
            this._group.SideMargin.BackColor = System.Drawing.Color.White;
            this._group.CollapsedChanged += new System.EventHandler(this.Group_CollapsedChanged);

            // 
            // _groupRowTmpl
            // 
            this._groupRowTmpl.BackColor = System.Drawing.Color.White;
            this._groupRowTmpl.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            // Create a customize the header row template.
            this._groupRowTmpl.TitleFormat = "%GroupTitle%";

            // _detailGrid.
            this._detailGrid = new DetailGrid();
            // The detail grid's side margin is passed as the offset so that its name column is
            // narrower by the indent.
            this.AddColumns(this._detailGrid.Columns, false, this._detailGrid.SideMargin.Width);
            this._detailGrid.DataRowTemplate = detailGridRowTemplate;
            this._detailGrid.DataRowTemplateStyles.Add(this._gridElementStyle);
            // Remove the top and bottom margins of the detail grid.
            this._detailGrid.TopMargin.Height = 0;
            this._detailGrid.BottomMargin.Height = 0;
            // Give it a title so it can be found later.
            this._detailGrid.Title = SktPropertyGridWin.DETAIL_GRID_TITLE;

            this._grid.DetailGridTemplates.Add(this._detailGrid);
            // This handler fills detail rows only while _loading is true.
            this._grid.InitializingDetailGrid += new InitializingDetailGridEventHandler(this._grid_InitializingDetailGrid);

            this.Controls.Add(this._grid);

            (this._grid as System.ComponentModel.ISupportInitialize).EndInit();
            (this._rowTemplate as System.ComponentModel.ISupportInitialize).EndInit();
            (detailGridRowTemplate as System.ComponentModel.ISupportInitialize).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Get a row template
        /// </summary>
        /// <param name="forMainGrid">True if this is being created for the main grid as opposed to the detail grid.</param>
        /// <param name="toolTipControl">Tooltip control</param>
        /// <returns></returns>
        [NotNull]
        private SizeableDataRow GetRowTemplate(bool forMainGrid, [NotNull] ToolTipControl toolTipControl)
        {
            // Create Row Template.
            SizeableDataRow row = new SizeableDataRow();
            (row as System.ComponentModel.ISupportInitialize).BeginInit();

            // Row Template Cells.
            DataCell category = new DataCell();
            SizeableDataCell propName = new SizeableDataCell();
            SizeableDataCell value = new SizeableDataCell();
            SizeableDataCell options = null;
            DataCell lockCell = new DataCell();

            // Add buttons to Row
            {
                row.Cells.Add(category);
                row.Cells.Add(propName);
                row.Cells.Add(value);

                if (!forMainGrid)
                {
                    // Available for toggling on or off.
                    options = new SizeableDataCell();
                    row.Cells.Add(options);
                }
                row.Cells.Add(lockCell);
            }

            row.ClipPartialLine = true;
            row.Height = 17;
            row.VerticalAlignment = VerticalAlignment.Center;

            // Category data cell
            {
                category.ReadOnly = true;
                category.Initialize(COL_NAME_CAT);
            }
            // The name cell cannot be current. Clicks on it are redirected to the value cell by
            // PropName_MouseDown.
            propName.CanBeCurrent = false;
            propName.Initialize(COL_NAME_PROP_NAME);
            propName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PropName_MouseDown);
            propName.MouseEnter += new EventHandler(toolTipControl.DataCell_MouseEnter);
            propName.MouseLeave += new EventHandler(toolTipControl.MouseLeave);

            value.Initialize(COL_NAME_VALUE);
            value.EditLeft += new EditLeftEventHandler(this.ValueCell_EditLeft);
            value.EnteringEdit += new EnteringEditEventHandler(this.ValueCell_EnteringEdit);

            lockCell.CanBeCurrent = false;
            lockCell.BackColor = System.Drawing.Color.White;
            lockCell.CellEditorDisplayConditions = CellEditorDisplayConditions.None;
            lockCell.Initialize(COL_NAME_LOCK);
            // Disable the combobox editor.
            lockCell.CellEditorManager = null;
            // Disable double-click editing.
            lockCell.CellViewerManager = new DummyCellViewer();
            lockCell.MouseDown += new MouseEventHandler(this.LockCell_MouseDown);
            lockCell.ValueChanged += new EventHandler(this.LockCell_ValueChanged);

            if (forMainGrid)
            {
                // Only main rows toggle a detail grid when clicked. Detail rows have no detail
                // grid of their own.
                propName.MouseDown += new System.Windows.Forms.MouseEventHandler(this._cellClickToCloseDetailGrid);
                value.MouseDown += new System.Windows.Forms.MouseEventHandler(this._cellClickToCloseDetailGrid);
            }
            else
            {
                if (options != null)
                {
                    options.Initialize(COL_NAME_OPTIONS);
                    options.EditLeft += new EditLeftEventHandler(this.ValueCell_EditLeft);
                    options.EnteringEdit += new EnteringEditEventHandler(this.ValueCell_EnteringEdit);
                }
            }

            return row;
        }

        /// <summary>
        /// Add columns to the property grid.
        /// </summary>
        /// <param name="colList">The collection of columns to add to.</param>
        /// <param name="forMainGrid">True if this is being done for the main grid as opposed to the detail grid.</param>
        /// <param name="offset">The amount to offset the width to save space when exercising window real estate.</param>
        private void AddColumns([NotNull] ColumnList colList, bool forMainGrid, int offset)
        {
            Column cat = new Column();
            Column propName = new Column();
            Column value = new Column();
            Column lockCol = new Column();
            Column colSort = new Column();
            // Column 0
            cat.FormatProvider = new CategoryFormatter();
            cat.ReadOnly = true;
            cat.SortDirection = SortDirection.Ascending;
            cat.Visible = false;
            // The category and sort columns are hidden and exist only for grouping and ordering.
            // Both take VisibleIndex 0, but neither is shown.
            cat.VisibleIndex = 0;
            cat.Initialize(COL_NAME_CAT, typeof(PROP_GROUP_ID));

            colSort.ReadOnly = true;
            colSort.SortDirection = SortDirection.Ascending;
            colSort.Visible = false;
            colSort.VisibleIndex = 0;
            colSort.Initialize(COL_NAME_SORT, typeof(int));

            // Column 1
            propName.ReadOnly = true;
            propName.SortDirection = SortDirection.Ascending;
            propName.VisibleIndex = 1;
            // The offset is the detail grid's side margin, so indented detail columns line up with
            // the main grid. The main grid passes 0.
            propName.Width = COL_DEFAULT_WIDTH - offset;
            propName.Initialize(COL_NAME_PROP_NAME, typeof(string));
            propName.WidthChanged += new EventHandler(this.col_WidthChanged);

            // Column 2
            value.CellEditorDisplayConditions = CellEditorDisplayConditions.Default;
            value.VisibleIndex = 2;
            if (forMainGrid)
                value.Width = COL_DEFAULT_WIDTH;
            else
                value.Width = 77;
            value.Initialize(COL_NAME_VALUE, typeof(object));
            value.WidthChanged += new EventHandler(this.col_WidthChanged);
            // _rowTemplate must already exist here. InitializeXceedGrid builds it before calling
            // AddColumns.
            value.CellViewerManager = new PropertyViewer(this._rowTemplate.BackColor);

            // Column 3 or 4
            lockCol.VisibleIndex = forMainGrid ? 3 : 4;
            lockCol.Width = 16;
            lockCol.Initialize(COL_NAME_LOCK, typeof(LockOptions));

            colList.Add(cat);
            colList.Add(propName);
            colList.Add(value);

            // Column 3
            if (!forMainGrid)
            {
                Column options = new Column();
                options.CellEditorDisplayConditions = CellEditorDisplayConditions.Default;
                options.VisibleIndex = 3;
                options.Width = 77;
                options.Initialize(COL_NAME_OPTIONS, typeof(object));
                options.WidthChanged += new EventHandler(this.col_WidthChanged);
                colList.Add(options);
            }
            colList.Add(lockCol);
            // The sort column is added last, which makes it cell 4 in main rows and cell 5 in
            // detail rows. AddPropertiesToGrid writes SortIndex at those positions.
            colList.Add(colSort);
            if (forMainGrid)
            {
                this._catCol = cat;
                this._sortCol = colSort;
                this._nameCol = propName;
            }
        }
        #endregion

        private void PropName_MouseDown(object sender, MouseEventArgs e)
        {
            if (this._grid.CurrentRow is DataRow currentRow)
            {
                // Clicking a property's name starts editing its value cell, unless the host
                // refuses the edit or the cell is read-only.
                var currentCell = currentRow.Cells[2];
                if (!this.IsCellReadOnly(currentCell) && !currentCell.IsBeingEdited && !currentCell.ReadOnly)
                {
                    // Click opens editing.
                    currentCell.EnterEdit();
                    // Make sure that the clicked upon cell is the current one.
                    this._grid.CurrentCell = currentCell;
                }
            }
        }

        // Keyboard handling: right arrow edits, tab navigates, return toggles the detail grid.
        private void Grid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            DataRow currentRow = this._grid.CurrentRow as DataRow;
            if (e.KeyCode == Keys.Right && currentRow != null)
            {
                // The right arrow opens the value cell's editor.
                Cell valueCell = currentRow.Cells[2];
                if (!valueCell.IsBeingEdited && !valueCell.ReadOnly)
                {
                    valueCell.EnterEdit();
                }
            }
            else if (e.KeyCode == Keys.Tab && currentRow != null)
            {
                // Shift reverses the direction.
                this.Navigate(!e.Shift);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return && currentRow != null &&
                currentRow.DetailGrids.Count > 0 && currentRow.DetailGrids[0].DataRows.Count > 0)
            {
                this.ExpandDetailGrid(currentRow, true);
            }
        }

        private void Grid_CurrentRowChanged(object sender, System.EventArgs e)
        {
            if (!this._loading)
            {
                // The illustration follows the current row, except while the grid is being filled.
                this.DisplayIllustration();
            }
        }

        // An editor is about to be invoked.
        private void ValueCell_EnteringEdit(object sender, EnteringEditEventArgs e)
        {
            // A cell left read-only by a cancelled edit is restored before any new edit begins, so
            // the cancellation affects only that one attempt.
            if (this._clearReadOnlyCell != null)
            {
                this._clearReadOnlyCell.ReadOnly = false;
                this._clearReadOnlyCell = null;
            }
            if (this.EnteringPropertyValueEdit != null)
            {
                // Each value or options cell carries its Property in Tag; that is how both grids
                // map a cell back to its data.
                if (sender is DataCell dc)
                {
                    Property prop = (Property)dc.Tag;
                    PropertyEventWCancelArgs psea = new PropertyEventWCancelArgs(prop, e.Cancel);
                    this.EnteringPropertyValueEdit(this, psea);
                    if (psea.Cancel)
                    {
                        // The handler has declared editing is not allowed.
                        // Leave edit mode.
                        dc.ReadOnly = true;
                        e.Cancel = true;
                        // Automate exiting cell.
                        this._clearReadOnlyCell = dc;
                    }
                    else
                    {
                        // ReadOnly is cleared explicitly in case an earlier refusal left it set.
                        dc.ReadOnly = false;
                    }
                }
            }
        }

        // End/Commit cell editing or cancel editing.
        private void ValueCell_EditLeft(object sender, EditLeftEventArgs e)
        {
            if (e.Commited)
            {
                if (sender is DataCell dc)
                {
                    Property prop = (Property)dc.Tag;
                    // See if there was a change.
                    bool changed;
                    if (prop.IsMultipleValue)
                    {
                        // Numeric cells showing mixed values rely on MultipleValueEdited, so that
                        // committing an unchanged placeholder still counts when the editor marked
                        // it as edited.
                        if (prop.ValueType == typeof(double) || prop.ValueType == typeof(int))
                            // Really want to set this not only on changes but also when
                            // committing a non-change.
                            changed = prop.MultipleValueEdited;
                        else if (prop.ValueType == typeof(MeasureWithOpt))
                        {
                            if (dc.ParentColumn.FieldName == COL_NAME_OPTIONS)
                                changed = dc.Value.GetType() != typeof(object);
                            else
                                changed = prop.MultipleValueEdited;
                        }
                        else
                            changed = dc.Value.GetType() != typeof(object);
                    }
                    else
                    {
                        // Tag holds the property.
                        if (prop.Value == null)
                            changed = dc.Value != null;
                        else if (prop.ValueType == typeof(double))
                        {
                            // Doubles get compared separately due to floating precision problems.
                            if (_useMetric)
                                changed = !SysMath.DoubleEQ((double)prop.Value, (double)dc.Value);
                            else
                                changed = !SysMath.DoubleEQ((double)prop.Value, (double)dc.Value, 1.0);
                        }
                        else if (prop.ValueType == typeof(MeasureWithOpt))
                        {
                            // The editor is editing the value, not the object containing
                            // the value and the option state and history.
                            // See if it's the option column.
                            if (dc.ParentColumn.FieldName == COL_NAME_OPTIONS)
                                changed = !((MeasureWithOpt)prop.Value).OptValue.Equals(dc.Value);
                            else if ((int)prop.ID == (int)PropID.BLDG_ROOMNUMBER)
                            {
                                MeasureWithOpt mwo = (MeasureWithOpt)prop.Value;
                                // Room numbers are compared with the default tolerance even in
                                // imperial mode, because they are counts rather than lengths.
                                changed = !SysMath.DoubleEQ(mwo.Value, (double)dc.Value);
                            }
                            else if (_useMetric)
                            {
                                MeasureWithOpt mwo = (MeasureWithOpt)prop.Value;
                                changed = !SysMath.DoubleEQ(mwo.Value, (double)dc.Value);
                            }
                            else
                            {
                                MeasureWithOpt mwo = (MeasureWithOpt)prop.Value;
                                changed = !SysMath.DoubleEQ(mwo.Value, (double)dc.Value, 1.0);
                            }
                        }
                        else
                            changed = !prop.Value.Equals(dc.Value);
                    }
                    if (changed)
                    {
                        // Raised before the Property is modified, so handlers still see the old
                        // value.
                        if (this.BeforePropertyValueChange != null)
                        {
                            this.BeforePropertyValueChange(this, EventArgs.Empty);
                        }
                        if (prop.ValueType == typeof(MeasureWithOpt))
                        {
                            // See if it's the option column.
                            if (dc.ParentColumn.FieldName == COL_NAME_OPTIONS)
                            {
                                if (prop.Value != null)
                                {
                                    MeasureWithOpt mwo = (MeasureWithOpt)prop.Value; ;
                                    mwo.OptValue = dc.Value;
                                    mwo.OptChanged = true;
                                    prop.Value = mwo;
                                }
                            }
                            else
                            {
                                // Going to be painful updating all the associated properties of this prompt,
                                // so lets just update it
                                if (prop.Value != null)
                                {
                                    // Tag holds the property.
                                    MeasureWithOpt mwo = (MeasureWithOpt)prop.Value;
                                    mwo.Value = (double)dc.Value;
                                    mwo.OptChanged = false;
                                    prop.Value = mwo;
                                }
                            }
                        }
                        else if (prop.PropType == PROP_TYPE.CLR)
                        {
                            // Property is using the RED, GREEN, BLUE UI.
                            // Database storage is as single integer ARGB.
                            prop.Value = ((System.Drawing.Color)dc.Value).ToArgb();
                        }
                        else if (prop.PropType == PROP_TYPE.STR)
                        {
                            var val = dc.Value;

                            // These steps enable users to "try" and type in a correct value, human checking if it is required.
                            if (val is string)
                            {
                                // The sender argument is unused by GetAutoCompleteValues, so null
                                // is passed.
                                var autoCompleteValues = GetAutoCompleteValues(null);
                                if (autoCompleteValues != null)
                                {
                                    string lval = (string)val;
                                    // The list is sorted by GetAutoCompleteValues, as
                                    // FindStringInSortedList needs. The returned index is
                                    // range-checked because it can fall outside the array.
                                    int idx = SysString.FindStringInSortedList(autoCompleteValues, lval, true, false);
                                    if ((idx >= 0) && (idx < autoCompleteValues.Length))
                                    {
                                        string cand = autoCompleteValues[idx];
                                        // A case-insensitive match is replaced by the list's own
                                        // spelling. For example, typing "garage" stores "Garage"
                                        // if that is the listed name. Text with no match is stored
                                        // as typed.
                                        if (lval.Equals(cand, StringComparison.OrdinalIgnoreCase))
                                        {
                                            val = cand;
                                        }
                                    }
                                }
                            }

                            prop.Value = val;
                        }
                        else
                        {
                            prop.Value = dc.Value;
                        }

                        // Want to prevent loops once the state vars are in
                        // effect. When a property changes, the state
                        // machine must decide whether its value is valid.
                        prop.ChangedByGrid = true;
                        prop.MultipleValueEdited = false;
                        if (this.AfterPropertyValueChange != null)
                        {
                            this.AfterPropertyValueChange(this,
                                new PropertyEventArgs(prop));
                        }
                    }
                }
            }
        }

        private void LockCell_ValueChanged(object sender, EventArgs e)
        {
            DataCell lockCell = (DataCell)sender;
            LockOptions lockOpts = (LockOptions)lockCell.Value;
            Property prop = (Property)lockCell.Tag;
            if (prop.LockState != lockOpts)
            {
                if (this.BeforePropertyValueChange != null)
                {
                    this.BeforePropertyValueChange(this, EventArgs.Empty);
                }
                prop.LockState = lockOpts;
                prop.ChangedByGrid = true;
                if (this.AfterPropertyValueChange != null)
                {
                    this.AfterPropertyValueChange(this, new PropertyEventArgs(prop, true));
                    // A lock change can make a previously refused cell editable. IsCellReadOnly
                    // asks the host again, and the remembered cell is released only if the host
                    // now allows editing.
                    if ((this._clearReadOnlyCell != null) && (!this.IsCellReadOnly(this._clearReadOnlyCell)))
                    {
                        this._clearReadOnlyCell.ReadOnly = false;
                        this._clearReadOnlyCell = null;
                    }
                }
            }
            // The image is refreshed even when the lock did not change, so that it also reflects
            // the current PropState.
            SetLockState(lockCell, prop);
        }

        // Set the bitmap on the lock cell from the state info.
        private static void SetLockState([NotNull] DataCell lockCell, [NotNull] Property prop)
        {
            SetLockState(lockCell, prop.LockState, prop.State);
        }

        // Set the bitmap on the lock cell from the state info.
        private static void SetLockState([NotNull] DataCell lockCell, LockOptions lockState, PropState propState)
        {
            // Picks the icon from the lock state and the property state: red for Invalid, green
            // for AutoAdjusted, and the plain icon otherwise. LockOptions.None always shows the
            // empty lock, whatever the state.
            switch (lockState)
            {
                case LockOptions.None:
                {
                    lockCell.BackgroundImage = RC.GetImageResourceWin("_16.lock_none.png");
                }
                break;
                case LockOptions.Unlocked:
                {
                    switch (propState)
                    {
                        case PropState.Invalid:
                            lockCell.BackgroundImage = RC.GetImageResourceWin("_16.lock_unlocked_red.png");
                            break;
                        case PropState.AutoAdjusted:
                            lockCell.BackgroundImage = RC.GetImageResourceWin("_16.lock_unlocked_green.png");
                            break;
                        default:
                            lockCell.BackgroundImage = RC.GetImageResourceWin("_16.lock_unlocked_old.png");
                            break;
                    }
                }
                break;
                case LockOptions.Locked:
                {
                    switch (propState)
                    {
                        case PropState.Invalid:
                            lockCell.BackgroundImage = RC.GetImageResourceWin("_16.lock_locked_red.png");
                            break;
                        case PropState.AutoAdjusted:
                            lockCell.BackgroundImage = RC.GetImageResourceWin("_16.lock_locked_green.png");
                            break;
                        default:
                            lockCell.BackgroundImage = RC.GetImageResourceWin("_16.lock_locked_old.png");
                            break;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Handles the MouseDown event of the LockCell control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void LockCell_MouseDown(object sender, MouseEventArgs e)
        {
            DataCell lockCell = (DataCell)sender;
            // Clicking on lock of dimension grid parent (ie locking roof BHR) triggers the opening of the detail grid.
            Property prop = (lockCell.ParentRow.Cells[2] as DataCell).Tag as Property;
            // Dimension header rows (any subgroup outside RVW_TAKEOFFS) use the lock icon as an
            // expand control, so clicking it never toggles their lock.
            if (prop.SubGroup != PropSubGroupID.NotInGroup && prop.Category != PROP_GROUP_ID.RVW_TAKEOFFS)
            {
                // Launch the detail grid if we're clicking any part of the lock.
                this.ExpandDetailGrid((DataRow)lockCell.ParentRow, false);
            }
            else
            {
                LockOptions lo = (LockOptions)lockCell.Value;
                // Only Locked and Unlocked flip. None has no lock, so clicking it does nothing.
                // Setting Value raises LockCell_ValueChanged, which applies the change.
                switch (lo)
                {
                    case LockOptions.Unlocked:
                    {
                        lockCell.Value = LockOptions.Locked;
                    }
                    break;
                    case LockOptions.Locked:
                    {
                        lockCell.Value = LockOptions.Unlocked;
                    }
                    break;
                }
            }
        }

        private void GroupOrAlphaTsb_Click(object sender, System.EventArgs e)
        {
            ToolStripButton tsb = (ToolStripButton)sender;
            // Clicking the button that is already checked does nothing, so no grouping event is
            // raised.
            if (tsb.Checked)
            {
                // Clicking on the active sort type ignored.
                return;
            }

            // Category collapse state is saved before the grouping is torn down, because the
            // groups are lost afterwards.
            this.SaveCategoryStateIfNeeded();

            bool grouping = false;
            // Wipe out existing sorting.
            this._grid.SortedColumns.Clear();
            if (tsb == this._groupTsb)
            {
                // Sorting by category.
                grouping = true;
                this._groupTsb.Checked = true;
                this._alphaSortTsb.Checked = false;

                // Create the grouping element.
                this._group.GroupBy = SktPropertyGridWin.COL_NAME_CAT;
                this._grid.UpdateGrouping();
                // Grid sorting.
                this._grid.SortedColumns.AddRange(new Xceed.Grid.Column[] {
					this._catCol,
					this._sortCol, this._nameCol });
            }
            else
            {
                // Sorting alphabetically by: g.Name
                this._groupTsb.Checked = false;
                this._alphaSortTsb.Checked = true;

                // Delete any existing grouping element.
                this._group.GroupBy = string.Empty;
                this._grid.UpdateGrouping();

                // Grid sorting.
                this._grid.SortedColumns.AddRange(new Xceed.Grid.Column[] {
					this._nameCol });
            }

            // Set the proper group height to show or hide the group. No group according
            // to the user, make the height 0.
            this.AdjustCats(grouping);
            // Raise the important event.
            if (this.PropertyGroupingChanged != null)
            {
                this.PropertyGroupingChanged(this, EventArgs.Empty);
            }
        }

        private void Group_CollapsedChanged(object sender, System.EventArgs e)
        {
            if (!this._changingCollapsed)
            {
                if (this.PropertyGroupingChanged != null)
                {
                    // Every expand/collapse triggers call to PropGridCollapsedChanged in HOST.
                    this.PropertyGroupingChanged(this, EventArgs.Empty);
                }
            }
        }

        private void _undoTsb_Click(object sender, System.EventArgs e)
        {
            if (this.UndoLastChange != null)
            {
                this.UndoLastChange(this, EventArgs.Empty);
            }
        }

        private void _cellClickToCloseDetailGrid(object sender, MouseEventArgs e)
        {
            DataCell dc = sender as DataCell;
            Property prop = (dc.ParentRow.Cells[2] as DataCell).Tag as Property;
            if (dc.ParentRow is DataRow && prop.SubGroup != PropSubGroupID.NotInGroup &&
                prop.Category != PROP_GROUP_ID.RVW_TAKEOFFS)
            {
                // Toggle the detail grid when clicking the row's cells.
                this.ExpandDetailGrid((DataRow)dc.ParentRow, true);
            }
        }

        private void _grid_InitializingDetailGrid(object sender, InitializingDetailGridEventArgs e)
        {
            // Try to avoid doing this repeatedly.
            if (!this._loading)
                return;
            // Populate the detail grid. Column 2 has the tag containing the property.
            Property prop = (Property)e.Grid.ParentDataRow.Cells[2].Tag;
            if (prop.SubGroup != PropSubGroupID.NotInGroup)
            {
                // Only RVW_TAKEOFFS properties in the same subgroup as the parent row go into this
                // detail grid.
                this.AddPropertiesToGrid(e.Grid.DataRows, false, prop.SubGroup);
                e.Grid.SortedColumns.Clear();
                // Detail rows are ordered by sort index and then by name, with no category
                // grouping.
                e.Grid.SortedColumns.AddRange(new Column[] { e.Grid.Columns[COL_NAME_SORT], e.Grid.Columns[COL_NAME_PROP_NAME] });
                e.Grid.ShowTreeLines = false;
                // New detail grids start collapsed. Local_InitializingDetailGrid then reopens the
                // ones whose state says so.
                e.Grid.Collapse();
            }
            else
            {
                // There are no more to add. Hide the plus/minus sign.
                e.Grid.ParentDataRow.ShowPlusMinus = ShowPlusMinus.Never;
                e.Grid.Visible = false;
            }
        }

        // One column changed width, change them all.
        private void col_WidthChanged(object sender, System.EventArgs e)
        {
            // Prevent stack overflow due to endless loops.

            if (_skipColWidthChanged)
                return;
            // Setting a column width below raises WidthChanged again for the same or a linked
            // column, so this flag turns the re-entrant calls into no-ops until the end of the
            // method. The flag is static, so it is shared by every instance of this control. It is
            // cleared only on the normal exit at the bottom; if anything in between throws, every
            // later width change is ignored.
            _skipColWidthChanged = true;


            Column changed = (Column)sender;
            bool bnameChanged = (changed.FieldName == COL_NAME_PROP_NAME);
            bool boptionsChanged = (changed.FieldName == COL_NAME_OPTIONS);
            bool bvalueChanged = (changed.FieldName == COL_NAME_VALUE);
            if (bnameChanged || bvalueChanged || boptionsChanged)
            {
                DetailGrid detailGrid = this._grid.DetailGridTemplates[0];
                // sideMarginWidth is nonzero only when the name column changed. In the value and
                // options branches it is 0, so their lower bound is 0 pixels, not the margin
                // width.
                int sideMarginWidth = bnameChanged ? detailGrid.SideMargin.Width : 0;
                // In a DetailGrid, use its SideMargin Width instead of its Name Width.
                // Master column change.
                if (changed.ParentGrid.Title == detailGrid.Title)
                {
                    detailGrid.Columns[changed.FieldName].Width = changed.Width;
                    // Synch the detail size with the master size.
                    if (bnameChanged)
                    {
                        // Detail grids are indented by their side margin, so the main name column
                        // equals the detail name column plus that margin. For example, a detail
                        // name of 130 with a margin of 25 gives a main name of 155. This matches
                        // AddColumns, which creates the detail name column as COL_DEFAULT_WIDTH
                        // minus the margin.
                        this._grid.Columns[changed.FieldName].Width = changed.Width + sideMarginWidth;
                    }
                    else if (boptionsChanged)
                    {
                        // Detail grid option changed, change parent column value width.
                        this._grid.Columns[COL_NAME_VALUE].Width =
                            changed.Width + detailGrid.Columns[COL_NAME_VALUE].Width;
                    }
                    else
                    {
                        // Detail grid value changed, change parent column option width.
                        int optWidth = this._grid.Columns[COL_NAME_VALUE].Width - changed.Width;
                        // If the detail value grows wider than the main value column, optWidth
                        // goes negative. For example, 155 - 170 = -15. It is then clamped to 0
                        // here, and the detail value is pulled back to 155 - 0 = 155.
                        if (optWidth < sideMarginWidth)
                        {
                            // Minimum allowed width, change parent column value width.
                            optWidth = sideMarginWidth;
                            this.UpdateDetailGridsColumnWidth(COL_NAME_VALUE, this._grid.Columns[COL_NAME_VALUE].Width - sideMarginWidth);
                        }
                        this.UpdateDetailGridsColumnWidth(COL_NAME_OPTIONS, optWidth);
                    }
                }
                // Detail column change.
                else
                {
                    if (bvalueChanged)
                    {
                        // The main value column was resized, so the extra space goes to the
                        // options column. With a new main value of 200 and a detail value of 77,
                        // options become 123.
                        int optWidth = changed.Width - detailGrid.Columns[COL_NAME_VALUE].Width;
                        if (optWidth < sideMarginWidth)
                        {
                            // Minimum allowed width, change parent column value width.
                            this.UpdateDetailGridsColumnWidth(COL_NAME_VALUE, changed.Width - detailGrid.Columns[COL_NAME_OPTIONS].Width);
                        }
                        else
                        {
                            this.UpdateDetailGridsColumnWidth(COL_NAME_OPTIONS, optWidth);
                        }
                    }
                    else
                    {
                        // Detail name width = main name width - margin, floored at the margin
                        // itself. With a main name of 155 and a margin of 25, the detail name
                        // becomes 130.
                        int width = changed.Width - sideMarginWidth;
                        if (width < sideMarginWidth)
                        {
                            width = sideMarginWidth;
                        }
                        this.UpdateDetailGridsColumnWidth(changed.FieldName, width);
                    }
                }
            }
            // Cleared only on the normal exit path; see the note where the flag is set.
            _skipColWidthChanged = false;
        }

        #region Public Properties
        // Set metric flag.
        public bool UseMetric
        {
            get { return this._useMetric; }
            set { this._useMetric = value; }
        }

        // Get the height of the property grid.
        public int VisibleHeight
        {
            get
            {
                // The height is added up from the toolbar, header rows, visible group headers and
                // the visible rows of expanded groups plus their open detail grids. Collapsed
                // groups contribute only their header.
                int height = this._toolStrip.Height;
                foreach (TextRow row in this._grid.HeaderRows)
                {
                    height += row.Height;
                }
                if (this._groupTsb.Checked)
                {
                    foreach (Group group in this._grid.Groups)
                    {
                        if (group.HeaderRows[0].Visible)
                        {
                            height += group.HeaderRows[0].Height;
                            if (!group.Collapsed)
                            {
                                // Group collapse style.
                                ReadOnlyDataRowList dataRows = group.GetSortedDataRows(false);
                                foreach (DataRow dataRow in dataRows)
                                {
                                    if (dataRow.Visible)
                                    {
                                        height += dataRow.Height;
                                        height += GetRowsDetailGridHeight(dataRow);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Alphebetical style.
                    foreach (DataRow dataRow in this._grid.DataRows)
                    {
                        if (dataRow.Visible)
                        {
                            height += dataRow.Height;
                            height += GetRowsDetailGridHeight(dataRow);
                        }
                    }
                }
                return height;
            }
        }

        private static int GetRowsDetailGridHeight([NotNull] DataRow row)
        {
            int height = 0;
            // Only expanded detail grids add height, and only for their visible rows.
            if (row.DetailGrids.Count > 0 && !row.DetailGrids[0].Collapsed)
            {
                foreach (DataRow detailDataRow in row.DetailGrids[0].DataRows)
                {
                    if (detailDataRow.Visible)
                    {
                        height += detailDataRow.Height;
                    }
                }
            }
            return height;
        }

        // Error color for invalid values.
        public Color ErrorBackColor
        {
            set { this._grid.ErrorBackColor = value; }
        }

        // Error color for invalid values.
        public Color ErrorForeColor
        {
            set { this._grid.ErrorForeColor = value; }
        }

        // Replace the existing properties with these.
        // Unhooks events from the grid.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public Properties Properties
        {
            [CanBeNull]
            get { return this._propsShown; }
            [CanBeNull]
            set
            {
                // Assigning null keeps the rows already shown. Only a non-null set rebuilds the
                // grid.
                this._propsShown = value;
                if (value != null)
                {
                    this.AddPropertiesToGrid();
                }
            }
        }

        // Allows external init of the currently selected property.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public Property SelectedProperty
        {
            [CanBeNull]
            get
            {
                Property prop = null;
                DataRow currRow = this._grid.CurrentRow as DataRow;
                if (currRow != null)
                {
                    prop = currRow.Cells[2].Tag as Property;
                }
                return prop;
            }
            [CanBeNull]
            set
            {
                if (value != null)
                {
                    // Only main grid rows are searched, so a property shown only in a detail grid
                    // cannot be selected this way.
                    foreach (DataRow dataRow in this._grid.DataRows)
                    {
                        Property prop = dataRow.Cells[2].Tag as Property;
                        if (prop.ID == value.ID)
                        {
                            this._grid.CurrentRow = dataRow;
                            break;
                        }
                    }
                }
            }
        }

        // Determines if the grid can respond to keyboard events from the global event handler.
        public bool DropDownOrPopupVisible
        {
            get
            {
                bool isVisible = false;

                DataCell currentCell = _grid.CurrentCell as DataCell;

                // See if current cell is in edit mode
                if (currentCell != null && currentCell.IsBeingEdited)
                {
                    // Get the information from the edit control.
                    if (currentCell.CellEditorControl is DropDownBaseEditor)
                    {
                        DropDownBaseEditor ddbe = currentCell.CellEditorControl as DropDownBaseEditor;
                        isVisible = ddbe.DropDownIsVisible;
                    }
                    else if (currentCell.CellEditorControl is PopupEditor)
                    {
                        PopupEditor pe = currentCell.CellEditorControl as PopupEditor;
                        isVisible = pe.PopupVisible;
                    }
                    else if (currentCell.CellEditorManager is PopUpButtonEditor)
                    {
                        PopUpButtonEditor pube = currentCell.CellEditorManager as PopUpButtonEditor;
                        isVisible = pube.ShowingDialog;
                    }
                    else if (currentCell.CellEditorManager is CustomSmartEditor)
                    {
                        CustomSmartEditor cse = currentCell.CellEditorManager as CustomSmartEditor;
                        isVisible = cse.ShowingDialog;
                    }
                }

                return isVisible;
            }
        }

        // Initialization data.
        public IHost IHost
        {
            [CanBeNull]
            get { return this._iHost; }
            [CanBeNull]
            set { this._iHost = value; }
        }

        // The owner of the control.
        public Control Owner
        {
            [CanBeNull]
            get { return this._owner; }
            [CanBeNull]
            set { this._owner = value; }
        }

        // The title column/row value.
        public string Title
        {
            [CanBeNull]
            get { return this._title; }
            [CanBeNull]
            set { this._title = value; }
        }

        // Undo state. Used to gray-out undo button.
        public bool UndoActive
        {
            get { return this._undoActive; }
            set
            {
                this._undoActive = value;
                // The undo button is enabled or disabled to follow the flag.
                this.UpdateUndoButton();
            }
        }

        // Expose this property so we don't have to expose actual controls.
        public bool ScrollbarVertVisible
        {
            get
            {
                Rectangle cb = this._grid.ClientRectangle;
                // A scrollbar counts as visible when the grid's client area is larger than its
                // display area.
                return cb.Height > this._grid.DisplayRectangle.Height;
            }
        }

        // Expose this property so we don't have to expose actual controls.
        public bool ScrollbarHorizVisible
        {
            get
            {
                Rectangle cb = this._grid.ClientRectangle;
                return cb.Width > this._grid.DisplayRectangle.Width;
            }
        }
        #endregion

        /// <summary>
        /// Unhooks the events.
        /// </summary>
        public void UnhookEvents()
        {
            // Each pop-up editor created by AddPropertiesToGrid is unhooked through this list,
            // because the single fields keep only the last editor of each kind.
            foreach (PopUpButtonEditor editor in this._unhookList)
            {
                editor.UnhookHandlers();
            }

            if (this._allVarsPube != null)
            {
                this._allVarsPube.ButtonClicked -= new EventHandler(this.AllVarsButtonClickedHandler);
            }
            if (this._staircaseRefPube != null)
            {
                // Both stair handlers are removed because either one may have been attached.
                this._staircaseRefPube.ButtonClicked -= new EventHandler(this.RailRefWinButtonClickedHandler);
                this._staircaseRefPube.ButtonClicked -= new EventHandler(this.SCRefWinButtonClickedHandler);
            }
            if (this._customRoofPube != null)
            {
                this._customRoofPube.ButtonClicked -= new EventHandler(this.CustomRoofButtonClickedHandler);
            }

            ComponentDispatcher.ThreadIdle -= new EventHandler(ComponentDispatcher_ThreadIdle);
        }

        #region Public Methods

        // Update display of all items if they changed.
        // Does NOT unhook events since the grid will stay initialized to the
        // same properties shown previously.
        public void UpdateProperties()
        {
            // All groups are made visible first. AdjustCats then hides the ones that have no
            // visible rows.
            foreach (Group group in this._grid.Groups)
            {
                group.Visible = true;
            }

            // A fresh bare object marks mixed values, as in AddPropertiesToGrid.
            var multipleValueString = new object();
            // Update the grid.
            foreach (DataRow dataRow in this._grid.DataRows)
            {
                Property prop = dataRow.Cells[2].Tag as Property;
                var disp = prop.UIName;
                dataRow.Visible = prop.Visible;
                // Use the code name to get the UI display name for the variable code
                // specified in the prompts database.
                disp = _iHost.StateVars.CoreState.Translator.VarCodeToDisplay(disp);
                // Restore the property name from the code that it was translated to.
                dataRow.Cells[1].Value = disp;
                // Assign the value from the current Property.
                if (prop.IsMultipleValue &&
                    (prop.PropType == PROP_TYPE.INT_SPIN || prop.PropType == PROP_TYPE.SEL))
                {
                    dataRow.Cells[2].Value = multipleValueString;
                }
                else
                    dataRow.Cells[2].Value = CellValue(prop);
                // Assign the tag just in case, though it's never changing but is it?
                dataRow.Cells[3].Tag = prop;
                // What about the lock state? That too may be changing.
                dataRow.Cells[3].Value = prop.LockState;

                // Cancel edits when the roof type changes so that the property grid does not show the user something they did not
                // want to see.
                if (dataRow.IsBeingEdited && prop.UIName == RC.GetStr("SKPROPDEF_ROOF_TYPE"))
                {
                    dataRow.EndEdit();
                }

                // Do the roofing grid.
                if (dataRow.DetailGrids.Count > 0)
                {
                    foreach (DataRow detailDataRow in dataRow.DetailGrids[0].DataRows)
                    {
                        Property innerProp = detailDataRow.Cells[2].Tag as Property;
                        // Visibility is controlled in the prompts measurement code based
                        // on other properties such as STRUCTURE_TYPE and ROOF_TYPE.
                        detailDataRow.Visible = innerProp.Visible;
                        detailDataRow.Cells[1].Value = innerProp.UIName;
                        if (innerProp.ValueType == typeof(MeasureWithOpt))
                        {
                            MeasureWithOpt mwo = (MeasureWithOpt)innerProp.Value;
                            // OptChanged is set to null to clear the option change flag on every
                            // refresh. The object is assigned back so the Property keeps it.
                            mwo.OptChanged = null;
                            innerProp.Value = mwo;
                            detailDataRow.Cells[2].Value = mwo.Value;
                            detailDataRow.Cells[2].ReadOnly = mwo.MeasureReadOnly;
                            // How do we do drop-downs. Easy, maintain an option
                            // column evaluated/configured the same as value column.
                            if (innerProp.IsMultipleValue)
                                detailDataRow.Cells[3].Value = multipleValueString;
                            else
                                detailDataRow.Cells[3].Value = ((MeasureWithOpt)innerProp.Value).OptValue;
                        }
                        else
                        {
                            detailDataRow.Cells[2].Value = innerProp.Value;
                            detailDataRow.Cells[3].Value = null;
                        }
                        ((VisualGridElement)detailDataRow.Cells[2]).Invalidate();
                        ((VisualGridElement)detailDataRow.Cells[3]).Invalidate();
                        detailDataRow.Cells[4].Value = innerProp.LockState;
                        detailDataRow.Cells[3].Tag = innerProp;
                        detailDataRow.Cells[4].Tag = innerProp;
                    }
                }
            }
            // Category visibility is recomputed without reapplying the saved collapse state.
            this.AdjustCats(false);

            DisplayIllustration();
        }

        // Scan for and display rows in red that are invalid;
        public void UpdateErrorDisplay(bool colorError)
        {
            if (colorError)
            {
                this._grid.ErrorBehaviors = ErrorBehaviors.BackColor | ErrorBehaviors.ForeColor;
            }
            else
            {
                // Without colouring, errors show as a glyph only.
                this._grid.ErrorBehaviors = ErrorBehaviors.ShowErrorGlyph;
            }
            foreach (DataRow dataRow in this._grid.DataRows)
            {
                UpdateRowErrorDisplay(dataRow);
                if (dataRow.DetailGrids.Count > 0)
                {
                    foreach (DataRow detailDataRow in dataRow.DetailGrids[0].DataRows)
                    {
                        UpdateRowErrorDisplay(detailDataRow);
                    }
                }
            }
        }

        private static void UpdateRowErrorDisplay([NotNull] DataRow row)
        {
            Property prop = row.Cells[2].Tag as Property;
            // WorkspaceInconsistant puts the message on the row for error colouring, but the lock
            // icon below shows it as OK.
            if (prop.State == PropState.Invalid ||
                prop.State == PropState.WorkspaceInconsistant ||
                prop.State == PropState.AutoAdjusted)
            {
                row.ErrorDescription = prop.ErrorMessage;
            }
            else
            {
                row.ResetErrorDescription();
            }

            // Handle opening header.
            if (prop.SubGroup != PropSubGroupID.NotInGroup && prop.Category != PROP_GROUP_ID.RVW_TAKEOFFS)
            {
                if (row.DetailGrids != null && row.DetailGrids.Count > 0 && row.DetailGrids[0].Collapsed)
                {
                    bool adjustments = false;
                    bool invalids = false;
                    foreach (DataRow dsr in row.DetailGrids[0].DataRows)
                    {
                        Property p = dsr.Cells[2].Tag as Property;
                        // Detail rows without a lock are ignored. The first Invalid row wins and
                        // stops the scan; AutoAdjusted rows only set the message, and a later
                        // Invalid row still overrides them.
                        if (p.LockState != LockOptions.None)
                        {
                            if (p.State == PropState.Invalid)
                            {
                                row.ErrorDescription = p.ErrorMessage;
                                invalids = true;
                                break;
                            }
                            if (p.State == PropState.AutoAdjusted)
                            {
                                row.ErrorDescription = RC.GetStr("ROOF_PROPS_AUTO_ADJUSTED_HEADER");
                                adjustments = true;
                            }
                        }
                    }
                    // The summary icon is Locked/red for any invalid child, Unlocked/green for
                    // adjusted children only, and the empty lock otherwise.
                    if (invalids)
                        SetLockState((DataCell)row.Cells[COL_NAME_LOCK], LockOptions.Locked, PropState.Invalid);
                    else if (adjustments)
                        SetLockState((DataCell)row.Cells[COL_NAME_LOCK], LockOptions.Unlocked, PropState.AutoAdjusted);
                    else
                        SetLockState((DataCell)row.Cells[COL_NAME_LOCK], LockOptions.None, PropState.OK);
                }
            }
            else
            {
                if (prop.State == PropState.Invalid)
                    SetLockState((DataCell)row.Cells[COL_NAME_LOCK], prop.LockState, PropState.Invalid);
                else if (prop.State == PropState.AutoAdjusted)
                    SetLockState((DataCell)row.Cells[COL_NAME_LOCK], prop.LockState, PropState.AutoAdjusted);
                else
                    SetLockState((DataCell)row.Cells[COL_NAME_LOCK], prop.LockState, PropState.OK);
            }
        }

        // Get the changed properties.
        [NotNull]
        public Properties GetChangedProperties()
        {
            Properties changedProps = new Properties(this._propsShown.Count);
            foreach (Property prop in this._propsShown)
            {
                // Only properties flagged ChangedByGrid count. This control sets that flag and
                // never clears it.
                if (prop.ChangedByGrid)
                {
                    changedProps.Add(prop);
                }
            }
            return changedProps;
        }

        // Clear the items from the grid and the properties.
        public void ClearGridItems()
        {
            // The cancelled-edit cell is forgotten because its row is being removed.
            this._grid.HeaderRows.Clear();
            this._grid.DataRows.Clear();
            this._grid.SortedColumns.Clear();
            this._clearReadOnlyCell = null;
        }

        // Stop editing the current row. Before the view data structure can be
        // interrogated to obtain the latest results, any triggered callbacks need
        // to be processed so that derived fields get evaluated, and errors
        // detected.
        public void CommitChanges()
        {
            DataRow currRow = this._grid.CurrentRow as DataRow;
            // Ending the edit commits the pending value through ValueCell_EditLeft, so the change
            // events fire before the host reads the properties.
            if ((currRow != null) && currRow.IsBeingEdited)
            {
                currRow.EndEdit();
            }
        }

        // Get the invalid properties.
        [NotNull]
        public Properties GetInvalidProperties()
        {
            Properties invalidProps = this._propsShown.FindAllState(PropState.Invalid);
            return invalidProps;
        }

        public void SaveCategoryStateIfNeeded()
        {
            // Saving state when using desktop folding.
            if (this._iHost != null && this._groupTsb.Checked)
            {
                Dictionary<int, bool> catState = this._iHost.GetPropGridCatState();
                if (catState == null)
                {
                    catState = new Dictionary<int, bool>();
                    SetCatStateDefaults(catState);
                }

                Group group;
                for (int i = 0; i < this._grid.Groups.Count; ++i)
                {
                    group = (Group)this._grid.Groups[i];
                    // Have to get the Cat value from a DataRow in this Group.
                    int propCat = -1;
                    // Groups hold no category value of their own, so it is read from the first row
                    // that carries a Property.
                    ReadOnlyDataRowList rows = group.GetSortedDataRows(false);
                    foreach (DataRow row in rows)
                    {
                        Property prop = (Property)row.Cells[2].Tag;
                        if (prop != null)
                        {
                            propCat = (int)prop.Category;
                            break;
                        }
                    }
                    if (propCat >= 0)
                        catState[propCat] = group.Collapsed;
                }

                this._iHost.SetPropGridCatState(catState);
            }
        }

        public bool IsClickOnIllustration(Point screenPoint)
        {
            // Only a live, visible window can contain the point.
            if (this._illustWindow != null && !this._illustWindow.IsDisposed && this._illustWindow.Visible)
            {
                return this._illustWindow.Bounds.Contains(screenPoint);
            }
            return false;
        }

        public bool IsPointOnToolbar(Point screenPoint)
        {
            Point windowPoint = this.PointToClient(Cursor.Position);
            // Points over toolbar buttons do not count as being on the toolbar itself.
            for (int i = 0; i < this._toolStrip.Items.Count; ++i)
            {
                Rectangle buttonRect = this._toolStrip.Items[i].Bounds;
                if (buttonRect.Contains(windowPoint))
                {
                    return false;
                }
            }
            return this._toolStrip.Bounds.Contains(windowPoint);
        }

        public void SetCurrentCell(PropID id)
        {
            foreach (DataRow dataRow in this._grid.DataRows)
            {
                Property prop = dataRow.Cells[2].Tag as Property;
                if (prop.ID == id)
                {
                    SetCurrentCell(dataRow);
                    return;
                }
                else if (dataRow.DetailGrids != null && dataRow.DetailGrids.Count > 0)
                {
                    // Detail rows are searched too, so nested dimension properties can be focused.
                    foreach (DataRow detailDataRow in dataRow.DetailGrids[0].DataRows)
                    {
                        Property innerProp = detailDataRow.Cells[2].Tag as Property;
                        if (innerProp.ID == id)
                        {
                            SetCurrentCell(detailDataRow);
                            return;
                        }
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        private void SetCurrentCell([CanBeNull] DataRow row)
        {
            // A row becomes current only if it is visible, its group is expanded, and it can be
            // both current and selected. Failures to enter editing are ignored.
            if (row != null && row.Visible && !row.ParentGroup.Collapsed && row.CanBeCurrent && row.CanBeSelected)
            {
                this._grid.SelectedRows.Clear();
                this._grid.SelectedRows.Add(row);
                this._grid.CurrentRow = row;
                this._grid.CurrentCell = row.Cells[2];
                if ((this._grid.CurrentCell != null) && !this._grid.CurrentCell.IsBeingEdited)
                {
                    try
                    {
                        this._grid.CurrentCell.EnterEdit();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        [CanBeNull]
        Row GetPrevGroup([NotNull] Group currentGroup)
        {
            // Find the group before the current one and select it.
            // Select any DataRow, which will collapse the current group
            // and expand the selected group.
            int idx = this._grid.Groups.IndexOf(currentGroup);
            // Starts from the group before the current one, or from the last group when the
            // current one is first, and walks backwards only. It returns the first visible header
            // or null.
            for (int i = (idx - 1) < 0 ? this._grid.Groups.Count - 1 : idx - 1; i >= 0; i--)
            {
                if (this._grid.Groups[i].HeaderRows[0].Visible)
                {
                    return this._grid.Groups[i].HeaderRows[0];
                }
            }
            return null;
        }

        [CanBeNull]
        Row GetPrevRow([NotNull] ReadOnlyDataRowList rows, int idx)
        {
            --idx;
            // Sequential navigation from grid to detail grid and controls involved a lot of logic.
            bool detailGrid = this._grid.CurrentRow.ParentGroup is DetailGrid;
            if (detailGrid)
            {
                // Logic to tab from lock cell backwards to the options cell.
                int focusCellIndex = ((DataRow)this._grid.CurrentRow).Cells.IndexOf(this._grid.CurrentCell);
                // In a detail row, Shift+Tab from cell 3 (options) goes back to cell 2 (value) of
                // the same row. The index is bumped so that the row search lands on this row
                // again.
                if (focusCellIndex == 3)
                {
                    // Tab from the lock cell to the options cell.
                    if (((DataRow)this._grid.CurrentRow).Cells[2].CanBeCurrent && !((DataRow)this._grid.CurrentRow).Cells[2].ReadOnly)
                    {
                        this._focusCellIndex = 2;
                        idx++;
                    }
                }
                else if (focusCellIndex == 2)
                {
                    if (((DataRow)this._grid.CurrentRow).Cells[3].CanBeCurrent && !((DataRow)this._grid.CurrentRow).Cells[3].ReadOnly)
                    {
                        this._focusCellIndex = 3;
                    }
                }
            }

            // Find the earlier sibling DataRow.
            Row row = null;
            while (idx >= 0)
            {
                if (rows[idx].Visible && rows[idx].CanBeCurrent && rows[idx].CanBeSelected)
                {
                    row = rows[idx];
                    break;
                }
                idx--;
            }

            if (row != null)
            {
                // If we went to a data row, check for a detail grid. If so, go to last row of it.
                if (!detailGrid && row is DataRow && ((DataRow)row).DetailGrids.Count > 0 && ((DataRow)row).DetailGrids[0].DataRows.Count > 0 && !((DataRow)row).DetailGrids[0].Collapsed)
                {
                    // Moving back onto an expanded header enters its detail grid at the last
                    // navigable row, focusing options when they are editable and value otherwise.
                    ReadOnlyDataRowList detailRows = ((DataRow)row).DetailGrids[0].GetSortedDataRows(true);
                    row = GetPrevRow(detailRows, detailRows.Count);
                    if (row != null && row is DataRow)
                    {
                        if (((DataRow)row).Cells[3].CanBeCurrent && !((DataRow)row).Cells[3].ReadOnly)
                        {
                            this._focusCellIndex = 3;
                        }
                        else
                        {
                            this._focusCellIndex = 2;
                        }
                    }
                }
            }
            else
            {
                // If we went off the end of a detail grid, we are going to the dim grid header tab at the main grid.
                if (detailGrid)
                {
                    // Leaving the top of a detail grid goes to its header row in the main grid.
                    row = this._grid.CurrentRow.ParentGrid.ParentDataRow;
                }
            }

            return row;
        }

        // Get the next group or null.
        [CanBeNull]
        Row GetNextGroup([NotNull] Group currentGroup)
        {
            // Find the group after the current one and select it.
            // Select any DataRow, which will collapse the current group
            // and expand the selected group.
            var idx = this._grid.Groups.IndexOf(currentGroup);
            // Wraps to group 0 after the last group, then searches forwards without wrapping a
            // second time.
            idx = (idx + 1) >= this._grid.Groups.Count ? 0 : idx + 1;
            for (int i = idx; (i >= 0) && (i < this._grid.Groups.Count); i++)
            {
                if (this._grid.Groups[i].HeaderRows[0].Visible)
                {
                    return this._grid.Groups[i].HeaderRows[0];
                }
            }
            return null;
        }

        // First visible group's row.
        [CanBeNull]
        Row GetFirstRow([NotNull] Group currentGroup)
        {
            for (int i = 0; (i >= 0) && (i < this._grid.Groups.Count); i++)
            {
                if (this._grid.Groups[i].HeaderRows[0].Visible)
                {
                    return this._grid.Groups[i].HeaderRows[0];
                }
            }
            return null;
        }

        // Get the next DataRow or null.
        [CanBeNull]
        Row GetNextRow([NotNull] ReadOnlyDataRowList rows, int idx)
        {
            ++idx;

            // Sequential navigation from grid to detail grid and controls involved a lot of logic.
            bool detailGrid = this._grid.CurrentRow.ParentGroup is DetailGrid;
            if (detailGrid)
            {
                // Logic to tab from option cell to lock cell.
                int focusCellIndex = ((DataRow)this._grid.CurrentRow).Cells.IndexOf(this._grid.CurrentCell);
                // Tab from the detail value cell moves to an editable options cell on the same
                // row. The index is stepped back so that this row is found again.
                if (focusCellIndex == 2)
                {
                    // Tab from the options cell to the lock cell.
                    if (((DataRow)this._grid.CurrentRow).Cells[3].CanBeCurrent && !((DataRow)this._grid.CurrentRow).Cells[3].ReadOnly)
                    {
                        this._focusCellIndex = 3;
                        --idx;
                        idx = idx < 0 ? 0 : idx;
                    }
                }
            }

            // Find the next sibling DataRow.
            Row row = null;
            while (idx < rows.Count)
            {
                if (rows[idx].Visible && rows[idx].CanBeCurrent && rows[idx].CanBeSelected)
                {
                    row = rows[idx];
                    break;
                }
                idx++;
            }

            // If we reached the end of the detail grid, go to the next main row.
            if (detailGrid)
            {
                if (row == null)
                {
                    // At the end of a detail grid, navigation continues with the next navigable
                    // row after the parent in the parent's group.
                    DataRow dataRow = (DataRow)((DataRow)this._grid.CurrentRow).ParentGrid.ParentDataRow;
                    rows = dataRow.ParentGroup.GetSortedDataRows(false);
                    idx = rows.IndexOf(dataRow) + 1;
                    while (idx < rows.Count)
                    {
                        if (rows[idx].Visible && rows[idx].CanBeCurrent && rows[idx].CanBeSelected)
                        {
                            row = rows[idx];
                            break;
                        }
                        idx++;
                    }
                }
            }

            return row;
        }

        /// <summary>
        /// Handle forward or backwards navigation of the grid.
        /// </summary>
        /// <param name="forward">if set to <c>true</c> [forward].</param>
        private void Navigate(bool forward)
        {
            // Figure out what we are navigating from. DataRow or Detail Grid row.
            bool dataRow = this._grid.CurrentRow is DataRow;
            // From a detail row, navigation continues relative to the group of the parent header
            // row.
            bool detailGrid = this._grid.CurrentRow.ParentGroup is DetailGrid;
            Group currentGroup;
            bool remapped = false;

            if (detailGrid)
            {
                // Forcibly remap to the dim grid with the detail grid closed.
                if (this._grid.CurrentRow.ParentGrid.ParentDataRow != null)
                {
                    currentGroup = (Group)this._grid.CurrentRow.ParentGrid.ParentDataRow.ParentGroup;
                }
                else
                {
                    // A detail row without a parent row falls back to the first visible group
                    // header, or the first navigable data row. The move then counts as done.
                    if (this._grid.Groups.Count > 0)
                    {
                        currentGroup = this._grid.Groups[0];
                        Row row = this.GetFirstRow(currentGroup);
                        if (row != null)
                        {
                            this._grid.CurrentRow = row;
                        }
                        else
                        {
                            if (this._grid.DataRows.Count > 0)
                            {
                                this._grid.CurrentRow = this._grid.DataRows[0];
                                ReadOnlyDataRowList dataRows = this._grid.CurrentRow.ParentGroup.GetSortedDataRows(false);
                                if (dataRows != null)
                                {
                                    this._grid.CurrentRow = GetNextRow(dataRows, -1);
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        remapped = true;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                // This is going to be used as a reference point when no more
                // rows exist in the forward direction.
                currentGroup = (Group)this._grid.CurrentRow.ParentGroup;
            }

            // Control to set when selecting.
            this._focusCellIndex = 2;

            if (!remapped)
            {
                // End edit on current cell be it a DataCell or a DetailCell
                if (dataRow)
                {
                    bool haveDetailGridRows = ((DataRow)this._grid.CurrentRow).DetailGrids.Count > 0 && ((DataRow)this._grid.CurrentRow).DetailGrids[0].DataRows.Count > 0;
                    if (haveDetailGridRows)
                    {
                        this._focusCellIndex = 1;
                    }

                    Cell currentCell = ((DataRow)this._grid.CurrentRow).Cells[this._focusCellIndex];
                    if (currentCell != null && currentCell.IsBeingEdited)
                    {
                        try
                        {
                            // A read-only property's edit is left without committing. Failures
                            // while leaving are ignored so that navigation continues.
                            currentCell.LeaveEdit(!((Property)currentCell.Tag).ReadOnly);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Leaving the edit can raise handlers that dispose this control, which nulls
                    // _grid, so the method stops here.
                    if (this._grid == null)
                    {
                        return;
                    }
                }

                // Three cases, we want to go to a new group or a new DataRow in
                // the current group.
                if (forward)
                {
                    this.SetForwardRowNavigate(currentGroup, dataRow);
                }
                else
                {
                    this.SetPreviousRowNavigate(currentGroup, dataRow);
                }
            }

            this._grid.SelectedRows.Clear();
            this._grid.SelectedRows.Add(this._grid.CurrentRow);

            // Cannot call BeginEdit() or EnterEdit() as we are not guraranteed that the logic above did not hide our cell!
            if (this._grid.CurrentRow is DataRow)
            {
                bool haveDetailGridRows = ((DataRow)this._grid.CurrentRow).DetailGrids.Count > 0 && ((DataRow)this._grid.CurrentRow).DetailGrids[0].DataRows.Count > 0;
                if (haveDetailGridRows)
                {
                    this._focusCellIndex = 1;
                }

                Cell currentCell = ((DataRow)this._grid.CurrentRow).Cells[this._focusCellIndex];
                if (currentCell != null && !currentCell.IsBeingEdited)
                {
                    try
                    {
                        currentCell.EnterEdit();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Move the grid selection backwards.
        /// </summary>
        /// <param name="currentGroup">The current selected xceed grid group</param>
        /// <param name="dataRow">if set to <c>true</c> if this is a data row instead of a header.</param>
        private void SetPreviousRowNavigate([NotNull] Group currentGroup, bool dataRow)
        {
            bool endOfRows = false;
            ReadOnlyDataRowList dataRows;
            bool groupIsCollapsed;
            int idx;
            Row row = null;

            // Three cases, we want to go to a new group or a new DataRow in the current group.
            if (dataRow)
            {
                dataRows = this._grid.CurrentRow.ParentGroup.GetSortedDataRows(false);
                idx = dataRows.IndexOf((DataRow)this._grid.CurrentRow);
                // On the first row of a group there is no earlier row, so navigation goes to this
                // group's header.
                endOfRows = (idx - 1) < 0;
                groupIsCollapsed = this._grid.CurrentRow.ParentGroup.Collapsed;
            }
            else
            {
                Row prevGroupRow = this.GetPrevGroup(currentGroup);
                // From a header, navigation goes to the previous group: onto its header when it is
                // collapsed, otherwise onto its last row.
                dataRows = prevGroupRow.ParentGroup.GetSortedDataRows(false);
                idx = dataRows.Count;
                groupIsCollapsed = prevGroupRow.ParentGroup.Collapsed;
                if (groupIsCollapsed)
                {
                    row = prevGroupRow;
                }
            }

            if (!groupIsCollapsed)
            {
                // Group is not collapsed we need to display rows.
                row = this.GetPrevRow(dataRows, idx);
            }

            if (row == null)
            {
                // No rows in this group.
                if (endOfRows)
                {
                    // Select the first row in this group.
                    int groupIdx = this._grid.Groups.IndexOf(currentGroup);
                    row = this._grid.Groups[groupIdx].HeaderRows[0];
                }
                else
                {
                    // Go to the previous group and its header.
                    row = this.GetPrevGroup(currentGroup);
                }
            }
            // Set current AFTER tapping it on the shoulder.
            if (row != null)
            {
                this._grid.CurrentRow = row;
            }
        }

        // Setup navigation rows moving forwards.
        [CanBeNull]
        Row SetForwardRowNavigate([NotNull] Group currentGroup, bool dataRow)
        {
            ReadOnlyDataRowList dataRows = this._grid.CurrentRow.ParentGroup.GetSortedDataRows(false);
            bool endOfRows = true;
            bool detailGrid = dataRow && this._grid.CurrentRow is DataRow && ((DataRow)this._grid.CurrentRow).DetailGrids.Count > 0 && ((DataRow)this._grid.CurrentRow).DetailGrids[0].DataRows.Count > 0;
            // Only an expanded detail grid with rows is stepped into; a collapsed one is passed
            // over.
            if (detailGrid && (!((DataRow)this._grid.CurrentRow).DetailGrids[0].Collapsed))
            {
                // On a DataRow with an expanded detail grid with rows.
                dataRows = ((DataRow)this._grid.CurrentRow).DetailGrids[0].GetSortedDataRows(true);
            }

            Row nextRow = null;
            // Three cases, we want to go to a new group or a new DataRow in the current or detail group.
            if (dataRows != null)
            {
                // The search starts at -1 from a header, so the group's first row is the first
                // candidate.
                int idx = dataRow ? dataRows.IndexOf((DataRow)this._grid.CurrentRow) : -1;
                if (!this._grid.CurrentRow.ParentGroup.Collapsed)
                {
                    nextRow = this.GetNextRow(dataRows, idx);
                    endOfRows = (nextRow == null);
                }
            }

            // If we ran out of DataRows in the current
            // group or detail grid, go to the next group.
            if (endOfRows)
            {
                nextRow = this.GetNextGroup(currentGroup);
                if (nextRow == null)
                {
                    // With no later visible group, navigation wraps to the first navigable row of
                    // the current list.
                    nextRow = this.GetNextRow(dataRows, -1);
                }
            }

            // Allows the callers to set the current cell correctly
            // if the operation fails.
            if (nextRow != null)
            {
                this._grid.CurrentRow = nextRow;
            }

            return this._grid.CurrentRow;
        }

        // Check with the external event handler as to whether or not
        // the cell should be read-only.
        private bool IsCellReadOnly([NotNull] Cell cell)
        {
            Property prop = (Property)cell.Tag;
            PropertyEventWCancelArgs psea =
                new PropertyEventWCancelArgs(prop, false);
            // Asks the host through EnteringPropertyValueEdit. A handler that cancels means the
            // cell is treated as read-only.
            this.EnteringPropertyValueEdit(this, psea);
            if (psea.Cancel)
            {
                return true;
            }
            return false;
        }

        private void UpdateUndoButton()
        {
            this._undoTsb.Enabled = this._undoActive;
        }

        private void ExpandDetailGrid([NotNull] DataRow dr, bool toggle)
        {
            if (dr.DetailGrids.Count > 0)
            {
                Property prop = dr.Cells[2].Tag as Property;
                // With toggle false the grid is always expanded. Otherwise a collapsed grid
                // expands and an expanded one collapses.
                if (dr.DetailGrids[0].Collapsed || !toggle)
                {
                    dr.DetailGrids[0].Expand();
                    // The state is recorded by property ID, so a reload through
                    // Local_InitializingDetailGrid reopens the same subgroups.
                    this.SetDetailGridState(prop, false);
                }
                else
                {
                    dr.DetailGrids[0].Collapse();
                    this.SetDetailGridState(prop, true);
                }
                dr.DetailGrids[0].UpdateDetailGrids();
                // This will resize the grid to cover the lock updates in the detail grids.
                this.Group_CollapsedChanged(this, EventArgs.Empty);
                // Opening and closing the detail grid resets the header's lock display.
                SetLockState((DataCell)dr.Cells[COL_NAME_LOCK], LockOptions.None, PropState.OK);
            }
        }

        private void SetDetailGridState([NotNull] Property prop, bool collapsed)
        {
            // ROOF_SLOPE_Y shares the slope flag here, but Local_InitializingDetailGrid restores
            // only ROOF_SLOPE_X.
            switch (prop.ID)
            {
                case PropID.ROOF_EAVE_X:
                {
                    _eaveCollapsed = collapsed;
                }
                // Each case records the collapse state in the flag that
                // Local_InitializingDetailGrid reads for that property.
                break;
                case PropID.ROOF_RIDGE_SPACING_X:
                case PropID.ROOF_RIDGE_SPACING_Y:
                {
                    _ridgeCollapsed = collapsed;
                }
                break;
                case PropID.ROOF_SLOPE_X:
                case PropID.ROOF_SLOPE_Y:
                {
                    _slopeCollapsed = collapsed;
                }
                break;
                case PropID.ROOF_DEDUCT_OPEN1_HORIZ_LENGTH:
                {
                    _deductOpeningCollapsed = collapsed;
                }
                break;
            }
        }

        private void UpdateDetailGridsColumnWidth([NotNull] string columnName, int newWidth)
        {
            foreach (DataRow dataRow in this._grid.DataRows)
            {
                if (dataRow.DetailGrids.Count > 0 && dataRow.DetailGrids[0].DataRows.Count > 0)
                {
                    dataRow.DetailGrids[0].Columns[columnName].Width = newWidth;
                    dataRow.DetailGrids[0].UpdateDetailGrids();
                }
            }
        }

        // Centralize the adding/refilling of properties.
        private void AddPropertiesToGrid()
        {
            // While _loading is true, row changes do not refresh the illustration and detail grids
            // can be filled. It must be cleared before DisplayIllustration and
            // Local_InitializingDetailGrid below.
            this._loading = true;

            // Reset all the items in the grid.
            this.ClearGridItems();

            this._grid.BeginInit();

            // This collection can only contain a maximum of one header row.
            TextRow headerRow = new TextRow(this._title);
            // A single title header row is rebuilt on every fill.
            headerRow.Font = new System.Drawing.Font(FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Bold);
            this._grid.HeaderRows.Add(headerRow);

            // Fill all the main rows which will cause the opening and roof
            // dimensioning rows to open up their own grid.
            this.AddPropertiesToGrid(this._grid.DataRows, true, PropSubGroupID.NotInGroup);

            // Assign the grid sort order.
            if (this._groupTsb.Checked)
            {
                this._grid.SortedColumns.AddRange(new Column[]
                    { this._catCol, this._sortCol, this._nameCol });
            }
            else
            {
                this._grid.SortedColumns.AddRange(new Column[]
                    { this._nameCol });
            }

            this._grid.EndInit();

            // The saved category collapse state is applied only in grouped view.
            this.AdjustCats(this._groupTsb.Checked);
            this._loading = false;
            this.DisplayIllustration();
            this.UpdateUndoButton();
            // Must run after _loading is false, so that it restores the expanded state recorded by
            // SetDetailGridState rather than the default collapsed state.
            this.Local_InitializingDetailGrid();
        }

        // Really taking a lot of logic out of form initialization and putting in a
        // a more approperiate place.
        // @param rows - if true the grid, otherwise the subgrid.
        // @param subGroup - if the subgroup updating, otherwise NotInGroup
        private void AddPropertiesToGrid([NotNull] DataRowList rows, bool mainGridRows, PropSubGroupID subGroup)
        {
            // Need these for the value cells.
            CustomTextEditor textEditor = new CustomTextEditor(this._rowTemplate.BackColor);
            CustomDropDownEditor ddEditor = new CustomDropDownEditor(this._rowTemplate.BackColor);
            CustomDropDownViewer ddViewer = new CustomDropDownViewer(this._rowTemplate.BackColor);
            CustomNumericEditor numericEditor = new CustomNumericEditor(this._rowTemplate.BackColor);
            CustomColorEditor clrEdit = new CustomColorEditor(this._rowTemplate.BackColor);
            CustomColorViewer clrView = new CustomColorViewer(this._rowTemplate.BackColor);
            CustomTextureEditor texEdit =
                new CustomTextureEditor(this._rowTemplate.BackColor, this._iHost, this._owner);
            CustomTextureViewer texView =
                new CustomTextureViewer(this._rowTemplate.BackColor, this._iHost);
            CustomUnitEditor unitEditor = new CustomUnitEditor(this._rowTemplate.BackColor);

            // Some formatters which may or may not used.
            UnitFormatter feetFormatter = new UnitFormatterFeet();
            UnitFormatter inchFormatter = new UnitFormatterInch();
            // In metric mode, a single meter formatter replaces both the feet and the inch
            // formatters.
            if (this._useMetric)
            {
                var metricFormatter = new UnitFormatterMeter();
                feetFormatter = metricFormatter;
                inchFormatter = metricFormatter;
            }

            // Use a remapping of properties since we may be overriding some property names (.Name)
            // and the ID that we're mapping to is an absolute and cannot be assigned to twice!
            foreach (Property prop in this._propsShown)
            {
                // Main rows skip RVW_TAKEOFFS and detail rows take only RVW_TAKEOFFS, so each
                // property lands in exactly one grid.
                if ((!mainGridRows && prop.Category != PROP_GROUP_ID.RVW_TAKEOFFS) ||
                    (mainGridRows && prop.Category == PROP_GROUP_ID.RVW_TAKEOFFS))
                    continue;
                if ((!mainGridRows && prop.Category == PROP_GROUP_ID.RVW_TAKEOFFS && prop.SubGroup != subGroup))
                    continue;
                // A fresh bare object marks a mixed value. ValueCell_EditLeft treats the cell as
                // changed once its value is no longer exactly of type object.
                var multipleValueString = new object();
                DataRow dr = rows.AddNew();

                dr.Cells[0].Value = prop.Category;
                dr.Cells[1].Value = prop.UIName;
                Cell dc = dr.Cells[2];
                dc.Tag = prop;
                // Header rows of dimension subgroups paint the chevrons that show whether their
                // detail grid is open.
                if (mainGridRows && prop.SubGroup != PropSubGroupID.NotInGroup)
                {
                    ((VisualGridElement)dr.Cells[1]).Paint += new GridPaintEventHandler(PaintHeaderArrows);
                }
                
                dc.Value = CellValue(prop);
                switch (prop.PropType)
                {
                    case PROP_TYPE.CLR:
                        dc.CellEditorManager = clrEdit;
                        dc.CellViewerManager = clrView;
                        break;
                    case PROP_TYPE.INT:
                    case PROP_TYPE.DOUBLE:
                        if (prop.ReadOnly)
                        {
                            dc.CellEditorManager = textEditor;
                            // A read-only number is shown as preformatted text. With DecimalPlaces
                            // of 2, the double 1234.5 becomes "1,234.50" under a culture that uses
                            // a comma group separator.
                            prop.TextMask = "256c";
                            if (prop.Value != null)
                            {
                                dc.Value = prop.PropType == PROP_TYPE.DOUBLE
                                    ? ((double)prop.Value).ToString("N" + prop.DecimalPlaces)
                                    : prop.Value.ToString();
                            }
                        }
                        else
                            dc.CellEditorManager = numericEditor;
                        if (prop.PropType == PROP_TYPE.DOUBLE)
                        {
                            dc.FormatProvider = new DecimalFormatter(prop.DecimalPlaces);
                        }
                        break;
                    case PROP_TYPE.DIM:
                        dc.CellEditorManager = unitEditor;
                        dc.FormatProvider = (prop.DefaultUnits == SketchDimensionUnit.Feet) ?
                            feetFormatter : inchFormatter;
                        // MeasureReadOnly on the value object overrides the cell's editability.
                        if (prop.Value is MeasureWithOpt)
                            dc.ReadOnly = ((MeasureWithOpt)prop.Value).MeasureReadOnly;
                        break;
                    case PROP_TYPE.SEL:
                    case PROP_TYPE.INT_SPIN:
                        // Handle lists of strings or the INT_SPIN types.
                        dc.CellEditorManager = ddEditor;
                        dc.CellViewerManager = ddViewer;
                        // Mixed selections show the placeholder instead of one of the values.
                        if (prop.IsMultipleValue)
                            dc.Value = multipleValueString;
                        break;
                    case PROP_TYPE.TEXT:
                        dc.CellEditorManager = textEditor;
                        break;
                    case PROP_TYPE.STR:
                        // This control helps user by expanding a combo-box and running autocomplete on the list of
                        // model groups which do not have any dimensions of type DIMS_GROUP.GROUPING.
                        var backingcombo = new SmartEditor();
                        backingcombo.NoSpaceForSmartlist = true;
                        backingcombo.IgnoreAutoCompleteCase = true;
                        backingcombo.AutoCompleteValuesCallback = this.GetAutoCompleteValues;
                        // STR cells use a smart editor whose autocomplete list comes from
                        // GetAutoCompleteValues.
                        dc.CellEditorManager = new CustomSmartEditor(this._rowTemplate.BackColor, this._iHost, backingcombo, this._wksp);
                        break;
                    case PROP_TYPE.TEXTURE:
                        dc.CellEditorManager = texEdit;
                        dc.CellViewerManager = texView;
                        break;
                    case PROP_TYPE.ALLVARIABLES:
                        dc.CellViewerManager = new PopUpButtonViewer(this._rowTemplate.BackColor);
                        // Each pop-up button row gets its own editor. The field keeps only the
                        // last one created, so each editor is also added to _unhookList, which
                        // UnhookEvents walks.
                        this._allVarsPube = new PopUpButtonEditor();
                        this._allVarsPube.ButtonClicked += new EventHandler(this.AllVarsButtonClickedHandler);
                        // Make unhooking the mouse event easier:
                        this._unhookList.Add(this._allVarsPube);
                        dc.CellEditorManager = this._allVarsPube;
                        // Button rows are 23 pixels tall instead of 17 and cannot be selected.
                        dr.Height = 23;
                        dr.CanBeSelected = false;
                        break;
                    case PROP_TYPE.STAIRREF:
                        dc.CellViewerManager = new PopUpButtonViewer(this._rowTemplate.BackColor);
                        this._staircaseRefPube = new PopUpButtonEditor();
                        // STAIR_RAIL_REFERENCE_X raises StairRefWinButtonClicked and any other
                        // STAIRREF raises RailRefWinButtonClicked, the reverse of what the two
                        // handler names suggest.
                        if (prop.ID == PropID.STAIR_RAIL_REFERENCE_X)
                            this._staircaseRefPube.ButtonClicked += new EventHandler(this.SCRefWinButtonClickedHandler);
                        else
                            this._staircaseRefPube.ButtonClicked += new EventHandler(this.RailRefWinButtonClickedHandler);
                        // Make unhooking the mouse event easier:
                        this._unhookList.Add(this._staircaseRefPube);
                        dc.CellEditorManager = this._staircaseRefPube;
                        dr.Height = 23;
                        dr.CanBeSelected = false;
                        break;
                    case PROP_TYPE.CUSTOM_ROOF:
                        dc.CellViewerManager = new PopUpButtonViewer(this._rowTemplate.BackColor);
                        this._customRoofPube = new PopUpButtonEditor();
                        this._customRoofPube.ButtonClicked += new EventHandler(this.CustomRoofButtonClickedHandler);
                        // Make unhooking the mouse event easier:
                        this._unhookList.Add(this._customRoofPube);
                        dc.CellEditorManager = this._customRoofPube;
                        dr.Height = 23;
                        dr.CanBeSelected = false;
                        break;
                }

                if (!mainGridRows)
                {
                    // The options cell edits the option part of the property, so it
                    // keeps its own reference to the property.
                    dr.Cells[3].Tag = prop;

                    // This column can hold options for all properties, but typically on metric conversions for dimensions
                    // it needs to be set. so:
                    ListItem[] options = prop.GetOptions();

                    // The options drop-down is used only for MeasureWithOpt properties that have
                    // at least one option. Otherwise the cell is read-only.
                    if (prop.ValueType == typeof(MeasureWithOpt) && options != null && options.Length > 0)
                    {
                        dr.Cells[3].CellEditorManager = ddEditor;
                        dr.Cells[3].CellViewerManager = ddViewer;
                        if (!prop.IsMultipleValue)
                            dr.Cells[3].Value = ((MeasureWithOpt)prop.Value).OptValue;
                        else
                            dr.Cells[3].Value = multipleValueString;
                    }
                    else
                    {
                        dr.Cells[3].ReadOnly = true;
                    }
                }

                // Main rows keep lock at cell 3 and sort at 4; detail rows, which have an options
                // cell, shift both by one.
                dr.Cells[mainGridRows ? 3 : 4].Tag = prop;
                dr.Cells[mainGridRows ? 3 : 4].Value = prop.LockState;
                dr.Cells[mainGridRows ? 4 : 5].Value = prop.SortIndex;
                dr.Visible = prop.Visible;

                // Do some more initialization.
                dr.EndEdit();
            }
        }

        /// <summary>
        /// The value a property's value cell shows: the numeric measure of a MeasureWithOpt (the
        /// option lives in the detail options cell), a Color for a colour property, else the value.
        /// </summary>
        private static object CellValue(Property prop)
        {
            if (prop.ValueType == typeof(MeasureWithOpt))
                return ((MeasureWithOpt)prop.Value).Value;
            if (prop.PropType == PROP_TYPE.CLR)
                return System.Drawing.Color.FromArgb((int)prop.Value);
            return prop.Value;
        }

        private void CustomRoofButtonClickedHandler(object sender, EventArgs ea)
        {
            if (CustomRoofButtonClicked != null)
                this.CustomRoofButtonClicked(sender, ea);
        }

        private void AllVarsButtonClickedHandler(object sender, EventArgs ea)
        {
            if (this.AllVarsButtonClicked != null)
                this.AllVarsButtonClicked(sender, ea);
        }

        private void SCRefWinButtonClickedHandler(object sender, EventArgs ea)
        {
            if (this.StairRefWinButtonClicked != null)
                this.StairRefWinButtonClicked(sender, ea);
        }

        private void RailRefWinButtonClickedHandler(object sender, EventArgs ea)
        {
            if (this.RailRefWinButtonClicked != null)
                this.RailRefWinButtonClicked(sender, ea);
        }

        [NotNull]
        private string[] GetAutoCompleteValues([NotNull] SmartEditor sender)
        {
            Dictionary<string, GroupingType> names = _iHost.GetGroupDisplayNames();
            var smartListValues = new string[names.Count];
            // Group display names become the autocomplete list, sorted because the lookup in
            // ValueCell_EditLeft needs sorted input.
            names.Keys.CopyTo(smartListValues, 0);
            Array.Sort(smartListValues);
            return smartListValues;
        }

        private static void PaintHeaderArrows(object sender, GridPaintEventArgs e)
        {
            DataCell parentCell = sender as DataCell;
            DataRow parentRow = parentCell.ParentRow as DataRow;
            bool isCollapsed;
            if (parentRow.DetailGrids != null && parentRow.DetailGrids.Count > 0)
            {
                isCollapsed = parentRow.DetailGrids[0].Collapsed;
            }
            else
            {
                return;
            }

            // Draw the double chevron.
            int x = e.DisplayRectangle.Right - 18;
            // The chevrons sit 18 pixels in from the cell's right edge and span x+4 to x+10. Two
            // strokes are drawn 4 pixels apart: a downward V when collapsed, an upward V when
            // expanded.
            int y = e.DisplayRectangle.Top;
            Pen blackPen = new Pen(Brushes.Black, 1.0f);
            try
            {
                if (isCollapsed)
                {
                    Point p1 = new Point(x + 4, y + CHEVRON_SPACING - 1);
                    Point p2 = new Point(x + 4 + 3, y + CHEVRON_HEIGHT);
                    Point p3 = new Point(x + 4 + 6, y + CHEVRON_SPACING - 1);
                    Point[] p = new Point[] { p1, p2, p3 };
                    e.Graphics.DrawLines(blackPen, p);
                    p1.Y += CHEVRON_SPACING;
                    p2.Y += CHEVRON_SPACING;
                    p3.Y += CHEVRON_SPACING;
                    p = new Point[] { p1, p2, p3 };
                    e.Graphics.DrawLines(blackPen, p);
                }
                else
                {
                    Point p1 = new Point(x + 4, y + CHEVRON_HEIGHT);
                    Point p2 = new Point(x + 4 + 3, y + CHEVRON_SPACING - 1);
                    Point p3 = new Point(x + 4 + 6, y + CHEVRON_HEIGHT);
                    Point[] p = new Point[] { p1, p2, p3 };
                    e.Graphics.DrawLines(blackPen, p);
                    p1.Y += CHEVRON_SPACING;
                    p2.Y += CHEVRON_SPACING;
                    p3.Y += CHEVRON_SPACING;
                    p = new Point[] { p1, p2, p3 };
                    e.Graphics.DrawLines(blackPen, p);
                }
            }
            finally
            {
                blackPen.Dispose();
            }
        }

        private void Local_InitializingDetailGrid()
        {
            foreach (DataRow dataRow in this._grid.DataRows)
            {
                Property prop = dataRow.Cells[2].Tag as Property;
                // The "continue" statements skip to the next row of the foreach; a collapsed
                // subgroup is left as InitializingDetailGrid made it.
                switch (prop.ID)
                {
                    case PropID.ROOF_EAVE_X:
                    {
                        if (this._eaveCollapsed)
                            continue;
                        ExpandDetailGrid(dataRow, false);
                    }
                    break;
                    case PropID.ROOF_RIDGE_SPACING_X:
                    case PropID.ROOF_RIDGE_SPACING_Y:
                    {
                        if (this._ridgeCollapsed)
                            continue;
                        ExpandDetailGrid(dataRow, false);
                    }
                    break;
                    case PropID.ROOF_SLOPE_X:
                    {
                        if (this._slopeCollapsed)
                            continue;
                        ExpandDetailGrid(dataRow, false);
                    }
                    break;
                    case PropID.ROOF_DEDUCT_OPEN1_HORIZ_LENGTH:
                    {
                        if (this._deductOpeningCollapsed)
                            continue;
                        ExpandDetailGrid(dataRow, false);
                    }
                    break;
                    case PropID.OPENING_DIMENSIONS:
                    {
                        // Opening dimensions are always expanded after a reload.
                        ExpandDetailGrid(dataRow, false);
                    }
                    break;
                    case PropID.ROOF_SLOPE_DRAW:
                    {
                        // With toggle false this expands. With true, a grid that is still
                        // collapsed from initialization also expands, so in both cases the grid
                        // normally opens.
                        this.ExpandDetailGrid(dataRow, (bool)prop.Value);
                    }
                    break;
                }
            }
        }

        // Set the show/hide condition for the row categories based upon the
        // visibility of any of its member variables. Categories have no state
        // and can simply not display the contained variables. Instead, they
        // need to be individually hidden upon request.
        private void AdjustCats(bool doState)
        {
            // Collapse state is keyed by the int value of PROP_GROUP_ID. A missing or empty map
            // from the host is filled with the defaults from the enum's attributes.
            Dictionary<int, bool> catState = null;
            if (doState)
            {
                catState = this._iHost.GetPropGridCatState();
                if (catState == null)
                {
                    catState = new Dictionary<int, bool>();
                }
                if (catState.Count == 0)
                {
                    SetCatStateDefaults(catState);
                }
            }

            foreach (Group g in this._grid.Groups)
            {
                bool hideCat = true;
                bool collapseCat = true;
                // Look at all the data rows assigned to this category.
                ReadOnlyDataRowList rows = g.GetSortedDataRows(false);
                // A category header is shown if any of its rows is visible. The group stays
                // expanded if any row's category is stored as not collapsed.
                foreach (DataRow row in rows)
                {
                    if (row.Visible)
                    {
                        // This group is visible if at least one row is visible.
                        hideCat = false;
                    }
                    if (doState)
                    {
                        // This group is not collapsed if at least one is not collapsed.
                        Property prop = (Property)row.Cells[2].Tag;
                        if (prop != null)
                        {
                            bool collCat;
                            if (catState.TryGetValue((int)prop.Category, out collCat))
                            {
                                if (!collCat)
                                {
                                    collapseCat = false;
                                }
                            }
                        }
                    }
                }
                foreach (GroupManagerRow gmr in g.HeaderRows)
                {
                    // Headers are shown only while grouping by category, because alphabetical view
                    // sets GroupBy to an empty string.
                    gmr.Visible = this._group.GroupBy.Length > 0 && !hideCat;
                }
                if (doState)
                {
                    lock (this)
                    {
                        // The flag stops Group_CollapsedChanged from raising
                        // PropertyGroupingChanged for collapses made here in code.
                        this._changingCollapsed = true;
                        g.Collapsed = collapseCat;
                        this._changingCollapsed = false;
                    }
                }
            }
        }

        // Protect against undefined category state.
        private static void SetCatStateDefaults([NotNull] Dictionary<int, bool> catState)
        {
            // Every PROP_GROUP_ID value gets an entry, so lookups in AdjustCats always find one.
            foreach (int type in Enum.GetValues(typeof(PROP_GROUP_ID)))
            {
                catState[type] = PropGroupAttribute.GetIsCollapsedByDefault((PROP_GROUP_ID)type);
            }
        }
        #endregion

        #region Image Illustration
        public void DisplayIllustration()
        {
            Property prop = this.SelectedProperty;
            if (prop == null)
            {
                this.LoadImage(-1);
                return;
            }

            // The resource name contains the .png/jpg extension.
            if (this._imageResIds == null)
            {
                this._imageResIds = new List<string>();
            }
            else
            {
                this._imageResIds.Clear();
            }
            // The list is cleared on every call, so it holds at most the current property's single
            // image.
            if (prop.ImageResID != null && !this._imageResIds.Contains(prop.ImageResID))
            {
                this._imageResIds.Add(prop.ImageResID);
            }
            if (this._imageResIds.Count > 0)
            {
                LoadImage(0, prop.ImageTitle);
            }
            else
            {
                LoadImage(-1);
            }
        }

        private void LoadImage(int imageIdx)
        {
            LoadImage(imageIdx, null);
        }

        private void LoadImage(int imageIdx, [NotNull] string title)
        {
            if (this._illustWindow != null)
            {
                // A window whose fade-in failed is discarded and recreated, and the closed flag is
                // reset so that it may show again.
                if (!this._illustWindow.IsDisposed && this._illustWindow._opacityFailed)
                {
                    this._illustWindow.Dispose();
                    this._illustWindow = null;
                    this._illustExplicitlyClosed = false;
                }
            }
            if (imageIdx < 0)
            {
                this._imageTsb.Visible = false;
                if (this._illustWindow != null)
                {
                    this._illustWindow.DisplayImage = null;
                    this._illustWindow.Hide();
                }
                return;
            }
            else
            {
                // OK, see what to do based upon the UI state.
                if (!this._illustExplicitlyClosed)
                {
                    // Get the resources available to us to display.
                    Image img = RC.GetImageResourceWin(this._imageResIds[imageIdx]);
                    if (this._illustWindow == null || this._illustWindow.IsDisposed)
                    {
                        this._illustWindow = new SktPropertyIllustrationWin();
                        this._illustWindow.Initialize(this.ParentForm);
                        this._illustWindow.FormClosed +=
                          new FormClosedEventHandler(this._illustWindow_FormClosed);
                    }
                    // Calculate the position to show it on screen
                    Point p = this._grid.Location;

                    // The window is placed 7 pixels to the right of the control, level with the
                    // current row.
                    p.X += (this.Width + 7);
                    // Use the property grid row that is current, not the Illustration window size.
                    {
                        p.Y = _grid.CurrentRow.Bounds.Location.Y;
                        p = _grid.PointToScreen(p);
                    }

                    // The fit test uses the narrowest screen's width, starting from 10000. For
                    // example, with p.X at 1800, a 300-pixel window and a narrowest screen of
                    // 1920, 2100 > 1920, so the window moves to the left of the control.
                    double maxWidth = 10000;
                    foreach (Screen screen in Screen.AllScreens)
                    {
                        if (screen.Bounds.Width < maxWidth)
                        {
                            maxWidth = screen.Bounds.Width;
                        }
                    }
                    if ((p.X + this._illustWindow.Width) > maxWidth)
                    {
                        // Doesn't fit, flip it to the other side
                        p.X -= (this.Width + this._illustWindow.Width + 7);
                    }
                    // The bottom edge is clamped to the virtual screen height.
                    if ((p.Y + this._illustWindow.Height) > SystemInformation.VirtualScreen.Height)
                    {
                        p.Y = SystemInformation.VirtualScreen.Height - this._illustWindow.Height;
                    }
                    // Set the image, size and show the window.
                    this._illustWindow.DisplayImage = img;
                    this._illustWindow.Text = title;
                    if (!this._illustWindow.Visible && this.Parent.Visible)
                    {
                        this._illustWindow.ShowFadeIn();
                        // Give focus back to the parent window after showing the illustration.
                        Parent.Focus();
                    }
                    // Make sure window is placed on correct monitor.
                    this._illustWindow.SetDesktopLocation(p.X, p.Y);
                    this._imageTsb.Visible = false;
                }
                else
                {
                    this._imageTsb.Visible = true;
                }
            }
        }

        private void _illustWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the illustration counts as an explicit choice; see the check in LoadImage.
            this._illustExplicitlyClosed = true;
            this._imageTsb.Visible = true;
        }

        private void _imageTsb_Click(object sender, EventArgs e)
        {
            // The button clears the explicit close and reshows the image for the current row.
            this._illustExplicitlyClosed = false;
            this.DisplayIllustration();
        }
        #endregion

        /// <summary>
        /// Enable intercepting shift-tab and tab keys for handling navigation manually.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="keyData">The key data.</param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Handle the tab moving between controls differently.
            if ((keyData == Keys.Tab) || (keyData == (Keys.Tab | Keys.Shift)))
            {
                // Prevent moving outside of this control.
                if (this._grid.CurrentRow != null)
                    this.Navigate(keyData == Keys.Tab);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // We want to provied enough height to show the property grid
            // unless there's a valid restricted height constraint.
            int height = this.VisibleHeight + SystemInformation.BorderSize.Height * 2;
            if (proposedSize.Height < height)
            {
                height = proposedSize.Height;
            }
            return new Size(proposedSize.Width, height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (this._grid != null)
                {
                    // Handlers are removed before the grid is disposed. The WPF idle handler is
                    // removed only by UnhookEvents.
                    this._grid.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
                    this._grid.CurrentRowChanged -= new EventHandler(this.Grid_CurrentRowChanged);
                    this._grid.InitializingDetailGrid -= new InitializingDetailGridEventHandler(this._grid_InitializingDetailGrid);
                    this._grid.Dispose();
                    this._grid = null;
                }
                if (this._group != null)
                {
                    this._group.CollapsedChanged -= new EventHandler(this.Group_CollapsedChanged);
                    this._group = null;
                }
            }
            base.Dispose(disposing);
        }

        // NOTE: Do not put code inside InitializeComponent()
        // except controls that will be visible in the Forms Designer.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SktPropertyGridWin));
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._groupTsb = new System.Windows.Forms.ToolStripButton();
            this._alphaSortTsb = new System.Windows.Forms.ToolStripButton();
            this._imageTsb = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._undoTsb = new System.Windows.Forms.ToolStripButton();
            this._lockIl = new System.Windows.Forms.ImageList(this.components);
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._groupTsb,
            this._alphaSortTsb,
            this._imageTsb,
            this.toolStripSeparator1,
            this._undoTsb});
            this._toolStrip.Location = new System.Drawing.Point(0, 0);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Size = new System.Drawing.Size(206, 25);
            this._toolStrip.TabIndex = 0;
            // 
            // _groupTsb
            // 
            this._groupTsb.Checked = true;
            this._groupTsb.CheckState = System.Windows.Forms.CheckState.Checked;
            this._groupTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._groupTsb.Image = ((System.Drawing.Image)(resources.GetObject("_groupTsb.Image")));
            this._groupTsb.ImageTransparentColor = System.Drawing.Color.White;
            this._groupTsb.Name = "_groupTsb";
            this._groupTsb.Size = new System.Drawing.Size(23, 22);
            this._groupTsb.ToolTipText = "Categorized";
            this._groupTsb.Click += new System.EventHandler(this.GroupOrAlphaTsb_Click);
            // 
            // _alphaSortTsb
            // 
            this._alphaSortTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._alphaSortTsb.Image = ((System.Drawing.Image)(resources.GetObject("_alphaSortTsb.Image")));
            this._alphaSortTsb.ImageTransparentColor = System.Drawing.Color.White;
            this._alphaSortTsb.Name = "_alphaSortTsb";
            this._alphaSortTsb.Size = new System.Drawing.Size(23, 22);
            this._alphaSortTsb.ToolTipText = "Alphabetical";
            this._alphaSortTsb.Click += new System.EventHandler(this.GroupOrAlphaTsb_Click);
            // 
            // _imageTsb
            // 
            this._imageTsb.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._imageTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._imageTsb.Image = ((System.Drawing.Image)(resources.GetObject("_imageTsb.Image")));
            this._imageTsb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._imageTsb.Name = "_imageTsb";
            this._imageTsb.Size = new System.Drawing.Size(23, 22);
            this._imageTsb.ToolTipText = "Show Helper Image";
            this._imageTsb.Click += new System.EventHandler(this._imageTsb_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _undoTsb
            // 
            this._undoTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._undoTsb.Image = ((System.Drawing.Image)(resources.GetObject("_undoTsb.Image")));
            this._undoTsb.ImageTransparentColor = System.Drawing.Color.Cyan;
            this._undoTsb.Name = "_undoTsb";
            this._undoTsb.Size = new System.Drawing.Size(23, 22);
            this._undoTsb.ToolTipText = "Undo Last Change";
            this._undoTsb.Click += new System.EventHandler(this._undoTsb_Click);
            // 
            // _lockIl
            // 
            this._lockIl.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_lockIl.ImageStream")));
            this._lockIl.TransparentColor = System.Drawing.Color.Transparent;
            this._lockIl.Images.SetKeyName(0, "empty.GIF");
            this._lockIl.Images.SetKeyName(1, "lock-clipart1.gif");
            this._lockIl.Images.SetKeyName(2, "unlock-clipart1.GIF");
            // 
            // SktPropertyGridWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this._toolStrip);
            this.DoubleBuffered = true;
            this.Name = "SktPropertyGrid";
            this.Size = new System.Drawing.Size(206, 247);
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Comparer for property group assignment.
        /// </summary>
        internal class PropGroupComparer : IComparer
        {

            #region IComparer Members

            /// <summary>
            /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns>
            /// Always 0.
            /// </returns>
            public int Compare(object x, object y)
            {
                // Every pair compares as equal.
                return 0;
            }

            #endregion

        }

    }
}
