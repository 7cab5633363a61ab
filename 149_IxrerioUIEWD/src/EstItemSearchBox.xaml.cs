/*
 * Debounces typing in the search box. Each Changed event restarts a 500 ms DispatcherTimer, so
 * Tick runs only after a pause. Tick pushes the box's text into the view model, tells the view
 * model the text changed, applies its TextColor to the box and returns focus to the box. Cleanup
 * clears the data context, cleans up the cached view model and detaches the timer handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.ViewModel;
using Telerik.Windows;

namespace Ixrerio.UI.EWD
{
    public partial class EstItemSearchBox : Core.UI.ControlBase
    {
        #region Delegates
        /// <summary>
        /// Signature of the provider the host attaches to GetModel so the control can fetch its
        /// view model when it first needs it.
        /// </summary>
        public delegate Ixrerio.MP.EWD.ViewModel.EstItemSearchBoxViewModel DelGetModel();
        #endregion
        #region Events
        public event DelGetModel GetModel;
        #endregion
        #region Fields
        Ixrerio.MP.EWD.ViewModel.EstItemSearchBoxViewModel _viewModel;
        /// <summary>
        /// Created on the first change and reused after that; set back to null by Cleanup.
        /// </summary>
        DispatcherTimer _timer;
        #endregion
        #region Construction
        public EstItemSearchBox()
            : base()
        {
            this.InitializeComponent();
            // Leaves the caret and selection as they are on focus, because Tick refocuses the box
            // after every pause in typing.
            this._searchBox.SelectionOnFocus = Telerik.Windows.Controls.MaskedInput.SelectionOnFocus.Unchanged;
        }
        #endregion
        #region Event Handlers
        private void Changed(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            if (this._timer == null)
            {
                this._timer = new DispatcherTimer();
                this._timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                this._timer.Tick += Tick;
            }
            else
            {
                // Stopping before Start resets the countdown. For example, keys at 0, 200 and 400
                // ms give a single Tick at about 900 ms.
                this._timer.Stop();
            }
            this._timer.Start();
        }
        private void Tick(object sender, EventArgs e)
        {
            // Stopping here makes the tick fire once per pause instead of every 500 ms.
            this._timer.Stop();
            if (this._viewModel == null)
            {
                if (GetModel != null)
                {
                    // The result is cached, so GetModel is only called until it returns a view
                    // model.
                    this._viewModel = GetModel();
                }
            }
            this._viewModel.Text = this._searchBox.Text;
            this._viewModel.Changed();
            this._searchBox.Foreground = _viewModel.TextColor;
            this._searchBox.Focus();
        }
        #endregion
        #region Methods
        public void Focus()
        {
            this._searchBox.Focus();
        }
        public void Cleanup()
        {
            this.DataContext = null;
            if (this._viewModel != null)
            {
                this._viewModel.Cleanup();
            }
            if (this._timer != null)
            {
                this._timer.Tick -= Tick;
                this._timer = null;
            }
        }
        #endregion


    }
}
