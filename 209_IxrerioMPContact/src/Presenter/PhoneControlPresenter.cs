/*
 * Backs a phone-entry control by forwarding nearly all bindable properties to a PhoneControlModel,
 * and reruns the model's required-input check after the phone text or a normal selection changes.
 * Picking the custom-type entry sets a flag. AddTypeClicked opens an AddTypePresenter through the
 * ViewShowAddEdit callback. When that dialog closes, an accepted type is saved to the model and
 * the flag is cleared. getSLPresenter builds a smart-list presenter over the other phones of the
 * current contact, and CleanUpPresenter detaches the model and dialog handlers.
 */
using Core.Sys;
using Ixrerio.Data.Res;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.Contact;
using Ixrerio.MP.Contact.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Core.MP;
using Core.MP.Model;
using Core.MP.Presenter;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;


namespace Ixrerio.MP.Contact.Presenter
{
	public class PhoneControlPresenter : Presenter<PhoneControlModel>
	{
		/// <summary>
		/// Assigned by the view and invoked through SysAction.RunAction with the new add-type
		/// presenter and the caption resource.
		/// </summary>
		public Action<AddTypePresenter, string> ViewShowAddEdit;

		public PhoneControlPresenter ( [NotNull]PhoneControlModel model )
			: base ( model )
		{
			NewCustomTypeCommand = new RelayCommand ( AddTypeClicked );
			// Runs once here so the initial control state reflects the model's required-input
			// rules before any edit.
			_model.CheckReqInput ();
		}

		public override void Initialized ()
		{
			// Model change notifications reach OnChange only after Initialized has run.
			_model.PropertyChanged += OnChange;
		}

		public bool OneOtherPhone ( [NotNull] out string type )
		{
			return _model.OneOtherPhone ( out type );
		}

		public AddTypePresenter GetAddEditPresenter ()
		{
			return _addEditPresenter;
		}

		/// <summary>
		/// Walks CurContactMethods with GetFirstPhone and GetNextPhone, copying candidate phones
		/// into a fresh document. It then replaces the model's SameAsModel and wraps it in a new
		/// presenter. For example, with phones Home, Work (SameAsType "Home") and Mobile, and Home
		/// selected, only Mobile is kept.
		/// </summary>
		public ContactSmartListPresenter getSLPresenter ( [NotNull]string type )
		{
			ContactMethodsDoc otherPhones = new ContactMethodsDoc ();
			PhoneDoc phone;

			if ( CurContactMethods.GetFirstPhone ( out phone ) )
			{
				do
				{

					// A phone qualifies only if it is not itself linked to another type and is not
					// of the currently selected type.
					if ( string.IsNullOrEmpty ( phone.SameAsType ) && phone.Type != _model.SelectedPhone.PhoneType )
					{
						otherPhones.AddPhone ( phone );
					}
				} while ( CurContactMethods.GetNextPhone ( ref phone ) );

			}

			SameAsModel = new ContactSmartListModel ( SmartListModel.SmartListIDEnum.ContactOrganization );

			// Without core lists, Initialize is skipped, but InitializeDocs still loads the
			// collected phones.
			if ( _model.Xm8State.CoreTables.Lists != null )
			{
				SameAsModel.Initialize ( _model.Xm8State.CoreTables.Lists, _model.Xm8State, _model.Xm8State.Translator, type, SmartListModel.SLFlags.AutoTrim );
			}

			SameAsModel.InitializeDocs ( otherPhones );

			return new ContactSmartListPresenter ( SameAsModel );
		}

		public void CleanUpPresenter ()
		{
			// Assigning null drops every subscriber on the model's PropertyChanged, not just
			// OnChange.
			_model.PropertyChanged = null;

			if ( _addEditPresenter != null )
			{
				_addEditPresenter.WindowClosedEvent -= AddEditClosed;
				_addEditPresenter = null;
			}
		}

		public void LostFocus ( object s, EventArgs e )
		{
			_model.LostFocus ( s, e );
		}

