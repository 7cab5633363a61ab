/*
 * Base for sync screens shown inside the login wizard. It inflates the shared sync layout,
 * observes the view model's progress and result, and turns progress fractions into percentages for
 * the subclass. Subclasses start the sync and update the list. On success a done indicator
 * animates in and its end triggers OnSuccessfulSync; an invalid credential signs the user out; any
 * other result offers a retry dialog. Leaving goes through Finish, which reports to the hosting
 * wizard.
 */
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Support.V4.App;
using EldeRex.AndroidShared.Sync;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using Shared.Res;
using Android.Content;
using EldeRex.Login;
using Shared.Models;
using Android.Animation;
using System;
using static Shared.SyncData.ProfileSyncTask;
using Android.Views.Animations;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Startup
{
	public abstract class SyncFragment : Fragment, Animator.IAnimatorListener
	{
		private const string RetryMessageDialogTag = "RetryMessageDialog";
		private const float InitalAlpha = 0f;
		private const float InitialScale = 0f;
		private const float FinalAlpha = 1f;
		private const float FinalScale = 1f;
		private const int AnimationDuration = 500;

		private TextView _explanationText;
		private ProgressBar _progressBar;
		private ILoginWizardChildListener _loginWizardChildListener;
		private LinearLayout _syncList;
		private ImageView _doneIndicator;

		protected abstract string HeaderTitle { get; }
		/// <summary>
		/// Obtained from the hosting activity in OnCreate and read by subclasses to start syncs and
		/// check progress.
		/// </summary>
		protected SyncViewModel _syncViewModel;

		protected abstract void StartSync();
		protected abstract void UpdateProgress(int percentage, string profileCode = null);
		protected abstract void OnSuccessfulSync();

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			_syncViewModel = Activity.GetViewModel<SyncViewModel>();
			_syncViewModel.SyncProgress.Observe(this, ProgressUpdate);
			_syncViewModel.SyncResult.Observe(this, OnSyncResult);
		}

		protected ILoginWizardChildListener LoginWizardChildListener
		{
			get { return _loginWizardChildListener; }
		}

		protected ProgressBar ProgressBar
		{
			get { return _progressBar; }
		}

		protected LinearLayout SyncList
		{
			get { return _syncList; }
		}

		protected ImageView DoneIndicator
		{
			get { return _doneIndicator; }
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.Fragment_ProfileSync, container, false);
			_progressBar = view.FindViewById<ProgressBar>(Resource.Id.progress_bar);
			_explanationText = view.FindViewById<TextView>(Resource.Id.explanation_text);
			_explanationText.Text = HeaderTitle;
			_syncList = view.FindViewById<LinearLayout>(Resource.Id.profile_list);
			_doneIndicator = view.FindViewById<ImageView>(Resource.Id.done_indicator);
			var header = view.FindViewById<XactPageHeader>(Resource.Id.header);
			header.ContentDescription = Resources.GetString(Resource.String.null_state_profile_sync);

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();
			// StartSync runs on every resume, so subclasses must handle a sync already in
			// progress, as ProfileSyncFragment does by checking SyncInProgress.
			StartSync();

			// A retry dialog restored by the fragment manager comes back without its delegates,
			// which are plain properties, so they are wired again here.
			var existingDialog = FragmentManager.FindFragmentByTag(RetryMessageDialogTag) as XactMessageDialogFragment;
			if (existingDialog != null)
			{
				existingDialog.OnPositiveButton = bundle => StartSync();
				existingDialog.OnNegativeButton = bundle => Finish(LoginContext.Finish);
			}
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			// This fragment has to run inside a LoginWizardActivity or another ILoginWizardChildListener because it ends by making
			// the activity move on to the next step in the login process
			var childListener = context as ILoginWizardChildListener;

			// Without such a host the listener stays null and Finish does nothing.
			if (childListener != null)
			{
				_loginWizardChildListener = childListener;
			}
		}

		public override void OnDetach()
		{
			base.OnDetach();
			_loginWizardChildListener = null;
		}


		private void ShowRetryDialog()
		{
			// Retry restarts the sync; cancel leaves through the wizard with LoginContext.Finish.
			var dialog = XactMessageDialogFragment.CreateDismissing(
				HeaderTitle,
				RS.PROFILE_SYNC_ERROR_CONNECTION,
				RS.RETRY,
				RS.CANCEL,
				null, null, true);
			dialog.OnPositiveButton = bundle => StartSync();
			dialog.OnNegativeButton = (bundle) => Finish(LoginContext.Finish);
			dialog.Show(FragmentManager, RetryMessageDialogTag);
		}

		private async void Logout()
		{
			// Finish runs only after the sign-out has completed.
			SignOutModel model = new SignOutModel(AndroidShared.Preferences.Instance);
			await model.SignOut();
			Finish(LoginContext.Finish);
		}

		private static int FloatPctToInt(float value)
		{
			// NaN or infinity maps to 0. Otherwise the fraction is scaled and truncated, capped at
			// 100, so 0.427 gives 42 and 1.2 gives 100.
			if (float.IsNaN(value) || float.IsInfinity(value))
			{
				return 0;
			}
			return Math.Min((int)(value * 100), 100);
		}

		protected void Finish(LoginContext context)
		{
			if (LoginWizardChildListener != null)
				LoginWizardChildListener.OnFinish(context);
		}

		public void OnAnimationCancel(Animator animation)
		{
		}

		/// <summary>
		/// In this document only OnSyncResult registers this fragment as an animation listener, so
		/// this end follows the success animation.
		/// </summary>
		public void OnAnimationEnd(Animator animation)
		{
			OnSuccessfulSync();
		}

		public void OnAnimationRepeat(Animator animation)
		{
		}

		public void OnAnimationStart(Animator animation)
		{
		}

		public void ProgressUpdate(SyncProgress syncProgress)
		{
			var percentage = FloatPctToInt(syncProgress.Percent);
			UpdateProgress(percentage, syncProgress.ProfileCode);
		}

		public void OnSyncResult(SyncResult syncResult)
		{
			if (syncResult.Result == ProfileSyncResult.Success)
			{
				// When we're done syncing, show the user a pretty animation and then head off
				// on to the rest of the application
				DoneIndicator.Visibility = ViewStates.Visible;
				// Alpha and scale start at 0, and ScaleXBy and ScaleYBy add 1, so the indicator
				// grows to full size while fading in over 500 ms.
				DoneIndicator.Alpha = InitalAlpha;
				DoneIndicator.ScaleX = InitialScale;
				DoneIndicator.ScaleY = InitialScale;
				DoneIndicator.Animate()
							 .Alpha(FinalAlpha)
							 .ScaleXBy(FinalScale)
							 .ScaleYBy(FinalScale)
							 .SetDuration(AnimationDuration)
							 .SetInterpolator(new AccelerateDecelerateInterpolator())
							 .SetListener(this)
							 .Start();
			}
			else if (syncResult.Result == ProfileSyncResult.InvalidCredential)
			{
				// An invalid credential ends the session: the toast tells the user, and Logout
				// signs out before leaving the wizard.
				UiDisplayUtil.MakeCenteredToast(Activity, RS.LOGIN_REQUIRED, ToastLength.Short).Show();
				Logout();
			}
			else
			{
				// Every other result shows the retry dialog.
				ShowRetryDialog();
			}
		}

	}
}
