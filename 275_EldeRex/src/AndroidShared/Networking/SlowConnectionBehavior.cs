/*
 * Shows snackbar messages on a view when the connection is lost, comes back, weakens, or a queued
 * task runs slowly, and slides the floating action button up while a snackbar is visible.
 * OnCreateView and OnDestroyView attach to and detach from the shared NetworkConnectionState
 * events and signal monitoring. OnStart and OnStop subscribe to and unsubscribe from
 * ExtendedTaskMessage, so OnStop must follow OnStart. Only one snackbar is kept at a time; showing
 * a new one dismisses the old, and the snackbar callback moves the button down again on dismissal.
 */
using System;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Shared;
using Shared.Res;
using Shared.SyncQueue.Interfaces.Messages;
using TinyMessenger;
using EldeRex.AndroidShared.Utilities;
using Object = Java.Lang.Object;

namespace EldeRex.AndroidShared.Networking
{
    public class SlowConnectionBehavior : Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Levels are 0–4, so 0 and 1 count as a slow connection.
        /// </summary>
        private const int MinimumSignalStrength = 2;
        /// <summary>
        /// Distance in pixels that the button moves, since it is applied to GetY.
        /// </summary>
        private const int FabYDifference = 110;
        private const int FabAnimateDuration = 200;

        private readonly View _view;
        private readonly Activity _activity;
        private readonly FloatingActionButton _fab;
        private TinyMessageSubscriptionToken _extendedTaskToken;
        private Snackbar _snackbar;
        private readonly SnackbarCallback _snackbarCallback;
        private ValueAnimator _fabAnimator;
        private FabVerticalAnimator _fabUpdateListener;
        /// <summary>
        /// Starts at the top level, so the first reading below 2 shows the slow message.
        /// </summary>
        private int _previousSignalLevel = 4;

        public SlowConnectionBehavior(View view, Activity activity)
        {
            _view = view;
            _activity = activity;

            _fab = _view.FindViewById<FloatingActionButton>(Resource.Id.floatingButton);
            // Without a floating button, no snackbar callback is created and no layout listener is
            // added, so the button animation never runs.
            if (_fab != null)
            {
                _snackbarCallback = new SnackbarCallback();
                _snackbarCallback.HandleOnShown = OnSnackbarShown;
                _snackbarCallback.HandleOnDismissed = OnSnackbarDismissed;

                _view.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            }
        }

        public void OnCreateView()
        {
            NetworkConnectionState.Instance.ConnectionLost += ConnectionLost;
            NetworkConnectionState.Instance.ConnectionReestablished += ConnectionReestablished;
            NetworkConnectionState.Instance.SignalStrengthChanged += SignalStrengthChanged;
            // This call comes after the subscription because monitoring starts only when
            // SignalStrengthChanged has subscribers.
            NetworkConnectionState.Instance.BeginMonitoringSignalStrength();
        }

        public void OnDestroyView()
        {
            NetworkConnectionState.Instance.ConnectionLost -= ConnectionLost;
            NetworkConnectionState.Instance.SignalStrengthChanged -= SignalStrengthChanged;
            NetworkConnectionState.Instance.ConnectionReestablished -= ConnectionReestablished;
            NetworkConnectionState.Instance.EndMonitoringSignalStrength();
        }

        public void OnStart()
        {
            var tinyMessengerHub = global::Shared.IoC.IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _extendedTaskToken = tinyMessengerHub.Subscribe<ExtendedTaskMessage>(OnExtendedTask);
        }

        public void OnStop()
        {
            // Disposing the token ends the subscription made in OnStart.
            _extendedTaskToken.Dispose();
        }

        private void OnExtendedTask(ExtendedTaskMessage message)
        {
            switch (message.TaskState)
            {
                case QueueTaskState.Slow:
                    // An indefinite snackbar stays until a Completed message arrives, the signal
                    // recovers, or another message replaces it.
                    ShowSnackbar(RS.SLOW_CONNECTION, BaseTransientBottomBar.LengthIndefinite);
                    break;
                case QueueTaskState.Completed:
                    _snackbar?.Dismiss();
                    _snackbar = null;
                    break;
            }
        }

        private void ConnectionLost()
        {
            ShowSnackbar(RS.CONNECTION_LOST);
        }

