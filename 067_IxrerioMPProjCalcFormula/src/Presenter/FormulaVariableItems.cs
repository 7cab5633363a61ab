/*
 * Defines the bindable input items that the formula presenters place on a grid: a base item with a
 * label and grid position, a combo-box item and a numeric up-down item. Each setter stores its
 * value and raises PropertyChanged with the property's name, usually only when the value differs.
 * Presenters listen for the published name constants to push edits into their models.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Core.Sys;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
	public abstract class FormulaVariableItem : INotifyPropertyChanged
	{
		[CanBeNull] 
		public string Label
		{
			get { return _label; }
			set
			{
				if (value != _label)
				{
					_label = value;
					OnChange("Label");
				}
			}
		}
		/// <summary>
		/// These can be set only inside this assembly, where the presenters fill them from object
		/// initializers.
		/// </summary>
		public int GridRow { get; internal set; }
		public int GridColumn { get; internal set; }

		/// <summary>
		/// Copying the delegate first means an unsubscribe between the null check and the call
		/// cannot leave it null.
		/// </summary>
		protected void OnChange([NotNull] string propertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		// Private Fields (1) 

		private string _label;
	}

	public class FormulaVariableComboBoxItem : FormulaVariableItem
	{
		// Public Constants (1)

		public const string SELECTED_ITEM_PROPERTY = "SelectedItem";

		// Public Properties (2)

		[NotNull]
		public IEnumerable<object> ItemsSource
		{
			get { return _itemsSource; }
			// Unlike the other setters, this one raises the event on every assignment, even when
			// the same sequence is assigned again.
			set
			{
				_itemsSource = value;
				OnChange("ItemsSource");	
			}
		}

		[CanBeNull]
		public object SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				// The != operator on object compares references, so two separately boxed equal
				// numbers count as different and still raise the event.
				if (_selectedItem != value)
				{
					_selectedItem = value;	
					OnChange(FormulaVariableComboBoxItem.SELECTED_ITEM_PROPERTY);	
				}	
			}
		}

		// Private Fields (2) 

		private IEnumerable<object> _itemsSource;
		private object _selectedItem;
	}

	public class FormulaVariableUpDownItem : FormulaVariableItem
	{
		// Public Constants (1) 

		public const string DOUBLE_VALUE_PROPERTY = "DoubleValue";

		// Public Properties (5) 

		public bool IsUnitUpDown { get; protected internal set; }

		public double DoubleValue
		{
			get { return _dblValue; }
			set
			{
				// The comparison is exact; a NaN assignment always counts as a change because NaN
				// never equals itself.
				if (value != _dblValue)
				{
					_dblValue = value;
					OnChange(DOUBLE_VALUE_PROPERTY);
				}
			}
		}

		public double Minimum
		{
			get { return _min; }
			set
			{
				if (value != _min)
				{
					_min = value;
					OnChange("Minimum");
				}
			}
		}

		public double Increment
		{
			get { return _increment; }
			set
			{
				if (value != _increment)
				{
					_increment = value;
					OnChange("Increment");
				}	
			}	
		}

		public double Maximum
		{
			get { return _max; }
			set
			{
				if (value != _max)
				{
					_max = value;
					OnChange("Maximum");
				}
			}
		}

		// Private Fields (4) 

		private double _dblValue;
		private double _min;
		private double _max;
		private double _increment;
	}
}
