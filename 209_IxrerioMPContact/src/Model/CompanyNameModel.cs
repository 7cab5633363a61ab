/*
 * Holds the editable name, quick code and email of a company contact doc and keeps a presenter in
 * step through delegate callbacks. Init or Initialize must run first. It stores the state object,
 * the defaults and the starting quick code, picks a contact type string from the doc's runtime
 * type and builds the phone sub-model. FillFields copies the doc into the text properties,
 * ValidateFields checks them in a fixed order and stops at the first failure, and SaveInformation
 * writes them back with the quick code upper-cased. A real name edit marks the name modified, so a
 * later name validation while inserting generates a new quick code, either locally or through an
 * asynchronous table call.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Contact.Model
{
	/// <summary>
	/// model for the name, quick code and email of a company contact
	/// </summary>
	public class CompanyNameModel : SharedNameModel, IModel
	{
		#region delegates

		internal delegate void DelegateMakeVisible(string controlName, bool visible);
		internal delegate void DelegateSetValue(string controlName, string controlText, string labelText, bool? readOnly);

		#endregion

		/// <summary>
		/// Both hooks are set from outside and may be null; _presenterSetValue is copied to a local
		/// and null-checked before each call in this class.
		/// </summary>
		internal DelegateMakeVisible _presenterMakeVisible;
		internal DelegateSetValue _presenterSetValue;

		/// <summary>
		/// Set by the NameText setter on a real change and cleared by ValidateName once a quick
		/// code has been generated while inserting.
		/// </summary>
		private bool _nameModified;
		private CompanyDoc _company;
		/// <summary>
		/// Chosen in Init from the doc's runtime type and passed to the asynchronous code
		/// generator.
		/// </summary>
		private string _companyContactType;
		private string _nameText;
		private string _quickCodeText;
		private string _emailText;

		/// <summary>
		/// True only while FillFields copies the doc values into the properties.
		/// </summary>
		public bool IsInitializing;

		#region accessors and mutators

		/// <summary>
		/// compares two strings ignoring all spaces
		/// </summary>
		private bool TrimmedStringsSame([CanBeNull] string first, [CanBeNull] string second)
		{
			// Null becomes empty and every space is removed, so "AB C" and " ABC" compare equal;
			// the Trim after Replace then only strips other whitespace such as tabs.
			first = (first ?? string.Empty).Replace(" ", "").Trim();
			second = (second ?? string.Empty).Replace(" ", "").Trim();
			return first == second;
		}

		internal string NameText
		{
			get { return _nameText ?? ""; }
			set
			{
				// Edits that differ only by spaces are ignored and leave both the text and the
				// modified flag untouched; a real change stores the value exactly as given.
				if (TrimmedStringsSame(value, _nameText))
					return;

				_nameModified = true;
				_nameText = value;
			}
		}

		public string QuickCodeText
		{
			get { return _quickCodeText ?? ""; }
			internal set
			{
				if (TrimmedStringsSame(value, _quickCodeText))
					return;

				// Stored with all spaces removed, so "AB 12" becomes "AB12"; case is kept here and
				// upper-cased only in SaveInformation.
				_quickCodeText = (value ?? string.Empty).Replace(" ", "").Trim();
			}
		}

		internal string EmailText
		{
			get { return _emailText ?? ""; }
			set
			{
				if (TrimmedStringsSame(value, _emailText))
					return;

				// Only a real change is stored and pushed to the email control, with null passed
				// for label and readOnly.
				_emailText = value;
				DelegateSetValue setValue = _presenterSetValue;
				if (setValue != null)
					setValue(EmailControlName, value, null, null);
			}
		}

		public CompanyDoc Company
		{
			get { return _company; }
			set
			{
				_company = value;
				// A non-null doc also resets StartQuickCode, the value that generation and the
				// duplicate check compare against; null leaves it unchanged.
				if (value != null)
					StartQuickCode = value.QuickCode;
			}
		}

		#endregion

		public void Initialize([NotNull] CompanyDoc company, string defAddrType, string defPhoneType, IXm8State xm8State)
		{
			Init(company, defAddrType, defPhoneType, xm8State);
		}

		public void Init([NotNull] CompanyDoc company, string defAddrType, string defPhoneType, IXm8State xm8State)
		{
			Xm8State = xm8State;
			_company = company;
			DefAddrType = defAddrType;
			DefPhoneType = defPhoneType;
			StartQuickCode = company.QuickCode;

			// The first matching type test wins, and any other doc type falls back to "Company".
			if (_company is EstAgencyDoc)
				_companyContactType = "Agency";
			else if (_company is ReferenceDoc)
				_companyContactType = "Reference";
			else if (_company is ContractorDoc)
				_companyContactType = "Contractor";
			else
				_companyContactType = "Company";

			InitChildModels();
		}

		private void InitChildModels()
		{
			// Free-form phone format when IsGlobalVersion is set, North American otherwise;
			// Xm8State must already be assigned, which Init does before calling this.
			PhoneControlModel = new PhoneControlModel
			{
				ContactMethods = null,
				Format = Xm8State.IsGlobalVersion ? Core.Data.PhoneFormats.FreeForm : Core.Data.PhoneFormats.NorthAmerica,
				CoreTableLists = null,
				Type = null
			};
		}

		#region functions

		public virtual bool ValidateFields(bool showMessage)
		{
			// Checks run name, quick code, address, email, then phone. ValidateName may start
			// quick code generation before the quick code check runs, and a failure in either of
			// these two also moves focus to its control.
			if (!ValidateName(true, showMessage))
			{
				if (_presenterSetFocus != null)
					_presenterSetFocus(NameControlName, false);
				return false;
			}

			if (!ValidateQuickCode(showMessage))
			{
				if (_presenterSetFocus != null)
					_presenterSetFocus(QuickCodeControlName, false);
				return false;
			}

			if (!IsAddressValid())
				return false;

			// Email and phone failures show their message whatever showMessage is, as long as a
			// message box delegate is set.
			if (!Core.Data.EmailFormatting.ValidateEmail(EmailText))
			{
				if (_presenterMessageBox != null)
					_presenterMessageBox(Core.Data.Res.RS.INVALID_EMAIL_ADDRESS);
				return false;
			}

			if (!PhoneControlModel.ValidateFields(showMessage))
			{
				if (_presenterMessageBox != null)
					_presenterMessageBox(RS.INVALID_PHONE_NUMBER);
				return false;
			}

			return true;
		}

		public virtual void SaveInformation()
		{
			_company.Name = NameText;
			// The phone model saves before the email address is written, and UpdateEmailAddress
			// runs after it.
			_company.QuickCode = QuickCodeText.ToUpper();
			PhoneControlModel.SaveInformation();
			_company.ContactMethods.Email.Address = EmailText;
			PhoneControlModel.UpdateEmailAddress();
		}

		public virtual void SetReadOnly(bool readOnly, bool resetAsgnFlag)
		{
			ReadOnly = readOnly;
			InformPresenterReadOnlyChange(ReadOnly);
			PhoneControlModel.SetReadOnly(readOnly, resetAsgnFlag);

			DelegateSetValue setValue = _presenterSetValue;
			if (setValue != null)
			{
				// Only readOnly is passed; null text and label are sent with it.
				setValue(EmailControlName, null, null, readOnly);
				setValue(NameControlName, null, null, readOnly);
				setValue(QuickCodeControlName, null, null, readOnly);
			}
		}

		public virtual void SetReadOnly(bool readOnly)
		{
			SetReadOnly(readOnly, false);
		}

		public virtual void Refresh()
		{
			Refresh(true);
		}

		public virtual void Refresh(bool useLastSelected)
		{
			FillFields();
			PhoneControlModel.Refresh(useLastSelected);
			HavePresenterRefresh();
		}

		public virtual void ChangeNameLabel(string label)
		{
			DelegateSetValue setValue = _presenterSetValue;
			if (setValue != null)
				setValue(NameControlName, null, label, null);
		}

		public virtual void SetFocusToFirstField()
		{
			// In assignment mode focus is left where it is.
			if (Assignment)
				return;

			if (_presenterSetFocus != null)
				_presenterSetFocus(NameControlName, true);
		}

		internal virtual void InitPhoneControl()
		{
			InitPhoneControl(_company, _company.ContactMethods);
		}

		/// <summary>
		/// fills the model with the data of the company doc
		/// </summary>
		protected internal virtual void FillFields()
		{
			IsInitializing = true;
			// Assigning NameText sets _nameModified whenever the doc name differs from the current
			// text.
			NameText = _company.Name;
			QuickCodeText = _company.QuickCode;
			EmailText = _company.ContactMethods.Email.Address;
			SetReadOnly(ReadOnly);
			IsInitializing = false;
		}

		public virtual void GenerateQuickCode(Action onComplete)
		{
			if (NoQuickCode)
				return;

			// The name is trimmed, and it is written back only if trimming changed it.
			string name = NameText.Trim();
			if (!string.Equals(name, NameText))
				NameText = name;

			// The local code is the first five name characters, upper-cased with spaces removed:
			// "Ab Cde Ltd" gives "AB CD" and then "ABCD". If that equals StartQuickCode it is used
			// at once, and onComplete is not called on that path or when NoQuickCode is set.
			string quickCode = name.Substring(0, Math.Min(name.Length, 5)).ToUpper().Replace(" ", "").Trim();
			if (quickCode == StartQuickCode)
			{
				QuickCodeText = quickCode;
				return;
			}

			// Otherwise the company table generates a code from 5, the name and the contact type;
			// the callback stores the trimmed result and then calls onComplete.
			Xm8State.Xm8Tables.Company.GenerateCodeAsync(5, name, _companyContactType, generatedCode =>
			{
				QuickCodeText = generatedCode.Trim();
				onComplete();
			});
		}

		#endregion

		#region validation functions

		internal virtual bool ValidateName(bool checkEmpty)
		{
			return ValidateName(checkEmpty, true);
		}

		protected virtual bool ValidateName(bool checkEmpty, bool showMessageBox)
		{
			if (checkEmpty && NameText.Trim().Length == 0)
			{
				if (showMessageBox && _presenterMessageBox != null)
					_presenterMessageBox(RS.CONTACT_EMPTY_NAME);
				return false;
			}

			// While inserting, a modified name triggers generation with an empty completion
			// action, and the flag is cleared so the next validation does not generate again.
			if (_nameModified && SlInserting)
			{
				GenerateQuickCode(() => { });
				_nameModified = false;
			}

			return true;
		}

		internal virtual bool ValidateQuickCode()
		{
			return ValidateQuickCode(true);
		}

		protected virtual bool ValidateQuickCode(bool showMessageBox)
		{
			// Without a name the quick code is not checked.
			if (NameText.Trim().Length == 0)
				return true;

			string quickCode = QuickCodeText.Trim();
			// Writing back through the setter strips inner spaces, so the empty check below uses
			// the stored text while the duplicate lookup uses quickCode.
			QuickCodeText = quickCode;

			if (QuickCodeText.Length == 0)
			{
				if (showMessageBox && _presenterMessageBox != null)
					_presenterMessageBox(RS.CONTACT_EMPTY_QC);
				return false;
			}

			// The existence lookup runs only for a changed code or while inserting, so an
			// unchanged existing code does not clash with itself.
			if (quickCode != StartQuickCode || SlInserting)
			{
				if (Xm8State.Xm8Tables.Company.Exists(quickCode))
				{
					if (showMessageBox && _presenterMessageBox != null)
						_presenterMessageBox(RS.CONTACT_CHOOSE_DIFFERENT_QC(quickCode));
					return false;
				}
			}

			return true;
		}

		#endregion

		internal void InputNameLeave(object sender, EventArgs e)
		{
			// Leaving the name input validates without the empty check, which can still start
			// quick code generation.
			ValidateName(false);
		}
	}
}
