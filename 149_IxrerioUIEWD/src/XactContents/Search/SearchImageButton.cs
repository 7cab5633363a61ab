using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model.XactContents;
using Timer = System.Timers.Timer;

namespace Ixrerio.UI.EWD.XactContents.Search
{
    /// <summary>
    /// Image button sized to a fixed 16x16 whose picture follows the row's search status; clicking
    /// selects its row in the parent grid and runs PerformSearch for it.
    /// </summary>
    public class SearchImageButton : ImageButton
    {
        public const int DIM = 16;

        [CanBeNull]
        private static Uri _nothing;
        [CanBeNull]
        private static Uri _searching;
        [CanBeNull]
        private static Uri _completed;

        /// <summary>
        /// DependencyProperty for search status.
        /// </summary>
        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register("Status", typeof(SEARCH_STATUS), typeof(SearchImageButton),
                                        new PropertyMetadata(SetStatusImage));
        private const string NOTHING = "pack://application:,,,/Ixrerio.UI.EWD;component/Resources/search_btn.png";
        private const string SEARCHING = "pack://application:,,,/Ixrerio.UI.EWD;component/Resources/small_busy-indicator.gif";
        private const string COMPLETED = "pack://application:,,,/Ixrerio.UI.EWD;component/Resources/results_fnd.png";

        /// <summary>
        /// Captured at construction so status changes raised on another thread can be marshalled
        /// back to the thread that owns this button.
        /// </summary>
        private System.Windows.Threading.Dispatcher _currentDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

        [CanBeNull]
        public Action<InventoryGridRow> PerformSearch
        {
            get;
            set;
        }

        /// <summary>
        /// InitialStatus is applied before the binding is set, so the first image matches the row
        /// even before any binding update arrives.
        /// </summary>
        public SearchImageButton(SEARCH_STATUS InitialStatus)
        {
            ToolTipService.SetToolTip(this, new TextBlock { Text = "Search" });
            Height = DIM;
            Width = DIM;
            MaxHeight = DIM;
            MaxWidth = DIM;
            MinHeight = DIM;
            MinWidth = DIM;

            // SetImage is called directly as well because the change callback fires only when the
            // value differs from the default.
            Status = InitialStatus;
            SetImage(Status);

            //The command for the button itself.
            Command = new RelayCommand(button_Click);

            //Set the Cache check on datacontext change.
            DataContextChanged += new DependencyPropertyChangedEventHandler(doCheckCache);

            // Handlers are removed on unload so a recycled or discarded button no longer reacts to
            // data context changes.
            Unloaded += Cleanup;
        }

        private void doCheckCache([NotNull]object sender, DependencyPropertyChangedEventArgs e)
        {
            checkCacheWithDataContext();
            return;
        }

        /// <summary>
        /// Asks the current row to refresh its search status, which flows back through the Status
        /// binding; does nothing when the context is not an InventoryGridRow.
        /// </summary>
        public void checkCacheWithDataContext()
        {
            InventoryGridRow dataItem = DataContext as InventoryGridRow;
            if (dataItem != null)
            {
                dataItem.UpdateSearchStatus();
            }
        }

        private void Cleanup([NotNull] object sender, [NotNull] RoutedEventArgs e)
        {
            DataContextChanged -= doCheckCache;
            Unloaded -= Cleanup;
        }


        /// <summary>
        /// Does nothing when the button is not inside a RadGridView, so no search starts outside a
        /// grid.
        /// </summary>
        private void button_Click()
        {
            //Select the row that contains the search button.
            RadGridView viewer = this.ParentOfType<RadGridView>();
            if (viewer != null)
            {
                var row      = DataContext as InventoryGridRow;
                viewer.SelectedItem = row;

                //Kick off the search for the selected row.
                SysAction.RunAction(PerformSearch, row);
            }
        }

        /// <summary>
        /// Callback to handle changes in search status.
        /// </summary>
        private static void SetStatusImage(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // propergate the value to the control.
            var self     = dependencyObject as SearchImageButton;
            var status = (SEARCH_STATUS)dependencyPropertyChangedEventArgs.NewValue;
            // Status may be set from a background search; touching Source off the owning thread
            // would throw, so the image update is queued there instead.
            if (self._currentDispatcher.CheckAccess())
            {
                self.SetImage(status);
            }
            else
            {
                self._currentDispatcher.BeginInvoke(new Action(() =>
                {
                    self.SetImage(status);
                }));
            }
        }


        public void SetImage(SEARCH_STATUS status)
        {
            switch (status)
            {
                
#if false // 142's SEARCH_STATUS has no completed-without-results state (a finished search is SEARCH_COMPLETED).
                // A finished search with no results shows the plain icon at zero width, so the
                // cell looks empty rather than offering a search again.
                case SEARCH_STATUS.COMPLETED_NORESULTS: //The search has been performed.
                    Source = Nothing;
                    _image.Width = 0;
                    break;
#endif
                case SEARCH_STATUS.SEARCH_COMPLETED: //The search has been performed.
                    Source = Completed;
                    _image.Width = 16;
                    RotateImage(false);
                    break;
                case SEARCH_STATUS.SEARCHING: //The search is running.
                    Source = Searching;
                    _image.Width = 16;
                    RotateImage(true);
                    break;
                default: //SEARCH NOT RUN.
                    Source = Nothing;
                    _image.Width = 16;
                    RotateImage(false);
                    break;
            }
        }

        public SEARCH_STATUS Status
        {
            get { return (SEARCH_STATUS)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }


        private void RotateImage(bool busy)
        {
        }

        [NotNull]
        private static Uri Nothing
        {
            // Each pack URI is created once on first use and shared by every button.
            get { return _nothing ?? (_nothing = new Uri(NOTHING)); }
        }

        [NotNull]
        private static Uri Searching
        {
            get { return _searching ?? (_searching = new Uri(SEARCHING)); }
        }

        [NotNull]
        private static Uri Completed
        {
            get { return _completed ?? (_completed = new Uri(COMPLETED)); }
        }

       
    }    
}
