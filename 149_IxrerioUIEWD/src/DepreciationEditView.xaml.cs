/*
 * Hosts the depreciation editing controls, with a DepreciationEditPresenter as DataContext. Each
 * DataContext change rebinds the Amount and Percent radio buttons to SelectedType through one
 * shared converter. A key handler copies the two up-down values into the presenter and calls its
 * OnChange. A small helper class exposes resource strings for use in templates.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Core.Sys;
using Core.UI;
using Core.UI.Converters;
using Core.UI.Extended;
using Core.UI.WPF;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

using Ixrerio.UI.Global;
using Core.Data.Estimation;

namespace Ixrerio.UI.EWD
{
	// Interaction logic for DepreciationEditView
	public partial class DepreciationEditView : ControlBase, IViewControl<DepreciationEditPresenter, DepreciationEditModel>
	{
		private readonly EnumToBoolConverter<DeprecType> _converter;

		public DepreciationEditView()
		{
			_converter = new EnumToBoolConverter<DeprecType>();
			InitializeComponent();
			DataContextChanged += OnDataContextChanged;
		}

		public void Initialize(DepreciationEditPresenter presenter)
		{
			DataContext = presenter;
		}

		public void FocusFirstControl()
		{
			if (_recoverableCheckBox != null)
				_recoverableCheckBox.Focus();
		}

		#region Event handlers

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Each button passes its own DeprecType as the converter parameter, which ties it to
			// one SelectedType value.
			_amountCheckBox.SetBinding(ToggleButton.IsCheckedProperty, ConverterExtensions.CreateTwoWayBinding(_converter, "SelectedType", DeprecType.Amount));
			_percentCheckBox.SetBinding(ToggleButton.IsCheckedProperty, ConverterExtensions.CreateTwoWayBinding(_converter, "SelectedType", DeprecType.Percent));
		}

		private void XactCountUpDown_KeyDown(object sender, KeyEventArgs e)
		{
				if (DataContext is DepreciationEditPresenter presenter)
				{
					var presenterModel = presenter;

					// Delete sets both values to 0. Any other key copies the current up-down
					// values, using 0 for an empty box; for example, an empty percent box gives
					// Percentage 0.
					presenterModel.Amount = e.Key.Equals(Key.Delete) ? 0 : _amountUpDown.Value ?? 0;
					presenterModel.Percentage = e.Key.Equals(Key.Delete) ? 0 : _percentUpDown.Value ?? 0;
					presenterModel.OnChange(string.Empty);
				}
		}

		#endregion
	}

public class DepreciationEditTemplateStringHelper
	{
		public string ByAge { get { return RS.DEPR_BY_AGE; } }

		public string Use { get { return RS.EWD2_COL_USE; } }
	}
}
