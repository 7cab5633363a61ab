/*
 * View model behind a phone-entry control. It keeps a working copy of a contact's phone documents,
 * shows one selected phone type at a time and writes edits back. Initialize supplies the
 * documents, starting type, lists and state, and InitForm then loads phone types asynchronously,
 * builds PhoneItems, picks a starting type and refreshes the "same as" controls. Changes to the
 * number, extension or primary flag go through PhoneNumberChanged or SaveInformation into
 * SaveFieldsToLocalDoc, which edits _contMeths and copies it into _origContMeths once it is marked
 * changed. The _initializing, _loadingValues and _doSave flags stop saving while fields are being
 * filled from stored data, and property changes are reported by name through PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.Contact.Model {
	public class PhoneControlModel : IModel {
	    /// <summary>
	    /// Signature of the property-change callback, which receives only the property name.
	    /// </summary>
	    internal delegate void OnPropertyChangedDelegate(string propertyName);

		private bool _allowErrorsIcons;
		private bool _phoneErrorVisible;
		/// <summary>
		/// _doSave gates the save in the PrimaryChecked setter. _loadingValues makes
		/// SaveFieldsToLocalDoc return early while a stored phone is copied into the fields.
		/// _initializing stops SaveInformation and PhoneNumberChanged during construction and list
		/// loading. _checkingReqInput blocks a second required-input check until UpdateFields
		/// clears it.
		/// </summary>
		private bool _doSave = true, _loadingValues, _initializing, _checkingReqInput;

		/// <summary>
		/// _origContMeths is the document handed in from outside, and _contMeths is the copy that
		/// edits go to. The copy is written back with Assign whenever its XMLChanged flag is set.
		/// </summary>
		private Ixrerio.Data.Contact.ContactMethodsDoc _origContMeths;
		internal Ixrerio.Data.Contact.ContactMethodsDoc _contMeths;
		internal List<string> _matchTypes;
		private ILists _lists;
		internal bool _disabled;
		/// <summary>
		/// The phone this one mirrors in "same as" mode. While it is set, the phone, extension and
		/// primary fields report disabled.
		/// </summary>
		private PhoneDoc _matchingPhone;
        
        /// <summary>
        /// Stored, not display, type name of the phone being edited; SaveFieldsToLocalDoc updates
        /// it on every save.
        /// </summary>
        [NotNull]private string _realType = string.Empty;

        internal delegate void DelegateShowValidateWarning(bool addCustomTypeError, string type);

        public event EventHandler PhoneChanged;
        public event EventHandler PhoneFieldLeave;

		internal OnPropertyChangedDelegate PropertyChanged { get; set; }

		private void OnChange(string propName) {
			if(PropertyChanged != null) {
				PropertyChanged(propName);
			}
		}

		/// <summary>
		/// Set by the host. It takes rule names and a callback that receives violations, and
		/// CheckReqInput passes Rules and UpdateFields to it.
		/// </summary>
		public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

		private PhoneFormats _format;
		private ObservableCollection<PhoneItem> _phoneItems;
		private PhoneItem _selectedPhone;
		[CanBeNull]
		internal PhoneItem SelectedPhone {
			get {
				if(_selectedPhone == null) {
					_selectedPhone = new PhoneItem(string.Empty, string.Empty);
				}
				return _selectedPhone;
			}
			set {
				if(_selectedPhone != value) {
					_selectedPhone = value;
					PhoneTypeChanged();
					OnChange("SelectedPhone");
				}
			}
		}
		/// <summary>
		/// Type list from the lists service. OnGetPhoneTypeComplete fills it on the first load
		/// only, and Refresh clears it so the next load stores a fresh list.
		/// </summary>
		private ObservableCollection<string> PhoneTypes;

		[NotNull]
		internal ObservableCollection<PhoneItem> PhoneItems {
			get { return _phoneItems; }
			set {
				_phoneItems = value;
				OnChange("PhoneItems");
			}
		}

		private bool _typeDropDownOpen;
		internal bool TypeDropDownOpen {
			get { return _typeDropDownOpen; }
			set {
				_typeDropDownOpen = value;
				OnChange("TypeDropDownOpen");
			}
		}


		private bool _primaryChecked;
		internal bool PrimaryChecked {
			get { return _primaryChecked; }
			set {
				_primaryChecked = value;
				OnChange("PrimaryChecked");
				// User edits save at once. PhoneTypeChanged turns _doSave off so that loading a
				// stored phone's primary flag is not written straight back.
				if(_doSave) {
					SaveInformation();
				}
			}
		}

		private bool _primaryEnabled = true;
		internal bool PrimaryEnabled {
			// The effective state combines the stored flag with "same as" mode, so a matched phone
			// cannot be edited directly. PhoneEnabled and ExtensionEnabled follow the same
			// pattern.
			get { return _primaryEnabled && MatchingPhone == null; }
			set {
				_primaryEnabled = value;
				OnChange("PrimaryEnabled");
			}
		}

		private bool _phoneEnabled = true;
		internal bool PhoneEnabled {
			get { return _phoneEnabled && MatchingPhone == null; }
			set {
				_phoneEnabled = value;
				OnChange("PhoneEnabled");
			}
		}

	    internal PhoneDoc MatchingPhone {
			get {
				return _matchingPhone;
			}
			set {
				// Raises every derived property whose getter reads MatchingPhone, so bound
				// controls re-evaluate them.
				_matchingPhone = value;
				OnChange("ExtensionEnabled");
				OnChange("PhoneEnabled");
				OnChange("PrimaryEnabled");
				OnChange("SameAsChkText");
			}
		}

		private bool _extensionEnabled = true;
		internal bool ExtensionEnabled {
			get { return _extensionEnabled && MatchingPhone == null; }
			set {
				_extensionEnabled = value;
				OnChange("ExtensionEnabled");
			}
		}

		private string _extensionText;
		[NotNull]
		internal string ExtensionText {
			get {
				// Null is stored as empty. The value returned is trimmed at both ends, while
				// PhoneUnmaskedText trims only its end.
				_extensionText = _extensionText ?? string.Empty;
				return _extensionText.Trim();
			}
			set {
				_extensionText = value;
				// An extension change takes the same path as a number change, which refreshes the
				// displayed number and saves.
				InputExtensionTextChanged();
				OnChange("ExtensionText");
			}
		}
		
		private bool _sameAsVisible = true;
		public bool SameAsVisible {
			get {
				return _sameAsVisible;
			}
			set {
				_sameAsVisible = value;
				OnChange("SameAsVisible");
			}
		}

		private string _sameAsText = RS.CONTACT_SAME_AS_;
		[NotNull]
		internal string SameAsText {
			get {
				return _sameAsText;
			}
			set {
				_sameAsText = value;
				OnChange("SameAsText");
			}
		}

		private bool _primaryVisible = true;
		internal bool PrimaryVisible {
			get {
				return _primaryVisible;
			}
			set {
				_primaryVisible = value;
				OnChange("PrimaryVisible");
			}
		}

		private bool _sameAsChkVisible;
		public bool SameAsChkVisible {
			get {
				return _sameAsChkVisible; 
			}
			set {
				_sameAsChkVisible = value;
				OnChange("SameAsChkVisible");
			}
		}


		[NotNull]
		public string SameAsChkText {
			get {
				if(MatchingPhone != null) {
					return RS.CONTACT_SAME_AS(MatchingPhone.Type);
				}
				return RS.CONTACT_SAME_AS_;	
			}
		}

		private bool _sameAsChecked;
		public bool SameAsChecked {
			get { return _sameAsChecked; }
			set {
				// Only a switch from checked to unchecked breaks the match. Checking just raises
				// the change, because matching is done in HandleSameAsClickReturn. UnmatchPhone
				// sees the field already false, so it takes its clearing branch.
				if(_sameAsChecked != value) {
					_sameAsChecked = value;
					if(!_sameAsChecked) {
						UnmatchPhone();
					}
				}
				OnChange("SameAsChecked");
			}

		}

        public bool ShowErrors { get; set; }

		internal bool AllowErrorsIcons { get { return _allowErrorsIcons; } }

		[NotNull]
		internal IXm8State Xm8State { get; set; }

		private string _phoneUnmaskedText;

		[NotNull]
		public MaskType PhoneMaskType { get { return _format != PhoneFormats.NorthAmerica ? MaskType.PhoneNumberFreeForm : MaskType.PhoneNumber; } }

		[NotNull]
		internal string PhoneUnmaskedText {
			get {
				_phoneUnmaskedText = _phoneUnmaskedText ?? string.Empty;
				return _phoneUnmaskedText.TrimEnd();
			}
			set {
				_phoneUnmaskedText = value;
				// The field is set before PhoneNumberChanged runs, so the formatting and the save
				// read the new value.
				PhoneNumberChanged();
				OnChange("PhoneUnmaskedText");
			}
		}

		internal bool NeedPrimaryCheck { get; set; }
		internal bool DefPrimary { get; set; }
		internal bool ReadOnly { get; set; }
		internal bool Assignment { get; set; }

		[NotNull]
		[Browsable(false)]
		public ContactMethodsDoc ContactMethods {
			get { return _origContMeths; }
			set {
				_origContMeths = value ;
				// This setter and the CurContactMethods setter both store the original and a fresh
				// copy. They differ in their getters: this one returns the original, and
				// CurContactMethods returns the working copy.
				_contMeths = value != null ? new ContactMethodsDoc(value) : null;
			}
		}

		[Browsable(false)]
		[NotNull]
		internal List<string> MatchTypes {
			get { return _matchTypes; }
			set {
				_matchTypes = value;
			}
		}


		[NotNull]
		internal string Type {
			get { return _realType; }
			set {
				_realType = value;
			}
		}

		[Browsable(false)]
		[NotNull]
		internal ILists CoreTableLists {
			get { return _lists; }
			set {
				_lists = value;
			}
		}
		
		[Browsable(false)]
        [NotNull]
		internal PhoneFormats Format {
			get { return _format; }
			set {
				_format = value;
				OnChange("PhoneMaskType");
			}
		}

		[NotNull]
		internal ContactMethodsDoc CurContactMethods {
			get { return _contMeths; }
			set {
				_origContMeths = value;
				_contMeths = value != null ? new ContactMethodsDoc(value) : null;
			}
		}

		[NotNull]
		internal ContactSmartListModel SameAsModel { get; set; }
	    public ContactBaseDoc UpdatedContMeths;

		public bool PhoneErrorVisible { 
			get {
				return _phoneErrorVisible;
			}
			set {
				// While error icons are not allowed, only false is accepted, so the icon can be
				// hidden but never shown.
				if(_allowErrorsIcons || !value) {
					_phoneErrorVisible = value;
					OnChange("PhoneErrorVisible");
				}
			}
		}

		/// <summary>
		/// Runs with _initializing on, so ShowErrorIcons(false, false) only switches icons off and
		/// hides the error.
		/// </summary>
		public PhoneControlModel() {
			_initializing = true;
			ShowErrorIcons(false, false);
			
			_initializing = false;
	
		}

		public void Initialize(ContactBaseDoc contMethsOriginDoc, [NotNull] ContactMethodsDoc contMeths, [NotNull] string realType, [NotNull] ILists coreLists, [NotNull] IXm8State xm8State) {
			// The item list is created here, and OnGetPhoneTypeComplete clears it. Initialize
			// therefore has to run before InitForm or Refresh.
			_phoneItems = new ObservableCollection<PhoneItem>();
			ContactMethods = contMeths;
			Type = realType;
			CoreTableLists = coreLists;
			Xm8State = xm8State;
		    UpdatedContMeths = contMethsOriginDoc;
		}

		internal void SetReadOnly(bool readOnly, bool resetAsgnFlag) {
			ReadOnly = readOnly;
			if(resetAsgnFlag) {
				Assignment = false;
			}
			SetControlsReadOnly(ReadOnly, false);
			UpdateSameAsButton();
			DisableFieldsIfAssignment();
		}

		/// <summary>
		/// Sets the extension, phone and primary flags to the inverse of readOnly, whichever branch
		/// runs. Their getters still report disabled while a matching phone is set.
		/// </summary>
		private void SetControlsReadOnly(bool readOnly, bool setEnabled) {
			if (!setEnabled) {
                ExtensionEnabled = !readOnly;
                if (!readOnly) {
                    ExtensionEnabled = true;
                }
			    PhoneEnabled = !readOnly;
			    PrimaryEnabled = !readOnly;
                return;
			} 
		    ExtensionEnabled = !readOnly;
		    PhoneEnabled = !readOnly;
		    PrimaryEnabled = !readOnly;

		}

		public void InitForm() {
			// PhoneTypeChanged calls Clear on this list, so it must exist before any selection
			// change.
			_matchTypes = new List<string>();

			// The callback may run later. _initializing is raised inside it so that choosing the
			// starting phone and refreshing the controls do not save. Validation and the
			// required-input check run only when error icons are allowed.
			CoreTableLists.GetFilteredItemsAsync(ListsType.PhoneType, delegate(ObservableCollection<string> phoneTypes) {
				_initializing = true;
				if(phoneTypes != null) {
					OnGetPhoneTypeComplete(phoneTypes);
				}

			    FillAddressAndTypeSelect();

			    UpdateSameAsButton();

				if(AllowErrorsIcons) {
					ValidateFields(false);
                    CheckReqInput();
				}

				_initializing = false;
			});
		}

		/// <summary>
		/// Prefers the phone flagged primary. Otherwise it returns the first phone with a non-empty
		/// number, and false if there is none. For example, Home with "" and Cell with "5551234",
		/// with no primary, yields Cell.
		/// </summary>
		private bool GetPrimaryPhone([NotNull] out PhoneDoc phone) {
			if(_contMeths.GetPrimaryPhone(out phone)) {
				return true;
			}
			if(_contMeths.GetFirstPhone(out phone)) {
				do {
					if(phone.PhoneUnformatted.Length > 0) {
						return true;
					}
				} while(_contMeths.GetNextPhone(ref phone));
			}
			return false;
		}

		private void FillAddressAndTypeSelect() {
			PhoneDoc phone;
			// With DefPrimary set and a phone found, that phone's type is shown. Otherwise the
			// type passed to Initialize is shown.
			if(DefPrimary && GetPrimaryPhone(out phone)) {
				SetSelectedPhone(PhoneTypeDescToDisplay(phone.Type));
			} else {
				SetSelectedPhone(PhoneTypeDescToDisplay(_realType));
			}
		}

	    internal void SetSelectedPhone([NotNull] string displayType) {
			// An empty type falls back to the GetPrimaryPhone result. If no item's display type
			// matches, the selection becomes null, and the getter then supplies an empty item.
			if(string.IsNullOrEmpty(displayType)) {
				PhoneDoc phone;
				GetPrimaryPhone(out phone);
			    displayType = phone.Type;
			} 
			foreach(PhoneItem phoneItem in PhoneItems) {
				if(phoneItem.PhoneType.Equals(displayType)) {
					SelectedPhone = phoneItem;
					return;
				}
			}
			SelectedPhone = null;
	    }

		/// <summary>
		/// Returns whether the selected phone's number or extension changed. The copy-back to the
		/// original happens whenever the working copy is marked changed, even when the result is
		/// false.
		/// </summary>
		public bool SaveInformation() {
			bool wasChanged = false;
			if(!_initializing) {
				if(_selectedPhone != null && !string.IsNullOrEmpty(_selectedPhone.PhoneType)) {
					wasChanged = SaveFieldsToLocalDoc(PhoneTypeDescFromDisplay(_selectedPhone.PhoneType));
				}
				if(_contMeths != null && _contMeths.XMLChanged) {
					_origContMeths.Assign(_contMeths);
				}
			}
			return wasChanged;
		}
		
		internal bool UpdateEmailAddress() {
			// Copies the original's email address into the working copy when they differ, the
			// opposite direction to saving, and returns true if it did.
			if(_contMeths != null && _contMeths.Email.Address != _origContMeths.Email.Address) {
				_contMeths.Email.Address = _origContMeths.Email.Address;
				return true;
			}
			return false;
		}

		[NotNull]
		internal string PhoneTypeDescToDisplay([NotNull] string type) {
			// Without a state object, the type text passes through unchanged in both directions.
			if(Xm8State == null) {
				return type;
			}
			return Xm8State.Translator.PhoneTypeDescToDisplay(type);
		}

		[NotNull]
		internal string PhoneTypeDescFromDisplay([NotNull] string type) {
			if(Xm8State == null) {
				return type;
			}
			return Xm8State.Translator.PhoneTypeDescFromDisplay(type);
		}
		
		/// <summary>
		/// Writes number, extension, same-as link and primary flag into the working-copy phone of
		/// realType. If no such phone exists, it creates one, with the format chosen by whether
		/// international phone format is available. Blank types and loading passes save nothing.
		/// </summary>
		internal bool SaveFieldsToLocalDoc([NotNull] string realType) {
			if(_loadingValues || realType.Trim().Length == 0) {
				return false;
			}
			_realType = realType;
			bool wasChange = false;
			PhoneDoc newPhone;
			PhoneDoc copyOldPhone = null;
			if(_contMeths.GetPhone(realType, out newPhone)) {
				// The copy only marks that the phone already existed. Its earlier changed flag is
				// kept in wasChange and then reset, so XMLChanged below reflects this edit alone.
				copyOldPhone = new PhoneDoc(newPhone);
				wasChange = newPhone.XMLChanged;
				newPhone.ResetXMLChanged();
			} else {
				newPhone = new PhoneDoc {Format = Xm8State.IsAvailable(AvailableEnum.PHONE_FORMAT_INTL) ? PhoneFormats.FreeForm : PhoneFormats.NorthAmerica};
				newPhone.Type = realType;
			}

			newPhone.PhoneUnformatted = PhoneUnmaskedText ?? string.Empty;
			newPhone.Extension = ExtensionText;

			// Captured after only number and extension are assigned, so the result reports changes
			// to those two fields.
			bool doSave = newPhone.XMLChanged;
			newPhone.SameAsType = MatchingPhone != null ? MatchingPhone.Type : "";

			PhoneDoc primPhone;
			// When this phone is checked as primary, the phone currently holding the flag keeps it
			// only if it is this same type.
			if(PrimaryChecked && _contMeths.GetPrimaryPhone(out primPhone)) {
				primPhone.Primary = primPhone.Type == realType;
			}
			newPhone.Primary = PrimaryChecked;

			if(copyOldPhone == null) {
				_contMeths.AddPhone(newPhone);
			} else if(wasChange) {
				newPhone.XMLChanged = true;
			}
			// Refreshes the phones that mirror this type, then drops empty phones and copies the
			// result back.
			UpdateDependentPhoneDocs(newPhone.Type);
			RemoveEmptyContactEntries();
			return doSave;
		}

		/// <summary>
		/// The result and the error icon both come from ValidateCurrentPhone.
		/// </summary>
		public bool ValidateFields(bool showMessage) {
			if(!ValidateCurrentPhone()) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Discards unsaved edits by copying the original back over the working copy, then rebuilds
		/// items and fields with _initializing set. Nulling PhoneTypes lets the reload store the
		/// new list.
		/// </summary>
		internal void Refresh(bool useLastSelected) {
			if(PhoneTypes != null) {
				PhoneTypes.Clear();
				PhoneTypes = null;
			}
			if(CoreTableLists != null) {
				CoreTableLists.GetFilteredItemsAsync(ListsType.PhoneType, delegate(ObservableCollection<string> phoneTypes) {
					_contMeths.Assign(_origContMeths);
	
					_initializing = true;
					OnGetPhoneTypeComplete(phoneTypes);
					FillAddressAndTypeSelect();
					FillFieldsFromSelectedType();
		
					UpdateSameAsButton();
	
					_initializing = false;
				});
			}
		}

		/// <summary>
		/// Walks the original document's phones, selecting and validating each one, and returns
		/// true at the first invalid one. If all pass, it reselects the primary phone and returns
		/// false. The selected item is a new PhoneItem, not one from PhoneItems.
		/// </summary>
		public bool ShowErroneousPhone() {
			if(ContactMethods != null) {
				PhoneDoc phone;
				if(ContactMethods.GetFirstPhone(out phone)) {
					do {
						if(phone != null) {
							SelectedPhone = new PhoneItem(PhoneTypeDescToDisplay(phone.Type),
							                              PhoneFormatting.FormatPhone(phone.PhoneUnformatted, phone.Extension, RS.CONTACT_EXT_, true, phone.Format));
							// Loads the chosen phone into the fields so that ValidateFields checks
							// that phone's number.
							PhoneTypeChanged();
							if(!ValidateFields(false)) {
								return true;
							}
						}
					} while(ContactMethods.GetNextPhone(ref phone));
				}

				if(ContactMethods.GetPrimaryPhone(out phone)) {
					SelectedPhone = new PhoneItem(PhoneTypeDescToDisplay(phone.Type),
					                              PhoneFormatting.FormatPhone(phone.PhoneUnformatted, phone.Extension, RS.CONTACT_EXT_, true, phone.Format));
					PhoneTypeChanged();
				}
			}
			return false;
		}
		
		public void RemoveEmptyContactEntries() {
			_contMeths.RemoveEmptyPhones();
			if(_contMeths.XMLChanged && _contMeths != null) {
				_origContMeths.Assign(_contMeths);
			}
		}

		/// <summary>
		/// Only allow together with checkForErrorsNow validates and lets validation set the icon.
		/// Every other combination hides it.
		/// </summary>
		public void ShowErrorIcons(bool allow, bool checkForErrorsNow) {
			_allowErrorsIcons = allow;
			if(_allowErrorsIcons) {
				if(checkForErrorsNow) {
					ValidateFields(false);
					return;
				}
			}
			PhoneErrorVisible = false;
		}

		/// <summary>
		/// Saves the current phone unless the current type is the custom-type entry. It then
		/// selects an existing item with the same display text, or adds a new blank item and clears
		/// the fields through their normal setters.
		/// </summary>
		internal void SaveNewType([NotNull] string newTypeText) {
			string oldType = GetTypeFromSelectedField();
			if(string.Compare(oldType, RS.CONTACT_TYPE_CUSTOM) != 0) {
				SaveInformation();
			}

			if(PhoneItems != null && PhoneItems.Any(phoneItem => phoneItem.PhoneType.Equals(newTypeText))) {
				SetSelectedPhone(newTypeText);
				return;
			} else {
				var newItem = new PhoneItem(newTypeText, "");
				if(PhoneItems != null) {
					PhoneItems.Add(newItem);
				}
				SelectedPhone = newItem;

				PhoneUnmaskedText = string.Empty;
				PrimaryChecked = false;
				ExtensionText = string.Empty;
			}
			UpdateSameAsButton();
		}

		#region - FillAddressAndTypeSelect

		private void PhoneTypeChanged() {
            //this prevents the phone info in memory from being overwritten when loading existing contact information
            //this was causing the matchTypes not to get populated because they would get forgotten and overwritten
			_doSave = false;
			// Clears the field directly, bypassing the MatchingPhone setter, so no change events
			// fire here. FillFieldsFromPhone sets it again if the stored phone has a same-as type.
			_matchingPhone = null;
			FillFieldsFromSelectedType();
			_matchTypes.Clear();
			if(_disabled) {
				EnablePhoneFields();
			}
			DisableFieldsIfAssignment();
			_doSave = true;
		}

		internal void FillPhoneTypeComboBox() {
			if(PhoneTypes != null) {
				OnGetPhoneTypeComplete(PhoneTypes);
			}
		}

		internal void FillFieldsFromSelectedType() {
			// A type that translates to blank disables the fields and stops. Otherwise the stored
			// phone of that type is loaded, or the fields are blanked for a new one.
			if (_selectedPhone != null && _selectedPhone.PhoneType != null) {
				string type = PhoneTypeDescFromDisplay(_selectedPhone.PhoneType);
                if (type.Trim().Length == 0) {
                    DisablePhoneFields();
                    return;
                }

			    PrimaryVisible = true;
				PhoneDoc phone;
				if(_contMeths.GetPhone(type, out phone)) {
					FillFieldsFromPhone(phone);
				} else {
					MatchingPhone = null;
					// For a type with no stored phone, the format switches to free-form only when
					// this availability flag is set; otherwise the previous format stays.
					if(Xm8State.IsAvailable(AvailableEnum.ADDR_ALT_FORMAT_INTL)) {
						Format = PhoneFormats.FreeForm;
					}
					PhoneUnmaskedText = string.Empty;
					ExtensionText = string.Empty;
					PrimaryChecked = false;
				}
			}
		}

		/// <summary>
		/// is called after saving information to handle any references to the doc
		/// </summary>
		private void UpdateDependentPhoneDocs([NotNull] string type) {
			// Each other phone whose SameAsType is this type gets a fresh copy of the source phone
			// under its own type, with primary off, and its list item's displayed number is
			// refreshed. For example, Cell linked to Home gets Home's number after Home is saved.
			PhoneDoc phone;
			var phoneDocs = new ObservableCollection<PhoneDoc>();

			_contMeths.GetFirstPhone(out phone);
			if(phone == null) {
				return;
			}
			do {
				if(!phone.Type.Equals(type) && phone.SameAsType.Equals(type)) {
					PhoneDoc matchingPhone;
					_contMeths.GetPhone(type, out matchingPhone);
					if(matchingPhone != null) {
						var newPhone = new PhoneDoc(matchingPhone) {
							Primary = false,
						};
						newPhone.Type = phone.Type;
						newPhone.SameAsType = type;
						phoneDocs.Add(newPhone);
						foreach(PhoneItem phoneItem in PhoneItems) {
							if(phoneItem.PhoneType.Equals(newPhone.Type)) {
								if(!string.IsNullOrEmpty(PhoneUnmaskedText)) {
									phoneItem.PhoneNumber = PhoneFormatting.FormatPhone(newPhone.Phone, newPhone.Extension, RS.CONTACT_EXT_, true, newPhone.Format);
								} else {
									phoneItem.PhoneNumber = "";
								}
							}
						}
					}
				}

			} while(_contMeths.GetNextPhone(ref phone));

			// Copies are added after the walk, so the phone list does not change while it is being
			// iterated.
			foreach(PhoneDoc newPhone in phoneDocs) {
				if(newPhone != null) {
					_contMeths.AddPhone(newPhone);
				}
			}
			RemoveEmptyContactEntries();
		}

		internal void FillFieldsFromPhone([NotNull] PhoneDoc phone) {
			// Suppresses the saves that the setters below would trigger. MatchingPhone is set only
			// when the same-as type resolves to a stored phone.
			_loadingValues = true;
			PhoneDoc matchingPhone;
			if(_contMeths.GetPhone(phone.SameAsType, out matchingPhone)) {
				MatchingPhone = matchingPhone;

			}
            
			Format = phone.Format;
			PrimaryChecked = phone.Primary;
			PhoneUnmaskedText = phone.PhoneUnformatted;
			ExtensionText = phone.Extension.Trim();

			UpdateSameAsButton();
			_loadingValues = false;
		}

		#endregion

		#region - DisablePhoneFields

		/// <summary>
		/// Blanks the fields and hides the same-as button, and disables the inputs unless the
		/// control is already read-only. _disabled makes the next PhoneTypeChanged re-enable them.
		/// </summary>
		internal void DisablePhoneFields() {
			_disabled = true;
			PhoneUnmaskedText = string.Empty;
			ExtensionText = string.Empty;
			PrimaryChecked = false;
			SameAsVisible = false;
			if(!ReadOnly) {
				SetControlsReadOnly(true, true);
			}
		}

		#endregion

		#region - EnablePhoneFields

		internal void EnablePhoneFields() {
			_disabled = false;
			SetControlsReadOnly(false, true);
			UpdateSameAsButton();
		}

		#endregion

		#region -SameAs...

        private void UpdateSameAsButton() {
			// The button is shown only when fields are enabled, the phone is not Home or Business
			// under assignment, and at least one other non-empty, unlinked phone exists. When
			// exactly one candidate exists, the label names its display type; otherwise it uses
			// the generic text.
			bool showSameAsButton = !_disabled && !ReadOnly;
			string curDescType = GetTypeFromSelectedField();
			
			if(showSameAsButton) {
				showSameAsButton = !Assignment || (curDescType != "Home" && curDescType != "Business");
			}

			if(showSameAsButton) {
				int numDiff = NumOtherDifferentPhones(curDescType);
				showSameAsButton = numDiff != 0;
				if(showSameAsButton && numDiff == 1) {
					PhoneDoc firstPhone = GetFirstDifferentPhone(curDescType);
					if(firstPhone != null) {
						showSameAsButton = firstPhone.Type != curDescType;
					}
				}
			}

			if(showSameAsButton) {
				if(OneOtherPhone(out curDescType)) {
					if(Xm8State != null && Xm8State.Translator != null) {
						SameAsText = RS.CONTACT_SAME_AS(Xm8State.Translator.PhoneTypeDescToDisplay(curDescType));
					}
				} else {
					SameAsText = RS.CONTACT_SAME_AS_;
				}
			}
			SameAsVisible = showSameAsButton && MatchingPhone == null;
            // Checkbox visibility and SameAsChecked both follow whether a match exists. Setting
            // SameAsChecked to false here can call UnmatchPhone, which saves.
            SameAsChkVisible = SameAsChecked = MatchingPhone != null;
		}

		private PhoneDoc GetFirstDifferentPhone(string type) {
			PhoneDoc phone = null;
			if(_contMeths != null) {
				_contMeths.GetFirstPhone(out phone);
				do {
					if(phone.Type != type && phone.SameAsType != type) {
						break;
					}
				} while(_contMeths.GetNextPhone(ref phone));
			}
			return phone;
		}

		/// <summary>
		/// Counts other-type phones that have a number and no same-as link, and returns true only
		/// for exactly one, exiting at the second. With current Home, Cell "555" and Work "", it
		/// returns true with type Cell. The type can be filled even when the result is false.
		/// </summary>
		internal bool OneOtherPhone([NotNull] out string type) {
			string curDescType = GetTypeFromSelectedField();
			type = string.Empty;
			PhoneDoc phoneDoc;
			int num = 0;
			if(_contMeths.GetFirstPhone(out phoneDoc)) {
				do {
					if(phoneDoc.Type != curDescType) {
						if(!phoneDoc.IsPhoneEmpty() && string.IsNullOrEmpty(phoneDoc.SameAsType)) {
							type = phoneDoc.Type;
							++num;
						}
						if(num > 1) {
							return false;
						}
					}
				} while(_contMeths.GetNextPhone(ref phoneDoc));
			}

			return num == 1;
		}

		/// <summary>
		/// Same filter as OneOtherPhone, but it counts all matches without stopping early.
		/// </summary>
		internal int NumOtherDifferentPhones([NotNull]string type) {
			int result = 0;
			PhoneDoc phone;
			if(_contMeths != null && _contMeths.GetFirstPhone(out phone)) {
				do {
					if(phone.Type != type && !phone.IsPhoneEmpty() && string.IsNullOrEmpty(phone.SameAsType)) {
						++result;
					}
				} while(_contMeths.GetNextPhone(ref phone));
			}
			return result;
		}

		#endregion

		#region - Others

		[NotNull]
		internal string GetTypeFromSelectedField() {
			// Reads through the getter, so an empty item is created when none is selected.
			return PhoneTypeDescFromDisplay(SelectedPhone.PhoneType);
		}

		private bool ValidateCurrentPhone() {
			bool phoneIsValid = PhoneFormatting.ValidatePhone(Format, PhoneUnmaskedText);
			PhoneErrorVisible = !phoneIsValid;
			return phoneIsValid;
		}

        internal void PhoneNumberChanged() {
			// Skipped during initialization. The displayed number is formatted with the format of
			// the first phone in the working copy; with no phones, the number and extension are
			// joined as plain text. It then raises PhoneChanged, revalidates if icons are allowed,
			// refreshes same-as and saves.
			if(!_initializing && _selectedPhone != null) {
				if(!string.IsNullOrEmpty(PhoneUnmaskedText)) {
                    PhoneDoc phone = null;
                    if (_contMeths != null) {
                        _contMeths.GetFirstPhone(out phone);
                    }
                    if (phone != null) {
                        _selectedPhone.PhoneNumber = PhoneFormatting.FormatPhone(PhoneUnmaskedText, ExtensionText ?? "", RS.CONTACT_EXT_, true, phone.Format);
			    } else {
                        _selectedPhone.PhoneNumber = PhoneUnmaskedText + " Ext. " + ExtensionText;	    
                    }
                } else {
					_selectedPhone.PhoneNumber = "";
				}
				if(PhoneChanged != null) {
					PhoneChanged(this, EventArgs.Empty);
				}
				if(_allowErrorsIcons) {
					ValidateCurrentPhone();
				}
				UpdateSameAsButton();
				SaveInformation();
			}
		}


		internal void InputExtensionTextChanged() {
            PhoneNumberChanged();
		}

		/// <summary>
		/// From the smart list, exactly one selected row makes that type the match, or clears the
		/// match if no such phone exists, and returns true; more than one selected key returns
		/// false. Without the list, the given type is looked up in the working copy.
		/// </summary>
		internal bool HandleSameAsClickReturn(bool showedSmartList, [NotNull] string type) {
			PhoneDoc phone;
			if(showedSmartList) {
				var rows = SameAsModel.GetSelectedRows();
				if(rows != null && rows.Count == 1) {
					string phoneTypeDisplay = ((TypeListRow)rows[0]).TypeName ?? "";
					string phoneType = PhoneTypeDescFromDisplay(phoneTypeDisplay);
					if(_contMeths.GetPhone(phoneType, out phone)) {
						MatchingPhone = phone;
						MakeSameAsMatchingPhone();
					} else {
						MatchingPhone = null;
					}
					return true;
				} 
				if(SameAsModel.SelectedKeys.Count > 1){
					return false;
				}
			} else {
				if(CurContactMethods.GetPhone(type, out phone)) {
					MatchingPhone = phone;
					MakeSameAsMatchingPhone();
				} else {
					MatchingPhone = null;
				}
				return true;
			}
			return false;
		}

        private void MakeSameAsMatchingPhone() {
            // Copies the matched phone under the current type, keeping the current primary flag,
            // and adds it through ContactMethods, which returns the original document. It then
            // loads the fields, switches to the checked checkbox and saves.
            var newPhone = new PhoneDoc(MatchingPhone) { Primary = PrimaryChecked };
            newPhone.Type = GetTypeFromSelectedField();
            newPhone.SameAsType = MatchingPhone.Type;
            ContactMethods.AddPhone(newPhone);
            FillFieldsFromPhone(newPhone);
            SameAsVisible = false;
		    SameAsChkVisible = true;
		    SameAsChecked = true;
		    OnChange("SameAsChkText");
            SaveInformation();
        }

        /// <summary>
        /// Reached from the SameAsChecked setter after the field is already false. It clears the
        /// match, shows the button, hides the checkbox and saves, which writes an empty SameAsType.
        /// </summary>
        private void UnmatchPhone() {
            if(SameAsChecked == false) {
                MatchingPhone = null;
                SameAsVisible = true;
				SameAsChkVisible = false;
            } else {
                SameAsChecked = false;
            }
            SaveInformation();
        }

		public void LostFocus(object s, EventArgs e) {
            if(PhoneFieldLeave != null) {
                PhoneFieldLeave(s, e);
            }
		}

        /// <summary>
        /// The single rule name passed by CheckReqInput.
        /// </summary>
        private static readonly List<string> Rules = new List<string> {"INSPECT_ADM_PHONE"};

	    public void CheckReqInput() {
            // Requires ShowErrors. The icon is hidden first, and only UpdateFields can show it
            // again, so read-only mode or a missing callback leaves it hidden.
            if(ShowErrors && !_checkingReqInput) {
                PhoneErrorVisible = false;
                if(ReadOnly || CheckRequiredInputAsync == null) {
                    return;
                }
                _checkingReqInput = true;
                CheckRequiredInputAsync(Rules, UpdateFields);
			}
		}

	    private void UpdateFields(List<Violation> violations)
	    {
	        // Only ADM_PHONE statuses change the icon; if several appear, the last one decides.
	        foreach (Violation violation in violations) {
                RequiredFieldStatus status = violation.RequiredFieldStatus;
                if (status == null) {
                    continue;
                }
                switch (status.Field) {
                            case RequiredField.ADM_PHONE:
                                PhoneErrorVisible = status.InputStatus != RequiredInputStatus.OK;
                                break;
                    }
            }
	        _checkingReqInput = false;
	    }

	    private void DisableFieldsIfAssignment() {
			// Under assignment and not read-only, Home and Business phones are locked unless
			// phones are assignable, and other types are unlocked.
			if (!ReadOnly && Assignment) {
				string curDescType = GetTypeFromSelectedField();
				bool assignedPhone = (curDescType == RS.CONTACT_HOME || curDescType == RS.CONTACT_BUSINESS) && !Xm8State.IsAvailable(AvailableEnum.ADDR_PHONE_ASSIGNABLE);
				
				SetControlsReadOnly(assignedPhone, false);
			}
			UpdateSameAsButton();
	    }

		

		private void OnGetPhoneTypeComplete([NotNull] ObservableCollection<string> phoneTypes) {
			// Rebuilds the items: one per stored phone with its formatted number, then one blank
			// item for each remaining listed type. The list passed in is modified by the removals
			// below.
			if(PhoneTypes == null) {
				PhoneTypes = new ObservableCollection<string>(phoneTypes);
			} 
			
			_phoneItems.Clear();

            if (UpdatedContMeths != null && UpdatedContMeths.ContactMethods.GetFirstPhone(out PhoneDoc newDoc))
            {
                // Validate updated ContactMethods don't have duplicate type entries; append number to duplicates
                var types = new List<string>();

                do
                {
                    if (types.Contains(newDoc.Type))
                    {
                        string origType = newDoc.Type;
                        var x = 2;
                        while (types.Contains(newDoc.Type))
                        {
                            // Suffixes count up from 2. Three entries typed Cell become Cell,
                            // Cell2 and Cell3.
                            newDoc.Type = origType + x++;
                        }
                    }
                    types.Add(newDoc.Type);
                    _contMeths.AddPhone(newDoc);
                }
                while (UpdatedContMeths.ContactMethods.GetNextPhone(ref newDoc));
                // Clears the changed flag so the merged phones are not treated as edits by the
                // copy-back in SaveInformation.
                _contMeths.ResetXMLChanged();
            }

		    if(_contMeths.GetFirstPhone(out PhoneDoc phone)) {
				do {
					string displayType = PhoneTypeDescToDisplay(phone.Type);
					_phoneItems.Add(new PhoneItem(displayType, PhoneFormatting.FormatPhone(phone.PhoneUnformatted, phone.Extension, RS.CONTACT_EXT_, true, phone.Format)));
					// Removing the stored type keeps the blank entries below from repeating a type
					// that already has a phone.
					phoneTypes.Remove(phone.Type);
				} while(_contMeths.GetNextPhone(ref phone));
			}
			
			foreach(string item in phoneTypes) {
				_phoneItems.Add(new PhoneItem(PhoneTypeDescToDisplay(item), string.Empty));
			}
			OnChange("PhoneItems");
		}
		#endregion
	}
}
