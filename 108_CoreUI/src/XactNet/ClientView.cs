/*
 * A window that gives its presenter callbacks for opening child dialogs and passes two protocol
 * manager events on to it. ShowDialog asks the presenter first: true shows the window, null skips
 * the window but still takes the presenter's return value, and false returns false. PostShowDialog
 * runs in all three cases. The Loaded handler removes itself on first use. CleanUp removes the two
 * event subscriptions that OnInitialize adds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Data;
using Core.Data.Res;
using Core.MP.Model;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;
using Core.Sys;
using Core.Win32;
using Core.Busi.XactNet;

namespace Core.UI.XactNet
{
	public class ClientView : WindowBase<ClientPresenter, ClientModel>
	{
		public ClientView()
			: base()
		{
		}

		protected override void OnInitialize(ClientPresenter presenter)
		{
			base.OnInitialize(presenter);
			// With a null presenter none of the callbacks or event handlers are attached, so every
			// presenter request that relies on them goes unanswered.
			if (presenter != null)
			{
				presenter.ShowLicenseAgreement = ShowLicenseAgreement;
				presenter.ShowUpdateAvailable = ShowUpdateAvailable;
				presenter.ShowCDKey = ShowCDKey;
				presenter.ShowRegistration = ShowRegistration;
				presenter.ShowPreRegistration = ShowPreRegistration;
				presenter.ShowYesNoMessage = ShowYesNoMessage;
				presenter.ShowRetryMessage = ShowRetryMessage;
				presenter.ShowSkipLargeFile = ShowSkipLargeFile;
				// The protocol manager holds these handlers, and through them this window, until
				// CleanUp removes them.
				_presenter.ProtocolMgr.MilUpdateAvailable += ClientMilUpdateAvailable;
				_presenter.ProtocolMgr.SkipLargeFile += SkipLargeFile;
			}
		}

		public virtual void CleanUp()
		{
			_presenter.ProtocolMgr.MilUpdateAvailable -= ClientMilUpdateAvailable;
			_presenter.ProtocolMgr.SkipLargeFile -= SkipLargeFile;
		}


		public bool? ShowDialog()
		{
			return ShowDialog(false);
		}

		public bool? ShowDialog(bool isAdmin)
		{
			bool result = false;
			// Example: PreShowDialog returning false skips both branches, so the method returns
			// false after PostShowDialog runs.
			bool? showDialogResult = _presenter.PreShowDialog(isAdmin);
			if ((showDialogResult == true) && (showDialogResult != null))
			{
				// Both handlers are attached just before the modal call, so they cover only this
				// showing; the Closed handler frees presenter memory when the window shuts.
				this.Loaded += ClientLoad;
				this.Closed += (s, e) => _presenter.CleanUpMemory();
				base.ShowDialog();
				result = _presenter.GetShowDialogReturnValue();
			}
			else if (showDialogResult == null)
			{
				result = _presenter.GetShowDialogReturnValue();
			}
			_presenter.PostShowDialog(isAdmin);
			return result;
		}

		protected virtual void ClientLoad(Object sender, EventArgs eventArgs)
		{
			// Unsubscribing before the presenter's load logic runs keeps that logic from running
			// again if Loaded is raised a second time.
			this.Loaded -= ClientLoad;
			_presenter.Client_Load(sender, eventArgs);
		}

		private bool ClientMilUpdateAvailable(Object sender, MilUpdateAvailableEventArgs milUpdateAvailableEventArgs)
		{
			// The window-side work is passed as a callback, so the presenter decides whether and
			// when it runs.
			return _presenter.Client_MilUpdateAvailable(sender, milUpdateAvailableEventArgs, ClientMilUpdateAvailUser32Piece);
		}

		private bool SkipLargeFile(Object sender, SkipLargeFileEventArgs skipLargeFileEventArgs)
		{
			return _presenter.Client_SkipLargeFile(sender, skipLargeFileEventArgs);
		}

		private void ClientMilUpdateAvailUser32Piece()
		{

			bool managerFound = false;

			// look for the timer form that it is either running or ready to receive later packets
			foreach (CultureItem item in SysLang.SpecificCultures.Values)
			{
				string notifyIconText = RC.GetCultureStr("XC_TIMERFORM_NOTIFY_ICON_TEXT", item.SpecificCulture);
				IntPtr hwnd = User32.FindWindow(null, notifyIconText);
				if (hwnd != IntPtr.Zero)
				{
					User32.ShowWindow(hwnd, 9); // SW_RESTORE = 9
					User32.SetForegroundWindow(hwnd);
					User32.SendMessage(hwnd, 11025, new IntPtr(1), IntPtr.Zero);
					managerFound = true;
					break;
				}
			}
			// If no matching window exists, a timer process is launched with the later-update
			// arguments, and it is given permission to take the foreground.
			if (!managerFound)
			{
				// OK, so the manager needs to be started and then that will initate the milestone update.
				try
				{
					// Launch the timer process with the later command line
					var timer = XWApplications.LaunchTimer(_presenter.User, "/mil /later");
					// now that the timer is launched, make sure it can take the foreground
					User32.AllowSetForegroundWindow(timer.Id);
				}
				catch
				{
					// ignore any errors here because we are planning on dropping the mil underlay anyway
				}
			}
		}

		/// <summary>
		/// Each Show method builds its view, binds the presenter, makes this window the owner and
		/// blocks until the dialog closes.
		/// </summary>
		public void ShowLicenseAgreement(LicenseAgreementPresenter presenter)
		{
			var licenseAgreementView = new LicenseAgreementView();
			licenseAgreementView.Initialize(presenter);
			licenseAgreementView.SetOwner<ClientPresenter, ClientModel>(this);
			licenseAgreementView.ShowDialog();
		}

		public void ShowUpdateAvailable(UpdateAvailablePresenter presenter)
		{
			var view = new UpdateAvailableView();
			view.Initialize(presenter);
			view.SetOwner<ClientPresenter, ClientModel>(this);
			view.ShowDialog();
		}

		public void ShowSkipLargeFile(SkipLargeFilePresenter presenter)
		{
			var view = new SkipLargeFileView();
			view.SetOwner<ClientPresenter, ClientModel>(this);
			// This view gets its presenter through ShowDialog rather than Initialize.
			view.ShowDialog(presenter);
		}

		public void ShowCDKey(CDKeyDialogPresenter presenter)
		{
			var cdkeyDialog = new CDKeyDialog();
			cdkeyDialog.Initialize(presenter);
			cdkeyDialog.SetOwner<ClientPresenter, ClientModel>(this);
			cdkeyDialog.ShowDialog();
		}

		public void ShowPreRegistration(PreRegistrationPresenter presenter)
		{
			var preRegistrationView = new PreRegistrationView();
			preRegistrationView.Initialize(presenter);
			preRegistrationView.SetOwner<ClientPresenter, ClientModel>(this);
			preRegistrationView.ShowDialog();
		}
		public void ShowRegistration(RegistrationPresenter presenter)
		{
			var registrationView = new RegistrationView();
			registrationView.Initialize(presenter);
			registrationView.SetOwner<ClientPresenter, ClientModel>(this);
			registrationView.ShowDialog();
		}

		/// <summary>
		/// The chosen button comes back as a Result for the presenter to act on.
		/// </summary>
		public Core.MP.Model.Result ShowYesNoMessage(string message, DefaultButton defaultButton)
		{
			return MessageBoxNew.YesNoQuestion(this, message, defaultButton);
		}

		public Core.MP.Model.Result ShowRetryMessage(string message, DefaultButton defaultButton)
		{
			return MessageBoxNew.RetryCancel(this, message, defaultButton);
		}
	}

}
