/*
 * A notification toast that slides in from the right edge (or up from the bottom when shown from
 * the top) by animating its Margin, then dismisses itself after a timer. Two one-slot semaphores
 * order the work. _activeAnimation lets only one show or dismiss sequence run at a time and is
 * waited on from background workers. _dismissPending allows only one dismissal to be queued. Show
 * queues an item, and ContinueShow, RunShowAnimation and ShowDone run it and start the dismiss
 * timer. Close or the timer then runs the dismiss animation, and DismissDone hides the toast and
 * releases both semaphores. A show requested while another item is still pending is merged into a
 * multi-notification.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Media;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Windows.Threading;
using Core.Busi;
using Ixrerio.MP.ControlCenter.Presenter;
using Timer = System.Timers.Timer;

namespace Ixrerio.UI.ControlCenter
{
	public class NotificationSlideIn : NotificationItemControl
	{
		#region Properties
		public NotificationItem Presenter
		{
			get
			{
				// Before the first show completes, this falls back to the item still waiting to be
				// shown.
				return _presenter ?? _itemToShow;
			}
			set
			{
				// Marks the item as a slide-in and makes it the DataContext before notifying it of
				// a change with an empty property name.
				value.IsSlideInItem = true;
				DataContext = _presenter = value;
				_presenter.OnChange(string.Empty);
			}
		}
		#endregion

		public bool IsShowing { get; set; }

		private const double DismissTimerLength = 5000;
		/// <summary>
		/// Held from the start of a show or dismiss until its animation completes (ShowDone or
		/// DismissDone), or until ContinueShow finds nothing to show.
		/// </summary>
		private readonly Semaphore _activeAnimation = new Semaphore(1, 1);
		private readonly Duration _animationDuration = new Duration(TimeSpan.FromMilliseconds(333));
		private readonly Dispatcher _uiThread;
		/// <summary>
		/// Acquired without waiting by Close and Abort, and released by DismissDone or when Close
		/// finds nothing showing. A second close request while one is pending is dropped.
		/// </summary>
		private readonly Semaphore _dismissPending = new Semaphore(1, 1);

		private const int _width = 394;
		private bool _showingFromTop;
		private int _lastUsedAdditionalMargin;

		private Thickness _showingMargin;
		private Thickness _hiddenMargin;

		private NotificationItem _presenter, _itemToShow;
		private SmartTimer _dismissTimer;

		private ThicknessAnimation _showThicknessAnimation;
		private ThicknessAnimation _dismissThicknessAnimation;

		private bool _playAlert;

		public NotificationSlideIn()
		{
			_uiThread = Dispatcher.CurrentDispatcher;

			MakeUIAdjustments();
		}

		private void MakeUIAdjustments()
		{
			Visibility = Visibility.Hidden;
			Margin = _hiddenMargin;
			ResetAnimationsMargin();
			// Margin is assigned before ResetAnimationsMargin fills in _hiddenMargin.
			MinHeight = 69;
			Width = _width;
			VerticalAlignment = VerticalAlignment.Bottom;
			HorizontalAlignment = HorizontalAlignment.Right;

			IsHistoryItem = false;
		}

		/// <summary>
		/// Bottom margin is -100 minus the extra margin, and the hidden state pushes the right
		/// margin to -395 so the 394-wide toast sits off-screen. Example: 20 gives bottom -120 in
		/// both states.
		/// </summary>
		public void ResetAnimationsMargin(int additionalTopMargin = 0)
		{
			_lastUsedAdditionalMargin = additionalTopMargin;
			_showingMargin = new Thickness(0, 0, 0, -100 - additionalTopMargin);
			_hiddenMargin = new Thickness(0, 0, -395, -100 - additionalTopMargin);

			// Clearing both animations makes SetUpAnimations build new ones with the updated
			// margins.
			_showThicknessAnimation = null;
			_dismissThicknessAnimation = null;

			SetUpAnimations();
		}

		private void SetUpAnimations()
		{
			// Each call creates a new dismiss timer whose elapse runs TimerTick. The
			// MouseEnter/MouseLeave subscriptions below are added on every call.
			_dismissTimer = new SmartTimer(DismissTimerLength)
			{
				Elapsed = TimerTick
			};

			MouseEnter += PauseTimer;
			MouseLeave += ContinueTimer;

			if (_showThicknessAnimation == null)
			{
				_showThicknessAnimation = new ThicknessAnimation
				{
					Duration = _animationDuration,
					From = _hiddenMargin,
					To = _showingMargin
				};
				_showThicknessAnimation.Completed += ShowDone;
			}

			if (_dismissThicknessAnimation == null)
			{
				_dismissThicknessAnimation = new ThicknessAnimation
				{
					Duration = _animationDuration,
					From = _showingMargin,
					To = _hiddenMargin
				};
				_dismissThicknessAnimation.Completed += DismissDone;
			}
		}

		public void CleanUp(object sender, RoutedEventArgs routedEventArgs)
		{
			_showThicknessAnimation.Completed -= ShowDone;
			_dismissThicknessAnimation.Completed -= DismissDone;

			MouseEnter -= PauseTimer;
			MouseLeave -= ContinueTimer;
		}

		public void Show(NotificationItem item, bool playAlert, Action showHistory)
		{
			_playAlert = playAlert;
			IsShowing = true;

			// An item is still waiting to be shown, so both are merged. The old item's count is
			// increased by the new one's (1 + 1 gives 2) and passed to a new multi-notification
			// that uses the newest item's DateTime.
			if (_itemToShow != null)
			{
				var oldItemToShow = _itemToShow;
				item = NotificationItem.NewMultiNotification(
					(oldItemToShow.NumOfNotificationsToRepresent += item.NumOfNotificationsToRepresent),
					showHistory,
					item.DateTime);
			}
			_itemToShow = item;
			// Lets the item itself close the toast.
			_itemToShow.CloseSlideIn = Close;

			var bw = new BackgroundWorker();
			bw.DoWork += (s, e) =>
			{
				// Blocks this background thread until any running show or dismiss has finished, so
				// animations never overlap.
				_activeAnimation.WaitOne();

				IsShowing = true;
				_uiThread.Invoke(ContinueShow);
			};
			bw.RunWorkerAsync();
		}

		public void ShowFromTop(NotificationItem item, Action showHistory = null)
		{
			_showingFromTop = true;

			// The hidden state now has no right offset and a bottom of 0 minus the extra margin,
			// so the toast slides vertically. ShowDone restores the normal margins afterwards.
			_hiddenMargin = new Thickness(0, 0, 0, 0 - _lastUsedAdditionalMargin);

			_showThicknessAnimation = null;
			_dismissThicknessAnimation = null;

			_uiThread.Invoke(() =>
			{
				SetUpAnimations();
				Show(item, false, showHistory);
			});
		}

		public void Abort(Action onComplete)
		{
			// Does nothing if the toast is not showing or a dismissal is already pending.
			if (!IsShowing || !_dismissPending.WaitOne(0))
			{
				return;
			}

			var bw = new BackgroundWorker();

			bw.DoWork += (s, e) =>
			{
				_activeAnimation.WaitOne();
				_uiThread.Invoke(() =>
				{
					// Hides immediately without the dismiss animation. DismissDone releases both
					// semaphores before onComplete runs.
					DismissDone(null, null);
					onComplete?.Invoke();
				});
			};

			bw.RunWorkerAsync();
		}

		protected void Close()
		{
			if (!_dismissPending.WaitOne(0))
			{
				return;
			}

			//Run on a backgroundthread so we don't Invoke before being notified of a completed animation from our own thread.
			var bw = new BackgroundWorker();

			bw.DoWork += (s, e) =>
			{
				_activeAnimation.WaitOne();

				// If nothing is showing, both slots are released right away. Otherwise they stay
				// held until the dismiss animation's DismissDone.
				if (IsShowing)
				{
					_dismissTimer.Reset();
					_uiThread.Invoke(RunDismissAnimation);
				}
				else
				{
					_activeAnimation.Release();
					_dismissPending.Release();
				}
			};

			bw.RunWorkerAsync();
		}

		private void ContinueShow()
		{
			// When shows were merged, a later queued worker finds the item already taken and only
			// releases the animation slot.
			if (_itemToShow != null)
			{
				Presenter = _itemToShow;
				_itemToShow = null;
				_uiThread.Invoke(RunShowAnimation);
			}
			else
			{
				_activeAnimation.Release();
			}
		}

		private void RunShowAnimation()
		{
			Visibility = Visibility.Visible;
			// The timer is reset but not continued here. ShowDone continues it once the slide-in
			// finishes.
			_dismissTimer.Reset();
			
			RunAnimation(_showThicknessAnimation);
		}

		private static void PlayNotifySound()
		{
			var resourceStream = Application.GetResourceStream(new Uri("pack://application:,,,/Ixrerio.UI.ControlCenter;Component/Resources/NotificationAlert.wav"));
			if (resourceStream != null)
			{
				using (var stream = resourceStream.Stream)
				{
					var soundPlayer = new SoundPlayer(stream);
					// PlaySync blocks until playback ends, which is why ShowDone calls this
					// through Task.Run.
					soundPlayer.PlaySync();
				}
			}
		}

		private void ShowDone(object sender, EventArgs e)
		{
			if (_showingFromTop)
			{
				ResetAnimationsMargin(_lastUsedAdditionalMargin);
				_showingFromTop = false;
			}
			_dismissTimer.Reset();
			_dismissTimer.Continue(null, null);
			_activeAnimation.Release();

			if (_playAlert)
			{
				Task.Run(() => { PlayNotifySound(); });
			}
		}

		private void RunDismissAnimation()
		{
			RunAnimation(_dismissThicknessAnimation);
		}

		private void RunAnimation(ThicknessAnimation animation)
		{
			// A new storyboard is built for each run and targets this control's Margin.
			var board = new Storyboard
			{
				Duration = _animationDuration
			};
			board.Children.Add(animation);
			Storyboard.SetTarget(animation, this);
			Storyboard.SetTargetProperty(animation, new PropertyPath(MarginProperty));
			board.Begin();
		}

		private void DismissDone(object sender, EventArgs e)
		{
			Visibility = Visibility.Hidden;
			// Releasing _dismissPending here lets the next Close or Abort be accepted.
			_dismissPending.Release();
			_activeAnimation.Release();
			IsShowing = false;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		private void TimerTick(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Items flagged as update items are not closed by the timer.
			if (IsShowing && !Presenter.IsUpdateItem)
			{
				Close();
			}
		}

		private void PauseTimer(object sender, MouseEventArgs mouseEventArgs)
		{
			// Hovering pauses auto-dismiss, and leaving resumes it.
			_dismissTimer.Pause();
		}

		private void ContinueTimer(object sender, MouseEventArgs mouseEventArgs)
		{
			_dismissTimer.Continue((object)null, (MouseEventArgs)null);
		}
	}
}
