/*
 * Shows best-practices options bound to a BestPracticesPresenter and forwards each user edit to it
 * as a presenter call. Initialize has to run before any handler fires, because the handlers call
 * _presenter without checking for null. It also hands the overhead and profit child controls their
 * own presenters. The yes and no radios act as an exclusive pair, and _opBox is visible only while
 * yes is checked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Model.BestPractices;
using Ixrerio.MP.Proj.Presenter.BestPractices;

namespace Ixrerio.UI.Proj
{
	/// <summary>
	/// Interaction logic for BestPracticesView.xaml
	/// </summary>
	public partial class BestPracticesView : ControlBase, IViewControl<BestPracticesPresenter, BestPracticesModel>, IInspectionView
	{
		private BestPracticesPresenter _presenter = null;

		public BestPracticesView()
		{
			InitializeComponent();

			LanguageReplacer.Replace(this);
        }

        #region Public Methods



        public void Initialize(BestPracticesPresenter presenter)
		{
			_presenter = presenter;

			// DataContext is assigned even when presenter is null, so bindings then see a null
			// source.
			DataContext = _presenter;

			if (_presenter != null)
			{
				_overhead.Initialize(_presenter.GetOverheadPresenter());
				_profit.Initialize(_presenter.GetProfitPresenter());
			}
		}
		#endregion

		#region Private Methods

		private void YesRadioCheckedChanged(object sender, RoutedEventArgs routedEventArgs)
		{
			// IsChecked is nullable, and a null (indeterminate) state counts as unchecked.
			var parameter = _yesRadio.IsChecked.GetValueOrDefault(false);

            if (parameter)
            {
                // Checking yes clears no, which keeps the pair exclusive in code.
                _noRadio.IsChecked = false;
            }
           
			_opBox.Visibility = parameter ? Visibility.Visible : Visibility.Collapsed;

            _presenter.YesRadioCheckedChanged(parameter);
        }

        private void NoRadioCheckedChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            var parameter = (_noRadio.IsChecked??false);

            if (parameter)
            {
                _yesRadio.IsChecked = false;
            }

            // Visibility is read from the yes radio rather than from parameter, so unchecking no
            // leaves _opBox matching whatever yes shows.
            _opBox.Visibility = _yesRadio.IsChecked.GetValueOrDefault(false) ? Visibility.Visible : Visibility.Collapsed;

            _presenter.NoRadioCheckedChanged(parameter);
        }

		private void NoteTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            _presenter.NoteTextChanged();
		}

        private void _overhead_Leave(object sender, EventArgs e)
        {
            _presenter.OverheadLeave();
        }

        private void _profit_Leave(object sender, EventArgs e)
        {
            _presenter.ProfitLeave();
		}

		private void _cumOP_CheckedChanged(object sender, EventArgs e)
		{
			_presenter.CumOPLeave();
		}

		private void GeneralLostFocus(object sender, RoutedEventArgs e)
		{
			_presenter.GeneralLostFocus();
		}

		#endregion

		/// <summary>
		/// Initial focus goes to the yes radio, and the result reports whether it took focus.
		/// </summary>
		public bool SetFocus(object arg)
		{
			return _yesRadio.Focus();
		}
	}
}