		public void AddTypeClicked ()
		{
			// Closes the type drop-down before the dialog is shown.
			TypeDropDownOpen = false;

			// The dialog starts with an empty type limited to 12 characters.
			AddTypeModel addEditModel = new AddTypeModel
			{
				MaxLength = 12,
				Type = "",
			};

			_addEditPresenter = new AddTypePresenter ( addEditModel );
			_addEditPresenter.WindowClosedEvent += AddEditClosed;
			SysAction.RunAction ( ViewShowAddEdit, _addEditPresenter, RS.CONTACT_ADD_TYPE );
		}

		private void AddEditClosed ( AddTypeModel model )
		{
			// Only an accepted dialog saves the type. The handler is detached and the flag reset
			// either way, so the custom entry can be chosen again.
			if ( model.DialogAccepted )
			{
				_model.SaveNewType ( model.Type );
			}

			_addEditPresenter.WindowClosedEvent -= AddEditClosed;
			_AddingNewCustom = false;
		}

		public bool HandleSameAsClickReturn ( bool showedSmartList, [NotNull]string type )
		{
			return _model.HandleSameAsClickReturn ( showedSmartList, type );
		}

		public delegate void DelegateShowValidateWarning ( bool addCustomTypeError, string type );

		[NotNull]
		public ICommand NewCustomTypeCommand { get; private set; }

		/// <summary>
		/// Set when the custom-type entry is selected and cleared in AddEditClosed. While it is
		/// set, further custom selections are ignored.
		/// </summary>
		private bool _AddingNewCustom = false;
		private AddTypePresenter _addEditPresenter = null;
		private ContactSmartListModel SameAsModel
		{
			get
			{
				return _model.SameAsModel;
			}
			set
			{
				_model.SameAsModel = value;
			}
		}

		[NotNull]
		public PhoneItem SelectedPhone
		{
			get
			{
				return _model.SelectedPhone;
			}
			set
			{
				// If the custom-type entry is chosen while no add is pending, it is passed to the
				// model without CheckReqInput. If an add is already pending, the value is dropped.
				// Every other value, including null, is stored and the required-input check
				// reruns.
				if ( value != null && value.PhoneType.Equals ( RS.CONTACT_CUSTOM_SELECTION ) ) //if the user tries to add a new custom type
				{
					if ( !_AddingNewCustom ) //if the custom phone type has not already been opened in a dialog
					{
						_AddingNewCustom = true; //open a dialog to add the custom type
						_model.SelectedPhone = value;
					}
				}

				else
				{
					_model.SelectedPhone = value;
					_model.CheckReqInput ();
				}
			}
		}

		[NotNull]
		public ObservableCollection<PhoneItem> PhoneItems
		{
			get
			{
				return _model.PhoneItems;
			}
		}

		public MaskType PhoneMaskType
		{
			get
			{
				return _model.PhoneMaskType;
			}
		}

		[NotNull]
		public string PhoneUnmaskedText
		{
			get
			{
				return _model.PhoneUnmaskedText;
			}
			set
			{
				_model.PhoneUnmaskedText = value;
				// Each text change revalidates required input so error and enabled state stay
				// current.
				_model.CheckReqInput ();
			}
		}

		[NotNull]
		public string ExtensionText
		{
			get
			{
				return _model.ExtensionText;
			}
			set
			{
				_model.ExtensionText = value;
			}
		}

		public bool PrimaryChecked
		{
			get
			{
				return _model.PrimaryChecked;
			}
			set
			{
				_model.PrimaryChecked = value;
			}
		}

		public bool TypeDropDownOpen
		{
			get
			{
				return _model.TypeDropDownOpen;
			}
			set
			{
				_model.TypeDropDownOpen = value;
			}
		}

		public bool DefPrimary
		{
			get
			{
				return _model.DefPrimary;
			}
			set
			{
				_model.DefPrimary = value;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return _model.ReadOnly;
			}
			set
			{
				_model.ReadOnly = value;
			}
		}

