/*
 * A collapsible progress banner that expands and collapses through two storyboards taken from its
 * resources, driven by callbacks it registers on a ProgressBannerPresenter. Hover start expands
 * it. Hover end starts a one-shot timer whose handler collapses the banner only if the mouse has
 * left and an expand is still in progress. The dismiss button collapses it and blocks re-expansion
 * until the collapse completes. Each completed animation updates IsCollapsed and raises
 * CollapsedStateChanged to the presenter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media.Animation;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.ControlCenter.Presenter;
using Timer = System.Timers.Timer;

namespace Ixrerio.UI.ControlCenter
{

    public partial class ProgressBanner : ControlBase
    {
        private ProgressBannerPresenter _presenter;
	    private Storyboard _collapse;
        private Storyboard _expand;

	    private bool _expanding;
        private bool _dismissing;

        /// <summary>
        /// Looked up lazily from Resources on first use and cached, which yields null if the key is
        /// missing or not a Storyboard.
        /// </summary>
        private Storyboard CollapseStoryboard => _collapse ?? (_collapse = Resources["CollapseBannerStoryboard"] as Storyboard);
	    private Storyboard ExpandStoryboard => _expand ?? (_expand = Resources["ExpandBannerStoryboard"] as Storyboard);

        public bool IsCollapsed { get; set; }

        public event ProgressBannerPresenter.CollapsedStateChangedDelegate CollapsedStateChanged;

        public ProgressBanner()
        {
            // One-shot 150 ms timer (AutoReset false), restarted by each HoverEnd.
            _delayedTimer = new Timer(150) { AutoReset = false };
            _delayedTimer.Elapsed += DelayedDismissal;

            IsCollapsed = true;
            InitializeComponent();
        }

        public void Initialize(ProgressBannerPresenter presenter)
        {
            // Routes the presenter's dismiss, hover-end and show requests to this control and
            // reports collapse changes back to it. Peek on load depends on this having run first.
            DataContext = _presenter = presenter;

            presenter.OnDismissBanner = Dismiss;
            presenter.OnHoverEnd = HoverEnd;
            presenter.OnShowBanner = HoverStart;
            CollapsedStateChanged += presenter.OnCollapsedStateChanged;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void DelayedDismissal(object sender, System.Timers.ElapsedEventArgs args)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the check and the
            // Dismiss call are marshalled to the UI dispatcher.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // _expanding stays true from Show until SetCompletedState, so this only collapses
                // a banner whose expand started and has not yet completed.
                if (!IsMouseOver && _expanding)
                {
                    Dismiss();
                }
            }));
        }

        public void Dismiss()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                PreAnimate();
                CollapseStoryboard.Begin();
            }));
        }

        public void HoverStart()
        {
            if (IsCollapsed)
            {
                Show();
            }
        }

        public void HoverEnd()
        {
            HoverEnd(_delayedTimer);
        }

        public void HoverEnd(Timer timerToUse)
        {
            // The default timer is always stopped first, so a pending 150 ms dismissal is
            // cancelled even when another timer is used.
            _delayedTimer.Stop();

            timerToUse = timerToUse ?? _delayedTimer;
            timerToUse.Start();
        }

        public void Peek()
        {
            HoverStart();

            // A new one-shot 200 ms timer for each peek: expand now, then check for dismissal
            // shortly after.
            var greatPeek = new Timer(200) { AutoReset = false };
            greatPeek.Elapsed += DelayedDismissal;
            HoverEnd(greatPeek);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void PreAnimate()
        {
            _dismissBtn.IsEnabled = false;

            // Stops both storyboards so a new animation never runs against one still in progress.
            // The dismiss button stays disabled until SetCompletedState.
            CollapseStoryboard.Stop();
            ExpandStoryboard.Stop();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void SetCompletedState(bool isCollapsed)
        {
            _dismissBtn.IsEnabled = true;
            IsCollapsed = isCollapsed;
            CollapsedStateChanged?.Invoke(this, isCollapsed);
            _dismissing = false;
            _expanding = false;
        }

        public void Show()
        {
            // Ignored while a user-requested dismissal is collapsing the banner. SetCompletedState
            // clears the flag.
            if (_dismissing)
            {
                return;
            }

            Dispatcher.BeginInvoke(new Action(() =>
            {
                IsCollapsed = false;
                _dismissing = false;
                _expanding = true;
                PreAnimate();
                ExpandStoryboard.Begin();
            }));
        }

        private void CollapseAnimationCompleted(object sender, EventArgs e)
        {
            SetCompletedState(true);
        }

        private void DismissClick(object sender, RoutedEventArgs e)
        {
			// Set before Dismiss so hover-triggered Show calls cannot re-expand the banner during
			// the collapse.
			_dismissing = true;
            Dismiss();
        }

        private readonly Timer _delayedTimer;

        private void ExpandAnimationCompleted(object sender, EventArgs e)
        {
            SetCompletedState(false);
        }

        private void ProgressBanner_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Peeks only when Initialize has already set a presenter.
            if (_presenter != null)
            {
                Peek();
            }
        }
    }
}
