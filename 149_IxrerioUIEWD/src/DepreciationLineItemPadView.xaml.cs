using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.UI;
using Ixrerio.MP.EWD;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// Interaction logic for DepreciationLineItemPadView.xaml
	/// </summary>
	public partial class DepreciationLineItemPadView : ControlBase, Core.Sys.IViewControl<DepreciationEditPresenter, DepreciationEditModel>
	{
		private DepreciationEditPresenter _presenter;

		public DepreciationLineItemPadView()
		{
			try
			{
				this.InitializeComponent();

				// hook up events for pairing age edits in these two controls

				_deprAgeEditor.LostFocus += AgeEditorLostFocus;
			}
			catch( Exception e )
			{
				throw new Exception( "Unexpected exception", e );
			}
		}

		/// <summary>
		/// The presenter and its Age, Amount and Percent child presenters must be non-null. The
		/// child views are initialized before DataContext is set.
		/// </summary>
		public void Initialize(DepreciationEditPresenter presenter)
		{
			// This pad is used with the DepreciationEditPresenter
			// This presenter (which is populated by its child presenters) is tied to the xaml for this control
			_ageEditView.Initialize(presenter.AgeEditPresenter);
			_calcBoxViewAmount.Initialize(presenter.AmountCalcBoxPresenter);
			_calcBoxViewPercent.Initialize(presenter.PercentCalcBoxPresenter);
			DataContext = _presenter = presenter;

			// what to do with the age when changed

			_presenter.AgeEditPresenter.AgeChanged += AgeChanged;

            // custom callback for the age edit control

            _ageEditView.FinishedEdit = this.CloseAgeEditDropDown;

            // Selecting all text on focus means typing replaces the whole age instead of inserting
            // into it.
            _tbAge.GotFocus += OnAgeFocused;
        }

		private void AgeChanged(double value)
		{
			_presenter.Age = value;
		}

        /// <summary>
        /// The age edit view calls this when it finishes an edit. It closes the drop-down and gives
        /// focus back to the age text box.
        /// </summary>
        private void CloseAgeEditDropDown()
        {
            _deprAgeEditor.IsOpen = false;
            _tbAge.Focus();
        }

        /// <summary>
        /// This undoes every subscription made in the constructor and in Initialize, so the pad
        /// does not stay attached to a presenter that outlives it.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_presenter != null)
            {
                _presenter.AgeEditPresenter.AgeChanged -= AgeChanged;
            }
            _deprAgeEditor.LostFocus -= AgeEditorLostFocus;
            _ageEditView.FinishedEdit = null;
            _tbAge.GotFocus -= OnAgeFocused;
            base.CleanUpControl();
        }

		private void OnDropDownOpened(object sender, RoutedEventArgs e)
		{
			// syncronize the values for age and the age editor to start

			if( _presenter != null && _presenter.AgeEditPresenter != null && _ageEditView != null)
			{
				// The editor starts from the pad's current age, and that age must be set before
				// SetSelections runs.
				_presenter.AgeEditPresenter.Age = _presenter.Age;
				_presenter.AgeEditPresenter.SetSelections();

				// get the children of the popup and set the focus to the age text box

				Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Loaded, new Action(
					()=>
					{
						// Focus is deferred to Loaded priority so the drop-down content exists
						// before it is focused.
						_ageEditView.FocusControl();
					} )
					);

			}
			// set focus on the popup

			_ageEditView.Focus();

		}

        private void OnAgeFocused(object sender, RoutedEventArgs e)
        {
            var textbox = sender as TextBox;
            if (textbox != null)
            {
                textbox.SelectAll();
            }
        }

		private void _tbAge_LostFocus(object sender, RoutedEventArgs e)
		{
			// move the value from text box
			var theBindingExpression = _tbAge.GetBindingExpression(TextBox.TextProperty);
			if (theBindingExpression != null)
				theBindingExpression.UpdateSource();
		}

		private void _tbAge_KeyDown(object sender, KeyEventArgs e)
		{
			// move the age up AND close the popup

			if (e.Key == Key.Return)
			{
				// Return first pushes the typed text to the bound age, then closes the drop-down.
				_tbAge_LostFocus(sender, e);
				_deprAgeEditor.IsOpen = false;
			}
		}

        private void AgeEditorLostFocus(object sender, RoutedEventArgs e)
        {
            // The drop-down closes only when focus has left both the button and the age editor.
            // Moving focus into the editor therefore keeps it open.
            bool bfocus = _deprAgeEditor.IsKeyboardFocusWithin ||
                               _ageEditView.IsKeyboardFocusWithin;
            if (!bfocus)
            {
                _deprAgeEditor.IsOpen = false;
            }
        }

        private void _tbRecoverable_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_presenter != null)
            {
                // Clicking the label toggles recoverability the same way the check box does, but
                // only while the presenter allows it.
                if (_presenter.IsRecoverableEnabled)
                {
                    _presenter.IsRecoverable = !_presenter.IsRecoverable;
                }
            }
        }
	}

    /// <summary>
    /// The button ignores Return itself and skips its base handling. The age box's KeyDown handler
    /// then commits the age and closes the drop-down.
    /// </summary>
    public class OverridenRadDropDownBtn : Telerik.Windows.Controls.RadDropDownButton
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                return;
            }

            base.OnKeyDown(e);
        }
    }
}
