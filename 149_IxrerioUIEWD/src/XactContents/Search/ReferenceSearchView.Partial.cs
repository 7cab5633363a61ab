/*
 * Reference search window code-behind. Initialization passes the view model to the embedded
 * reference control before the base class sees it, and on close the view model and the control are
 * cleaned up before the base cleanup runs. Escape closes the window when CloseOnEscape is set,
 * which the constructor does.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD.XactContents.Search
{
    public partial class ReferenceSearchView
    {
        #region constructor

        public ReferenceSearchView() : base()
        {
            InitializeComponent();
            CloseOnEscape = true;

        }

        public override void OnInitialize(SearchReferenceListControlViewModel viewModel)
        {            
            _referenceControl.Initialize(viewModel);    
            base.OnInitialize(viewModel);
        }

        protected override void OnClosedCleanUp()
        {
            // Each part is cleaned only if present, and the base cleanup runs either way.
            if (_viewModel != null)
            {
                _viewModel.CleanUp();
            }

            if (_referenceControl != null)
            {
                _referenceControl.CleanUpControl();
            }
            base.OnClosedCleanUp();
        }
        #endregion

        #region Control Events

        private void CloseBtnClick(object sender, RoutedEventArgs e)
        {
            _closeBtn.Click -= CloseBtnClick;
            Close();
        }

        #endregion

        #region Dependency Properties

        [DefaultValue(true), Browsable(true)]
        public bool CloseOnEscape { get; set; }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape && CloseOnEscape)
            {
                Close();
                // The base handler still runs after Escape is marked handled.
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }
        #endregion
    }
}
