/*
 * Binds a templated radio button to SelectedType as the Age choice, and notifies the
 * DepreciationEditPresenter in DataContext when the age editor loses focus. OnApplyTemplate
 * attaches the LostFocus handler. Cleanup detaches it on Unloaded and arms Rewire on Loaded, which
 * attaches it again, so the handler is live only while the control is in the tree.
 */
using System.Windows;
using System.Windows.Controls;

using Core.UI.Converters;
using Core.UI.WPF;

using GalaSoft.MvvmLight;

using Telerik.Windows.Data;
using Telerik.Windows.Controls;

using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Data.Res;

using Ixrerio.UI.Global;
using Core.Data.Estimation;

namespace Ixrerio.UI.EWD
{
	public class AgeRadioTemplatedControl : TemplatedControl
	{
		private EnumToBoolConverter<DeprecType> _converter;

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			var radioButton = GetTemplateChild("_ageCheckBox") as RadioButton;
			if (radioButton != null)
			{
				_converter = new EnumToBoolConverter<DeprecType>();
				// Two-way binding whose converter parameter is DeprecType.Age, the value this
				// button stands for.
				radioButton.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, ConverterExtensions.CreateTwoWayBinding(_converter, "SelectedType", DeprecType.Age));
			}

			var ageUpDown = GetTemplateChild("_ageUpDown") as RadNumericUpDown;
			if (ageUpDown != null)
			{
				ageUpDown.LostFocus += OnAgeEditFinished;
				// Unload and reload handling is set up only when the age editor exists in the
				// template.
				Unloaded += Cleanup;
			}
		}

		private void Cleanup(object sender, RoutedEventArgs e)
		{
			var ageUpDown = GetTemplateChild("_ageUpDown") as RadNumericUpDown;
			if (ageUpDown != null)
			{
				ageUpDown.LostFocus -= OnAgeEditFinished;
				// Unhooking itself keeps Cleanup from running twice; it is hooked again when the
				// control is loaded again, and only when the age editor exists.
				Unloaded-= Cleanup;
				// Removing before adding keeps a single Rewire subscription however many times
				// Cleanup runs.
				Loaded -= Rewire;
				Loaded += Rewire;
			}
		}

		private void Rewire(object sender, RoutedEventArgs e)
		{
			// Runs once per reload; each -=/+= pair below leaves exactly one subscription, even if
			// the handler was still attached.
			Loaded -= Rewire;
			var ageUpDown = GetTemplateChild("_ageUpDown") as RadNumericUpDown;
			if (ageUpDown != null)
			{
				ageUpDown.LostFocus -= OnAgeEditFinished;
				ageUpDown.LostFocus += OnAgeEditFinished;
				Unloaded -= Cleanup;
				Unloaded += Cleanup;
			}
		}

		private void OnAgeEditFinished(object sender, RoutedEventArgs e)
		{
			var presenter = DataContext as DepreciationEditPresenter;
			presenter.OnAgeEditFinished();
		}
	}
}
