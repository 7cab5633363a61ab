/*
 * Shows a centred checkbox in inventory grid cells, and an empty text block for add rows and
 * detached-note rows. Whether a checkbox is enabled depends on three attached boolean values on
 * its cell: one bound to the inverse of the grid's IsReadOnly, one bound to the inverse of the row
 * property named by the grid's IsReadOnlyBinding path, and one bound to the property path the
 * column names in CheckboxEnabledBinding. A change to any of the three queues RecalculateIsEnabled
 * on the cell's dispatcher, and that method ANDs the three values onto the checkbox. The column
 * reports itself read-only, so the value changes through the checkbox's own two-way binding rather
 * than a cell editor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using Core.Sys;
using Core.UI.Converters;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.EWD.Model.XactContents;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
	public class InventoryGridCheckBoxColumn : GridViewDataColumn
	{
		/// <summary>
		/// One shared converter instance is used by every inverted binding this column creates.
		/// </summary>
		private static readonly InvertedBoolConverter InvertedBoolConverterInstance = new InvertedBoolConverter();

		/// <summary>
		/// Holds a property path string, not a Binding. CreateCellElement turns it into a OneWay
		/// binding on each cell, resolved against the cell's data context; the default null means
		/// there is no per-cell condition.
		/// </summary>
		[NotNull]
		public static readonly DependencyProperty CheckboxEnabledBindingProperty
			= DependencyProperty.Register("CheckboxEnabledBinding", typeof (string), typeof (InventoryGridCheckBoxColumn), new PropertyMetadata(null));

		/// <summary>
		/// Defaults to true, so a cell whose column has no CheckboxEnabledBinding stays checkable.
		/// </summary>
		[NotNull]
		public static readonly DependencyProperty IsCellCheckableProperty
			= DependencyProperty.RegisterAttached("IsCellCheckable", typeof (bool), typeof (GridViewCell), new PropertyMetadata(true, CellCheckabilityChanged));

		/// <summary>
		/// Grid-level flag, bound in CreateCellElement to the inverse of the grid control's
		/// IsReadOnly.
		/// </summary>
		[NotNull]
		public static readonly DependencyProperty IsEnabledProperty1
			= DependencyProperty.RegisterAttached("IsEnabled1", typeof (bool), typeof (InventoryGridCheckBoxColumn), new PropertyMetadata(true, IsEnabled1Or2Changed));

		/// <summary>
		/// Row-level flag, bound to the inverse of the row property named by the grid's
		/// IsReadOnlyBinding path.
		/// </summary>
		[NotNull]
		public static readonly DependencyProperty IsEnabledProperty2
			= DependencyProperty.RegisterAttached("IsEnabled2", typeof (bool), typeof (InventoryGridCheckBoxColumn), new PropertyMetadata(true, IsEnabled1Or2Changed));

		public override bool IsReadOnly
		{
			get { return true; }
		}

		public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
		{
			var row = dataItem as InventoryGridRow;
			if (row != null)
			{
				// These rows get no checkbox; an existing TextBlock is reused with its text
				// cleared, and otherwise a new empty one is returned.
				if (row.IsAddRow || row.IsDetachedNote)
				{
					var cellContent = cell.Content as TextBlock;
					if (cellContent == null)
						return new TextBlock();
					cellContent.Text = string.Empty;
					return cellContent;
				}
			}

			// A checkbox already in the cell is reused as is, so all binding setup below runs only
			// when a new checkbox is created.
			var checkbox = cell.Content as CheckBox;
			if (checkbox == null)
			{
				checkbox = new CheckBox();
				// The stand-in's DataMemberBinding is a BindingBase (Telerik's is a Binding).
				var dataMemberBinding = DataMemberBinding as Binding;
				if (dataMemberBinding != null && dataMemberBinding.Path != null && dataMemberBinding.Path.Path != null)
				{
					// This changes the column's own DataMemberBinding. The checkbox gets a
					// separate TwoWay binding on the same path with no converter, so IsChecked
					// receives the raw value.
					dataMemberBinding.Converter = BoolToLocalizedStringConverter.Instance;
					var binding = new Binding(dataMemberBinding.Path.Path) { Mode = BindingMode.TwoWay };
					checkbox.SetBinding(ToggleButton.IsCheckedProperty, binding);
				}
				checkbox.HorizontalAlignment = HorizontalAlignment.Center;
				checkbox.VerticalAlignment = VerticalAlignment.Center;

				// Without a grid control none of the three attached values is bound, so they all
				// keep their default of true.
				if (cell.ParentRow.GridViewDataControl != null)
				{
					// First get the IsEnabled value from the GridViewDataControl. This
					// allows us to disable the entire grid.

					var gridIsEnabledBinding = new Binding("IsReadOnly");
					gridIsEnabledBinding.Converter = InvertedBoolConverterInstance;
					gridIsEnabledBinding.Source = cell.ParentRow.GridViewDataControl;
					cell.SetBinding(IsEnabledProperty1, gridIsEnabledBinding);

					// Then we get the grid's read-only binding if it exists. This
					// allows us to get more fine-grained control, e.g. to disable
					// individual rows in a grid.

					var controlReadOnlyBinding = cell.ParentRow.GridViewDataControl.IsReadOnlyBinding;
					if (controlReadOnlyBinding != null && controlReadOnlyBinding.Path != null && controlReadOnlyBinding.Path.Path != null)
					{
						// No Source is set, so the path resolves against the cell's data context,
						// which is the row item.
						var perColumnIsEnabledBinding = new Binding(cell.ParentRow.GridViewDataControl.IsReadOnlyBinding.Path.Path);
						perColumnIsEnabledBinding.Converter = InvertedBoolConverterInstance;
						cell.SetBinding(IsEnabledProperty2, perColumnIsEnabledBinding);
					}

					// Then finally we get this GridViewCell's IsEnabled setting. This allows
					// us to get even more fine-grained control, e.g. to disable individual cells
					// in individual rows.

					if (cell.Column != null)
					{
						// Reads the setting from the cell's column rather than from this instance.
						var value = cell.Column.GetValue(CheckboxEnabledBindingProperty) as string;
						if (value != null)
						{
							var binding = new Binding(value) { Mode = BindingMode.OneWay };
							cell.SetBinding(IsCellCheckableProperty, binding);
						}
					}
				}
			}
			// Applied to reused checkboxes as well, so keyboard focus does not stop on the
			// checkbox.
			checkbox.IsTabStop = false;
			return checkbox;
		}

		/// <summary>
		/// Example: grid editable (true), row read-only (IsEnabled2 false) and cell checkable
		/// (true) gives false, so the checkbox is disabled. If the cell's content is not a
		/// checkbox, nothing changes.
		/// </summary>
		public static void RecalculateIsEnabled(GridViewCell cell)
		{
			var checkbox = cell.Content as CheckBox;
			if (checkbox != null)
			{
				checkbox.IsEnabled = (bool) cell.GetValue(IsEnabledProperty1) && (bool) cell.GetValue(IsEnabledProperty2) && (bool) cell.GetValue(IsCellCheckableProperty);
			}
		}

		public string CheckboxEnabledBinding
		{
			get { return (string) GetValue(CheckboxEnabledBindingProperty); }
			set { SetValue(CheckboxEnabledBindingProperty, value); }
		}

		private static void CellCheckabilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var cell = d as GridViewCell;
			if (cell != null)
			{
				Dispatcher dispatcher = cell.Dispatcher;
				// Queued rather than run inline, because the callback can fire inside
				// CreateCellElement before the returned checkbox becomes the cell's Content. A
				// binding that yields true never fires it, since true is the default.
				dispatcher.BeginInvoke((Action) (() => RecalculateIsEnabled(cell)));
			}
		}

		/// <summary>
		/// Shared by the grid-level and row-level flags; it defers the recalculation in the same
		/// way.
		/// </summary>
		private static void IsEnabled1Or2Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var cell = d as GridViewCell;
			if (cell != null)
			{
				Dispatcher dispatcher = cell.Dispatcher;
				dispatcher.BeginInvoke((Action) (() => RecalculateIsEnabled(cell)));
			}
		}
	}
}
