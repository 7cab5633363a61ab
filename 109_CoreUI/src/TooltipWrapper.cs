using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Core.Sys;

namespace Core.UI 
{
    /// <summary>
    /// Little wrapper around System.Windows.Controls.ToolTip that
    /// allows the tooltip to show for a set length of time. See Show() for
    /// more Info
    /// </summary>
    public class TooltipWrapper
    {
        [NotNull]
        private readonly ToolTip _tooltip;
        [NotNull]
        private DispatcherTimer _tooltipTimer;


        #region Public Properties

        /// <summary>
        /// Content the tooltip will show
        /// </summary>
        public object Content 
        {
            get { return _tooltip.Content; }
            set { _tooltip.Content = value; }
        }


        /// <summary>
        /// Target Element to position the tooltip
        /// </summary>
        public UIElement PlacementTarget 
        {
            get { return _tooltip.PlacementTarget; }
            set { _tooltip.PlacementTarget = value; }
        }

        /// <summary>
        /// Time the tooltip stays open
        /// </summary>
        public TimeSpan ShowTime 
        {
            // A DispatcherTimer starts with a zero interval, so set this before Show or the
            // tooltip closes on the first tick.
            get { return _tooltipTimer.Interval; }
            set { _tooltipTimer.Interval = value; }
        }

        #endregion // Public Properties

        public TooltipWrapper()
        {
            _tooltip = new ToolTip();
            _tooltipTimer = new DispatcherTimer();
            _tooltipTimer.Tick += _tooltipTimer_Tick;
        }

        public void Show(PlacementMode placement, Point offset)
        {
            _tooltip.Placement = placement;
            _tooltip.HorizontalOffset = offset.X;
            _tooltip.VerticalOffset = offset.Y;
            // StaysOpen keeps the tooltip from closing on its own; only the timer tick or Hide
            // closes it.
            _tooltip.StaysOpen = true;

            _tooltipTimer.Start();
            _tooltip.IsOpen = true;
        }

        public void Hide()
        {
            _tooltip.IsOpen = false;
        }

        public void CleanUp()
        {
            // After this the timer is gone, so Show and ShowTime must not be used again.
            _tooltipTimer.Tick -= _tooltipTimer_Tick;
            _tooltipTimer = null;
        }

        private void _tooltipTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer makes each Show produce a single timed close.
            _tooltipTimer.Stop();
            _tooltip.IsOpen = false;
        }
    }
}
