/*
 * Lets the user rearrange a three-pane docking dashboard and keeps the arrangement in the
 * presenter as a layout string. When a DashboardPresenter arrives as DataContext, the view sets up
 * the panes, subscribes to presenter events, records the default layout and loads any stored one.
 * Each layout change sets a short deadline, and the first layout pass after that deadline saves
 * the layout, provided all panes are present; unloading also saves it. The presenter can ask for a
 * save, for a reset to a given layout, or for cleanup, which detaches the presenter, docking and
 * DataContext handlers.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Core.UI;
using Ixrerio.MP.Proj.Presenter.App;
using Core.Sys;
using System.Windows.Controls;

namespace Ixrerio.App.Helper
{
    public partial class DashboardView
    {
        #region Private Fields

        private const int NUMBER_OF_PANES = 3;
        private const double UPDATE_LAYOUT_DELAY_MS = 200;

        // Presenter
        private DashboardPresenter _presenter;

        // update layout support
        private DateTime _updateLayoutTime;

        #endregion

        #region Constructor

        public DashboardView()
        {
            InitializeComponent();
            DataContextChanged += DashboardViewDataContextChanged;
        }

        private void DashboardViewDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext, null included, is ignored and leaves _presenter as it was.
            var presenter = DataContext as DashboardPresenter;

            if (presenter != null)
            {
                _presenter = presenter;

                // Initialize the Panels
                _recentProject.Initialize(presenter.DashboardProjectPresenter);
                _projectPreview.Initialize(presenter.ProjectPreviewPresenter);
                _xNetCommunication.DataContext = presenter.XactNetCommunicationsViewModel;

                // bind the presenter events
                _presenter.ResetDashboardEvent += ResetDashboard;
                _presenter.CleanUpEvent += OnCleanUp;
                _presenter.SaveLayoutEvent += OnSaveLayout;

                // save the original layout
                _presenter.SaveOriginalLayout(GetCurrentLayout());

                // load the layout
                string layout = _presenter.UIDoc.DashboardLayout;
                // The default layout is captured before a stored one is loaded, so it reflects the
                // designed arrangement. An empty or null stored layout keeps the default.
                if(!string.IsNullOrEmpty(layout))
                    LoadLayout(layout);

                // load the saved layout
                _presenter.LoadSavedLayout();

                _presenter.ApplyLayoutConstriants();
            }
        }

        private void OnSaveLayout()
        {
            SaveLayout();
        }

        private void OnCleanUp()
        {
            DoCleanUp();
        }

        private void ResetDashboard(string orignalLayout)
        {
            LoadLayout(orignalLayout);
        }

        private void SaveLayout()
        {
            _presenter.DashboardLayout = GetCurrentLayout();
        }

        /// <summary>
        /// The docking control writes into the stream and leaves its position at the end. The
        /// stream is therefore rewound to 0 before reading; without that, ReadToEnd would return an
        /// empty string.
        /// </summary>
        private string GetCurrentLayout()
        {
            var stream = new MemoryStream();
            _dashboardDocking.SaveLayout(stream);

            stream.Seek(0, SeekOrigin.Begin);
            var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        private void LoadLayout(string layout)
        {
            // BeginInvoke queues the load on the UI dispatcher, so it runs after the current
            // handler returns, not inside it.
            Dispatcher.BeginInvoke((Action)(() => _dashboardDocking.SafeLoadLayout(Encoding.UTF8.GetBytes(layout))));
        }

        #endregion

        #region Clean Up and Layout Events

        private void DoCleanUp()
        {
            _presenter.ResetDashboardEvent -= ResetDashboard;
            _presenter.CleanUpEvent -= OnCleanUp;
            _presenter.SaveLayoutEvent -= OnSaveLayout;

            _dashboardDocking.LayoutChangeEnded -= DashboardDockingLayoutChangeEnded;
            _dashboardDocking.PaneStateChange -= DashboardDockingPaneStateChange;

            DataContextChanged -= DashboardViewDataContextChanged;
        }

        private void DashboardUnloaded(object sender, RoutedEventArgs e)
        {
            if (_presenter != null)
                SaveLayout();
        }

        private void DashboardDockingLayoutChangeEnded(object sender, EventArgs e)
        {
            TriggerLayoutUpdate();
        }

        private void DashboardDockingPaneStateChange(object sender, RadRoutedEventArgs e)
        {
            TriggerLayoutUpdate();
        }

        /// <summary>
        /// Each call pushes the deadline 200 ms past now, so a burst of changes delays the save
        /// until they settle.
        /// </summary>
        private void TriggerLayoutUpdate()
        {
            _dashboardDocking.LayoutUpdated += DashboardDockingLayoutUpdated;
            _updateLayoutTime = DateTime.Now.AddMilliseconds(UPDATE_LAYOUT_DELAY_MS);
        }

        /// <summary>
        /// LayoutUpdated fires on every layout pass. The save happens only on the first pass after
        /// the deadline that has exactly three panes, and then the handler detaches. Example: a
        /// change ending at t=0 sets the deadline to 200 ms; a pass at 50 ms is skipped and a pass
        /// at 230 ms saves.
        /// </summary>
        private void DashboardDockingLayoutUpdated(object sender, EventArgs e)
        {
            var panes = _dashboardDocking.Panes.ToList();
            var numPanes = panes.Count();
            if (numPanes == NUMBER_OF_PANES && DateTime.Now > _updateLayoutTime)
            {
                SaveLayout();
                _dashboardDocking.LayoutUpdated -= DashboardDockingLayoutUpdated;
            }
        }
    }
    #endregion
}
