/*
 * Account screen that shows the user's name, ID, instance, network address and app version. It
 * also offers license registration, account management in a custom tab, and logout. Logout runs as
 * a chain: a confirmation dialog, a progress dialog, fetching a single-sign-on logout URL, and an
 * SSO activity started for result. FinishLogout then dismisses the progress dialog and hands off
 * to the host activity's ILogoutHandler. If the URL fetch fails or the fragment has lost its
 * Context, FinishLogout runs at once. OnResume sets the confirmation handler again, so a dialog
 * found by tag after recreation still starts logout.
 */
using System;
using Android.OS;
using Android.Support.V7.Preferences;
using Android.Views;
using Shared.Data;
using Shared.Logging;
using Shared.Util;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Login;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.ProjectLists;

namespace EldeRex.UserSettings
{
	public class MyAccountFragment : AbstractPreferenceFragment, IActionBarTitle
	{
		public new const string FragmentTag = "Jalterel.UserSettings.MyAccountFragmentTag";

		private const string ProgressDialogTag = "Jalterel.UserSettings.MyAccountFragmentTag.ProgressDialogTag";
		private const string LogoutWarningFragmentTag = "Jalterel.UserSettings.MyAccountFragmentTag.LogoutWarningFragment";
		/// <summary>
		/// Matched in OnActivityResult to recognise the return from the SSO activity.
		/// </summary>
		private const int AuthorizationRequestCode = 222;

		private Preference _userName;
		private Preference _login;
		private Preference _instance;
		private Preference _xactnet;
		private Preference _version;
		private Preference _manageAccount;
		private Preference _logout;

		private IActionBarTitleUpdater _actionBarTitleUpdater;

		public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
		{
			AddPreferencesFromResource(2131427558);

			SetupPreferences();
			HasOptionsMenu = true;
		}

		public override void OnAttach(Android.Content.Context context)
		{
			base.OnAttach(context);
			// This is null when the host does not implement the interface, so every use goes
			// through ?.
			_actionBarTitleUpdater = context as IActionBarTitleUpdater;
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			_actionBarTitleUpdater?.UpdateActionBarTitle();
		}
		
		public override void OnStart()
		{
			base.OnStart();
			NavigationLogger.EnteredPage(NavigationPage.MyAccount);
		}

		public override void OnResume()
		{
			base.OnResume();
			if (FragmentManager.FindFragmentByTag(LogoutWarningFragmentTag) is XactMessageDialogFragment logoutWarningFragment)
			{
				// Plain assignment replaces any earlier handler, so logout cannot be wired twice.
				logoutWarningFragment.OnPositiveButton = bundle =>
				{
					BeginLogout();
				};
			}
		}

		public override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage(NavigationPage.MyAccount);
		}
		
