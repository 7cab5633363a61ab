/*
 * Shows a sync status on a button by animating between states. A change to SyncState may start a
 * fade-out, and the fade-out's completion swaps the content string and brush for the current state
 * and fades back in. The Syncing state keeps a rotation running. The three storyboards come from
 * the control's resources and serve these handlers until Dispose stops and drops them.
 */
using System;
using Ixrerio.MP.ControlCenter;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Ixrerio.UI.ControlCenter
{
    /// <summary>
    /// SyncButton.xaml - Interaction logic for SyncButton.xaml
    /// </summary>
    public partial class SyncButton : Button, IDisposable
    {
        /// <summary>
        /// The default is Success, which matches the content and brush the constructor sets,
        /// because WPF raises no change callback for a default value.
        /// </summary>
        private static readonly DependencyProperty SyncStateProperty =
            DependencyProperty.Register("SyncState", typeof(SyncButtonStateEnum), typeof(SyncButton), new UIPropertyMetadata( SyncButtonStateEnum.Success, OnSyncStateChanged));

        private Storyboard _fadeIn;

        private Storyboard _fadeOut;

        private Storyboard _rotate;

        private const string FailureString = "q";
        private const string NotConnString = "E";
        private const string SuccessString = "p";
        private const string SyncingString = "r";
        private const string AbortedString = "P";

        private readonly SolidColorBrush _failureBrush =
            new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fd462a"));

        private readonly SolidColorBrush _successBrush =
            new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00b16a"));

        private readonly SolidColorBrush _syncingBrush =
            new SolidColorBrush((Color)ColorConverter.ConvertFromString("#069abc"));

        private readonly SolidColorBrush _abortedBrush =
            new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffb900"));

        public SyncButton()
        {
            InitializeComponent();

            // FindResource throws if a key is missing, so each of the three storyboards must be
            // defined in the control's XAML resources.
            _fadeIn = (Storyboard)FindResource("FadeIn");
            _fadeOut = (Storyboard)FindResource("FadeOut");
            _rotate = (Storyboard)FindResource("Rotate");
            Content = SuccessString;
            Foreground = _successBrush;
        }

        public SyncButtonStateEnum SyncState
        {
            get => (SyncButtonStateEnum)GetValue(SyncStateProperty);
            set => SetValue(SyncStateProperty, value);
        }

        private static void OnSyncStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var syncButton = d as SyncButton;

            if (syncButton == null)
            {
                return;
            }

            // No content changes here. The displayed string and brush are only replaced once the
            // fade-out completes, and the fade-out only starts when ShouldFadeOut accepts the old
            // and new values.
            if (SyncButtonState.ShouldFadeOut((SyncButtonStateEnum)e.OldValue, (SyncButtonStateEnum)e.NewValue))
            {
                syncButton.FadeOut();
            }
        }

        private void FadeOut_OnCompleted(object sender, EventArgs e)
        {
            // SyncState is read when the fade completes, so if the state changed again during the
            // fade, the latest value is shown. Mismatch shares the Success display. A value with
            // no case keeps the previous content and brush but still fades in.
            switch (SyncState)
            {
                case SyncButtonStateEnum.Failure:
                    Content = FailureString;
                    Foreground = _failureBrush;
                    break;
                case SyncButtonStateEnum.NoConnection:
                    Content = NotConnString;
                    Foreground = _failureBrush;
                    break;
                case SyncButtonStateEnum.Success:
                case SyncButtonStateEnum.Mismatch:
                    Content = SuccessString;
                    Foreground = _successBrush;
                    break;
                case SyncButtonStateEnum.Syncing:
                    Content = SyncingString;
                    Foreground = _syncingBrush;
                    Rotate();
                    break;
                case SyncButtonStateEnum.Aborted:
                    Content = AbortedString;
                    Foreground = _abortedBrush;
                    break;
            }

            FadeIn();
        }
        
        private void Timeline_OnCompleted(object sender, EventArgs e)
        {
            // While the state stays Syncing, the rotation is restarted each time it completes, so
            // it loops. Once the state has left Syncing, a fade-out starts instead of another
            // turn.
            if (SyncState == SyncButtonStateEnum.Syncing)
            {
                Rotate();
                return;
            }

            FadeOut();
        }

        public void Dispose()
        {
            // Stopping and nulling each storyboard makes later FadeIn, FadeOut and Rotate calls do
            // nothing, so handlers that fire after disposal start no animation.
            if (_fadeIn != null)
            {
                _fadeIn.Stop();
                _fadeIn = null;
            }

            if (_fadeOut != null)
            {
                _fadeOut.Stop();
                _fadeOut = null;
            }

            if (_rotate != null)
            {
                _rotate.Stop();
                _rotate = null;
            }
        }

        private void FadeIn()
        {
            if (_fadeIn != null)
            {
                _fadeIn.Begin();
            }
        }

        private void FadeOut()
        {
            if (_fadeOut != null)
            {
                _fadeOut.Begin();
            }
        }

        private void Rotate()
        {
            if (_rotate != null)
            {
                _rotate.Begin();
            }
        }
    }
}
