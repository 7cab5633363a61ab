/*
 * Code-behind for a radial progress view. A change to Value recomputes the private Percent as a
 * fraction of Max. A change to CurrentInfo restarts or stops a dots storyboard. Indeterminate mode
 * runs a 16 ms timer that steps Value from 1 to 100 on the dispatcher and flips Inverse each time
 * the sweep wraps. Visibility changes and the IsIndeterminate setter both re-evaluate whether that
 * timer runs. A presenter found in DataContext is handed a callback that pumps the dispatcher, and
 * Cleanup stops the animation and timer and detaches that callback.
 */
using Core.MP.Presenter.UI;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Timers;

namespace Core.UI
{
    /// <summary>
    /// Interaction logic for RadialProgressControl.xaml
    /// </summary>
    public partial class RadialProgressControl
    {
        #region Dependency properties

        /// <summary>
        /// The default size is 300.
        /// </summary>
        private static readonly DependencyProperty RadialProgressBarSizeProperty =
            DependencyProperty.Register("RadialProgressBarSize", typeof(double), typeof(RadialProgressControl), new FrameworkPropertyMetadata((double)300));

        public double RadialProgressBarSize
        {
            get { return (double)GetValue(RadialProgressBarSizeProperty); }
            set { SetValue(RadialProgressBarSizeProperty, value); }
        }

