/*
 * Panel that slides in and out horizontally when IsCollapsed changes, and asks its
 * NotificationsHistoryPresenter for more notifications as the list nears its end. Any change to
 * IsCollapsed, whether from a two-way binding or from OnBackClick setting it true, builds a 300 ms
 * margin animation; the view is hidden only after the slide-out completes. Navigation and key
 * handling are declined by returning false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.ControlCenter
{
    public partial class NotificationsHistoryView : NotifyControl, IComponentConnector
    {
        /// <summary>
        /// Example: with a ScrollableHeight of 1000, a request fires once VerticalOffset passes
        /// 925. If ScrollableHeight is below 75, the threshold is negative, so any scroll change,
        /// even at offset 0, requests more.
        /// </summary>
        private const int PagingBuffer = 75;   // # of pixels buffer from the bottom at which we check for more data before  user hits the   boundary for scroll

        private static readonly TimeSpan _animationDuration = new TimeSpan(0, 0, 0,0, 300);
        private static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register(nameof(IsCollapsed), typeof(bool), typeof(NotificationsHistoryView), new FrameworkPropertyMetadata(OnIsCollapsedChanged) { BindsTwoWayByDefault = true });

        public NotificationsHistoryView()
        {
            InitializeComponent();
        }
     

        public bool IsCollapsed
        {
            get { return (bool)GetValue(IsCollapsedProperty); }
            set { SetValue(IsCollapsedProperty, value); }
        }

        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            return false;
        }

        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            IsCollapsed = true;
        }

        private static void OnIsCollapsedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var nhv = d as NotificationsHistoryView;
            if (nhv != null)
            {
				var storyboard = new Storyboard();
                var anim = new ThicknessAnimation();

                // Sliding by twice the window width moves the view well past the left edge; an
                // 800-pixel window, for example, gives a left margin of -1600.
                var WindowWidth = nhv.ParentWindow.ActualWidth;

                Thickness start;
                if (nhv.IsCollapsed)
                {
                    start = new Thickness(0, 0, 0, 0);
                    anim.From = start;
                    anim.To = new Thickness(-WindowWidth * 2, 0, 0, 0);
                    anim.Duration = _animationDuration;
                    anim.Completed += nhv.OnCollapsedCompleted;
                }
                else
                {
                    start = new Thickness(-WindowWidth * 2, 0, 0, 0);
                    // Made visible before sliding in, which undoes the Hidden set by
                    // OnCollapsedCompleted, so the entrance can be seen.
                    nhv.Visibility = Visibility.Visible;
                    anim.From = start;
                    anim.To = new Thickness(0, 0, 0, 0);
                    anim.Duration = _animationDuration;
                }

                anim.EasingFunction = new ExponentialEase();
                // The target is set on the storyboard and inherited by the animation, which drives
                // this view's Margin.
                Storyboard.SetTarget(storyboard, nhv);
                Storyboard.SetTargetProperty(anim, new PropertyPath("Margin"));

                storyboard.Children.Add(anim);
                storyboard.Begin();
            }
        }

        private void OnCollapsedCompleted(object sender, EventArgs e)
        {
            // Hidden rather than Collapsed, so the view keeps its layout space.
            Visibility = Visibility.Hidden;
        }

        private void OnNotificationScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var sv = (ScrollViewer)sender;
            if (sv != null)
            {
                // Fires on every ScrollChanged inside the buffer, not just once.
                if (sv.VerticalOffset > sv.ScrollableHeight - PagingBuffer)
                {
                    var presenter = DataContext as NotificationsHistoryPresenter;
                    if (presenter != null)
                        presenter.RequestMoreNotifications();
                }
            }
        }
    }
}
