/*
 * Wizard window that hosts the quality review pages inside _qualityReviewSetupShell. When its
 * DataContext becomes a QualityReviewShellViewModel, the window subscribes to that view model's
 * page events. Each page event builds a new page view with the supplied page view model as its
 * DataContext and passes it to SetPageContent. OnInitialize separately stores its view model in
 * _viewModel and hooks ShowPrintDialog, which opens QRPrintView modally. Completed closes the
 * window with a true DialogResult. Closing runs CleanUp, which clears the view-model delegates,
 * cleans up the setup shell and the comments page, and then calls DetachEvents.
 */
using System;
using System.Windows;
using Ixrerio.MP.QualityReviewWizard.ViewModel;
using Ixrerio.Data;

namespace Ixrerio.UI.QualityReviewWizard
{
    public class QualityReviewViewWrapper
        : Core.UI.WindowBaseVM<Core.Sys.MVVM.ViewModelBaseEventArgs, Ixrerio.MP.QualityReviewWizard.ViewModel.QualityReviewShellViewModel>
    {
    }

    public partial class QualityReviewShell
    {
        /// <summary>
        /// Filled from the DataContext, not from OnInitialize. CleanUp uses it without a null
        /// check, so the DataContext must have been a QualityReviewShellViewModel before the window
        /// closes.
        /// </summary>
        private Ixrerio.MP.QualityReviewWizard.ViewModel.QualityReviewShellViewModel _qualityReviewShellViewModel;
        private ReinspectionQuestionsView _questionsView;
        private CompareInfoView _compareInfoView;
        /// <summary>
        /// Holds the last comments page created, so CleanUp can release that page's DataContext
        /// handler.
        /// </summary>
        private CommentsView _commentsView;

        #region Construction

        public QualityReviewShell()
        { 
            InitializeComponent();
            this.Closed += CleanUp;
            // Limits the reinspector text box to 40 characters.
            _reinspectorText.MaxLength = 40;
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);            
        }

        public override void OnInitialize(Ixrerio.MP.QualityReviewWizard.ViewModel.QualityReviewShellViewModel viewModel)
        {
            base.OnInitialize(viewModel);

            _viewModel = viewModel;
            // Print dialogs are wired through _viewModel, the view model passed to OnInitialize,
            // while page navigation is wired through the DataContext view model.
            _viewModel.ShowPrintDialog += new Action<Ixrerio.MP.QualityReviewWizard.ViewModel.QRPrintViewModel>(OnShowPrintDialog);            
        }

        private void DetachEvents()
        {
            if (_viewModel != null)
            {                
                // Assigning null drops every ShowPrintDialog handler at once, not only
                // OnShowPrintDialog.
                _viewModel.ShowPrintDialog = null;                
            }
            this.DataContextChanged -= OnDataContextChanged;
        }

        #endregion

        #region Private Event Handlers
        
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _qualityReviewShellViewModel = e.NewValue as Ixrerio.MP.QualityReviewWizard.ViewModel.QualityReviewShellViewModel;
            if (_qualityReviewShellViewModel != null)
            {                
                _qualityReviewShellViewModel.ShowInstructionsPage += OnShowInstructions;
                _qualityReviewShellViewModel.ShowReinspectionsQuestionsPage += OnShowQuestionsPage;
                _qualityReviewShellViewModel.ShowCompareInfoPage += OnShowCompareInfoPage;
                _qualityReviewShellViewModel.ShowOverallCommentsPage += OnShowOverallCommentsPage;
                _qualityReviewShellViewModel.ShowResultsPage += OnShowResultsPage;
                // Completed is removed with -= in CleanUp, while the page events are cleared by
                // assigning null.
                _qualityReviewShellViewModel.Completed += Completed;
                _qualityReviewSetupShell.Initialize(_qualityReviewShellViewModel.SetupShellPresenter);
            }
        }

        private void Completed()
        {
            // A true DialogResult reports success to the caller of ShowDialog.
            this.DialogResult = true;
            this.Close();
        }

        private void CleanUp(object sender, EventArgs e)
        {
            // detach events
            this.Closed -= CleanUp;
            _qualityReviewShellViewModel.Completed -= Completed;

            // Assigning null removes all handlers of each page event, including any other
            // subscribers.
            _qualityReviewShellViewModel.ShowInstructionsPage = null;
            _qualityReviewShellViewModel.ShowReinspectionsQuestionsPage = null;
            _qualityReviewShellViewModel.ShowCompareInfoPage = null;
            _qualityReviewShellViewModel.ShowOverallCommentsPage = null;
            _qualityReviewShellViewModel.ShowResultsPage = null;

            _qualityReviewShellViewModel.Cleanup();
            _qualityReviewSetupShell.CleanUpControl();         

            // _commentsView is null when the comments page was never shown, and only the latest
            // comments page is cleaned up.
            if (_commentsView != null)
            {
                _commentsView.CleanUpControl();                
            }

            DetachEvents();
        }

        private void OnShowInstructions(QualityReviewInstructionsViewModel instructionsViewModel)
        {            
            InstructionsView instructionsView = new InstructionsView
            {
                DataContext = instructionsViewModel
            };

            // A new view is created on every visit to a page, so each visit starts from the page
            // view model alone.
            _qualityReviewSetupShell.SetPageContent(instructionsView, false);
        }

        private void OnShowQuestionsPage(QualityReviewAllQuestionsViewModel qualityReviewAllQuestionsViewModel)
        {
            _questionsView = new ReinspectionQuestionsView
            {
                DataContext = qualityReviewAllQuestionsViewModel
            };
            _qualityReviewSetupShell.SetPageContent(_questionsView, false);
        }

        private void OnShowCompareInfoPage(CompareInfoViewModel compareInfoViewModel)
        {
            _compareInfoView = new CompareInfoView
            {
                DataContext = compareInfoViewModel
            };
            _qualityReviewSetupShell.SetPageContent(_compareInfoView, false);
        }

        private void OnShowOverallCommentsPage(QualityReviewCommentsViewModel commentsViewModel)
        {
            _commentsView = new CommentsView
            {
                DataContext = commentsViewModel
            };
            _qualityReviewSetupShell.SetPageContent(_commentsView, false);
        }

        private void OnShowResultsPage(QualityReviewGroupViewModel resultsPageViewModel)
        {
            ResultsPageView resultsView = new ResultsPageView()
            {
                DataContext = resultsPageViewModel
            };
            _qualityReviewSetupShell.SetPageContent(resultsView, false);
        }

        private void OnShowPrintDialog(Ixrerio.MP.QualityReviewWizard.ViewModel.QRPrintViewModel printViewModel)
        {
            QRPrintView printDialog = new QRPrintView();
            // SetOwner ties the dialog to this window, and ShowDialog blocks until the print
            // dialog is closed.
            printDialog.Initialize(printViewModel);
            printDialog.SetOwner(this);
            printDialog.ShowDialog();
        }

        #endregion
    }     
}
