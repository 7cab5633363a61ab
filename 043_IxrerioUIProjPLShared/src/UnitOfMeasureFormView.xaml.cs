using System;
using System.Windows;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.UI.ProjPLShared
{
	/// <summary>
	/// UnitOfMeasureFormView
	/// </summary>
    public partial class UnitOfMeasureFormView : UnitOfMeasureFormViewWrapper
	{

        /// <summary>
        /// The UnitOfMeasureFormView Ctor
        /// </summary>
        public UnitOfMeasureFormView()
		{
			// Load XAML Resources
			InitializeComponent();

            // Replace all language ids with text
            LanguageReplacer.Replace(this);
        }

        protected override void OnInitialize(UnitOfMeasureFormPresenter presenter)
        {
            // Init reads _presenter before base.OnInitialize runs, so _presenter must already be
            // set when this override is entered or the handlers cannot be attached.
            Init();
            base.OnInitialize(presenter);
        }

        /// <summary>
        /// Method for hooking up the wrapper into the presenter.
        /// </summary>
        private void Init()
        {
            _presenter.EventCloseForm += CloseForm;
            _presenter.EventLoadFieldValues += LoadFieldValues;
            _presenter.EventSaveFieldValues += SaveFieldValues;
            _presenter.GiveDescriptionFocus += DescriptionTextBoxFocus;
            _presenter.GiveCodeFocus += CodeTextBoxFocus;
            _presenter.SelectAllCode += SelectAllCodeTextBox;
            _presenter.SelectAllDescription += SelectAllDescriptionTextBox;
            _presenter.ShowWarning += ShowWarningMessage;
        }

        /// <summary>
        /// Method to close the form
        /// </summary>
        /// <param name="dialogResult">A bool value to set the dialogResult of this view (true:YES/false:NO)</param>
        private void CloseForm(Boolean dialogResult)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it by itself, and
            // Close is then called as well.
            DialogResult = dialogResult;
            Close();
        }

        /// <summary>
        /// Method to save the values on the UI to the presenter class wrapper
        /// </summary>
        private void SaveFieldValues()
        {
            // Copies the text boxes into the presenter when the presenter asks for it, so DispCode
            // and DispDescription match what the user typed at that moment.
            _presenter.DispCode = _codeTB.Text;
            _presenter.DispDescription = _descTB.Text;
        }

        /// <summary>
        /// Method to load the class model wrpper fields values to the UI
        /// </summary>
        private void LoadFieldValues()
        {
            // Raised by the presenter to show its values, which replaces whatever the text boxes
            // held.
            _codeTB.Text = _presenter.DispCode;
            _descTB.Text = _presenter.DispDescription;
        }

        /// <summary>
        /// Sets the focus on the description text box
        /// </summary>
        private void DescriptionTextBoxFocus()
        {
            _descTB.Focus();
        }

        /// <summary>
        /// Sets the focus on the code text box
        /// </summary>
        private void CodeTextBoxFocus()
        {
            _codeTB.Focus();

        }

        /// <summary>
        /// Selects all in the code text box
        /// </summary>
        private void SelectAllCodeTextBox()
        {
            _codeTB.SelectAll();
        }

        /// <summary>
        /// Selects all in the description text box
        /// </summary>
        private void SelectAllDescriptionTextBox()
        {
            _descTB.SelectAll();
        }

        /// <summary>
        /// Shows a warning message with a OK dialog button.
        /// </summary>
        /// <param name="message">The message to be shown</param>
        private void ShowWarningMessage(String message)
        {
            // Unlike the salvage dialog's warning, this one is owned by this form and passes no
            // callback.
            MessageBoxNew.Warning(this, message, null);
        }

        /// <summary>
        /// The OK button eventhandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _okBtn_Click(object sender, RoutedEventArgs e) { _presenter.OkPressed(); }

        /// <summary>
        /// The Cancel button eventhandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _cancelBtn_Click(object sender, RoutedEventArgs e) { _presenter.CancelPressed(); }

	}
}
