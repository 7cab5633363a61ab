/*
 * Binds one ContactModel to a horizontal row and turns each tap into an action. The name area
 * opens the contact editor, except for claim reps and estimators, whose taps go to a chooser built
 * from the project's contact data source. The phone and e-mail parts dial, edit or send mail.
 * UpdateContactData must run before any display or click path, because each of them reads
 * _contactData. Picks and clears from the chooser are reported through the listener's OnSave,
 * while phone edits from PhoneEditDialog only change the held model and redraw it. Dialog tags
 * join a prefix with ContactTitle, and after a restore ReconnectDialogsIfNecessary finds this
 * control's dialogs by those tags and hooks them up to it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json;

using Core.Sys;
using Shared;
using Shared.Project.Personnel;
using Shared.Models;
using EldeRex.Contacts;
using EldeRex.AndroidShared.Utilities;

using Ixrerio.Busi;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Dialogs;
using Debug = System.Diagnostics.Debug;

namespace EldeRex.AndroidShared.Controls
{
	/// <summary>
	/// Composite row for one contact: name with initials, plus a collapsible block holding the
	/// primary phone and the e-mail. Picking, adding or clearing a contact is reported through
	/// VelroFenContactControlListener.OnSave.
	/// </summary>
	public class XactContactControl : XactControl, View.IOnClickListener, IPhoneEditDialogListener, IErrorView
	{
		/// <summary>
		/// Passed to PhoneEditDialogData.Create as the phone type to offer by default.
		/// </summary>
		private const string DefaultPhoneType = "Home";
        /// <summary>
        /// Caller id handed to PhoneEditDialog; both IPhoneEditDialogListener callbacks ignore
        /// calls that carry any other id.
        /// </summary>
        private const int PhoneViewerCallerId = 0;
        /// <summary>
        /// More than four stored contacts switches the chooser to the scrolling layout: 5 contacts
        /// scroll, 4 do not.
        /// </summary>
        const int MaxContactsWithoutScroll = 4;
		const string ConfirmAddContactDialogTag = "ConfirmContactAddDialog";
		/// <summary>
		/// The expand arrow's rotation is also the expanded state: UpdateExpandedDisplay treats
		/// exactly ExpandedRotation as expanded and any other value as collapsed.
		/// </summary>
		const int CollapsedRotation = 0;
		const int ExpandedRotation = 180;
        /// <summary>
        /// Used for both the contact editor and the contact manager, so the hosting activity sees
        /// the same request code in its result handler whichever one was opened.
        /// </summary>
        public const int ContactPossiblyModifiedRequestCode = 999;

        public interface VelroFenContactControlListener
        {
            /// <summary>
            /// Receives the control's own held ContactModel instance after a chooser pick or a
            /// clear, not a separate object.
            /// </summary>
            void OnSave(ContactModel savedData);
        }

        #region Fields
        /// <summary>
        /// Set by UpdateContactData and then changed in place by the chooser, the clear action and
        /// the phone dialog callbacks.
        /// </summary>
        private ContactModel _contactData;
	    private XactTextView _contactName;
        private TextView _initials;
        private View _selector;
	    private ImageView _expandButton;
	    private ImageView _phoneButton;
	    private TextView _phoneNumber;
	    private ImageView _emailButton;
	    private TextView _emailAddress;
        private VelroFenContactControlListener _listener;
        /// <summary>
        /// Called with the CALL_PHONE permission name and the dial string; with no handler
        /// assigned, the phone button does nothing.
        /// </summary>
        public Action<string, object> PermissionRequest;
	
        #endregion Fields
		
	    #region Accessors
	    /// <summary>
	    /// Used as the name view's title and as the suffix of every dialog tag, so it should be set
	    /// before UpdateDisplay runs or any dialog is shown.
	    /// </summary>
	    public string ContactTitle { get; set; }
		#endregion
		
		#region Construction
		public XactContactControl(Context context) : base(context)
		{
			Initialize(context);
		}
	
		public XactContactControl(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}
	
		public XactContactControl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context);
		}
        #endregion
        
        #region Properties

        public override DataEntryType DataEntryType
        {
            // The row is driven only by taps; nothing in it accepts typed input directly.
            get { return DataEntryType.Touch; }
        }
        
        /// <summary>
        /// Only the base view, the name view and the selector follow the enabled state; the expand,
        /// phone and e-mail views keep reacting to taps.
        /// </summary>
        public override bool Enabled
        {
            get
            {
	            return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                _contactName.Enabled = value;
                _selector.Enabled = value;
            }
        }
        #endregion

        #region Package

        protected override void OnRestoreInstanceState(IParcelable state)
        {
	        base.OnRestoreInstanceState(state);
	        // Runs after the base restore so that dialog fragments the FragmentManager recreated
	        // get this new control instance as their listener and positive-button callback again.
	        ReconnectDialogsIfNecessary();
        }
        
        /// <summary>
        /// Each dialog is looked up by the same tag used when it was shown; a dialog that is not
        /// open is skipped.
        /// </summary>
        public void ReconnectDialogsIfNecessary()
        {
	        (FragmentManager.FindFragmentByTag(MakeDialogTag("PhoneEditorDialog")) as PhoneEditDialog)?.SetListener(this);
	        var confirmDialog = FragmentManager.FindFragmentByTag(MakeDialogTag(ConfirmAddContactDialogTag)) as XactMessageDialogFragment;
	        if (confirmDialog != null)
	        {
		        // The callback is a lambda and is not restored with the fragment, so it has to be
		        // assigned again here.
		        confirmDialog.OnPositiveButton = (bundle) => { OnConfirmAddContact(); };
	        }
        }
        
        /// <summary>
        /// Redraws the name, title, initials and content description from _contactData, then hands
        /// the collapsible part to UpdateExpandedDisplay.
        /// </summary>
        public void UpdateDisplay()
        {
            _contactName.Title = ContactTitle;

            // A null or empty name shows the NONE resource string and hides the initials view.
            bool validAndCommonContact = !string.IsNullOrEmpty(_contactData.Name);
            _contactName.Text = validAndCommonContact ? _contactData.Name : Shared.Res.RS.NONE;
            _initials.Visibility = validAndCommonContact ? ViewStates.Visible : ViewStates.Gone;
            _initials.Text = GetInitials();
            
            // Label must not be null here. For example, the label "Claim Rep" becomes the content
            // description "cd_claim_rep".
            var lowercaseTitle = _contactData.Label.ToLower();
            _contactName.ContentDescription = "cd_" + lowercaseTitle.Replace(" ", "_"); ;
            
            UpdateExpandedDisplay();
        }

        /// <summary>
        /// A detail is shown only when it has a value and the arrow is expanded; each icon copies
        /// the visibility of its text view, so the icon and the value appear and hide together.
        /// </summary>
        public void UpdateExpandedDisplay()
        {
	        bool info_expanded = _expandButton.Rotation == ExpandedRotation;

	        _emailAddress.Text = _contactData.Email;
	        bool is_gone_email = string.IsNullOrEmpty(_contactData.Email);
	        _emailAddress.Visibility = !is_gone_email && info_expanded ? ViewStates.Visible : ViewStates.Gone;

	        // With no phones this is a blank PhoneModel, so the number is empty and the phone
	        // views stay hidden.
	        PhoneModel phoneModel = GetPrimaryPhone();
	        _phoneNumber.Text = GetPhoneText(phoneModel);
	        bool is_gone_phone = string.IsNullOrEmpty(phoneModel.Number);
	        _phoneNumber.Visibility = !is_gone_phone && info_expanded ? ViewStates.Visible : ViewStates.Gone;

	        _emailButton.Visibility = _emailAddress.Visibility;
	        _phoneButton.Visibility = _phoneNumber.Visibility;
	        
	        // we add one more visibility check here to hide the info stuff when a contact has no info
	        _expandButton.Visibility = !is_gone_phone || !is_gone_email ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Takes the first character of the first and of the last whitespace-separated word. "ab cd
        /// ef" gives "ae", a single word "ab" gives "a", and a null name gives an empty string.
        /// </summary>
        private string GetInitials()
        {
            var values = _contactData.Name?.Trim()?.Split();
            return values != null ? values.Count() < 1 ? "" : values.ElementAt(0)?.FirstOrDefault().ToString() + (values.Count() < 2 ? "" : values.ElementAt(values.Count() - 1)?.FirstOrDefault().ToString()) : string.Empty; 
        }

        /// <summary>
        /// Keeps the caller's object rather than a copy, so later edits made by this control change
        /// that same object.
        /// </summary>
        public void UpdateContactData(ContactModel data)
        {
            _contactData = data;
            UpdateDisplay();
        }
        
        public ContactModel GetContactData()
        {
            return _contactData;
        }
        
        public void SetListener(VelroFenContactControlListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Inflates the row layout into this control and routes the selector, expand, phone and
        /// e-mail views to OnClick; the e-mail view also gets a length filter.
        /// </summary>
        private void Initialize(Context context)
        {
            Orientation = Android.Widget.Orientation.Horizontal;
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.xact_contact_control, this, true);

            _initials = FindViewById<TextView>(Resource.Id.InitialsTextView);
            _contactName = FindViewById<XactTextView>(Resource.Id.ContactNameTextView);

            _selector = FindViewById(Resource.Id.ContactSelector);
            _selector.SetOnClickListener(this);
            
            _expandButton = FindViewById<ImageView>(Resource.Id.ContactInformationToggleButton);
            _expandButton.SetOnClickListener(this);
            
            _phoneButton = FindViewById<ImageView>(Resource.Id.ContactPhoneNumberButton);
            _phoneButton.SetOnClickListener(this);

            _phoneNumber = FindViewById<TextView>(Resource.Id.ContactPhoneNumberTextView);
            _phoneNumber.SetOnClickListener(this);

            _emailButton = FindViewById<ImageView>(Resource.Id.ContactEmailAddressButton);
            _emailButton.SetOnClickListener(this);

            _emailAddress = FindViewById<TextView>(Resource.Id.ContactEmailAddressTextView);
            IInputFilter[] fArray = { new Android.Text.InputFilterLengthFilter(320) };
            _emailAddress.SetFilters(fArray);
            _emailAddress.SetOnClickListener(this);
        }

        /// <summary>
        /// Prefers the phone flagged primary and otherwise takes the first one; with no phones it
        /// returns a new PhoneModel, so callers never get null.
        /// </summary>
        private PhoneModel GetPrimaryPhone()
        {
	        var phones = _contactData.Phones;
	        return phones.Any() ? phones.FirstOrDefault(curPhone => curPhone.IsPrimary) ?? phones[0] : new PhoneModel();
        }

        /// <summary>
        /// The number and the extension are each run through their own mask, and the raw text is
        /// kept whenever a mask rejects it. A non-empty extension goes on a second line after the
        /// extension label, so the number N with extension 12 gives "N", a newline, then the label,
        /// a space and "12".
        /// </summary>
        private string GetPhoneText(PhoneModel phoneModel)
        {
            var phoneMask = new MaskedTextModel();
            var extMask = new MaskedTextModel();
            phoneMask.Mask = phoneModel.PhoneMask;
            extMask.Mask = phoneModel.PhoneExtMask;

            string number = phoneModel.Number;
            if (phoneMask.TrySetUnmaskedText(number))
            {
                number = phoneMask.TextNoPadding;
            }

            string text = number;
            var ext = phoneModel.Extension;
            if (!string.IsNullOrEmpty(ext))
            {
                if (extMask.TrySetUnmaskedText(ext))
                {
                    ext = extMask.TextNoPadding;
                }
                text = text + '\n' + Shared.Res.RS.LBL_EXTENSION_ABBREVIATION + ' ' + ext;
            }

            return text;
        }

        private void LaunchPhoneCallWithPermission(PhoneModel phoneModel)
        {
	        // Commas are pauses in dial strings, so the extension digits are sent after a delay;
	        // with no extension the string simply ends in three commas.
	        string appendedDigits = phoneModel.Number + ",,," + phoneModel.Extension;
	        PermissionRequest?.Invoke(Android.Manifest.Permission.CallPhone, appendedDigits);
        }

        private void LaunchEmailIntent()
        {
	        IntentUtils.SendEmail(Context, _emailAddress.Text);
        }

        /// <summary>
        /// The offered phone types come from the contact model, based on the type of the phone
        /// being edited; itemId is passed through to the dialog untouched.
        /// </summary>
        private void ShowPhoneEditorDialog(int itemId, PhoneModel phoneModel)
        {
            var phoneTypes = _contactData.GetAvailablePhoneTypes(phoneModel.PhoneType);
            var data = PhoneEditDialogData.Create(phoneModel, phoneTypes, DefaultPhoneType, true);
            PhoneEditDialog dialog = PhoneEditDialog.Create(PhoneViewerCallerId, itemId, data);
            dialog.SetListener(this);
            DialogFragmentPresenter.Show(FragmentManager, MakeDialogTag("PhoneEditorDialog"), dialog);
        }
		
		/// <summary>
		/// With non-empty data, the contact is wrapped in ContactData with its quick code and type
		/// and sent as JSON; otherwise only the type goes in the intent. Nothing is launched when
		/// Context is not an AppCompatActivity.
		/// </summary>
		private void ShowContactEdit(AdminContactType contactType, ContactModel data = null)
		{
            var contactIntent = new Intent(GetContext(), typeof(Contacts.ContactActivity));
            contactIntent.PutExtra("ContactType", (int)contactType);

            if (data != null && !data.IsEmpty())
            {
                var editData = new ContactData
                {
                    QuickCode = data.QuickCode,
                    ContactType = data.ContactType,
                    Contact = data.CreateContactJSON()
                };
                
                contactIntent.PutExtra("ContactData", JsonConvert.SerializeObject(editData));
            }
            
            contactIntent.PutExtra("FragmentTag", "ContactEdit");
            (Context as AppCompatActivity)?.StartActivityForResult(contactIntent, ContactPossiblyModifiedRequestCode);
        }
        
        /// <summary>
        /// Opens the same activity on the manager fragment for the current contact type, with the
        /// same request code as the editor.
        /// </summary>
        private void ShowContactManagement()
        {
            var managementIntent = new Intent(Context, typeof(Contacts.ContactActivity));
			managementIntent.PutExtra("ContactType", (int)_contactData.ContactType);
            managementIntent.PutExtra("FragmentTag", "ContactManager");
            (Context as AppCompatActivity)?.StartActivityForResult(managementIntent,  ContactPossiblyModifiedRequestCode);
        }

        /// <summary>
        /// Builds the chooser by hand: a no-selection row, one row per stored contact keyed by
        /// quick code, then a divider and the add and manage options. The row matching the current
        /// quick code gets a check mark.
        /// </summary>
        private void ShowContactListDialog()
        {
            // get list of available contacts
            Dictionary<string, ContactJSON> contacts = ModelManager.CurrentProjectModel.ContactsDataSource.GetContacts();
            bool scrolling = contacts.Count > MaxContactsWithoutScroll;
            int layout = scrolling ? Resource.Layout.xact_chooser_scrolling : Resource.Layout.xact_chooser;
            LayoutInflater inflater = LayoutInflater.From(Context);
            // Inflated without a parent because the AlertDialog takes it as its content view.
            ViewGroup mainView = (ViewGroup)inflater.Inflate(layout, null);
            ViewGroup contactParentView = mainView.FindViewById<ViewGroup>(Resource.Id.ContactListView);
            
            // create Dialog using the custom view
            AlertDialog alert = new AlertDialog.Builder(Context)
                .SetTitle(_contactData.Label)
                .SetView(mainView)
                .Create();
            
            // The no-selection row counts as current when the contact has no quick code.
            AddNoSelectionToCustomAlertView(contactParentView, inflater, alert, string.IsNullOrEmpty(_contactData.QuickCode));
            
            // add available contact
            contacts.ForEach(keyValue =>
            {
	            AddContactToCustomAlertView(keyValue, contactParentView, inflater, alert, keyValue.Key == _contactData.QuickCode);
            });
            
            // add divider and option views
            AddDividerToView(mainView);
            // The divider and the two options go into the root view, not into the list container,
            // so they come after the contact rows.
            AddAddContactOptionToCustomAlertView(mainView, inflater, alert);
            AddManageContactsOptionToCustomAlertView(mainView, inflater, alert);
            alert.Show();
        }

        private void AddNoSelectionToCustomAlertView(ViewGroup parentView, LayoutInflater inflater, AlertDialog alertDialog, bool isCurrent)
        {
            View itemView = inflater.Inflate(Resource.Layout.xact_chooser_textview_item, null, false);
            TextView textView = itemView.FindViewById<TextView>(Resource.Id.xactChooserItemNameTextView);
            textView.Text = XactSpinner.NoSelectionString;

            if (isCurrent)
            {
                var drawableRight = MediaUtils.GetColoredDrawable(Context, Resource.Drawable.ic_check, Resource.Color.xact_blue);
                textView.SetCompoundDrawablesWithIntrinsicBounds(null, null, drawableRight, null);
            }
            
            parentView.AddView(itemView);
            // Declared before it is assigned so that the lambda can refer to itself and
            // unsubscribe, which means a second tap before the dialog closes does nothing.
            EventHandler noSelectionClickHandler = null;
            
            noSelectionClickHandler = (sender, args) => {
                textView.Click -= noSelectionClickHandler;
                alertDialog.Dismiss();
                ClearCurrentContact();
            };
            
            textView.Click += noSelectionClickHandler;
            
            // The row is scrolled into view only when it is current and the list sits inside a
            // ScrollView, that is, in the scrolling layout.
            if (isCurrent && parentView.Parent is ScrollView scrollView)
            {
	            ScrollToView(scrollView, parentView, textView);
            }
        }
        
		private void AddContactToCustomAlertView(KeyValuePair<string, ContactJSON> contactKvp, ViewGroup parentView, LayoutInflater inflater, AlertDialog alertDialog, bool isCurrent)
		{
			View itemView = inflater.Inflate(Resource.Layout.xact_chooser_textview_item, null, false);
			TextView textView = itemView.FindViewById<TextView>(Resource.Id.xactChooserItemNameTextView);
			textView.Text = contactKvp.Value.Name;
            textView.Tag = contactKvp.Key;
      
			if (isCurrent)
			{
				var drawableRight = MediaUtils.GetColoredDrawable(Context, Resource.Drawable.ic_check, Resource.Color.xact_blue);
				textView.SetCompoundDrawablesWithIntrinsicBounds(null, null, drawableRight, null);
			}
			
			parentView.AddView(itemView);
            EventHandler contactClickHandler = null;
            
            contactClickHandler = (sender, args) => {
                textView.Click -= contactClickHandler;
                alertDialog.Dismiss();
				// The quick code is read back from the Tag set above; an empty code closes the
				// dialog without changing the contact.
				string quickCode = (sender as View)?.Tag.ToString();
				if (!string.IsNullOrEmpty(quickCode))
				{
					SetContactAsCurrent(quickCode);
				}
            };
            
            textView.Click += contactClickHandler;
            
            if (isCurrent && parentView.Parent is ScrollView scrollView)
            {
	            ScrollToView(scrollView, parentView, textView);
            }
		}

		/// <summary>
		/// The delay gives the row time to be laid out, so its hit rectangle is real before the
		/// ScrollView is asked to bring it on screen.
		/// </summary>
		private void ScrollToView(ScrollView scrollView, View parent, View childToShow)
		{
			// hacky, but suggested by https://stackoverflow.com/questions/4490763/content-view-remains-blank-when-adding-childview-to-on-start
			scrollView.PostDelayed(() =>
			{
				var hitRect = new Android.Graphics.Rect();
				childToShow.GetHitRect(hitRect);
				scrollView.RequestChildRectangleOnScreen(parent, hitRect, false);
			}, 100);
		}

		private void AddAddContactOptionToCustomAlertView(ViewGroup parentView, LayoutInflater inflater, AlertDialog alertDialog)
		{
			View itemView = inflater.Inflate(Resource.Layout.xact_chooser_text_option_item, null, false);
			TextView textView = itemView.FindViewById<TextView>(Resource.Id.xactChooserItemNameTextView);
			var drawableLeft = MediaUtils.GetColoredDrawable(Context, Resource.Drawable.ic_add_circle_outline, Resource.Color.xact_text_lt_gray);
            textView.SetCompoundDrawablesWithIntrinsicBounds(drawableLeft, null, null, null);
			textView.Text = Shared.Res.RS.ADD_CONTACT;
			parentView.AddView(textView);
			EventHandler addHandler = null;

			addHandler = (sender, args) => {
                textView.Click -= addHandler;
                alertDialog.Dismiss();
                // No data is passed, so the editor receives only the contact type.
                ShowContactEdit(_contactData.ContactType);
            };
            
            textView.Click += addHandler;
		}

		private void AddManageContactsOptionToCustomAlertView(ViewGroup parentView, LayoutInflater inflater, AlertDialog alertDialog)
		{
			View itemView = inflater.Inflate(Resource.Layout.xact_chooser_text_option_item, null, false);
			TextView textView = itemView.FindViewById<TextView>(Resource.Id.xactChooserItemNameTextView);
			var drawableLeft = MediaUtils.GetColoredDrawable(Context, Resource.Drawable.ic_edit, Resource.Color.xact_text_lt_gray);
            textView.SetCompoundDrawablesWithIntrinsicBounds(drawableLeft, null, null, null);
			textView.Text = Shared.Res.RS.MANAGE_CONTACTS;
			parentView.AddView(textView);
			EventHandler addHandler = null;

			addHandler = (sender, args) => {
                textView.Click -= addHandler;
                alertDialog.Dismiss();
                ShowContactManagement();
            };
            
            textView.Click += addHandler;
		}

		private void AddDividerToView(ViewGroup parentView)
		{
			View dividerView = new View(Context);
			// A full-width line one pixel high.
			dividerView.LayoutParameters = new LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, 1);
			dividerView.SetBackgroundResource(Resource.Color.xact_text_lt_gray);
			parentView.AddView(dividerView);
		}
		
		/// <summary>
		/// Makes the picked contact the data source's default, then refills the held model in
		/// place, so the listener and this view share the same updated object.
		/// </summary>
		private void SetContactAsCurrent(string quickCode)
		{
            var dataSource = ModelManager.CurrentProjectModel.ContactsDataSource;
            var newContact = dataSource.GetContactOrNull(quickCode);
            dataSource.SetDefault(quickCode, true);
            
            // keep a copy of the type so that it doesn't get cleared like a custom contact would be
            var temp = _contactData.ContactType;
            
            _contactData.ClearAll();
            _contactData.FromContactJSON(newContact, quickCode);
            // Set explicitly after the fill so that later checks against the data source's keys
            // find this contact.
            _contactData.QuickCode = quickCode;
            _contactData.ContactType = temp;
            
            // update the data and the UI
            _listener?.OnSave(_contactData);
            UpdateDisplay();
		}
		
		/// <summary>
		/// Empties the held model, reports it through the listener, then redraws.
		/// </summary>
		private void ClearCurrentContact()
		{
			// this assumes a non-empty data set already
			_contactData.ClearAll();
			
			_listener.OnSave(_contactData);
			UpdateDisplay();
		}

		/// <summary>
		/// Asks whether a typed-in contact that is missing from the data source should be stored;
		/// Yes runs OnConfirmAddContact, and ReconnectDialogsIfNecessary attaches that callback
		/// again after a restore.
		/// </summary>
		private void ShowConfirmationDialog()
        {
			var messageDialog = XactMessageDialogFragment.CreateDismissing(null, Shared.Res.RS.CONTACT_DOES_NOT_EXIST_MSG(_contactData.Name), Shared.Res.RS.YES, Shared.Res.RS.NO);
			messageDialog.OnPositiveButton = bundle => { OnConfirmAddContact(); };
	        DialogFragmentPresenter.Show(FragmentManager, MakeDialogTag(ConfirmAddContactDialogTag), messageDialog);
		}

		private void OnConfirmAddContact()
		{
			// Stores the typed-in contact under its current quick code and writes the contacts
			// file at once (the built data source's flush); it does not become the default contact.
			ModelManager.CurrentProjectModel.ContactsDataSource.AddOrUpdate(_contactData.QuickCode, _contactData.CreateContactJSON(), setDefault: false, flush: true);
		}
		
        /// <summary>
        /// For example, the prefix "PhoneEditorDialog" with the title "Estimator" gives the tag
        /// "PhoneEditorDialogEstimator".
        /// </summary>
        private string MakeDialogTag(string dialogTagPrefix)
        {
            return dialogTagPrefix + ContactTitle;
        }
        #endregion
        
        #region Listener methods

        /// <summary>
        /// Matches the tapped view by reference; each branch handles one view and returns.
        /// </summary>
        public void OnClick(View view)
        {
            if (view == _expandButton)
            {
	            // Flipping the rotation is what switches the expanded state that
	            // UpdateExpandedDisplay reads.
	            _expandButton.Rotation = _expandButton.Rotation ==  ExpandedRotation ? CollapsedRotation : ExpandedRotation;
	            UpdateExpandedDisplay();
	            return;
            }

            if (view == _selector)
            {
	            OnContactNameClicked();
	            return;
            }

            if (view == _phoneButton)
            {
	            var phones = _contactData.Phones;
	            if (phones.Any())
	            {
		            // Dials the primary phone, which is the number shown in the row.
		            LaunchPhoneCallWithPermission(GetPrimaryPhone());
	            }
	            return;
            }

            if (view == _phoneNumber)
            {
	            // The editor opens on the same primary phone that the row displays.
	            ShowPhoneEditorDialog(XactPhoneViewer.NewId, GetPrimaryPhone());
	            return;
            }

            if (view == _emailButton)
            {
				LaunchEmailIntent();
	            return;
            }
            
            if (view == _emailAddress)
            {
				// Tapping the address opens the full contact editor with the current data instead
				// of starting an e-mail.
				ShowContactEdit(_contactData.ContactType, _contactData);
            }
        }

        /// <summary>
        /// Claim reps and estimators choose from the shared contact list; every other type goes
        /// straight to the editor with its own data.
        /// </summary>
        public void OnContactNameClicked()
        {
			var type = _contactData.ContactType;
			if (type == AdminContactType.ClaimRep || type == AdminContactType.Estimator)
			{
				OnClaimRepOrEstimatorClick();
				return;
			}
			ShowContactEdit(_contactData.ContactType, _contactData);
        }
        
        /// <summary>
        /// A contact with a name whose quick code is not a stored key leads to the confirm dialog.
        /// Otherwise a non-empty store opens the chooser, and an empty store opens the editor with
        /// only the type.
        /// </summary>
        private void OnClaimRepOrEstimatorClick()
        {
			// show typed in contact, or a list of contacts if one exists, or an editor menu
            if (!string.IsNullOrEmpty(_contactData.Name) && !ModelManager.CurrentProjectModel.ContactsDataSource.GetContacts().ContainsKey(_contactData.QuickCode))
            {
	            ShowConfirmationDialog();
	            return;
            }
	        
            if (ModelManager.CurrentProjectModel.ContactsDataSource.GetContacts().Any())
            {
                ShowContactListDialog();
                return;
            }
	        
	        ShowContactEdit(_contactData.ContactType);
        }
        #endregion

        #region Phone Dialog Listener

        /// <summary>
        /// Replaces the first phone whose type matches either the new or the original type, so
        /// changing a phone's type edits it rather than adding a second one. For example, editing
        /// Home into Work when only Home exists replaces Home; with no match the phone is added.
        /// The listener is not notified.
        /// </summary>
        void IPhoneEditDialogListener.OnSave(int callerId, int id, PhoneEditDialogData data, string originalPhoneType)
        {
            if (callerId == PhoneViewerCallerId)
            {
	            PhoneModel phoneModel = data.CreatePhoneModel();
	            var index = _contactData.Phones.FindIndex(phone => phone.PhoneType == phoneModel.PhoneType || phone.PhoneType == originalPhoneType);
	            if (index != -1)
	            {
		            _contactData.Phones[index] = phoneModel;
	            }
	            else
	            {
					_contactData.AddPhone(phoneModel);
	            }
				UpdateDisplay();
            }
        }

        /// <summary>
        /// The model chooses the primary phone by type, and the redraw then shows that phone in the
        /// row.
        /// </summary>
        void IPhoneEditDialogListener.OnPrimarySelected(int callerId, int id, string phoneType)
        {
            if (callerId == PhoneViewerCallerId)
            {
	            _contactData.UpdatePrimaryPhone(phoneType);
				UpdateDisplay();
            }
        }

        #endregion

        /// <summary>
        /// Errors are shown only on the name view.
        /// </summary>
        public void ShowError(string msg)
        {
            _contactName.ShowError(msg);
        }

        public void HideError()
        {
            _contactName.HideError();
        }
    }
}