        /// <summary>
        /// No default is given, so Value starts at 0; each change recomputes Percent.
        /// </summary>
        private static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(int), typeof(RadialProgressControl), new FrameworkPropertyMetadata(OnValueChanged));

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(int), typeof(RadialProgressControl));

        public int Max
        {
            get { return (int)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        private static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min", typeof(int), typeof(RadialProgressControl));

        public int Min
        {
            get { return (int)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        /// <summary>
        /// Holds a fraction rather than a percentage, 0 to 1 while Value stays within Max.
        /// </summary>
        private static readonly DependencyProperty PercentProperty =
            DependencyProperty.Register("Percent", typeof(double), typeof(RadialProgressControl), new FrameworkPropertyMetadata((double)0));

        private double Percent
        {
            get { return (double)GetValue(PercentProperty); }
            set { SetValue(PercentProperty, value); }
        }

        private static readonly DependencyProperty PercentVisibleProperty =
            DependencyProperty.Register("PercentVisible", typeof(bool), typeof(RadialProgressControl), new FrameworkPropertyMetadata(true));

        public bool PercentVisible
        {
            get { return (bool)GetValue(PercentVisibleProperty); }
            set { SetValue(PercentVisibleProperty, value); }
        }

        private static readonly DependencyProperty IsIndeterminateProperty =
            DependencyProperty.Register("IsIndeterminate", typeof(bool), typeof(RadialProgressControl), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Only this wrapper re-evaluates the timer; a binding or style sets the property directly,
        /// and the timer then changes only at the next visibility change.
        /// </summary>
        public bool IsIndeterminate
        {
            get { return (bool)GetValue(IsIndeterminateProperty); }
            set
            {
                SetValue(IsIndeterminateProperty, value);
                UpdateIndeterminateState();
            }
        }

        private static readonly DependencyProperty InverseProperty =
            DependencyProperty.Register("Inverse", typeof(bool), typeof(RadialProgressControl), new FrameworkPropertyMetadata(false));

        public bool Inverse
        {
            get { return (bool)GetValue(InverseProperty); }
            set { SetValue(InverseProperty, value); }
        }

        private static readonly DependencyProperty CurrentInfoProperty =
            DependencyProperty.Register("CurrentInfo", typeof(string), typeof(RadialProgressControl), new FrameworkPropertyMetadata(string.Empty, OnCurrentInfoChanged));

        public string CurrentInfo
        {
            get { return (string)GetValue(CurrentInfoProperty); }
            set { SetValue(CurrentInfoProperty, value); }
        }

        #endregion

        private Storyboard _dotAnimation;
        private System.Timers.Timer _indeterminateUpdateTimer;

        public RadialProgressControl()
        {
            InitializeComponent();
            // Re-evaluated on every visibility change, so the timer stops while hidden and
            // restarts when shown again.
            IsVisibleChanged += (sender, args) =>
            {
                UpdateIndeterminateState();
            };

            // FindResource throws if the key is absent, so the markup must define this storyboard.
            _dotAnimation = (Storyboard)FindResource("AnimateDots");
        }

        /// <summary>
        /// An empty Background-priority Invoke blocks until the dispatcher has handled queued
        /// higher-priority work such as layout and rendering, so updates appear even while the
        /// caller keeps working.
        /// </summary>
        private void ForceUiToUpdate()
        {
            _taskDesc.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
            _progressBar.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadialProgressControl myControl = d as RadialProgressControl;

            if (myControl == null)
                return;

            // Double casts avoid integer division; Value 25 with Max 200 gives 0.125, Value 300
            // gives 1.5, and Max 0 or a negative Value gives 0.
            myControl.Percent = myControl.Max > 0 && myControl.Value >= 0 ? (double)myControl.Value / (double)myControl.Max : 0;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RadialProgressPresenter viewModel = this.DataContext as RadialProgressPresenter;

            if (viewModel == null)
                return;

            // Assignment replaces any callback the presenter held, rather than adding to it.
            viewModel.ValuesChanged = ForceUiToUpdate;
        }

        private static void OnCurrentInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var myControl = d as RadialProgressControl;

            // The handler also returns after Cleanup, because Cleanup nulls the storyboard.
            if (myControl?._dotAnimation == null)
            {
                return;
            }

            // Empty info stops the dots and clears their text.
            if (string.IsNullOrEmpty(myControl.CurrentInfo))
            {
                myControl._dotAnimation.Stop();
                myControl._progressEllipse.Text = "";
                return;
            }

            // Stopping before Begin restarts the dots from the start on every new message.
            myControl._dotAnimation.Stop();
            myControl._dotAnimation.Begin();
        }

        /// <summary>
        /// Stops the storyboard and disposes the timer, then clears the presenter's callback so it
        /// no longer pumps this control's dispatcher.
        /// </summary>
        public void Cleanup()
        {
            if (_dotAnimation != null)
            {
                _dotAnimation.Stop();
                _dotAnimation = null;
            }

            if (_indeterminateUpdateTimer != null)
            {
                _indeterminateUpdateTimer.Stop();
                _indeterminateUpdateTimer.Dispose();
                _indeterminateUpdateTimer = null;
            }

            RadialProgressPresenter viewModel = this.DataContext as RadialProgressPresenter;

            if (viewModel == null)
                return;

            viewModel.ValuesChanged = null;
        }

        private void UpdateIndeterminateState()
        {
            // Value is reset to 0 only when a running timer is torn down.
            if (_indeterminateUpdateTimer != null)
            {
                _indeterminateUpdateTimer.Stop();
                _indeterminateUpdateTimer.Enabled = false;
                _indeterminateUpdateTimer.Dispose();
                _indeterminateUpdateTimer = null;
                Value = 0;
            }

            // Checks IsVisible, so a control hidden by a hidden parent or removed from the tree
            // does not start the timer.
            if (IsVisible && IsIndeterminate)
            {
                // A 16 ms interval gives roughly 60 steps a second, so one 100-step sweep takes
                // about 1.6 s; Elapsed fires off the UI thread, hence BeginInvoke.
                _indeterminateUpdateTimer = new System.Timers.Timer(16);
                _indeterminateUpdateTimer.Elapsed += (sender, args) => 
                {
                    Dispatcher.BeginInvoke(new Action(() => 
                        {
                            // The tick after 99 reaches 100; the next tick flips Inverse and
                            // restarts at 1, so each sweep alternates direction.
                            if (Value >= 100)
                            {
                                Inverse = !Inverse;
                                Value = 1;
                                return;
                            }
                            Value += 1;
                        }));
                };
                // AutoReset makes Elapsed repeat until the timer is disposed.
                _indeterminateUpdateTimer.AutoReset = true;
                _indeterminateUpdateTimer.Enabled = true;
            }                
        }
    }
}