        private void ConnectionReestablished()
        {
            ShowSnackbar(RS.CONNECTION_RE_ESTABLISHED);
        }

        private void SignalStrengthChanged(int level)
        {
            // Reacts only when the level crosses the threshold. For example, 4→1 shows the
            // message, 1→0 does nothing, and 0→3 dismisses whichever snackbar is current.
            if (level < MinimumSignalStrength && _previousSignalLevel >= MinimumSignalStrength)
            {
                ShowSnackbar(RS.SLOW_CONNECTION, BaseTransientBottomBar.LengthIndefinite);
            }
            else if (level >= MinimumSignalStrength && _previousSignalLevel < MinimumSignalStrength)
            {
                _snackbar?.Dismiss();
                _snackbar = null;
            }

            _previousSignalLevel = level;
        }

        /// <summary>
        /// Shows a snackbar with given message.
        /// Dismisses any snackbar that's already displayed.
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="snackbarLength">The length of time to show snackbar. Default is Long.</param>
        private void ShowSnackbar(string message, int snackbarLength = BaseTransientBottomBar.LengthLong)
        {
            // No new snackbars for same message.
            if (IsSnackbarAlreadyShowingMessage(message))
            {
                return;
            }

            // Dismissing fires OnSnackbarDismissed, which animates the button back down before the
            // new snackbar's shown callback moves it up.
            _snackbar?.Dismiss();
            _snackbar = null;

            _snackbar = Snackbar.Make(_view, message, snackbarLength);
            _snackbar.AddCallback(_snackbarCallback);

            var snackbarView = _snackbar.View;
            snackbarView.SetBackgroundColor(new Color(ContextCompat.GetColor(_activity, Resource.Color.lightestGray)));

            var textView = snackbarView.FindViewById<TextView>(Resource.Id.snackbar_text);
            textView.SetTextColor(Color.Black);
            textView.Gravity = GravityFlags.CenterHorizontal;
            textView.TextAlignment = TextAlignment.Center;

            // Set width to fill parent view. (Default behavior would have it fill left to right to height of text.)
            snackbarView.LayoutParameters.Width = _view.Width;

            _snackbar.Show();
        }

        private bool IsSnackbarAlreadyShowingMessage(string message)
        {
            // Compares the visible text, so a different message on a showing snackbar still
            // replaces it.
            return _snackbar != null && _snackbar.IsShown && _snackbar.View.FindViewById<TextView>(Resource.Id.snackbar_text).Text == message;
        }

        /// <summary>
        /// Any running animation is cancelled, and the new one starts from the button's current Y.
        /// For example, Y 900 animates to 790 over 200 ms.
        /// </summary>
        private void OnSnackbarShown()
        {
            if (_fabAnimator?.IsStarted ?? false) { _fabAnimator.Cancel(); }

            _fabAnimator = ValueAnimator.OfInt((int)_fab.GetY(), (int)_fab.GetY() - FabYDifference);
            _fabUpdateListener = _fabUpdateListener ?? new FabVerticalAnimator(_fab, FabYDifference);
            _fabAnimator.AddUpdateListener(_fabUpdateListener);
            _fabAnimator.SetDuration(FabAnimateDuration);
            _fabAnimator.Start();
        }

        private void OnSnackbarDismissed()
        {
            if (_fabAnimator?.IsStarted ?? false) { _fabAnimator.Cancel(); }

            // Mirrors OnSnackbarShown but moves the button down by the same 110 pixels.
            _fabAnimator = ValueAnimator.OfInt((int)_fab.GetY(), (int)_fab.GetY() + FabYDifference);
            _fabUpdateListener = _fabUpdateListener ?? new FabVerticalAnimator(_fab, FabYDifference);
            _fabAnimator.AddUpdateListener(_fabUpdateListener);
            _fabAnimator.SetDuration(FabAnimateDuration);
            _fabAnimator.Start();
        }

        /// <summary>
        /// Runs once after the first layout: it removes itself and then creates a fresh update
        /// listener for the button.
        /// </summary>
        public void OnGlobalLayout()
        {
            _view.ViewTreeObserver?.RemoveOnGlobalLayoutListener(this);
            _fabUpdateListener = new FabVerticalAnimator(_fab, FabYDifference);
        }
    }
}
