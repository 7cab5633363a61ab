/*
 * Edits one phone entry in a dialog with a type spinner, number and extension fields and a primary
 * checkbox. Create packs the caller id, data id and PhoneEditDialogData values into the fragment
 * arguments. Initialize finds the views, sets input filters and loads values from saved state or
 * from those arguments, and OnSaveInstanceState writes current values back under the same keys.
 * The positive button checks the entered values and passes them to the listener given to
 * SetListener. PhoneEditDialogData converts between the dialog's values and PhoneModel or
 * PhoneJSON.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Text;
using Android.Widget;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Dialogs;
using Shared;
using Shared.Res;
using Shared.Models;
namespace EldeRex.Contacts
{
	public class PhoneEditDialog : XactDialogFragment
	{
		public PhoneEditDialog() : base (Resource.Layout.phone_edit, RS.LBL_PHONE, RS.SAVE, RS.CANCEL) { }

		internal const string TagId = "PhoneEditorDialog";

		private const string Key_AvailablePhoneTypes = "AvailablePhoneTypes";
		private const string Key_CallerId = "CallerId";
		private const string Key_DataId = "DataId";
		private const string Key_DefaultPhoneType = "DefaultPhoneType";
		private const string Key_Number = "Number";
		private const string Key_Extension = "Extension";
		private const string Key_PhoneType = "PhoneType";
		private const string Key_IsPrimary = "IsPrimary";
		private const string Key_IsPrimaryOptionVisible = "IsPrimaryOptionVisible";

		private XactSpinner _typesSpinner;
		private XactEditText _numberEdit;
		private XactEditText _extEdit;
		private XactCheckBox _primaryRow;
		private IPhoneEditDialogListener _listener;
		private int _callerId;
		private int _dataId;
		private bool _isPrimaryOptionVisible;
		private String _defaultPhoneType;

		private Android.OS.Bundle _savedData = null;

		public static PhoneEditDialog Create(int callerId, int dataId, PhoneEditDialogData data)
		{
			var dlg = new PhoneEditDialog();
			var args = new Bundle();
			// Every value travels in the arguments bundle under the Key_ constants, and UpdateData
			// and OnSaveInstanceState read and write the same keys.
			BundleUtil.FromStringList(data.AvailablePhoneTypes, args, Key_AvailablePhoneTypes);
			args.PutInt(Key_CallerId, callerId);
			args.PutInt(Key_DataId, dataId);
			args.PutString(Key_DefaultPhoneType, data.DefaultPhoneType);
			args.PutString(Key_Number, data.Number);
			args.PutString(Key_Extension, data.Extension);
			args.PutString(Key_PhoneType, data.PhoneType);
			args.PutBoolean(Key_IsPrimary, data.IsPrimary);
			args.PutBoolean(Key_IsPrimaryOptionVisible, data.IsPrimaryOptionVisible);

			dlg.Arguments = args;
			dlg.UniqueStringId = TagId;
			return dlg;
		}

		public override void Initialize(Bundle savedInstanceState, Android.Views.View view)
		{
			_typesSpinner = view.FindViewById<XactSpinner>(Resource.Id.typesSpinner);
			var strTypes = BundleUtil.ToStringList(Arguments, Key_AvailablePhoneTypes);
			_typesSpinner.SetOptions(strTypes);
			_typesSpinner.HasHint = false;
			_typesSpinner.Title = RS.LBL_TYPE;

			_numberEdit = view.FindViewById<XactEditText>(Resource.Id.numberField);
			_numberEdit.Title = RS.LBL_PHONE_NUMBER;

			_extEdit = view.FindViewById<XactEditText>(Resource.Id.extField);
			_extEdit.Title = RS.LBL_EXT;
			_extEdit.InputFilters = new IInputFilter[]
			{
				new PhoneNumberInputFilter(_extEdit.EditText),
				new InputFilterLengthFilter(20)
			};
			

			_primaryRow = view.FindViewById<XactCheckBox>(Resource.Id.isPrimaryCheck);
			_primaryRow.Text = RS.LBL_FIELD_PRIMARY;

			// The number field uses the same filters as the extension field: the phone number
			// filter on the inner EditText plus a 20-character cap.
			_numberEdit.InputFilters = new IInputFilter[]
			{
				new PhoneNumberInputFilter(_numberEdit.EditText),
				new InputFilterLengthFilter(20)
			};

			// Both button handlers call Dismiss themselves. With these flags off, OnPositiveButton
			// can return on an empty number and leave the dialog open.
			DismissOnPositiveButton = false;
			DismissOnNegativeButton = false;

			// State saved in this instance, or restored into a recreated instance, wins over the
			// creation arguments, so user edits survive a view rebuild.
			if (_savedData != null)
			{
				UpdateData(_savedData);
			}
			else if (savedInstanceState != null)
			{
				UpdateData(savedInstanceState);
			}
			else
			{
				UpdateData(Arguments);
			}

			// This check must come after UpdateData, which sets _isPrimaryOptionVisible. The
			// checkbox row is hidden when that flag is false.
			if (!_isPrimaryOptionVisible)
			{
				_primaryRow.Visibility = Android.Views.ViewStates.Gone;
			}

			AdjustDialogWidth();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutString(Key_PhoneType, _typesSpinner.GetSelectedItem());
			outState.PutString(Key_DefaultPhoneType, _defaultPhoneType);
			outState.PutString(Key_Number, _numberEdit.Text);
			outState.PutString(Key_Extension, _extEdit.Text);
			outState.PutBoolean(Key_IsPrimary, _primaryRow.Checked);
			outState.PutInt(Key_CallerId, _callerId);
			outState.PutInt(Key_DataId, _dataId);
			outState.PutBoolean(Key_IsPrimaryOptionVisible, _isPrimaryOptionVisible);
			// The same bundle is kept so that a later Initialize on this instance restores the
			// values just written rather than the creation arguments.
			_savedData = outState;
		}

		private void UpdateData(Android.OS.Bundle bundle)
		{
			// An empty or missing type leaves the spinner's selection unchanged, but every other
			// value is overwritten. For a missing key, GetString gives null, GetInt gives 0 and
			// GetBoolean gives false.
			var phone = bundle.GetString(Key_PhoneType);
			if (!string.IsNullOrEmpty(phone))
			{
				_typesSpinner.SetSelection(phone);
			}
			_defaultPhoneType = bundle.GetString(Key_DefaultPhoneType);
			_numberEdit.Text = bundle.GetString(Key_Number);
			_extEdit.Text = bundle.GetString(Key_Extension);
			_primaryRow.Checked = bundle.GetBoolean(Key_IsPrimary);
			_callerId = bundle.GetInt(Key_CallerId);
			_dataId = bundle.GetInt(Key_DataId);
			_isPrimaryOptionVisible = bundle.GetBoolean(Key_IsPrimaryOptionVisible);
		}

		public void SetListener(IPhoneEditDialogListener listener)
		{
			_listener = listener;
		}

		public override void OnPositiveButton()
		{
			// Only the number is required. An empty number shows a toast and returns, so the
			// dialog stays open for correction.
			var data = GetDialogData();
			if (string.IsNullOrEmpty(data.Number))
			{
				EldeRex.AndroidShared.Utilities.UiDisplayUtil.MakeCenteredToast(Activity, RS.ENTER_PHONE, ToastLength.Long).Show();
				return;
			}
			if (_listener != null)
			{
				// The last argument is the phone type from the creation arguments. The listener
				// thus gets the type from before editing here, and the newly chosen type inside
				// data.
				_listener.OnSave(_callerId, _dataId, data, Arguments.GetString(Key_PhoneType));
				if (data.IsPrimary && _listener != null)
				{
					// The primary choice is reported separately after the save, with the newly
					// chosen type.
					_listener.OnPrimarySelected(_callerId, _dataId, data.PhoneType);	
				}
			}
			Dismiss();
		}

		public override void OnNegativeButton()
		{
			Dismiss();
		}

		/// <summary>
		/// Only the type, number, extension and primary flag are read back. Available types,
		/// default type and the visibility flag are left unset.
		/// </summary>
		private PhoneEditDialogData GetDialogData()
		{
			return new PhoneEditDialogData
			{
				PhoneType = _typesSpinner.GetSelectedItem(),
				Number = _numberEdit.Text,
				Extension = _extEdit.Text,
				IsPrimary = _primaryRow.Checked
			};
		}
	}
	/// <summary>
	/// Carries a phone's editable values plus the settings that shape the dialog. Create packs it
	/// into arguments, and OnSave receives it.
	/// </summary>
	public class PhoneEditDialogData
	{
		public List<string> AvailablePhoneTypes { get; set; }
		public String PhoneType { get; set; }
		public String DefaultPhoneType { get; set; }
		public String Number { get; set; }
		public String Extension { get; set; }
		public bool IsPrimary { get; set; }
		public bool IsPrimaryOptionVisible { get; set; }
		public static PhoneEditDialogData Create(PhoneModel model, List<string> availPhoneTypes, String defaultPhoneType, bool IsPrimaryOptionVisible)
		{
			return new PhoneEditDialogData
			{
				PhoneType = model.PhoneType,
				DefaultPhoneType = defaultPhoneType,
				AvailablePhoneTypes = availPhoneTypes,
				Number = model.Number,
				Extension = model.Extension,
				IsPrimary = model.IsPrimary,
				IsPrimaryOptionVisible = IsPrimaryOptionVisible
			};
		}
		public static PhoneEditDialogData Create(PhoneJSON phone, List<string> availPhoneTypes, String defaultPhoneType, bool isPrimaryOptionVisible)
		{
			// A JSON phone is first turned into a PhoneModel, so both Create overloads build the
			// data the same way.
			var phoneData = new PhoneModel();
			phoneData.FromPhoneJSON(phone);
			return Create(phoneData, availPhoneTypes, defaultPhoneType, isPrimaryOptionVisible);
		}
		public PhoneModel CreatePhoneModel()
		{
			// AvailablePhoneTypes, DefaultPhoneType and IsPrimaryOptionVisible are dialog settings
			// and are not carried into the model.
			return new PhoneModel
			{
				PhoneType = PhoneType,
				Number = Number,
				Extension = Extension,
				IsPrimary = IsPrimary
			};
		}
		public PhoneJSON CreatePhoneJson()
		{
			return CreatePhoneModel().CreatePhoneJSON();
		}
	}
}
