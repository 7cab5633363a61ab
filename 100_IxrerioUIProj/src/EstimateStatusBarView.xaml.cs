/*
 * Status bar control that binds its layout to the presenter and answers the presenter's events: it
 * generates reports, shows info message boxes, and opens tooltips on the inspection and max-limits
 * links that close again after three seconds. Initialize subscribes the handlers and
 * CleanUpControl detaches them along with the timer ticks. The inspection tooltip reuses one timer
 * built in the constructor. The max-limits tooltip gets a new timer each time it is shown, and
 * that field being non-null marks a showing still in progress.
 */
namespace Ixrerio.UI.Proj
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Threading;
    using Core.Sys;
    using Core.UI;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.MP.Proj.Model.UI;
    using Ixrerio.MP.Proj.Presenter.UI;
    using Ixrerio.UI.PrintLib;

    /// <summary>
    /// Interaction logic for EstimateStatusBarView.xaml
    /// </summary>
    public partial class EstimateStatusBarView : ControlBase, IViewControl<EstimateStatusBarPresenter, EstimateStatusBarModel>
    {
        private EstimateStatusBarPresenter _presenter;
        /// <summary>
        /// One timer is shared by every inspection popup and is stopped on its first tick.
        /// </summary>
        private DispatcherTimer _closeTimer;
        /// <summary>
        /// Non-null only while a max-limits tooltip is counting down;
        /// ShowMaxToolTip_AlreadyOnDispatcher uses it as a guard against a second showing.
        /// </summary>
        private DispatcherTimer _maxToolTipTimer;

        public EstimateStatusBarView()
        {
            InitializeComponent();
            _closeTimer = new DispatcherTimer();
            // 3000 ms, the same three seconds the max-limits tooltip stays open.
            _closeTimer.Interval = new TimeSpan(0, 0, 0, 0, 3000);
            _closeTimer.Tick += new System.EventHandler(_closeTimer_Tick);
        }

        #region IViewControl<EstimateStatusBarPresenter> Members

        public void Initialize([NotNull]EstimateStatusBarPresenter presenter)
        {
            // setup the data context of the control with the model properties    
            this.LayoutRoot.DataContext = presenter;

            this.AddProductivityStatsItems();

            _presenter = presenter;
            _presenter.ShowPrintEvent += new System.Action<EstData, string>(ShowPrint);
            _presenter.PrintUITimeout += new Action<string>(OnPrintUITimeout);
            _presenter.MysteryWarning += new VoidDelegate(OnMysteryWarning);

            _presenter.OpenViolationsIncreasedToolTip += this.ShowViolationsIncreasedPopup;
            _presenter.ShowMaxToolTip += this.ShowMaxToolTip;

            // Handlers are attached first, so any event raised from within Initialized already
            // reaches this view.
            _presenter.Initialized();
        }
        #endregion

        #region Productivity Test Stats Methods
        private void AddProductivityStatsItems()
        {

        }
        #endregion

        private void ShowMaxToolTip()
        {
            // Queues the work on the control's dispatcher so the tooltip is touched only from the
            // UI thread, whatever thread raised the event.
            this.Dispatcher.BeginInvoke(new Action(ShowMaxToolTip_AlreadyOnDispatcher));
        }

        private void ShowMaxToolTip_AlreadyOnDispatcher()
        {
            var tooltip = ToolTipService.GetToolTip(_lnkMaxLimits) as ToolTip;
            // Returns when no ToolTip object is attached or a showing is already running, so
            // repeated requests within the three seconds don't stack timers or reopen it.
            if (tooltip == null || _maxToolTipTimer != null) return;

            _maxToolTipTimer = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 0, 3) };
            _maxToolTipTimer.Tick += this.OnCloseMaxToolTipTick;

            tooltip.PlacementTarget = _lnkMaxLimits;
            tooltip.Placement = PlacementMode.Top;
            // Content is read from the presenter on each showing, so it reflects the value current
            // at that moment.
            tooltip.Content = _presenter.MaxToolTip;
            tooltip.IsOpen = true;

            _maxToolTipTimer.Start();
        }

        private void OnCloseMaxToolTipTick(object sender, EventArgs e)
        {
            // Covers a tick arriving after CleanUpControl or an earlier tick has already cleared
            // the field.
            if (_maxToolTipTimer == null)
            {
                return;
            }

            _maxToolTipTimer.Tick -= this.OnCloseMaxToolTipTick;
            _maxToolTipTimer.Stop();
            // Clearing the field reopens the guard, letting the next ShowMaxToolTip build a fresh
            // timer.
            _maxToolTipTimer = null;

            ToolTip toolTip = ToolTipService.GetToolTip(this._lnkMaxLimits) as ToolTip;

            if (toolTip != null)
            {
                toolTip.IsOpen = false;
            }
        }

        private void ShowViolationsIncreasedPopup()
        {
            ToolTip toolTip = ToolTipService.GetToolTip(_lnkInspection) as ToolTip;
            if (toolTip == null) return;

            // open and start closing timer
            toolTip.IsOpen = true;
            // The tooltip stays open until _closeTimer_Tick fires 3000 ms later.
            _closeTimer.Start();
        }

        private void _closeTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes the timer fire once per popup instead of every three seconds.
            _closeTimer.Stop();
            ToolTip toolTip = ToolTipService.GetToolTip(_lnkInspection) as ToolTip;
            if (toolTip == null) return;
            toolTip.IsOpen = false;
        }

        public override void CleanUpControl()
        {
            _presenter.OpenViolationsIncreasedToolTip -= this.ShowViolationsIncreasedPopup;
            _presenter.ShowMaxToolTip -= this.ShowMaxToolTip;
            _presenter.PrintUITimeout -= new Action<string>(this.OnPrintUITimeout);
            _presenter.MysteryWarning -= new VoidDelegate(OnMysteryWarning);

            _closeTimer.Tick -= new System.EventHandler(_closeTimer_Tick);
            _closeTimer = null;

            if (_maxToolTipTimer != null)
            {
                _maxToolTipTimer.Tick -= this.OnCloseMaxToolTipTick;
                // Dropping the timer reference also makes a later tick return early in
                // OnCloseMaxToolTipTick.
                _maxToolTipTimer = null;
            }

            _presenter.ShowPrintEvent -= new System.Action<Ixrerio.Busi.EstimateData.EstData, string>(this.ShowPrint);
            base.CleanUpControl();
        }

        public void OnPrintUITimeout(string msg)
        {
            Core.UI.MessageBoxNew.Info(this, msg);
        }

        public void OnMysteryWarning()
        {
            Core.UI.MessageBoxNew.Info(this, "What is a mystery warning?");
        }


        /// <summary>
        /// Generates the given report for the estimate.
        /// </summary>
        private void ShowPrint(Busi.EstimateData.EstData estData, string reportName)
        {
            // Passes the estimate, report name, this control's Win32Window and the current UI
            // culture's name (for example "en-US"); the other arguments are fixed.
            PrintLibUI.GenerateReport(estData, reportName, null, true, false, Core.Rpt.Data.PrintFormat.None, this.Win32Window, null, false, System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(), null);
        }
    }
}
