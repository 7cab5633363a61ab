/*
 * Shows license text in a scrolling dialog. The text comes in through the fragment's arguments,
 * and `Initialize` rejects an empty value. Accepting removes this dialog and shows the
 * address-details dialog in the same transaction. The neutral button opens the full agreement web
 * page for the user's culture, and the dialog stays open.
 */
using System;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;

namespace EldeRex.UserSettings.LicenseRegistration
{
	public class LordeVexLicenseDialog : XactDialogFragment
	{
		public new const string ViewID = "LordeVexLicenseDialog";

		/// <summary>
		/// Bundle key shared by `Create`, which writes the text, and `Initialize`, which reads it
		/// back.
		/// </summary>
		private const string BundleLicenseText = "LicenseText";
		private const string AgreementHost = "http://www.licensing.example/";
		private const string AgreementHostSuffix = "/solutions/claims-management/lordevex/subscription-software-usage-agreement/";


		public LordeVexLicenseDialog() : base(Resource.Layout.textview_in_scrollview, RS.LICENSE_AGREEMENT, RS.ACCEPT, RS.CANCEL, RS.AGREEMENT_LINK)
		{
		}

		/// <summary>
		/// Puts the text in the Arguments bundle rather than a field, so it is still there when
		/// Android re-creates the fragment.
		/// </summary>
		public static LordeVexLicenseDialog Create(string licenseText)
		{
			var bundle = new Bundle();
			bundle.PutString(BundleLicenseText, licenseText);

			return new LordeVexLicenseDialog { Arguments = bundle };
		}

		public override void Initialize(Bundle savedInstanceState, View view)
		{
			string licenseText = Arguments.GetString(BundleLicenseText);

			// A null, empty or whitespace-only text means the dialog was not built from fetched
			// license text, so it fails immediately.
			if (string.IsNullOrWhiteSpace(licenseText))
			{
				throw new InvalidOperationException("The LordeVexLicenseDialog should only be created by the LordeVexPreLicenseDialog class. Instead of creating the LordeVexLicenseDialog, you should first create the LordeVexPreLicenseDialog, which will then in turn create the LordeVexLicenseDialog once the license has been retrieved from the web.");
			}

			var layout = view as ViewGroup;
			var textView = new TextView(Activity);
			textView.SetTextSize(ComplexUnitType.Sp, 16);
			textView.Text = licenseText;
			layout.AddView(textView);

			// Both buttons keep the dialog open. `OnPositiveButton` removes it itself, and the
			// neutral button only leaves the app for the browser.
			DismissOnPositiveButton = false;
			DismissOnNeutralButton = false;
		}

		public override void OnPositiveButton()
		{
			var transaction = FragmentManager.BeginTransaction();
			// Removing this dialog and showing the next in one transaction swaps them in a single
			// commit.
			transaction.Remove(this);

			var dlg = XactnetAddressDetailsDialog.Create();
			dlg.Show(transaction, "EldeRex.fragments.XactnetAddressDetailsDialog");
		}

		public override void OnNeutralButton()
		{
			// With a culture code of en-US, the address is the host, then en-US, then the
			// agreement path.
			var url = AgreementHost + Preferences.Instance.CultureCode + AgreementHostSuffix;
			var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
			StartActivity(intent);
		}
	}
}