		public bool Assignment
		{
			get
			{
				return _model.Assignment;
			}
			set
			{
				_model.Assignment = value;
			}
		}

		public bool PrimaryEnabled
		{
			get
			{
				return _model.PrimaryEnabled;
			}
			set
			{
				_model.PrimaryEnabled = value;
			}
		}

		public bool PhoneEnabled
		{
			get
			{
				return _model.PhoneEnabled;
			}
			set
			{
				_model.PhoneEnabled = value;
			}
		}

		public bool ExtensionEnabled
		{
			get
			{
				return _model.ExtensionEnabled;
			}
			set
			{
				_model.ExtensionEnabled = value;
			}
		}

		public bool PrimaryVisible
		{
			get
			{
				return _model.PrimaryVisible;
			}
			set
			{
				_model.PrimaryVisible = value;
			}
		}

		public bool SameAsVisible
		{
			get
			{
				return _model.SameAsVisible;
			}
			set
			{
				_model.SameAsVisible = value;
			}
		}

		public bool SameAsChkVisible
		{
			get
			{
				return _model.SameAsChkVisible;
			}
			set
			{
				_model.SameAsChkVisible = value;
			}
		}

		[NotNull]
		public string SameAsText
		{
			get
			{
				return  _model.SameAsText;
			}
			set
			{
				_model.SameAsText = value;
			}
		}

		[NotNull]
		public string SameAsChkText
		{
			get
			{
				return _model.SameAsChkText;
			}
		}

		public bool SameAsChecked
		{
			get
			{
				return _model.SameAsChecked;
			}

			set
			{
				_model.SameAsChecked = value;
			}
		}

		[NotNull]
		public ContactMethodsDoc ContactMethods
		{
			get
			{
				return _model.ContactMethods;
			}

			set
			{
				_model.ContactMethods = value;
			}
		}

		[NotNull]
		public List<string> MatchTypes
		{
			get
			{
				return _model.MatchTypes;
			}
			set
			{
				_model.MatchTypes = value;
			}
		}

		[NotNull]
		public ILists Lists
		{
			get
			{
				return _model.CoreTableLists;
			}
			set
			{
				_model.CoreTableLists = value;
			}
		}

		[NotNull]
		public ContactMethodsDoc CurContactMethods
		{
			get
			{
				return _model.CurContactMethods;
			}
		}

		public bool PhoneErrorVisible
		{
			get
			{
				return _model.PhoneErrorVisible;
			}
			set
			{
				_model.PhoneErrorVisible = value;
			}
		}

		[NotNull]
		public string PhoneErrorText
		{
			get
			{
				// Always the same resource string, whatever the entered number is.
				return RS.INVALID_PHONE_NUMBER;
			}
		}

		[CanBeNull]
		public GridLength? Column1Width
		{
			get
			{
				// Falls back to a fixed pixel width of 23 when unset, so the getter never returns
				// null.
				return _column1Width ?? new GridLength(23);
			}

			set
			{
				_column1Width = value;
				// The value is stored first, so the raised notification reads the new value or its
				// default.
				OnChange ( () => Column1Width );
			}
		}

		[CanBeNull]
		public GridLength? Column2Width
		{
			get
			{
				// Falls back to 66 pixels when unset.
				return _column2Width ?? new GridLength ( ( 66 ) );
			}

			set
			{
				_column2Width = value;
				OnChange ( () => Column2Width );
			}
		}

		[CanBeNull]
		public GridLength? Column3Width
		{
			get
			{
				// Falls back to 109 pixels when unset.
				return _column3Width ?? new GridLength ( 109 );
			}

			set
			{
				_column3Width = value;
				OnChange ( () => Column3Width );
			}
		}

		/// <summary>
		/// Null means the getter supplies its fixed default width.
		/// </summary>
		private GridLength? _column1Width = null;
		private GridLength? _column2Width = null;
		private GridLength? _column3Width = null;
	}
}
