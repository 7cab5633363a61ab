/*
 * Base for the login sub-presenters, giving them static shortcuts into the shared state kept on
 * LoginPresenter. Each step therefore reads and writes the same login settings and modes instead
 * of holding its own copies.
 */
using System;
using System.Threading.Tasks;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter.Login
{
	/// <summary>
	/// This abstract class holds properties and methods that may be used by LoginPresenter and LoginSubPresenters.
	/// </summary>
	public abstract class LoginSubPresenter : PresenterBase
	{
		#region Helpers into LoginPresenter

		protected static DesktopLoginModel DesktopLoginModel => LoginPresenter.DesktopLoginModel;
		protected static DesktopUpdateModel DesktopUpdateModel => LoginPresenter.DesktopUpdateModel;
		protected static DeviceSettings DeviceSettings => DeviceSettings.Instance;
		protected static InstanceSettings InstanceSettings => LoginPresenter.InstanceSettings;
		/// <summary>
		/// The setter writes through to LoginPresenter, so a change here is seen by the main
		/// presenter and by every other sub-presenter.
		/// </summary>
		protected static bool LocalLogin
		{
			get { return LoginPresenter.LocalLogin; }
			set { LoginPresenter.LocalLogin = value; }
		}
		public static bool IsDataMigMode => LoginPresenter.IsDataMigMode;
		public static bool IsReauthMode => LoginPresenter.IsReauthMode;
		/// <summary>
		/// Signup is offered only outside reauthentication and uninstall-sync modes. For example,
		/// with reauth mode on this is false whatever the uninstall-sync flag holds.
		/// </summary>
		public static bool ShouldShowSignup => !IsReauthMode && !IsUninstallSyncMode;
		public static bool IsUninstallSyncMode => LoginPresenter.IsUninstallSyncMode;
		protected static bool IsSyncingGlobalData
		{
			get { return LoginPresenter.IsSyncingGlobalData; }
			set { LoginPresenter.IsSyncingGlobalData = value; }
		}
		public static bool SimpleMode => LoginPresenter.SimpleMode;
		protected static bool SkippingSync => LoginPresenter.SkippingSync;
		protected static UserDeviceSettings UserDeviceSettings => LoginPresenter.UserDeviceSettings;
		protected static IXm8State Xm8State => LoginPresenter.Xm8State;

		/// <summary>
		/// Delegates to LoginPresenter's dispatcher call, so view work started from background
		/// tasks goes through one shared path. Callers await it before continuing.
		/// </summary>
		protected static async Task CallDispatcherAsync([NotNull] Action myAction)
		{
			await LoginPresenter.CallDispatcherAsync(myAction);
		}

		#endregion
	}
}
