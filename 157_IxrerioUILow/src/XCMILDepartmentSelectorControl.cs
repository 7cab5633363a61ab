/*
 * Shows the departments of an XCMILDepartmentsDoc as a grid of check boxes and keeps each
 * department's DoAction flag and a running byte total in step with the boxes. Every measure pass
 * clears the grid and rebuilds one check box per department from its DoAction value, so the
 * department documents, not the boxes, hold the selection across rebuilds. Check changes write
 * DoAction back, adjust TotalSize and raise OnDepartmentChanged. The grid sits inside a
 * ContentControl whose IsEnabled follows the parent's, hooked on Loaded and released on Unloaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.Low
    {
    /// <summary>
    /// Raised when a department is checked or unchecked in the <see cref="XCMILDepartmentSelectorControl"/>.
    /// </summary>
    public delegate void XCMILDepartmentSelectorChangedCallback();

    /// <summary>
    /// A control to enable a user to select departments to be used in adding new or updating records.
    /// </summary>
    public class XCMILDepartmentSelectorControl : Panel
        {
        /// <summary>
        /// Default for Columns; with three columns, seven departments fill three rows.
        /// </summary>
        private const int DEFAULT_COLUMNS = 3;
        /// <summary>
        /// Markers appended to the names of large and very large departments when ShowSize is set.
        /// </summary>
        private const string FOOTNOTE_LARGE = "*";
        private const string FOOTNOTE_VERY_LARGE = "**";
        private Grid _departmentsGrid;
        private ContentControl _departmentGridWrapper;
        /// <summary>
        /// Raw byte count behind TotalSize; the TotalSize dependency property holds only its
        /// formatted text.
        /// </summary>
        private long _totalSize;

        #region Dependency Properties
        /// <summary>
        /// The list of <see cref="XCMILDepartmentDoc"/>s.
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty DepartmentsProperty;

        /// <summary>
        /// Number of columns to displayed for departments.
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty ColumnsProperty;

        /// <summary>
        /// The margin for department items.
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty ItemMarginProperty;

        /// <summary>
        /// Whether or not to display size next to department names.
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty ShowSizeProperty;

        /// <summary>
        /// The total size (in bytes).
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty TotalSizeProperty;
        #endregion

        static XCMILDepartmentSelectorControl()
            {
            // Lets a default style keyed by this type be found for the control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XCMILDepartmentSelectorControl), new FrameworkPropertyMetadata(typeof(XCMILDepartmentSelectorControl)));

            // Departments, Columns and ItemMargin are registered with AffectsMeasure, so assigning
            // a new value invalidates measure and rebuilds the grid; ShowSize is not, so changing
            // it alone does not. Changing the contents of the same departments document raises
            // nothing either, as the property value stays the same reference.
            DepartmentsProperty = DependencyProperty.Register("Departments", typeof(XCMILDepartmentsDoc), typeof(XCMILDepartmentSelectorControl), new FrameworkPropertyMetadata(new XCMILDepartmentsDoc(), FrameworkPropertyMetadataOptions.AffectsMeasure));
            ColumnsProperty = DependencyProperty.Register("Columns", typeof(int), typeof(XCMILDepartmentSelectorControl), new FrameworkPropertyMetadata(DEFAULT_COLUMNS, FrameworkPropertyMetadataOptions.AffectsMeasure));
            ItemMarginProperty = DependencyProperty.Register("ItemMargin", typeof(Thickness), typeof(XCMILDepartmentSelectorControl), new FrameworkPropertyMetadata(new Thickness(10, 5, 10, 0), FrameworkPropertyMetadataOptions.AffectsMeasure));
            ShowSizeProperty = DependencyProperty.Register("ShowSize", typeof(bool), typeof(XCMILDepartmentSelectorControl), new FrameworkPropertyMetadata(false));
            // Typed string rather than long: it holds the text produced by SysFormat.BufferSize
            // for display, starting as "0".
            TotalSizeProperty = DependencyProperty.Register("TotalSize", typeof(string), typeof(XCMILDepartmentSelectorControl), new FrameworkPropertyMetadata(new string('0', 1)));
            }

        public XCMILDepartmentSelectorControl()
            {
            this.ShowSize = true;
            // The metadata default registered above is one object shared by every instance, so
            // each control sets its own fresh document here.
            this.SetCurrentValue(DepartmentsProperty, new XCMILDepartmentsDoc());

            // wrap departments grid so that our checked changed event doesn't fire when the control is disabled.
            _departmentGridWrapper = new ContentControl();
            // The wrapper is the panel's only child; MeasureOverride and ArrangeOverride size and
            // place it alone.
            this.Children.Add(_departmentGridWrapper);

            _departmentsGrid = new Grid();
            _departmentGridWrapper.Content = _departmentsGrid;

            this.Loaded += this.XCMILDepartmentSelectorControl_Loaded;
            this.Unloaded += this.XCMILDepartmentSelectorControl_Unloaded;
            }

        /// <summary>
        /// Gets or sets the list of departments to use.
        /// </summary>
        [CanBeNull] public XCMILDepartmentsDoc Departments
            {
            get { return (XCMILDepartmentsDoc) this.GetValue(DepartmentsProperty); }
            set { this.SetValue(DepartmentsProperty, value); }
            }

        /// <summary>
        /// Gets or sets the number of columns to have.
        /// </summary>
        public int Columns
            {
            get { return (int) this.GetValue(ColumnsProperty); }
            set { this.SetValue(ColumnsProperty, value); }
            }

        /// <summary>
        /// Gets or sets the margin around each department item.
        /// </summary>
        [NotNull] public Thickness ItemMargin
            {
            get { return (Thickness)this.GetValue(ItemMarginProperty); }
            set { this.SetValue(ItemMarginProperty, value); }
            }

        /// <summary>
        /// Gets or sets whether or not to show size next to department labels.
        /// </summary>
        [NotNull] public bool ShowSize
            {
            get { return (bool) this.GetValue(ShowSizeProperty); }
            set { this.SetValue(ShowSizeProperty, value); }
            }

        /// <summary>
        /// Gets the total size of the departments that are selected.
        /// </summary>
        [NotNull] public long TotalSize
            {
            get { return _totalSize; }
            // Setting stores the raw count and pushes its formatted text into the TotalSize
            // dependency property, so bound displays follow every change.
            set { this._totalSize = value; this.SetValue(TotalSizeProperty, SysFormat.BufferSize(value)); }
            }

        /// <summary>
        /// Gets the number of rows displayed for departments.
        /// </summary>
        public int Rows => rowCalc(this._departmentsGrid.Children.Count, this.Columns);
        
        /// <summary>
        /// Raised when a department is changed in the selection UI.
        /// </summary>
        public event XCMILDepartmentSelectorChangedCallback OnDepartmentChanged;

        /// <summary>
        /// Restores the default selected department.
        /// </summary>
        public void RestoreDefaultChecked()
            {
            // Assigning IsChecked runs the Checked or Unchecked handler, so each box that actually
            // changes also updates its department's DoAction and TotalSize and raises
            // OnDepartmentChanged; boxes already at their default raise nothing.
            foreach (var uiElement in this._departmentsGrid.Children)
                {
                var cb = uiElement as CheckBox;
                if (cb != null)
                    {
                    // Tag holds the department the box was built from in MeasureOverride.
                    var department = (XCMILDepartmentDoc)cb.Tag;
                    cb.IsChecked = department.IsXCDefault;
                    }
                }
            }

        /// <summary>
        /// Sets all departments to checked or unchecked.
        /// </summary>
        public void SetAllChecked(bool isChecked)
            {
            foreach (var uiElement in this._departmentsGrid.Children)
                {
                if (uiElement is CheckBox)
                    {
                    var cb = (CheckBox)uiElement;
                    // As in RestoreDefaultChecked, each box whose value changes updates its
                    // department and TotalSize through the check handlers.
                    cb.IsChecked = isChecked;
                    }
                }
            }

        #region Overrides
        protected override Size MeasureOverride(Size sizeAvailable)
            {
            var departments = this.Departments;

            // Without a departments document the grid is left as it is and the plain Panel measure
            // is used.
            if (departments == null)
                return base.MeasureOverride(sizeAvailable);

            // Detaches the handlers from the old boxes before removing them, so they no longer
            // write to the departments.
            ClearDepartmentGrid();

            // calculate rows / columns
            int columns = this.Columns;
            // Ceiling division: 7 departments over 3 columns gives 3 rows.
            int rows = rowCalc(departments.Count, columns);

            // setup columns and rows
            for (int c = 0; c < columns; c++)
                {
                var columnDef = new ColumnDefinition();
                // Auto-sized columns and rows take the size of their largest check box.
                columnDef.Width = new GridLength(0, GridUnitType.Auto);

                _departmentsGrid.ColumnDefinitions.Add(columnDef);
                }

            for (int r = 0; r < rows; r++)
                {
                var rowDef = new RowDefinition();
                rowDef.Height = new GridLength(0, GridUnitType.Auto);

                _departmentsGrid.RowDefinitions.Add(rowDef);
                }

            // layout grid
            int column = 0, row = 0;
            // The total is rebuilt from scratch on every measure: reset to 0, then summed over
            // departments whose DoAction is set.
            this.TotalSize = 0;
            foreach (XCMILDepartmentDoc department in departments)
                {
                if (department.DoAction)
                    this.TotalSize += department.FileLength;

                var newDepartmentCheckBox = new CheckBox();
                string footnotes = string.Empty;
                // "*" marks a FileLength at or above LargeThreshhold; "**" needs strictly more
                // than VeryLargeThreshhold, so a length equal to it still gets "*". With no
                // footnote the label ends in a trailing space.
                if (this.ShowSize && department.FileLength >= departments.LargeThreshhold)
                    footnotes = department.FileLength > departments.VeryLargeThreshhold ? FOOTNOTE_VERY_LARGE : FOOTNOTE_LARGE;
                newDepartmentCheckBox.Content = string.Format("{0} {1}", department.Name, footnotes);
                newDepartmentCheckBox.Tag = department;
                // IsChecked is set before the handlers are attached, so the initial value does not
                // run newDepartmentCheckBox_Changed and count the department's size a second time.
                newDepartmentCheckBox.IsChecked = department.DoAction;
                newDepartmentCheckBox.Margin = this.ItemMargin;
                newDepartmentCheckBox.Checked += this.newDepartmentCheckBox_Changed;
                newDepartmentCheckBox.Unchecked += this.newDepartmentCheckBox_Changed;
                _departmentsGrid.Children.Add(newDepartmentCheckBox);

                Grid.SetColumn(newDepartmentCheckBox, column);
                Grid.SetRow(newDepartmentCheckBox, row);

                // Fills each column top to bottom before moving right: with 3 rows, the fourth
                // department goes to row 0 of column 1.
                row++;
                if (row >= rows)
                    {
                    row = 0;
                    column++;
                    }
                }

            // The wrapper measures the rebuilt grid, and its desired size becomes the panel's.
            _departmentGridWrapper.Measure(sizeAvailable);

            return new Size(_departmentGridWrapper.DesiredSize.Width, _departmentGridWrapper.DesiredSize.Height);
            }

        protected override Size ArrangeOverride(Size sizeFinal)
            {
            // The wrapper gets the whole final area starting at the origin.
            _departmentGridWrapper.Arrange(new Rect(new Point(0, 0), sizeFinal));
            return sizeFinal;
            }
        #endregion

        #region Callbacks
        private static int rowCalc(int numItems, int columns)
            {
            // Integer ceiling of numItems divided by columns; 0 items gives 0 rows, 6 items over 3
            // columns gives 2.
            return (numItems + columns - 1) / columns;
            }

        private void ClearDepartmentGrid()
            {
            foreach (var uiElement in this._departmentsGrid.Children)
                {
                var cb = uiElement as CheckBox;
                if (cb != null)
                    {
                    cb.Checked -= this.newDepartmentCheckBox_Changed;
                    cb.Unchecked -= this.newDepartmentCheckBox_Changed;
                    }
                }
            // Removes the boxes and both definition lists, leaving an empty grid for
            // MeasureOverride to fill.
            _departmentsGrid.Children.Clear();
            _departmentsGrid.ColumnDefinitions.Clear();
            _departmentsGrid.RowDefinitions.Clear();
            }

        private void XCMILDepartmentSelectorControl_Loaded(object sender, RoutedEventArgs e)
            {
            // Hooks the parent's IsEnabledChanged; Loaded is unsubscribed only when a UIElement
            // parent was found, so a load without one tries again on the next load.
            var parent = this.Parent as UIElement;
            if (parent  != null)
                {
                parent.IsEnabledChanged += this.parent_IsEnabledChanged;
                this.Loaded -= this.XCMILDepartmentSelectorControl_Loaded;
                }
            }

        private void XCMILDepartmentSelectorControl_Unloaded(object sender, RoutedEventArgs e)
            {
            // Unloading empties the grid and drops both lifetime handlers, and releases the parent
            // hook only if the parent is still a UIElement at that point.
            this.ClearDepartmentGrid();


            this.Unloaded -= this.XCMILDepartmentSelectorControl_Unloaded;
            this.Loaded -= this.XCMILDepartmentSelectorControl_Loaded;

            var parent = this.Parent as UIElement;
            if (parent != null)
                {
                parent.IsEnabledChanged -= this.parent_IsEnabledChanged;
                }
            }

        private void parent_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
            {
            // Passes the parent's new enabled state on to the wrapper.
            this.OnIsEnabledChanged(e);
            }

        private void newDepartmentCheckBox_Changed([NotNull] object sender, RoutedEventArgs e)
            {
            var cb = sender as CheckBox;

            if (cb != null)
                {
                var department = (XCMILDepartmentDoc)cb.Tag;

                // A null IsChecked counts as unchecked. Example: with TotalSize at 300, unchecking
                // a department of 200 bytes clears its DoAction and leaves 100.
                if (cb.IsChecked ?? false)
                    {
                    department.DoAction = true;
                    this.TotalSize += department.FileLength;
                    }
                else
                    {
                    department.DoAction = false;
                    this.TotalSize -= department.FileLength;
                    }

                // Raised after DoAction and TotalSize are updated, so listeners see the new
                // values.
                if (this.OnDepartmentChanged != null)
                    this.OnDepartmentChanged();
                }
            }

        private void OnIsEnabledChanged(DependencyPropertyChangedEventArgs e)
            {
            var isEnabled = (bool)e.NewValue;
            // Disabling the wrapper also disables the check boxes inside it, so they cannot be
            // changed while the parent is disabled.
            this._departmentGridWrapper.IsEnabled = isEnabled;
            }
        #endregion
        }
    }
