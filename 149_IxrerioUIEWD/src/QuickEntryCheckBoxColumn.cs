/*
 * Supplies a check-box column for quick-entry grids whose cells bind to the row property named by
 * CheckedName. Note, modify and summary rows show disabled check boxes with one-way bindings. Edit
 * mode builds a check box whose two-way binding is written back only when it is checked or
 * unchecked, after which UpdateSourceOccured is raised. Add rows show an empty block, and a column
 * named "Repl" shows nothing for rows whose coverage is not replacement value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using System;
using Core.UI;

namespace Ixrerio.UI.EWD
{
    public class QuickEntryCheckBoxColumn : QuickEntryDataColumn
    {
        /// <summary>
        /// Raised after each explicit write of the check state to the source, tagged as coming from
        /// a mouse click.
        /// </summary>
        public event EventHandler<UpdateSourceEventArgs> UpdateSourceOccured;

        public QuickEntryCheckBoxColumn()
            : base()
        {
            // A single click on the current cell enters edit mode, which builds the edit check
            // box.
            EditTriggers = Telerik.Windows.Controls.GridView.GridViewEditTriggers.CurrentCellClick;
        }

        #region abstract fields
        protected override FrameworkElement GetNoteRow(QuickEntryNoteRow noteRow)
        {
            return GetReadOnlyCheckBox(noteRow);
        }
        protected override FrameworkElement GetAddRow(QuickEntryAddRow quickEntryAddRow)
        {
            return EmptyBlock;
        }

        protected override FrameworkElement GetAddRowEdit(QuickEntryAddRow quickEntryAddRow)
        {
            return EmptyBlock;
        }

        protected override FrameworkElement GetModifyRow(IQuickEntryModifyRow quickEntryModifyRow)
        {
            // Returning null leaves the cell empty, so in the "Repl" column a row with any other
            // coverage type shows no check box.
            if(this.UniqueName != null && this.UniqueName.Equals("Repl") && quickEntryModifyRow.Coverage.Type != CovBaseType.Replacement_Value)
            {
                return null;
            }
            else
            {
                return GetReadOnlyCheckBox(quickEntryModifyRow);
            }
        }

        protected override FrameworkElement GetModifyRowEdit(IQuickEntryModifyRow quickEntryModifyRow)
        {
            if (this.UniqueName != null && this.UniqueName.Equals("Repl") && quickEntryModifyRow.Coverage.Type != CovBaseType.Replacement_Value)
            {
                return null;
            }
            else
            {
                return GetEditCheckBox(quickEntryModifyRow);
            }
        }

        protected override FrameworkElement GetSummaryRow(QuickEntrySummaryRow quickEntrySummaryRow)
        {
            return GetReadOnlyCheckBox(quickEntrySummaryRow);
        }

        protected override FrameworkElement GetSummaryRowEdit(QuickEntrySummaryRow quickEntrySummaryRow)
        {
            return GetEditCheckBox(quickEntrySummaryRow);
        }
        #endregion 

        public CheckBox GetReadOnlyCheckBox(IQuickEntryRow row)
        {
            CheckBox checkbox = new CheckBox();
            checkbox.DataContext = row;
            checkbox.SetBinding(ToggleButton.IsCheckedProperty, GetBinding(CheckedName, BindingMode.OneWay));
            // A one-way binding together with a disabled box makes this a display-only cell.
            checkbox.IsEnabled = false;
            checkbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            checkbox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            checkbox.Style = CheckBoxStyle;

            return checkbox;
        }

        public CheckBox GetEditCheckBox(IQuickEntryRow row)
        {
            CheckBox checkbox = new CheckBox();
            // The handlers are attached before the binding and the toggle below, so they already
            // catch that toggle.
            checkbox.Checked += CheckBox_CheckedChanged;
            checkbox.Unchecked += CheckBox_CheckedChanged;
            // Unloading detaches all three handlers through CleanUp.
            checkbox.Unloaded += CleanUp;

            checkbox.DataContext = row;
            // With an explicit trigger, the row property changes only when CheckBox_CheckedChanged
            // calls UpdateSource.
            checkbox.SetBinding(ToggleButton.IsCheckedProperty, GetBinding(CheckedName, BindingMode.TwoWay, UpdateSourceTrigger.Explicit));
            // Without an IsEnabledName the edit box is always enabled.
            if(!String.IsNullOrEmpty(IsEnabledName))
            {
                checkbox.SetBinding(CheckBox.IsEnabledProperty, GetBinding(IsEnabledName, BindingMode.OneWay));
            }
            else
            {
                checkbox.IsEnabled = true;
            }
            checkbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            checkbox.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            if (checkbox.IsEnabled)
            {
                // Creating an enabled editor flips its value once, so a bound true becomes false.
                // The handlers above then write the new value to the row and raise
                // UpdateSourceOccured, which means the click that opened the editor also toggles
                // the value.
                checkbox.IsChecked = !checkbox.IsChecked;
            }

            checkbox.Style = CheckBoxStyle;

            return checkbox;
        }
        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                BindingExpression expression = cb.GetBindingExpression(ToggleButton.IsCheckedProperty);
                if (expression != null)
                {
                    expression.UpdateSource();
                    OnUpdateSource(sender, new UpdateSourceEventArgs(UpdateSourceFrom.MouseClick));
                }
            }
        }

        private void OnUpdateSource(object sender, UpdateSourceEventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null reference.
            EventHandler<UpdateSourceEventArgs> handler = UpdateSourceOccured;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void CleanUp(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                cb.Checked -= CheckBox_CheckedChanged;
                cb.Unchecked -= CheckBox_CheckedChanged;
                cb.Unloaded -= CleanUp;
            }
        }

        /// <summary>
        /// Path on each row for the check state; IsEnabledName optionally gives a path for the
        /// enabled state.
        /// </summary>
        public String CheckedName { get; set; }
        public String IsEnabledName { get; set; }
        public Style CheckBoxStyle { get; set; }
    }
}
