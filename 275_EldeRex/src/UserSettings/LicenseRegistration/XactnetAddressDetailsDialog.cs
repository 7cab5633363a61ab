/*
 * Collects registration details (company, one address, voice and fax numbers, email with
 * confirmation, contact, user name and an uppercased address field), loading them from and writing
 * them back to the shared ModelManager.XactNetRegistrationModel.RegistrationInfo. The positive
 * button validates, saves, hides this dialog behind a progress dialog, registers a broadcast
 * receiver filtered on the register service's URI and only then starts that service. A successful
 * result triggers a global profile sync through the activity's SyncViewModel, and the observed
 * sync result closes this dialog and shows the outcome; a failed registration shows an error
 * instead. The running and hidden flags go into the saved-state bundle so that, after recreation,
 * OnResume re-registers the receiver and keeps the dialog hidden. Addresses are edited in a
 * separate activity (request code 111) and phones in a PhoneEditDialog, and their results are fed
 * back into the viewers.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Shared;
using Shared.Data;
using Shared.Models;
using Shared.SyncData;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Sync;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Contacts;

namespace EldeRex.UserSettings.LicenseRegistration
{
	public class XactnetAddressDetailsDialog : XactDialogFragment, VelroFenViewerListener, IPhoneEditDialogListener
	{
		public const string ViewID = "EldeRex.fragments.XactnetAddressDetailsDialog";

		const string BundleXactnetRegistrationRunning = "XactnetRegistrationRunning";
		const string BundleGlobalDataSyncRunning = "GlobalDataSyncRunning";
		const string BundleDetailsVisible = "DetailsVisible";

		const string XactnetRegistrationProgressDialogTag = "EldeRex.fragments.XactnetAddressDetailsDialog.XactnetRegistrationProgressDialog";
		const string XactnetRegistrationResultDialogTag = "EldeRex.fragments.XactnetAddressDetailsDialog.XactnetRegistrationResultDialog";

		/// <summary>
		/// Passed to PhoneEditDialog.Create and checked in OnSave, so only edits started from this
		/// dialog's phone viewer are applied.
		/// </summary>
		const int PhoneViewerCallerId = 0;

		private XactEditText _companyName;
		private XactContactAddressViewer _addressViewer;
		private XactPhoneViewer _phoneViewer;
		private XactEditText _emailRow;
		private XactEditText _confirmEmail;
		private XactEditText _contact;
		private XactEditText _xactnetAddress;
		private XactEditText _userName;

		private string[] _phoneTypes;

		/// <summary>
		/// These three flags are saved in OnSaveInstanceState and restored in OnCreate; they drive
		/// the receiver re-registration, the sync-result guard and the hidden state.
		/// </summary>
		private bool _xactnetRegistrationRunning;
		private bool _globalDataSyncRunning;
		private bool _hideMainView;
		/// <summary>
		/// Created in OnPositiveButton and OnResume, and cleared through
		/// BroadcastUtil.ClearReceiver in OnPause and in OnXactnetRegistrationFinished.
		/// </summary>
		private BroadcastReceiverDelegator _xnServiceReceiver;
		private SyncViewModel _syncViewModel;

		public XactnetAddressDetailsDialog() : base(Resource.Layout.LayoutLicenseRegistration, Shared.Res.RS.LBL_LORDEVEX_REGISTRATION, Shared.Res.RS.OK, Shared.Res.RS.CANCEL, null)
		{
		}

		public static XactnetAddressDetailsDialog Create()
		{
			var frag = new XactnetAddressDetailsDialog();
			return frag;
		}

		public override void Initialize(Bundle savedInstanceState, View view)
		{
			_companyName = view.FindViewById<XactEditText>(Resource.Id.XactnetRegistrationDetailsCompanyName);
			_companyName.Title = Shared.Res.RS.LBL_COMPANY_NAME;

			_addressViewer = view.FindViewById<XactContactAddressViewer>(Resource.Id.XactnetRegistrationDetailsAddressViewer);
			// One entry matches the single AddressData field; SaveRegistrationProperties stores
			// only element 0 of the list.
			_addressViewer.MaxEntries = 1;
			_addressViewer.SetListener(this);

			_phoneViewer = view.FindViewById<XactPhoneViewer>(Resource.Id.XactnetRegistrationDetailsPhoneViewer);
			_phoneViewer.SetListener(this);
			// The order matters: CapturePhoneProperties maps index 0 to PhoneData and index 1 to
			// FaxData, and ShowPhoneEditorDialog passes element 0 to the phone editor.
			_phoneTypes = new string[] { Shared.Res.RS.VOICE_PHONE, Shared.Res.RS.FAX_NUMBER };
			_phoneViewer.PhoneTypes = new List<string>(_phoneTypes);

			_emailRow = view.FindViewById<XactEditText>(Resource.Id.XactnetRegistrationDetailsEmail);
			_emailRow.Title = Shared.Res.RS.LBL_FIELD_EMAIL;

			_confirmEmail = view.FindViewById<XactEditText>(Resource.Id.XactnetRegistrationDetailsConfirmEmail);
			_confirmEmail.Title = Shared.Res.RS.LBL_FIELD_CONFIRM_EMAIL;

			_contact = view.FindViewById<XactEditText>(Resource.Id.XactnetRegistrationDetailsContact);
			_contact.Title = Shared.Res.RS.LBL_FIELD_CONTACT;

			_userName = view.FindViewById<XactEditText>(Resource.Id.XactnetRegistrationDetailsUserName);
			_userName.Title = Shared.Res.RS.LBL_FIELD_USER_NAME;

			_xactnetAddress = view.FindViewById<XactEditText>(Resource.Id.XactnetRegistrationDetailsXactNetAddress);
			_xactnetAddress.Title = Shared.Res.RS.LBL_FIELD_XACTNET_ADDRESS;
			// Typed text is uppercased as it is entered, and SaveRegistrationProperties uppercases
			// it again with ToUpperInvariant.
			_xactnetAddress.InputFilters = new IInputFilter[] { new Android.Text.InputFilterAllCaps() };

			// Keeps the dialog open when validation fails and while registration runs; the result
			// handlers remove it through fragment transactions.
			DismissOnPositiveButton = false;

			LoadFields();

			AdjustDialogWidth(false);
		}

		public override void OnPositiveButton()
		{
			// On failure each bad field already shows its own error and nothing is saved or
			// started.
			if (IsDataValid())
			{
				SaveRegistrationProperties();
				_xactnetRegistrationRunning = true;
				ShowRegistrationProgressDialog();

				var factory = LordeVexRegisterService.Factory.CreateForRegisterNew();
				var uri = factory.Uri;
				// The receiver is registered before StartService, so it is in place before the
				// service can broadcast its result for this URI.
				_xnServiceReceiver = new BroadcastReceiverDelegator(OnXactnetRegistrationFinished, true);
				Activity.RegisterReceiver(_xnServiceReceiver, BroadcastUtil.CreateServiceLiteralFilter(uri));
				factory.StartService();
			}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			if (savedInstanceState != null)
			{
				// A missing key gives the default: not running, and DetailsVisible defaults to
				// true, so _hideMainView starts false.
				_globalDataSyncRunning = savedInstanceState.GetBoolean(BundleGlobalDataSyncRunning, false);
				_xactnetRegistrationRunning = savedInstanceState.GetBoolean(BundleXactnetRegistrationRunning, false);
				_hideMainView = !savedInstanceState.GetBoolean(BundleDetailsVisible, true);
			}

		    // The view model comes from the activity, so a sync started elsewhere also reaches
		    // ProfileSyncFinishedHandler, which ignores it unless _globalDataSyncRunning is set.
		    _syncViewModel = Activity.GetViewModel<SyncViewModel>();
		    _syncViewModel.SyncResult.Observe(this, ProfileSyncFinishedHandler);

            base.OnCreate(savedInstanceState);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			outState.PutBoolean(BundleXactnetRegistrationRunning, _xactnetRegistrationRunning);
			outState.PutBoolean(BundleGlobalDataSyncRunning, _globalDataSyncRunning);
			outState.PutBoolean(BundleDetailsVisible, !_hideMainView);
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// 111 is the request code that ShowAddressEditorActivity uses; other codes and non-Ok
			// results are ignored.
			if (requestCode == 111)
			{
				if (resultCode == ((int)Result.Ok))
				{
					var bundle = data.GetBundleExtra("com.fendanex.jalterel.AddressEditorActivity.Bundle");
					// The id that was sent to the editor comes back here, -1 for a new address
					// from OnClick, and OnSave on the viewer receives it with the deserialized
					// model.
					var id = bundle.GetInt("AddressEditorFragment.DataId", 0);
					var addressModel = JsonConvert.DeserializeObject<AddressJSON>(bundle.GetString("AddressEditorFragment.AddressModel"));
					_addressViewer.OnSave(id, addressModel);
				}
			}
		}

		public override void OnResume()
		{
			base.OnResume();

			// After recreation while the progress dialog was up, the main dialog stays hidden
			// behind it.
			if (_hideMainView)
			{
				Dialog.Hide();
			}

			// Re-registers the receiver that OnPause cleared, without starting the service again.
			if (_xactnetRegistrationRunning)
			{
				var factory = LordeVexRegisterService.Factory.CreateForRegisterNew();
				_xnServiceReceiver = new BroadcastReceiverDelegator(OnXactnetRegistrationFinished, true);
				Activity.RegisterReceiver(_xnServiceReceiver, BroadcastUtil.CreateServiceLiteralFilter(factory.Uri));
			}
		}

		public override void OnPause()
		{
			// Unregistered on every pause; the flags decide whether OnResume registers it again.
			BroadcastUtil.ClearReceiver(Activity, ref _xnServiceReceiver);

			// Save off the info
			SaveRegistrationProperties();

			base.OnPause();
		}

		private void LoadFields()
		{
			var registrationInfo = ModelManager.XactNetRegistrationModel.RegistrationInfo;

			_companyName.Text = registrationInfo.CompanyName;
			// An address is shown only when its street is non-empty.
			if (!string.IsNullOrEmpty(registrationInfo.AddressData.Street))
			{
				_addressViewer.SetAddressList(new[] { registrationInfo.AddressData });
			}

			// Voice is added before fax, and each is added only when its number is non-empty; with
			// neither, the viewer keeps its current list.
			var phoneList = new List<PhoneModel>();
			if (!string.IsNullOrEmpty(registrationInfo.PhoneData.Number))
				phoneList.Add(registrationInfo.PhoneData);
			if (!string.IsNullOrEmpty(registrationInfo.FaxData.Number))
				phoneList.Add(registrationInfo.FaxData);
			if (phoneList.Count > 0) _phoneViewer.SetPhoneList(phoneList, false);

			_emailRow.Text = registrationInfo.Email;
			// The confirmation is prefilled with the stored email, so unchanged data passes the
			// match check in IsDataValid.
			_confirmEmail.Text = registrationInfo.Email;
			_contact.Text = registrationInfo.Contact;
			_userName.Text = registrationInfo.UserName;
			_xactnetAddress.Text = registrationInfo.XactNetAddress;
		}

		private void ShowRegistrationProgressDialog()
		{
			// Setting _hideMainView keeps the dialog hidden across OnResume and saved state until
			// HideRegistrationProgressDialog clears it.
			Dialog.Hide();
			_hideMainView = true;
			var fragment = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, Shared.Res.RS.CONNECTING_TO_SERVER, 0, false);
			fragment.Show(FragmentManager, XactnetRegistrationProgressDialogTag);
		}

		private void HideRegistrationProgressDialog()
		{
			// The main dialog is not shown again here; both callers then remove this dialog in the
			// same UI-thread action.
			_hideMainView = false;
			var oldFragment = FragmentManager.FindFragmentByTag(XactnetRegistrationProgressDialogTag);
			if (oldFragment != null)
			{
				var ft = FragmentManager.BeginTransaction();
				ft.Remove(oldFragment);
				ft.Commit();
			}
		}

		private void OnXactnetRegistrationFinished(Intent resultIntent)
		{
			// Clearing the flag and the receiver makes the handling one-shot, so OnResume will not
			// register again.
			_xactnetRegistrationRunning = false;

			BroadcastUtil.ClearReceiver(Activity, ref _xnServiceReceiver);

			// A missing "Success" extra counts as failure.
			var success = resultIntent.GetBooleanExtra("Success", false);

			if (success)
			{
				// The progress dialog stays up on success; ProfileSyncFinishedHandler hides it
				// when the sync result arrives.
				StartGlobalDataSync();
				return;
			}

			Activity.RunOnUiThread(() =>
			{
				HideRegistrationProgressDialog();

				// A string-list extra wins: ["A","B"] gives "A\nB\n", with a trailing newline.
				// Otherwise the single-string extra is used, and if that is missing too, the
				// generic failure text.
				var message = resultIntent.GetStringArrayListExtra("ErrorMessage");
				string messageText = null;
				if (message == null)
				{
					messageText = resultIntent.GetStringExtra("ErrorMessage");
					if (messageText == null)
						messageText = Shared.Res.RS.REGISTRATION_FAILED;
				}
				else
				{
					foreach (var entry in message)
					{
						messageText = messageText + entry + "\n";
					}
				}

				var newFragment = XactMessageDialogFragment.CreateDismissing(Shared.Res.RS.REGISTRATION_ERROR, messageText, Shared.Res.RS.OK, null, null, null, true);

				// Removing this dialog and showing the error dialog happen in one transaction that
				// is added to the back stack.
				var ft = FragmentManager.BeginTransaction();
				ft.AddToBackStack(null);
				ft.Remove(this);
				newFragment.Show(ft, XactnetRegistrationResultDialogTag);
			});
		}

		private void StartGlobalDataSync()
		{
			// The flag is set even when a sync is already running, so that sync's result is
			// reported as this registration's outcome.
			_globalDataSyncRunning = true;

			// Do not run this if there is already one in progress!
			if (!_syncViewModel.SyncInProgress)
			    _syncViewModel.SyncGlobalProfile();
		}

		private void SaveRegistrationProperties()
		{
			// Writes into the shared registration model, the same object LoadFields reads.
			var data = ModelManager.XactNetRegistrationModel.RegistrationInfo;

			// Register Info
			data.CompanyName = _companyName.Text;
			if (_addressViewer.GetAddressList().Any())
				data.AddressData = _addressViewer.GetAddressList()[0];

			CapturePhoneProperties(data);

			data.Email = _emailRow.Text;
			data.Contact = _contact.Text;
			data.XactNetAddress = _xactnetAddress.Text.ToUpperInvariant();
			data.UserName = _userName.Text;
		}

		#region Validation

		private bool IsDataValid()
		{
			// Every check runs without stopping early, so all invalid fields show their errors at
			// once.
			bool isValid = true;
			if (string.IsNullOrEmpty(_companyName.Text))
			{
				_companyName.ShowError(Shared.Res.RS.THE_COMPANY_NAME_FIELD_CANNOT_BE_BLANK);
				isValid = false;
			}

			//--address
			if (!ValidateAddresses())
			{
				_addressViewer.ShowError(Shared.Res.RS.ENTER_ADDRESS);
				isValid = false;
			}

			var emailText = _emailRow.Text;
			if (string.IsNullOrEmpty(emailText))
			{
				_emailRow.ShowError(Shared.Res.RS.THE_EMAIL_FIELD_CANNOT_BE_BLANK);
				isValid = false;
			}

			if (string.CompareOrdinal(emailText, _confirmEmail.Text) != 0)
			{
				_confirmEmail.ShowError(Shared.Res.RS.EMAIL_FIELDS_DONOT_MATCH);
				isValid = false;
			}

			if (string.IsNullOrEmpty(_userName.Text))
			{
				_userName.ShowError(Shared.Res.RS.THE_USER_NAME_FIELD_CANNOT_BE_BLANK);
				isValid = false;
			}

			// ValidateXNAddress returns null when the text is acceptable and an error message
			// otherwise.
			var xnErrorMessage = Shared.Models.XactNetRegistrationModel.ValidateXNAddress(_xactnetAddress.Text);
			if (xnErrorMessage != null)
			{
				_xactnetAddress.ShowError(xnErrorMessage);
				isValid = false;
			}

			return isValid;
		}

		/// <summary>
		/// Only checks that at least one address exists; the address content is not inspected here.
		/// </summary>
		private bool ValidateAddresses()
		{
			var addressList = _addressViewer.GetAddressList();
			if (addressList != null && addressList.Any())
			{
				return true;
			}

			return false;
		}

		private bool IsAddressValid(AddressModel addrData)
		{
			// The message from IsValid is discarded; only the boolean is returned.
			string message;
			return addrData.IsValid(out message);
		}

		/// <summary>
		/// Read the Phone viewer and pull out the phone numbers as needed
		/// </summary>
		private void CapturePhoneProperties(RegistrationInfoDocWrapper data)
		{
			// Only the first two entries are read, and each is mapped by its type's index in
			// _phoneTypes; an unknown type is ignored, and with two entries of the same type the
			// second wins. For example, [fax, voice] sets FaxData from entry 0 and PhoneData from
			// entry 1.
			var haveValidPhoneNumber = false;
			var haveValidFaxNumber = false;

			var phoneList = _phoneViewer.GetPhoneList();
			if (phoneList != null && phoneList.Any())
			{
				var index = Array.IndexOf(_phoneTypes, phoneList[0].PhoneType);
				if (index == 0)
				{
					haveValidPhoneNumber = true;
					data.PhoneData = phoneList[0];
				}
				else if (index == 1)
				{
					haveValidFaxNumber = true;
					data.FaxData = phoneList[0];
				}
				if (phoneList.Count > 1)
				{
					index = Array.IndexOf(_phoneTypes, phoneList[1].PhoneType);
					if (index == 0)
					{
						haveValidPhoneNumber = true;
						data.PhoneData = phoneList[1];
					}
					else if (index == 1)
					{
						haveValidFaxNumber = true;
						data.FaxData = phoneList[1];
					}
				}
			}

			// A type with no entry is reset to an empty PhoneModel, so a removed number does not
			// survive in the model.
			if (!haveValidPhoneNumber)
				data.PhoneData = new PhoneModel();
			if (!haveValidFaxNumber)
				data.FaxData = new PhoneModel();
		}
		#endregion

		private void ProfileSyncFinishedHandler(SyncResult syncResult)
		{
			// Ignores sync results that this dialog did not start, and handles only the first one
			// after it did.
			if (!_globalDataSyncRunning)
				return;

			_globalDataSyncRunning = false;

			Activity.RunOnUiThread(() =>
			{
				HideRegistrationProgressDialog();

				// This dialog is removed in both cases; only the failure path adds the transaction
				// to the back stack.
				var ft = FragmentManager.BeginTransaction();
				ft.Remove(this);

				if (syncResult.Result == ProfileSyncTask.ProfileSyncResult.Success)
				{
					XactMessageDialogFragment.CreateDismissing(Shared.Res.RS.XNET_REGISTRATION_COMPLETE, Shared.Res.RS.REGISTRATION_WAS_SUCCESSFUL,
						Shared.Res.RS.OK, null, null, null, true).Show(ft, XactnetRegistrationResultDialogTag);

					// Refreshes the account screen's preferences if a fragment with that tag is
					// present; the null-conditional operators skip this otherwise.
					var fragment = Activity?.SupportFragmentManager?.FindFragmentByTag("Jalterel.UserSettings.MyAccountFragmentTag") as MyAccountFragment;
					fragment?.SetupPreferences();
				}
				else
				{
					// Uses the model's message for this failure code and falls back to the generic
					// text when it is empty.
					var message = SyncDataModel.GetMessageForFailureResult(syncResult.Result);
					if (string.IsNullOrEmpty(message))
					{
						message = Shared.Res.RS.REGISTRATION_FAILED;
					}
					var registrationErrorDialog = XactMessageDialogFragment.CreateDismissing(Shared.Res.RS.REGISTRATION_ERROR, message, Shared.Res.RS.OK, null, null, null, true);

					ft.AddToBackStack(null);
					registrationErrorDialog.Show(ft, XactnetRegistrationResultDialogTag);
				}
			});
		}

		private void ShowAddressEditorActivity(object view, int itemId, AddressModel model)
		{
			// Calls for any view other than the address viewer are ignored.
			if (view == _addressViewer)
			{
				var intent = new Intent(Activity, typeof(AddressEditorActivity));
				var bundle = AddressEditorFragment.GetBundle(
						itemId,
						_addressViewer.GetAvailableAddressTypes(model.AddressType),
						string.Empty,
						model,
						false,
						new List<AddressModel>());
				intent.PutExtra("com.fendanex.jalterel.AddressEditorActivity.Bundle", bundle);
				// The result returns through OnActivityResult under the same code 111.
				StartActivityForResult(intent, 111);
			}
		}

		private void ShowPhoneEditorDialog(int itemId, PhoneModel model)
		{
			// The editor receives the viewer's available types for this entry and the voice type
			// from _phoneTypes[0].
			var phoneData = PhoneEditDialogData.Create(model, _phoneViewer.GetAvailablePhoneTypes(model.PhoneType), _phoneTypes[0], false);
			var dialog = PhoneEditDialog.Create(PhoneViewerCallerId, itemId, phoneData);
			dialog.SetListener(this);
			DialogFragmentPresenter.Show(FragmentManager, dialog.UniqueStringId, dialog);
		}

		#region VelroFenViewerListener Members

		public void OnClick(XactViewer view)
		{
			if (view == _addressViewer)
			{
				// The country comes from the region format preference, and the address type is
				// left empty for the editor to fill.
				var emptyAddress = new AddressModel((Jalterel.Core.Project.CountryType)(int)Core.Sys.RegionLanguage.GetCountryType(Preferences.Instance.RegionFormat, Shared.Util.RegionUtil.IsGlobal));
				emptyAddress.AddressType = "";

				// -1 marks a new address; the id is handed back to _addressViewer.OnSave.
				ShowAddressEditorActivity(view, -1, emptyAddress);
			}
			else if (view == _phoneViewer)
			{
				// XactPhoneViewer.NewId marks a new phone entry.
				ShowPhoneEditorDialog(XactPhoneViewer.NewId, new PhoneModel());
			}
		}

		public void OnEntryClick(XactViewer view, XactTextViewWithOptions entry)
		{
			if (view == _addressViewer)
			{
				// Each viewer entry carries its model in the "Model" tag.
				var addressModel = (AddressModel)entry.GetTag("Model", null);
				var entryId = view.GetEntryId(entry);
				ShowAddressEditorActivity(view, entryId, addressModel);
			}
			else if (view == _phoneViewer)
			{
				var phoneModel = (PhoneModel)entry.GetTag("Model", null);
				var entryId = view.GetEntryId(entry);
				ShowPhoneEditorDialog(entryId, phoneModel);
			}
		}

		public void OnOptionClick(XactViewer view, XactTextViewWithOptions entry, int optionId)
		{
			if (view == _addressViewer)
			{
				// On the address viewer option 3 removes the entry and option 4 opens the editor;
				// on the phone viewer the same actions are options 1 and 2.
				if (optionId == 3)
				{
					_addressViewer.Remove(entry);
				}
				else if (optionId == 4)
				{
					OnEntryClick(view, entry);
				}
			}
			else if (view == _phoneViewer)
			{
				if (optionId == 1)
				{
					_phoneViewer.Remove(entry);
				}
				else if (optionId == 2)
				{
					OnEntryClick(view, entry);
				}
			}
		}

		#endregion

		#region IPhoneEditDialogListener Members

		public void OnSave(int callerId, int id, PhoneEditDialogData data, string originalPhoneType)
		{
			// Saves from dialogs with another caller id are ignored.
			if (callerId == PhoneViewerCallerId)
			{
				var phoneModel = data.CreatePhoneModel();
				_phoneViewer.OnSave(id, phoneModel);
			}
		}

		public void OnPrimarySelected(int callerId, int id, string phoneType)
		{
			// do nothing
		}

		#endregion
	}
}
