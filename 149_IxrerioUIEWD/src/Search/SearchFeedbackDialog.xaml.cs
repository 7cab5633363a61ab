/*
 * A modal dialog for entering search feedback. The static ShowDialog creates it, initializes it,
 * sets its owner and blocks until it closes. The view model drives closing and reports empty
 * submissions through events, which the dialog subscribes to in Initialize and removes on close.
 */
using System;
using System.Windows.Input;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.Data.Res;
using Core.UI;
using Core.Sys;
using System.ComponentModel;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchFeedbackDialog : UIWindowBase
    {
        [NotNull]
        private SearchFeedbackViewModel _viewModel;

        public SearchFeedbackDialog()
        {
            // InitializeComponent is not called here but in Initialize, after the DataContext is
            // set.
            LanguageReplacer.Replace(this);
            CloseOnEscape = true;
        }

        private void Initialize([NotNull] SearchFeedbackViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = _viewModel;

            _viewModel.CloseDialog += Close;
            _viewModel.AttemptedEmptyFeedback += AttemptedEmptyFeedback;

            InitializeComponent();
        }

        private void AttemptedEmptyFeedback()
        {
            Core.UI.MessageBoxNew.Info(this, RS.SEARCH_FEEDBACK_EMPTY_TEXT, (result, model) => { });
        }

        protected override void OnClosedCleanUp()
        {
            // Removing the handlers leaves the view model with no reference to the closed dialog.
            _viewModel.CloseDialog -= Close;
            _viewModel.AttemptedEmptyFeedback -= AttemptedEmptyFeedback;

            base.OnClosedCleanUp();
        }

        public static void ShowDialog(
            [NotNull] SearchFeedbackViewModel viewModel,
            ControlBase owner)
        {
            SearchFeedbackDialog dlg = new SearchFeedbackDialog();
            dlg.Initialize(viewModel);
            dlg.SetOwnerControl(owner);
            dlg.ShowDialog();
        }

        [DefaultValue(true)]
        [Browsable(true)]
        public bool CloseOnEscape { get; set; }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Escape closes the dialog only while CloseOnEscape is true, which the constructor
            // sets. The key is marked handled, but base handling still runs.
            if (e.Key == Key.Escape && CloseOnEscape == true)
            {
                Close();
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }
    }
}
