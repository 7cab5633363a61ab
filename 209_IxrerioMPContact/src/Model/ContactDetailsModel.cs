/*
 * Edits the company link, position, address text and quick notes of a contact doc and exposes them
 * as view-bound properties that raise notifications through the PropertyChanged event. Initialize
 * stores the state object and the contact and applies the read-only state. InitForm then loads the
 * company list, can hide the address controls, and copies the doc into the properties. Saving is
 * asynchronous: SaveInformation first validates the company text, which may query the company
 * table. On success SaveToDoc writes the fields back; when the company text differs from the
 * current company's quick code, it loads the matching company doc before DialogResult becomes OK
 * and the callback runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Contact.Model
{
	/// <summary>
	/// class to process contact details used in contact info checkout process
	/// </summary>
	public class ContactDetailsModel : IModel
	{
		#region delegates

		public delegate void DelegateFillPhotoComboBox();
		public delegate void DelegateMessageBoxNew(string message, MessageBoxModel.MessageBoxDialogClosed closeEvent);
		/// <summary>
		/// Callers here pass null for the aspects they do not set: SetReadOnly passes only
		/// readOnly, and InitForm passes only visible.
		/// </summary>
		public delegate void DelegateMakeVisible(string controlName, bool? readOnly, bool? enable, bool? visible);
		public delegate void DelegateSetFocusedControl(string controlName);

		#endregion

		public delegate void OnPropertyChangedDelegate(string propertyName);
		/// <summary>
		/// Holds the combined handlers; the custom add and remove use Delegate.Combine and
		/// Delegate.Remove, and OnChange invokes the result.
		/// </summary>
		private OnPropertyChangedDelegate _blank;
		internal event OnPropertyChangedDelegate PropertyChanged
		{
			add { _blank = (OnPropertyChangedDelegate) Delegate.Combine(_blank, value); }
			remove { _blank = (OnPropertyChangedDelegate) Delegate.Remove(_blank, value); }
		}

		public DelegateMessageBoxNew PresenterMessageBoxNew { get; set; }
		public DelegateMakeVisible PresenterMakeVisible { get; set; }
		public DelegateSetFocusedControl PresenterSetFocusedControl { get; set; }

		protected internal ContactDoc _contact;
		protected string _nagMemType = "";
		protected Control _focusedControl;
		protected bool _parentIsClosing;

		#region accessors and mutators

		#region properties that are directly attached to a view

		private ObservableCollection<string> _companyItemList;
		/// <summary>
		/// list contacting all company names for combo box
		/// </summary>
		public ObservableCollection<string> CompanyItemList
		{
			// Created on first read, so the getter never returns null; assigning a list raises a
			// change for it.
			get { return _companyItemList ?? (_companyItemList = new ObservableCollection<string>()); }
			set
			{
				_companyItemList = value;
				OnChange("CompanyItemList");
			}
		}

		private string _companyText;
		/// <summary>
		/// the text for the company text box
		/// </summary>
		internal string CompanyText
		{
			get { return _companyText ?? ""; }
			set
			{
				// A null assignment keeps the previous text but still raises the change
				// notification.
				if (value != null)
				{
					_companyText = value;
				}
				OnChange("CompanyText");
			}
		}

		private string _positionText;
		/// <summary>
		/// the text for the position text box
		/// </summary>
		internal string PositionText
		{
			get { return _positionText; }
			set
			{
				_positionText = value;
				OnChange("PositionText");
			}
		}

		private string _xactNetAddressText;
		/// <summary>
		/// the text for the xactnet address text box
		/// </summary>
		internal string XactNetAddressText
		{
			get { return _xactNetAddressText; }
			set
			{
				_xactNetAddressText = value;
				OnChange("XactNetAddressText");
			}
		}

		private string _quickNotesText;
		/// <summary>
		/// the text for the quick notes text box
		/// </summary>
		internal string QuickNotesText
		{
			get { return _quickNotesText; }
			set
			{
				_quickNotesText = value;
				OnChange("QuickNotesText");
			}
		}

		#endregion

		public Core.MP.Model.Result DialogResult { get; set; }
		public Ixrerio.Data.Contact.ContactDoc Contact
		{
			get { return _contact; }
			set { _contact = value; }
		}

		public string NagMemType
		{
			get { return _nagMemType; }
			set { _nagMemType = value; }
		}

		public Ixrerio.Interface.ITables.ICompany CompanyTable { get; set; }

		internal Ixrerio.Interface.ITables.IXm8State Xm8State { get; set; }

		internal bool HideXNet { get; set; }

		internal bool ReadOnly { get; set; }

		#region names for controls in the company info form

		internal string CompanyName { get; set; }

		internal string XactNetAddressName { get; set; }

		internal string XactNetAddressLabelName { get; set; }

		internal string PositionName { get; set; }

		internal string QuickNotesName { get; set; }

		#endregion
		
		/// <summary>
		/// Remember the target collection and the company text while the asynchronous selection
		/// item load fills the list.
		/// </summary>
		private ObservableCollection<string> CurrentlyLoadingList;
		private string CurrentlyLoadingListSelectedItem;

		#region properties used by unit test

		public bool ParentIsClosing
		{
			get { return _parentIsClosing; }
			set { _parentIsClosing = value; }
		}

		#endregion
		#endregion


		public void Initialize(Ixrerio.Interface.ITables.IXm8State xm8State, ContactDoc contact, string nagMemType, bool readOnly)
		{
			// Members must be set before SetReadOnly, which pushes the state to the controls named
			// by the control name properties.
			SetupMembers(xm8State, contact, nagMemType);
			SetReadOnly(readOnly);
		}

		public void SetupMembers(Ixrerio.Interface.ITables.IXm8State xm8State, ContactDoc contact, string nagMemType)
		{
			Xm8State = xm8State;
			_contact = contact;
			_nagMemType = nagMemType;
			DialogResult = Result.None;
		}

		#region functions

		public virtual void InitForm()
		{
			// Without a state object nothing is loaded, not even the fields.
			if (Xm8State == null)
				return;
			
			CompanyTable = Xm8State.Xm8Tables.Company;
			FillCompanyComboBox();
			
			// Both the address box and its label are hidden; only the visible argument is passed.
			if (HideXNet)	// we have to hide XNet from the setup
			{
				if (PresenterMakeVisible != null)
				{
					PresenterMakeVisible(XactNetAddressName, null, null, false);
					PresenterMakeVisible(XactNetAddressLabelName, null, null, false);
				}
			}
			
			FillFields();
		}
		
		public virtual void Refresh()
		{
			FillFields();
		}

		public virtual void SaveInformation(Action<bool> onComplete)
		{
			// onComplete receives false when validation fails. On success SaveToDoc runs, which
			// may wait for a company lookup, and DialogResult becomes OK before onComplete(true).
			ValidateFields(
				isValid =>
				{
					if (isValid)
					{
						SaveToDoc(
							() =>
							{
								DialogResult = Result.OK;
								onComplete(isValid);
							});
					}
					else
					{
						onComplete(false);
					}
				});
			
		}

		public virtual void SetReadOnly(bool readOnly)
		{
			ReadOnly = readOnly;

			if(PresenterMakeVisible != null)
			{
				PresenterMakeVisible(CompanyName, readOnly, null, null);
				PresenterMakeVisible(PositionName, readOnly, null, null);
				PresenterMakeVisible(XactNetAddressName, readOnly, null, null);
				PresenterMakeVisible(QuickNotesName, readOnly, null, null);
			}
		}

		public virtual void ValidateFields(Action<bool> onComplete)
		{
			ValidateCompany(
				isValid =>
				{
					// On failure focus moves to the company control and a general invalid-data
					// message follows any not-found message shown by ValidateCompany.
					if (!isValid)
					{
						if (PresenterSetFocusedControl != null)
							PresenterSetFocusedControl(CompanyName);

						if (PresenterMessageBoxNew != null)
							PresenterMessageBoxNew(RS.IDS_MSG_INVALID_DATA_EXISTS, null);
					}

					onComplete(isValid);
				});
		}


		#region model to doc

		/// <summary>
		/// lets update our doc with our data in model
		/// </summary>
		protected virtual void SaveToDoc(Action onComplete)
		{
			// With no contact nothing is written, and the completion still runs through
			// SysAction.RunAction.
			if (_contact == null)
			{
				SysAction.RunAction(onComplete);
				return;
			}

			// Text is stored trimmed, and null stays null.
			_contact.Position = PositionText == null ? null : PositionText.Trim();
			_contact.XactNetAddress = XactNetAddressText == null ? null : XactNetAddressText.Trim();
			if (_contact.Notes != null)	// it could be null when we are viewing the contact info
				_contact.Notes.Notes = QuickNotesText ?? String.Empty;

			// If the trimmed company text equals the current company's quick code, the company is
			// kept and no lookup is made; for example, text " AB12 " matches quick code "AB12".
			if (_contact.Company.QuickCode == CompanyText.Trim())
			{
				if (onComplete != null)
					onComplete();
				return;
			}

			// Otherwise the company doc is fetched by code. Missing bytes or a failed load leave
			// an empty CompanyDoc, and GetDocBasedOnType produces the doc that then replaces the
			// contact's company.
			CompanyTable.SelectDocAsync("Company", CompanyText.Trim(), (bytes =>
			{
				CompanyDoc newCompanyDoc = new CompanyDoc();
				if (bytes == null || !newCompanyDoc.Load(bytes, true))
					newCompanyDoc = new CompanyDoc();

				newCompanyDoc = newCompanyDoc.GetDocBasedOnType();

				_contact.Company = newCompanyDoc;

				if (onComplete != null)
					onComplete();
			}));
		}

		#endregion

		#region CompanyItemList / CompanyCombo

		private void FillListCurrentlyLoading(ObservableCollection<CompanySelectionItem> list)
		{
			string selectionString = null;
			// A non-empty selection is captured before Clear and put back afterwards; each item
			// adds its Code, and a null list leaves the target empty.
			if (!string.IsNullOrEmpty(CurrentlyLoadingListSelectedItem)) // it's not null or empty, go save this string for later
				selectionString = CurrentlyLoadingListSelectedItem;

			CurrentlyLoadingList.Clear();
			if (list != null)
			{
				foreach (var item in list)
				{
					CurrentlyLoadingList.Add(item.Code);
				}
			}

			if (selectionString != null)
				CurrentlyLoadingListSelectedItem = selectionString;
		}

		protected virtual void FillCompanyComboBox()
		{
			// The callback fills this same collection, and CompanyText is then reassigned from the
			// remembered selection.
			CurrentlyLoadingList = CompanyItemList;
			CurrentlyLoadingListSelectedItem = CompanyText;

			CompanyTable.GetSelectionItemsAsync("Company", FillListCurrentlyLoading);

			CompanyText = CurrentlyLoadingListSelectedItem;
		}

		#endregion


		#region view to model

		/// <summary>
		/// fills our model with whatever view says it is
		/// </summary>
		protected virtual void FillFields()
		{
			if (_contact == null)
				return;

			SetReadOnly(ReadOnly);

			CompanyDoc companyDoc = _contact.Company;

			// A read-only contact whose company has a name but no quick code shows the name; in
			// every other case the quick code is shown, even if it is empty.
			if (ReadOnly && companyDoc.QuickCode.Length == 0 && companyDoc.Name.Length > 0)
			{
				CompanyText = companyDoc.Name;
			}
			else
			{
				CompanyText = _contact.Company.QuickCode;
			}

			PositionText = _contact.Position;
			XactNetAddressText = _contact.XactNetAddress;
			// As in SaveToDoc, Notes could be null when we are viewing the contact info.
			QuickNotesText = _contact.Notes == null ? null : _contact.Notes.Notes;
			// After the per-property notifications, a final one with an empty property name is
			// raised.
			OnChange("");
		}

		#endregion

		#endregion

		#region validation functions

		internal virtual void ValidateCompany(Action<bool> onComplete)
		{
			// A missing contact counts as invalid, and the result is delivered through
			// SysAction.RunAction.
			if (_contact == null)
			{
				SysAction.RunAction(onComplete, false);
				return;
			}

			string companyText = CompanyText.Trim();

			// Empty text is valid without a lookup, and so is text equal to the current company's
			// quick code.
			if (companyText.Length == 0)
			{
				onComplete(true);
				return;
			}

			if (companyText == _contact.Company.QuickCode)
			{
				onComplete(true);
				return;
			}
			
			// Any other text goes to an asynchronous existence lookup. A missing company shows a
			// not-found message with the trimmed text, and the lookup result is passed to
			// onComplete.
			CompanyTable.Type = "Company";
			CompanyTable.ExistsAsync("Company", companyText, (doesExist =>
			{
				if (!doesExist)
				{
					if (PresenterMessageBoxNew != null)
						PresenterMessageBoxNew(RS.CONTACT_COMPANY_NOT_FOUND(CompanyText.Trim()), null);
				}

				onComplete(doesExist);
			}));

		}
		#endregion

		#region Property changes

		private void OnChange(string propName)
		{
			// Nothing happens when there are no subscribers.
			if (_blank != null)
				_blank(propName);
		}

		#endregion
	}
}
