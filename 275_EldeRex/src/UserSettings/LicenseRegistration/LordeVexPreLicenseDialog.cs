/*
 * Shows a progress dialog while `LordeVexRegisterService` fetches the license text, and listens
 * for the service's result broadcast. On success it replaces itself with `LordeVexLicenseDialog`;
 * on failure it dismisses itself and shows the error message. `_licenseRequestRunning` and
 * `_licenseError` are saved to the bundle. After re-creation, `OnResume` uses them to re-attach to
 * a running request, re-show an error, or start a new request. The receiver is registered only
 * between `OnResume` and `OnPause`.
 */
using System;
using Android.OS;
using Android.Views;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.UserSettings.LicenseRegistration
{
	public class LordeVexPreLicenseDialog : XactProgressDialogFragment
	{
		/// <summary>
		/// Same value as the license dialog's `ViewID`, and the bundle keys and error-dialog tag
		/// below are built from it.
		/// </summary>
		public new const string ViewID = "LordeVexLicenseDialog";

		private const string BundleLicenseRequestRunning = ViewID + ".LicenseRequestRunning";
		private const string BundleLicenseError = ViewID + ".LicenseError";

		private const string LicenseErrorDialogTag = ViewID + ".LicenseErrorDialog";

		/// <summary>
		/// Set before the service starts and cleared as soon as its broadcast arrives.
		/// </summary>
		private bool _licenseRequestRunning;

		private string _licenseError;

		private BroadcastReceiverDelegator _serviceReceiver;

		public LordeVexPreLicenseDialog()
		{
		}

		public override void Initialize(Bundle savedInstanceState, View view)
		{
			base.Initialize(savedInstanceState, view);

			UpdateStatus(RS.CONNECTING_TO_SERVER);

			// Restores the request state so `OnResume` does not start a second request after a
			// rotation.
			if (savedInstanceState != null)
			{
				_licenseRequestRunning = savedInstanceState.GetBoolean(BundleLicenseRequestRunning, false);
				_licenseError = savedInstanceState.GetString(BundleLicenseError);
			}
		}

		public override void OnResume()
		{
			base.OnResume();

			// A request is still pending, so only the receiver is registered again and the service
			// is not restarted.
			if (_licenseRequestRunning)
			{
				var sarFactory = LordeVexRegisterService.Factory.CreateForGetLicense();

				SetupLicenseRequestServiceReceiver(sarFactory.Uri);
			}
			else if (!string.IsNullOrEmpty(_licenseError))
			{
				ShowLicenseError();
			}
			else
			{
				BeginLicenseRequest();
			}
		}

		public override void OnPause()
		{
			// Pairs with the registration made in `OnResume`, so no receiver outlives the visible
			// dialog.
			BroadcastUtil.ClearReceiver(Activity, ref _serviceReceiver);

			base.OnPause();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			outState.PutBoolean(BundleLicenseRequestRunning, _licenseRequestRunning);

			if (!string.IsNullOrEmpty(_licenseError))
			{
				outState.PutString(BundleLicenseError, _licenseError);
			}
		}

		private void BeginLicenseRequest()
		{
			_licenseRequestRunning = true;

			var sarFactory = LordeVexRegisterService.Factory.CreateForGetLicense();

			// The receiver is registered before the service starts, so a quickly finished request
			// still finds a listener.
			SetupLicenseRequestServiceReceiver(sarFactory.Uri);

			sarFactory.StartService();
		}

		private void SetupLicenseRequestServiceReceiver(Android.Net.Uri uri)
		{
			_serviceReceiver = new BroadcastReceiverDelegator(OnLicenseRequestFinished, true);
			// The filter is built from the same factory `Uri` that the service request uses.
			Activity.RegisterReceiver(_serviceReceiver, BroadcastUtil.CreateServiceLiteralFilter(uri));
		}

		private void OnLicenseRequestFinished(Android.Content.Intent licenseData)
		{
			string license;

			try
			{
				// Cleared first so the saved state is correct whatever branch follows.
				_licenseRequestRunning = false;

				if (licenseData.GetBooleanExtra(LordeVexRegisterService.KeySuccess, false))
				{
					license = licenseData.GetStringExtra(LordeVexRegisterService.KeyLicenseText);

					// The swap to the license dialog runs on the UI thread because it changes
					// fragments.
					Activity.RunOnUiThread(() =>
					{
						var transaction = FragmentManager.BeginTransaction();
						transaction.Remove(this);
						var dlg = LordeVexLicenseDialog.Create(license);
						dlg.Show(transaction, LordeVexLicenseDialog.ViewID);
					});
				}
				else
				{
					_licenseError = licenseData.GetStringExtra(LordeVexRegisterService.KeyErrorMessage);

					// With a missing or empty message, nothing further is shown.
					if (!string.IsNullOrEmpty(_licenseError))
					{
						ShowLicenseError();
					}
				}
			}
			finally
			{
				// Unregisters in every outcome, including exceptions, because each receiver
				// handles a single result.
				BroadcastUtil.ClearReceiver(Activity, ref _serviceReceiver);
			}
		}

		private void ShowLicenseError()
		{
			Activity.RunOnUiThread(() =>
			{
				// Dismisses the progress dialog before showing the message dialog, which uses the
				// same `FragmentManager`.
				Dismiss();

				XactMessageDialogFragment.CreateDismissing(
					   RS.RETRIEVE_DATA_ERROR,
					   _licenseError,
					   RS.OK)
					.Show(FragmentManager, LicenseErrorDialogTag);
			});
		}
	}
}
