using System;
using System.Windows;
using System.Windows.Input;
using Core.MP.Presenter.UI;
using Core.Sys.Windows;
using System.Windows.Threading;

namespace Core.UI
{
    /// <summary>
    /// Interaction logic for RadialProgressFormView.xaml
    /// </summary>
    public partial class RadialProgressFormView : RadialProgressFormViewWrapper
    {      
        #region Private Fields

        /// <summary>
        /// Initialised to null in the constructor and never assigned here.
        /// </summary>
        private RadialProgressFormView.CancelClick Cancel;

        #endregion //Private Fields

        public delegate void CancelClick();

        #region Constructors

        public RadialProgressFormView()
        {           
            this.InitializeComponent();
            // With Cancel null, LayoutForm hides the cancel button.
            this.Cancel = null;
            this.LayoutForm();          
        }

        #endregion //Constructors

        #region Overrides

        /// <summary>
        /// Subscribes before the base call; ProgressFormClose unsubscribes through _viewModel.
        /// </summary>
        public override void OnInitialize(IProgressFormViewModel viewModel)
        {
            if (viewModel != null)
            {
#if false // No IProgressFormViewModel has ValuesChanged, and nothing in the tree opens this view.
                viewModel.ValuesChanged += this.ForceUIToUpdate;
#endif
            }
            base.OnInitialize(viewModel);
        }
        #endregion // Overrides

        private void ForceUIToUpdate()
        {
            _progressBar.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }

        /// <summary>
        /// Closes on activation if the view model had already asked for closure before the window
        /// was shown.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Assumes _viewModel is set; a window activated before OnInitialize would throw here.
            if (_viewModel.ShouldBeClosed)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Unsubscribes first so the view model no longer pumps the dispatcher for a window that is
        /// closed.
        /// </summary>
        public void ProgressFormClose()
        {
            if (_viewModel != null)
            {
#if false // No IProgressFormViewModel has ValuesChanged, and nothing in the tree opens this view.
                _viewModel.ValuesChanged -= this.ForceUIToUpdate;
#endif
            }

            this.Close();
        }      

        #region Internal Methods

        private void LayoutForm()
        {
            _btnCancel.Visibility = this.Cancel != null ? Visibility.Visible : Visibility.Collapsed;           
        }         
        #endregion // Internal Methods

        /// <summary>
        /// The window has no chrome, so a left-button drag anywhere on it moves the window;
        /// DragMove returns when the button is released.
        /// </summary>
        private void WindowMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.Cursor = Cursors.SizeAll;
                this.DragMove();

            }
        }

        /// <summary>
        /// Restores the cursor that the drag changed.
        /// </summary>
        private void WindowMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
    }
}