		public override void OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if(requestCode == AuthorizationRequestCode)
			{
				// The result code is not checked, so any return from the SSO activity completes
				// logout.
				FinishLogout(Activity, FragmentManager);
			}
		}
		
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			// Clears whatever menu items the host added, so this screen shows none.
			menu.Clear();
		}
		
		public void SetupPreferences()
		{
			var preferences = Preferences.Instance;
			// Name, ID, instance and version are display-only. Clicks on them fall through to the
			// false branch in OnPreferenceClick.
			_userName = SetupTextPreference(2131624377, RS.NAME, GlobalXm8StateWrapper.Xm8State.UserRecord.Name);
			_login = SetupTextPreference(2131624360, RS.FENDANEX_ID, preferences.FendanexID);
			_instance = SetupTextPreference(2131624355, RS.INSTANCE, preferences.InstanceName);
			_xactnet = SetupTextPreference(2131624382, RS.LBL_FIELD_XACTNET_ADDRESS, GetXactNetAddress());
			_version = SetupTextPreference(2131624378, RS.LBL_VERSION, preferences.AppVersion);

			_manageAccount = SetupTextPreferenceWithIcon(2131624362, Ixrerio.Data.Res.RS.ACCOUNT, null, 2131165553, 2131034136);
			_logout = SetupTextPreferenceWithIcon(2131624361, RS.LOGOUT, null, 2131165576, 2131034136);
		}
		
		private string GetXactNetAddress()
		{
			string xactNetAddress = null;
			if (Preferences.Instance.IsLoggedIn)
			{
				// When logged in without a registered address, a temporary-address label is shown.
				// When logged out, the result is an empty string.
				xactNetAddress = GlobalXm8StateWrapper.RegisteredXactNetAddress;
				if (string.IsNullOrEmpty(xactNetAddress))
				{
					xactNetAddress = RS.LBL_TEMP_ADDRESS;
				}
			}

			return xactNetAddress ?? string.Empty;
		}

		private void HandleXactNetClicked()
		{
			// The license dialog opens only when no address is registered. Otherwise the click
			// does nothing visible.
			if (string.IsNullOrEmpty(GlobalXm8StateWrapper.RegisteredXactNetAddress))
			{
				new LicenseRegistration.LordeVexPreLicenseDialog().Show(FragmentManager, "LordeVexLicenseDialog");
			}
		}

		private void HandleManageAccountClicked()
		{
			// Relative Uri resolution replaces the authority's last path segment unless the
			// authority ends with a slash. For example, /a/b gives /a/Settings, while /a/b/ gives
			// /a/b/Settings.
			var path = new Uri(new Uri(Preferences.Instance.SSOAuthorityUrl), "Settings");
			CustomTabsUtil.LaunchUrl(Activity, path.AbsoluteUri);
		}

		private void HandleLogoutClicked()
		{
			var dialog = XactMessageDialogFragment.CreateDismissing(RS.WARNING, RS.LOGIN_CLICK_WARNING, RS.OK, RS.CANCEL);
			dialog.OnPositiveButton = bundle =>
			{
				BeginLogout();
			};
			dialog.Show(FragmentManager, LogoutWarningFragmentTag);
		}

		private async void BeginLogout()
		{
			var activity = Activity;
			var fragmentManager = FragmentManager;
			// Allowing state loss lets the dialog be shown even if the fragment's state has
			// already been saved.
			DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, ProgressDialogTag, new TransparentProgressDialog(), true);
			var result =  await new AndroidSingleSignOnUtil().GetLogoutUrlAsync(null);
			if (result.Success && Context != null)
			{
				// The SSO activity returns through OnActivityResult, which calls FinishLogout.
				StartActivityForResult(SSOManagementActivity.CreateStartingIntent(Context, result.Result), AuthorizationRequestCode);
			}
			else
			{
				// Activity and FragmentManager are null after detach, so the ones taken before the await are used.
				FinishLogout(Activity ?? activity, FragmentManager ?? fragmentManager);
			}
		}

		/// <summary>
		/// Static and given the activity and manager explicitly, so it works with references
		/// captured before the fragment detached.
		/// </summary>
		private static void FinishLogout(Android.App.Activity activity, Android.Support.V4.App.FragmentManager fragmentManager)
		{
			DialogFragmentPresenter.DismissAllowingStateLoss(fragmentManager, ProgressDialogTag);
			(activity as ILogoutHandler)?.Logout();
		}

		public string Title => RS.MY_ACCOUNT;

		public string ContentDescription => Activity.Resources.GetString(2131624122);

		public override bool OnPreferenceClick(Preference preference)
		{
			if (preference == _xactnet)
			{
				HandleXactNetClicked();
			}
			else if(preference == _manageAccount)
			{
				HandleManageAccountClicked();
			}
			else if(preference == _logout)
			{
				HandleLogoutClicked();
			}
			else
			{
				return false;
			}
			return true;
		}

		public override bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue)
		{
			// This screen has no editable preferences, and returning false rejects any change.
			return false;
		}
	}
}
