using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Core.Data;
using EmailFormatting = Core.Data.EmailFormatting;
using Core.Interface.ITables;
using Core.Sys;
using SysDoc = Ixrerio.Data.SystemDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Contact.Model
{
    /// <summary>Model Class for the Name section of the Contact Information control.</summary>
    public class ContactNameModel : SharedNameModel, IInspectionModel
    {
        #region Constructor

        /// <summary>Initializes a new instance of the ContactNameModel class.</summary>
        public ContactNameModel(bool showErrors = false)
        {
            ShowInspectionErrors = showErrors;
            ShowRequiredFieldErrors = false;
        }
        #endregion

        #region Data Members

        /// <summary>
        /// True if inspection errors are being shown; false otherwise. Determines what method is used
        /// to check for missing information, and also affects what icon is used when an error is found.
        /// </summary>
        public bool ShowInspectionErrors { get; private set; }

        #region Events

        /// <summary>Occurs when [name changed].</summary>
        public event EventHandler NameChanged;

        /// <summary>Occurs when [email changed].</summary>
        public event EventHandler EmailChanged;

        /// <summary>Occurs when [sat image link clicked].</summary>
        public event RoutedEventHandler SatImageLinkClicked;
        #endregion

        #endregion

        /// <summary>
        /// True if import contact choice is visible; false otherwise.
        /// </summary>
        public bool ImportVisible { get; set; }

        /// <summary>
        /// Gets or sets the label for the Import contact button.
        /// </summary>
        /// <value>The import button text.</value>
        internal string ImportButtonText { get; set; }

        /// <summary>
        /// True if import contact is enabled; false otherwise.
        /// </summary>
        internal bool ImportEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [address required].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [address required]; otherwise, <c>false</c>.
        /// </value>
        public bool AddressRequired { get; set; }

        /// <summary>
        /// True if the contact being used is a Claim Representative; false otherwise.
        /// </summary>
        public bool IsClaimRep { get { return Contact is ClaimRepDoc && _type == ContactTypeEnum.ClaimRep; } }

        /// <summary>Gets or sets the name of the edit box control.</summary>
        /// <value>The name of the edit box control.</value>
        internal string SatLinkControlName
        {
            get { return _satLinkControlName; }
            set
            {
                if (_satLinkControlName != value)
                {
                    _satLinkControlName = value;
                    OnChange("SatLinkControlName");
                }
            }
        }
        /// <summary>Gets or sets when there is no image so no link is shown</summary>
        /// <value>
        ///   <c>true</c> if [sl no image link]; otherwise, <c>false</c>.
        /// </value>
        internal bool SlNoImageLink
        {
            get { return _slNoImageLink; }
            set
            {
                if (_slNoImageLink != value)
                {
                    _slNoImageLink = value;
                    OnChange("SlNoImageLink");
                }
            }
        }
        internal bool NameModified
        {
            get { return _nameModified; }
            set
            {
                if (_nameModified != value)
                {
                    _nameModified = value;
                    OnChange("NameModified");
                }
            }
        }

        /// <summary>Gets or sets the name text box data.</summary>
        /// <remarks>
        /// This has a delayed bind that calls the GenerateQuickCode. This pauses for one second.</remarks>
        /// <value>The name text box data.</value>
        internal string NameText
        {
            get { return _nameText; }
            set
            {
                if (_nameText != value)
                {
                    _nameText = value;
                    // Quick code generation is suppressed while fields are filled from the
                    // document. Otherwise loading a contact would start the timer and could
                    // replace its stored code.
                    if (!_isInitializing) GenerateQuickCode();
                    OnChange("NameText");
                }
            }
        }
        /// <summary>Displayed the Error Text when Name is Not Present.</summary>
        /// <value>The name error text.</value>
        public string NameErrorText
        {
            // While no custom text is set, the default empty-name message is shown.
            get { return _nameErrorText ?? RS.CONTACT_EMPTY_NAME; }
            set
            {
                if (_nameErrorText != value)
                {
                    _nameErrorText = value;
                    OnChange("NameErrorText");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether the Name Error Text should be visible..</summary>
        /// <remarks>
        /// This is used if the user hasn't provided a name text box data value.</remarks>
        /// <value>
        /// <c>true</c> if [name error visible]; otherwise, <c>false</c>.
        /// </value>
        public bool NameErrorVisible
        {
            get { return _nameErrorVisible; }
            set
            {
                if (_nameErrorVisible != value)
                {
                    _nameErrorVisible = value;
                    // Listeners are told the violation state changed before the property
                    // notification is raised.
                    SysAction.RunAction(UpdateViolationStatus);
                    OnChange("NameErrorVisible");
                }
            }
        }

        /// <summary>Gets or sets the quick code text box data.</summary>
        /// <value>The quick code text box data.</value>
        internal string QuickCodeText
        {
            get { return _quickCodeText; }
            set
            {
                if (_quickCodeText != value)
                {
                    _quickCodeText = value;
                    OnChange("QuickCodeText");
                }
            }
        }

        /// <summary>Gets or sets the email text box data.</summary>
        /// <value>The email text box data.</value>
        internal string EmailText
        {
            get { return _emailText; }
            set
            {
                if (_emailText != value)
                {
                    _emailText = value;
                    OnChange("EmailText");
                }
            }
        }

        /// <summary>Displayed the Error Text when Email is Not Formatted Correctly.</summary>
        /// <value>The email text box data.</value>
        public string EmailErrorText
        {
            // While no custom text is set, the default formatting message is shown.
            get { return _emailErrorText ?? RS.EMAIL_NOT_FORMATTED_CORRECTLY; }
            set
            {
                if (_emailErrorText != value)
                {
                    _emailErrorText = value;
                    OnChange("EmailErrorText");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether the Email Error Text should be visible..</summary>
        /// <value>
        /// <c>true</c> if [email error visible]; otherwise, <c>false</c>.
        /// </value>
        public bool EmailErrorVisible
        {
            get { return _emailErrorVisible; }
            set
            {
                if (_emailErrorVisible != value)
                {
                    _emailErrorVisible = value;
                    OnChange("EmailErrorVisible");
                }
            }
        }

        /// <summary>
        /// True if we should show a link to open the associated image file; false otherwise.
        /// </summary>
        internal bool ShowImageLink
        {
            get { return _showImageLink; }
            set
            {
                if (_showImageLink != value)
                {
                    _showImageLink = value;
                    OnChange("ShowImageLink");
                }
            }
        }

        /// <summary>
        /// True if the email textbox is enabled; false otherwise.
        /// </summary>
        internal bool EmailEnabled
        {
            get { return _emailEnabled; }
            set
            {
                if (_emailEnabled != value)
                {
                    _emailEnabled = value;
                    OnChange("EmailEnabled");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether quick code is enabled.</summary>
        /// <value>
        ///   <c>true</c> if quick code is enabled; otherwise, <c>false</c>.
        /// </value>
        internal bool QuickCodeEnabled
        {
            get { return _quickCodeEnabled; }
            set
            {
                if (_quickCodeEnabled != value)
                {
                    _quickCodeEnabled = value;
                    OnChange("QuickCodeEnabled");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether the contact name is enabled.</summary>
        /// <value>
        ///   <c>true</c> if [name enabled]; otherwise, <c>false</c>.
        /// </value>
        internal bool NameEnabled
        {
            get { return _nameEnabled; }
            set
            {
                if (_nameEnabled != value)
                {
                    _nameEnabled = value;
                    OnChange("NameEnabled");
                }
            }
        }

        /// <summary>Gets or sets the alternate name label. (Business or DBA)</summary>
        /// <value>The label to display.</value>
        [CanBeNull]
        internal string AlternateNameLabel
        {
            get { return _alternateNameLabel; }
            set { _alternateNameLabel = value; }
        }

        /// <summary>
        /// True if the ECS download has occurred; false otherwise.
        /// This is used to determine if we should lock the name field.
        /// </summary>
        internal bool ECSDownloaded
        {
            get { return _ECSDownloaded; }
            set { _ECSDownloaded = value; }
        }

        /// <summary> True if quick code is visible; false otherwise. </summary>
        internal bool QuickCodeVisible
        {
            get { return _quickCodeVisible; }
            set
            {
                if (_quickCodeVisible != value)
                {
                    _quickCodeVisible = value;
                    OnChange("QuickCodeVisible");
                }
            }
        }

        /// <summary>Gets the current Contact.</summary>
        /// <value>The current Contact.</value>
        public ContactDoc Contact
        {
            get { return _contact; }
            set
            {
                _contact = value;

                // A null contact leaves StartQuickCode at its previous value.
                if (value != null)
                    StartQuickCode = value.QuickCode;
            }
        }

        /// <summary>
        /// Clean interface for the image document (Readjust Image location for ECS, PCC, SL).
        /// </summary>
        public ImageDoc SatelliteImage
        {
            get { return _satImageDoc; }
            set
            {
                _satImageDoc = value;
                if (_satImageDoc != null)
                    ShowImageLink = SlNoImageLink;
            }
        }

        #region Claim Rep Data Members
        /// <summary>Gets or sets the ADJ FCN text box data.</summary>
        /// <value>The ADJ FCN text box data.</value>
        internal string AdjFCNText { get; set; }
        /// <summary>Gets or sets the Adj Number text box date</summary>
        /// <value>The adj number text box data.</value>
        internal string AdjNumberText { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [ADJ FCN visible].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [ADJ FCN visible]; otherwise, <c>false</c>.
        /// </value>
        public bool AdjFCNVisible { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [ADJ Number visible].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [ADJ FCN visible]; otherwise, <c>false</c>.
        /// </value>
        public bool AdjNumberVisible { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [ADJ FCN is read only].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [ADJ FCN read only]; otherwise, <c>false</c>.
        /// </value>
        public bool AdjFCNReadOnly { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [ADJ Number is read only].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [ADJ Number read only]; otherwise, <c>false</c>.
        /// </value>
        public bool AdjNumberReadOnly { get; set; }
        #endregion

        #region Contact Name fields
        /// <summary>Data Members for the Name UI element</summary>
        private string _alternateNameLabel;
        private bool _ECSDownloaded;
        private string _quickCodeText;
        private bool _quickCodeEnabled;
        private string _nameText;
        private bool _nameErrorVisible;
        private string _nameErrorText;
        private bool _nameEnabled;
        private bool _nameModified;
        bool _quickCodeVisible;
        #endregion

        #region Variable declarations
        /// <summary>
        /// Stores all the important flags that determine how the presenter should behave.
        /// For the meanings of these flags, see the documentation on ContactFlags.
        /// </summary>
        protected ContactFlags _flags;

        /// <summary>The ImageDoc of our Satellite Image that is associted with this Contact</summary>
        private ImageDoc _satImageDoc;

        /// <summary>Contact Type of Currrently Open Contact</summary>
        private ContactTypeEnum _type;
        /// <summary>Currently Open Contact</summary>
        private ContactDoc _contact;

        /// <summary>Our Timer for Auto Generating Quick Code</summary>
        DispatcherTimer _timer;

        /// <summary>Name of the Edit Control for the Satellite Image</summary>
        private string _satLinkControlName;

        /// <summary>when true we have no image to link to</summary>
        private bool _slNoImageLink;

        /// <summary>Data members for the Email Address UI Element</summary>
        private string _emailText;
        private bool _emailErrorVisible;
        private string _emailErrorText;
        /// <summary>True if we should show satellite image Link; false otherwise</summary>
        private bool _showImageLink;
        /// <summary>True if the email textbox is enabled; false otherwise</summary>
        private bool _emailEnabled;

        /// <summary>True while the fields are being filled; suppresses quick code generation.</summary>
        private bool _isInitializing = false;
        #endregion

        #region Inspection Related Members
        /// <summary>
        /// True if inspection errors are being shown; false otherwise. Determines what method is used
        /// to check for missing information, and also affects what icon is used when an error is found.
        /// </summary>
        internal bool ShowRequiredFieldErrors;
        #endregion

        #region Event handlers

        /// <summary>
        /// Gets the flags provided at initialization.
        /// </summary>
        public Ixrerio.Data.Contact.ContactFlags Flags { get { return _flags; } }
        #endregion

        #region Non-UX Methods
        /// <summary>Copy method.  Copies all data members from one object to another.</summary>
        /// <param name="type">ContactTypeEnum for this contact</param>
        /// <param name="contact">ContactDoc that we've edited</param>
        /// <param name="defAddrType">Address_Type that should be Default Selected</param>
        /// <param name="defPhoneType">Phone_Type that should be Default Selected</param>
        /// <param name="xm8State">The application state.</param>
        /// <param name="flags">Flags provided to the MPContactInformationModel Initialize call.</param>
        /// <param name="addressRequired">True if an address must be provided.</param>
        public void Initialize(ContactTypeEnum type, ContactDoc contact, string defAddrType, string defPhoneType, IXm8State xm8State, ContactFlags flags, bool addressRequired)
        {
            // This flag stays set across the assignments below so that setting NameText does not
            // start quick-code generation. It must be cleared at the end, because nothing else
            // resets it.
            _isInitializing = true;

            Xm8State = xm8State;
            _type = type;
            // A null contact is replaced with an empty document so later members can dereference
            // _contact. StartQuickCode is still taken from the argument, so it becomes "" in that
            // case.
            _contact = contact ?? new ContactDoc();
            DefAddrType = defAddrType;
            DefPhoneType = defPhoneType;
            // StartQuickCode holds the code as loaded. ValidateQuickCode compares against it to
            // decide whether a uniqueness check is needed.
            StartQuickCode = (contact == null) ? "" : contact.QuickCode;

            NameText = _contact.Name;
            QuickCodeText = _contact.QuickCode;
            EmailText = _contact.ContactMethods.Email.Address;

            ImportButtonText = RS.IMPORT_FROM_CONTACTS;
            ImportVisible = false;

            InitChildModels();

            // Flags are stored after the child models are built. InitChildModels therefore cannot
            // consult _flags.
            _flags = flags;

            NoQuickCode = FlagFunctions.IsFlagOn(flags, ContactFlags.NO_QUICK_CODE);
            Assignment = FlagFunctions.IsFlagOn(flags, ContactFlags.ASSIGNMENT);
            AddressRequired = addressRequired;

            _isInitializing = false;
        }

        private void InitChildModels()
        {
            // Xm8State must already be set, because the phone format is chosen from it. It is
            // assigned above.
            PhoneControlModel = new PhoneControlModel
            {
                ContactMethods = null,
                Format = Xm8State.IsGlobalVersion ? PhoneFormats.FreeForm : PhoneFormats.NorthAmerica,
                CoreTableLists = null,
                Type = String.Empty,
                ShowErrors = ShowInspectionErrors
            };
        }

        /// <summary>Validating all User Entries</summary>
        /// <code>void ValidateFields()</code>
        /// <param name="showMessage">True to show a message box for failed checks.</param>
        public virtual bool ValidateFields(bool showMessage)
        {
            // When NoQuickCode is set, an empty name is also allowed and the quick code is not
            // checked at all.
            var checkEmpty = !NoQuickCode;
            if (!ValidateName(checkEmpty, showMessage))
            {
                if (_presenterSetFocus != null) _presenterSetFocus(NameControlName, false);
                return false;
            }

            if (checkEmpty)
            {
                var result = ValidateQuickCode(showMessage);
                if (!result)
                {
                    if (_presenterSetFocus != null) _presenterSetFocus(QuickCodeControlName, false);
                    return false;
                }
            }

            // Checks run in order and stop at the first failure: name, quick code, email, phone,
            // address. Focus is moved only for name and quick code failures. The email message is
            // shown even when showMessage is false.
            if (!EmailFormatting.ValidateEmail(EmailText))
            {
                if (_presenterMessageBox != null) _presenterMessageBox(Core.Data.Res.RS.INVALID_EMAIL_ADDRESS);
                return false;
            }

            if (!PhoneControlModel.ValidateFields(showMessage))
            {
                if (_presenterMessageBox != null) _presenterMessageBox(RS.INVALID_PHONE_NUMBER);
                return false;
            }

            if (!IsAddressValid())
            {
                return false;
            }

            return true;
        }

        /// <summary>Saving all User Entries</summary>
        /// <returns>bool</returns>
        public virtual bool SaveInformation()
        {
            bool saveExists = false;
            //{ Name
            if (_contact.Name != NameText)
            {
                _contact.Name = NameText;
                saveExists = true;
            }

            //{ QuickCode
            if (_contact.QuickCode != QuickCodeText.ToUpper())
            {
                _contact.QuickCode = QuickCodeText.ToUpper();
                saveExists = true;
            }

            // Address edits count as changes even though this method does not copy any address
            // fields.
            saveExists |= _contact.Addresses.XMLChanged;

            //{ Phone
            var phone = PhoneControlModel;
            // The phone save is called first, and its result is then combined with saveExists, so
            // the save runs even when a change has already been found.
            saveExists = phone.SaveInformation() || saveExists;

            //{ Email Address
            if (_contact.ContactMethods.Email.Address != EmailText)
            {
                _contact.ContactMethods.Email.Address = EmailText;
                saveExists = true;
            }

            saveExists = phone.UpdateEmailAddress() || saveExists;

            // Claim-rep numbers are written but do not set saveExists. Changing only them reports
            // no change.
            if (IsClaimRep)
            {
                ((ClaimRepDoc)Contact).AdjusterNumber = AdjNumberText;
                ((ClaimRepDoc)Contact).AdjusterFCN = AdjFCNText;
            }

            return saveExists;
        }

        /// <summary>
        /// This save the XML from the view into the XML Document Model. 
        /// </summary>
        public bool SaveName()
        {
            bool saveExists = false;
            //{ Name
            if (_contact.Name != NameText)
            {
                _contact.Name = NameText;
                saveExists = true;
            }
            return saveExists;
        }
        /// <summary>
        /// This save the XML from the view into the XML Document Model. 
        /// </summary>
        public bool SaveEmail()
        {
            bool saveExists = false;
            //{ Email Address
            if (_contact.ContactMethods.Email.Address != EmailText)
            {
                _contact.ContactMethods.Email.Address = EmailText;
                if (PhoneControlModel != null)
                {
                    PhoneControlModel.UpdateEmailAddress();
                }
                saveExists = true;
            }
            return saveExists;
        }
        /// <summary>Fills the name, email, and phone fields with the values from the current contact.</summary>
        protected internal virtual void FillFields()
        {
            // Re-entrancy guard, as in Initialize. Refilling NameText must not trigger generation.
            _isInitializing = true;

            QuickCodeVisible = !NoQuickCode;
            EmailText = _contact.ContactMethods.Email.Address;
            NameText = _contact.Name;

            // Called after NameText is refilled, because the assignment lock below depends on the
            // current name.
            SetReadOnly(ReadOnly);

            // only display the Import choice when a profile is set and the import task is available
            if (Xm8State != null)
            {
                if (string.IsNullOrEmpty(Xm8State.ProfileCode))
                    ImportVisible = false;
                else
                    ImportVisible &= Xm8State.IsAvailable(AvailableEnum.UN_TASK_POLICY_DETAIL_CONTACT_IMPORT);
                // ImportVisible is an auto-property, so the view is notified explicitly.
                OnChange("ImportVisible");
            }

            _isInitializing = false;
        }

        /// <summary>Sets and displays name, email, and quick code as read only if the parameter is true; otherwise.</summary>
        /// <param name="readOnly">True to read only.</param>
        public virtual void SetReadOnly(bool readOnly)
        {
            SetReadOnly(readOnly, false);
        }
        /// <summary>Sets and displays name, email, and quick code as read only if the parameter is true; otherwise.</summary>
        /// <param name="readOnly">True to read only</param>
        /// <param name="resetAsgnFlag">True to turn off Assignment flag.</param>
        public virtual void SetReadOnly(bool readOnly, bool resetAsgnFlag)
        {
            ReadOnly = readOnly;

            PhoneControlModel.SetReadOnly(readOnly, resetAsgnFlag);

            var emailReadOnly = readOnly;
            var nameReadOnly = readOnly;
            var quickCodeReadOnly = readOnly;

            // $WORK_AROUND$ Assignment flag used to turn off read only interlocks.
            if (resetAsgnFlag) Assignment = false;

            //add assignment check
            if (Assignment &&
                !Xm8State.IsAvailable(AvailableEnum.SKETCHPAD_AVAILABLE_FLAG) &&
                Xm8State.IsAvailable(AvailableEnum.ASGN_VECTOR_SKETCHPAD_DIRECTIVE) &&
                NameText.Replace(" ", "").Trim().Length > 0)
            {
                nameReadOnly = true;
                quickCodeReadOnly = true;
            }

            QuickCodeEnabled = !quickCodeReadOnly;
            // A completed ECS download keeps the name locked regardless of readOnly.
            NameEnabled = !nameReadOnly && !ECSDownloaded;
            EmailEnabled = !emailReadOnly;
            ImportEnabled = !readOnly;
            // ImportEnabled is an auto-property with no notification, so the change is raised
            // explicitly.
            OnChange("ImportEnabled");

            InformPresenterReadOnlyChange(ReadOnly);

        }

        /// <summary>Refreshes the current view.</summary>
        /// <code>void Refresh()</code>
        public virtual void Refresh()
        {
            Refresh(false);
        }

        /// <summary>
        /// Refreshes the current view.
        /// </summary>
        /// <param name="useLastSelected">False if Default Country Should be Used.</param>
        /// <code>void Refresh( bool )</code>
        public virtual void Refresh(bool useLastSelected)
        {
            // Reloading data to refresh
            FillFields();
            HavePresenterRefresh();

            PhoneControlModel.Refresh(useLastSelected);
        }

        /// <summary>
        /// See Base Class
        /// </summary>
        public virtual void SetFocusToFirstField()
        {
            if (Assignment) return;
            // There is no null check here, unlike the other _presenterSetFocus calls. A presenter
            // must be attached before this runs.
            _presenterSetFocus(NameControlName, true);
        }
        #endregion

        /// <summary>This function builds a Phone Control Model Object.</summary>
        internal virtual void InitPhoneControl()
        {
            InitPhoneControl(_contact, _contact.ContactMethods);
        }

        /// <summary>Calls Tables AutoGenerate QuickCode.</summary>
        protected virtual void GenerateQuickCode()
        {
            if (NoQuickCode)
            {
                return;
            }
            if (_timer == null)
            {
                // DispatcherTimer ticks on the dispatcher thread that created it. This lets the
                // callback set QuickCodeText and raise change notifications without marshalling.
                _timer = new DispatcherTimer();
                _timer.Interval = new TimeSpan(0, 0, 1);//1 sec
                _timer.Tick += GenerateQuickCodeAsync;
            }
            // Stopping and then restarting pushes the one-second delay back on every keystroke, so
            // generation runs only after the user has paused typing for a full second.
            _timer.Stop();
            _timer.Start();
        }

        /// <summary>
        /// Generates a quick code for the contact if conditions are met.
        /// N.B. when we run this in version control, the timer was running in another thread and the display was not being updated
        /// when we ran the Claim Suite tests.  This is the reason for the UI Dispatcher we added.
        /// </summary>
        /// <param name="sender">The timer that elapsed.</param>
        /// <param name="e">The event data.</param>
        private void GenerateQuickCodeAsync(object sender, EventArgs e)
        {
            if (_timer != null)
            {
                // The handler is detached and the timer dropped, so each burst of typing produces
                // at most one generation. The next NameText change builds a new timer.
                _timer.Tick -= GenerateQuickCodeAsync;
                _timer.Stop();
                _timer = null;
            }

            string tempName = NameText.Replace(" ", "").Trim();
            // Preview of the locally derived code: the first five characters of the name with
            // spaces removed, upper-cased. For example, "Smith Jones" gives "SMITHJONES", then
            // "SMITH". A name of fewer than five characters is used whole, so "Al B" gives "ALB".
            // If this already equals QuickCodeText, the service is not called.
            string generatedQC = tempName.Substring(0, tempName.Length < 5 ? tempName.Length : 5).ToUpper();
            if (generatedQC == QuickCodeText)
            {
                return;
            }

            if (Xm8State != null)
            {
                // The callback may run after NameText has changed again. In that case it
                // overwrites QuickCodeText with a code based on the earlier name.
                GenerateQuickCodeAsync(_type, tempName, Xm8State,
                                       generatedName => QuickCodeText = generatedName);
            }
        }

        /// <summary>
        /// Asynchronous generation of quick codes based on the contact type, name and number of characters desired.
        /// </summary>
        /// <param name="type">The contact type.</param>
        /// <param name="nameText">The contact name.</param>
        /// <param name="state">The application state.</param>
        /// <param name="generatedCodeCallback">Receives the generated code.</param>
        public static void GenerateQuickCodeAsync(ContactTypeEnum type, [CanBeNull] string nameText,
                                                         [NotNull] Ixrerio.Interface.ITables.IXm8State state, [NotNull] Action<string> generatedCodeCallback)
        {
            // standardized way to clean up quickcode input 
            var result = nameText == null ? null : nameText.Replace(" ", "").Trim();
            // The code length of 5 matches the five-character prefix used in the local preview. If
            // one changes, the other must change with it, or the early-return comparison stops
            // matching.
            state.Xm8Tables.Contact.GenerateCodeAsync(type, result, 5, generatedCodeCallback);
        }

        /// <summary>
        /// Perform Business Rules Validation of Name Control
        /// 
        /// Rule #1: The contact name field may NOT be blank UNLESS the 2027 option is TRUE.
        /// </summary>
        /// <param name="checkEmpty">True to reject a blank name.</param>
        internal virtual bool ValidateName(bool checkEmpty)
        {
            return ValidateName(checkEmpty, true);
        }
        /// <summary>
        /// Perform Business Rules Validation of Name Control
        /// 
        /// Rule #1: The contact name field may NOT be blank UNLESS the 2027 option is TRUE.
        /// </summary>
        /// <param name="checkEmpty">True to reject a blank name.</param>
        /// <param name="showMessageBox">if set to <c>true</c> [show message box].</param>
        /// <returns>True if the name is valid.</returns>
        protected virtual bool ValidateName(bool checkEmpty, bool showMessageBox)
        {
            if (checkEmpty && !ValidateName(NameText))
            {
                if (_presenterMessageBox != null && showMessageBox)
                {
                    _presenterMessageBox(RS.CONTACT_EMPTY_NAME);
                }

                return false;
            }

            // While inserting, a name that was edited triggers a fresh generation during
            // validation. The flag is then cleared so this happens once per edit.
            if (NameModified && SlInserting)
            {
                GenerateQuickCode();
                NameModified = false;
            }

            return true;
        }

        /// <summary>
        /// Check for a Non-Blank Content in the Name field.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>True if the name is valid.</returns>
        public static bool ValidateName(string name)
        {
            // Spaces are stripped, so a name made only of spaces is blank. Null is also blank.
            return name != null && name.Replace(" ", "").Trim().Length > 0;
        }

        internal virtual bool ValidateQuickCode()
        {
            return ValidateQuickCode(true);
        }

        /// <summary>
        /// Validate the Quick Code. Spaces are removed.
        /// 
        /// Rule #1: If the Name Field is not blank, the Quick Code may not be blank
        ///  and must not already be used by another contact of the same type.
        /// </summary>
        /// <returns>True if the quick code is valid.</returns>
        /// <code>bool ValidateQuickCode()</code>
        protected virtual bool ValidateQuickCode(bool showMessageBox)
        {
            string tempName = NameText.Replace(" ", "").Trim();
            // With no name there is nothing to key a quick code on, so an empty code is accepted.
            if (tempName.Length == 0)
            {
                return true;
            }

            string tempQuickCode = QuickCodeText.Replace(" ", "").Trim();
            // The stripped code is written back, so the field shown to the user loses its spaces
            // as a side effect of validation.
            QuickCodeText = tempQuickCode;

            if (QuickCodeText.Length == 0)
            {
                if (_presenterMessageBox != null && showMessageBox)
                {
                    _presenterMessageBox(RS.CONTACT_EMPTY_QC);
                }

                return false;
            }

            // The uniqueness lookup is skipped when the code is unchanged from the one the contact
            // was loaded with, so a contact does not collide with itself. It is always run while
            // inserting, because the loaded code then belongs to no saved record.
            if (tempQuickCode != StartQuickCode || SlInserting)
            {
                if (Xm8State.Xm8Tables.Contact.Exists(_type, tempQuickCode))
                {
                    if (_presenterMessageBox != null && showMessageBox)
                    {
                        _presenterMessageBox(RS.CONTACT_CHOOSE_DIFFERENT_QC(tempQuickCode));
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>Called when the input name has changed.</summary>
        internal void InputNameChanged()
        {
            if (ShowRequiredFieldErrors)
            {
                NameErrorVisible = !ValidateName(NameText);
            }

            // checkEmpty is false, so this never fails. It is called for the
            // inserting-regeneration side effect.
            ValidateName(false);
            var nameChanged = NameChanged;
            if (nameChanged != null) nameChanged(this, EventArgs.Empty);

            // Each name edit is written straight to the document. An edit is not held back until
            // SaveInformation.
            SaveName();
        }

        /// <summary>
        /// Called when the input quick code has changed.  Ensures the code is always upper case.
        /// </summary>
        internal void InputQuickCodeChanged()
        {
            ValidateQuickCode(false);
            // Written immediately in upper case, after the validation above has stripped spaces.
            _contact.QuickCode = QuickCodeText.ToUpper();
        }

        /// <summary>Called when the input email has changed.</summary>
        internal void InputEmailChanged()
        {
            if (ShowRequiredFieldErrors)
            {
                EmailErrorVisible = !EmailFormatting.ValidateEmail(EmailText);
            }

            var emailChanged = EmailChanged;
            if (emailChanged != null) emailChanged(this, EventArgs.Empty);

            // The handlers run before the document holds the new email.
            SaveEmail();
        }

        /// <summary>
        /// Performed when the Image Link is clicked
        /// </summary>
        /// <param name="sender">The link that was clicked.</param>
        /// <param name="e">The event data.</param>
        internal void LnkSatImageLinkClicked(object sender, RoutedEventArgs e)
        {
            var satImageLinkClicked = SatImageLinkClicked;
            if (satImageLinkClicked != null) satImageLinkClicked(sender, e);
        }

        #region Inspection Model implementation
        /// <summary>
        /// If we're allowing errors to be shown, make sure the user is notified in the appropriate manner.
        /// This is called when showing inspection errors (so we use blue icons), or when we are saving out
        /// and want to notify the user.
        /// </summary>
        /// <param name="allow">Pass true if we can show errors.</param>
        /// <param name="checkForErrorsNow">Pass true if you want the list box to be refreshed with the proper
        /// icons as well.</param>
        public void ShowErrors(bool allow, bool checkForErrorsNow)
        {
            ShowRequiredFieldErrors = allow;

            if (checkForErrorsNow)
            {
                // Runs with showMessage false. The email and phone failures still show message
                // boxes.
                ValidateFields(false);
            }

            // If showing inspection errors, sync all the invalidity properties to their actual validity state.
            if (ShowRequiredFieldErrors)
            {
                // Error flags are recomputed only while showing is allowed. Passing false leaves
                // any flags already shown in place.
                NameErrorVisible = !ValidateName(NameText);
            }

            if (ShowRequiredFieldErrors)
            {
                EmailErrorVisible = !EmailFormatting.ValidateEmail(EmailText);
            }

            // Called for its side effects. The result is ignored.
            IsAddressValid();

            PhoneControlModel.ShowErrorIcons(true, checkForErrorsNow);
        }

        /// <summary>Occurs when violation status changes for fields.</summary>
        public event Action UpdateViolationStatus;
        #endregion
    }

    /// <summary>Model for dialog that lets the user know the contact doesn't exist - import, create new or cancel.</summary>
    public class ContactNotFoundModel : IModel
    {
        /// <summary>Initializes a new instance of the <see cref="ContactNotFoundModel"/> class.</summary>
        /// <param name="contactType">Type of the contact.</param>
        /// <param name="contactName">Name of the contact.</param>
        public ContactNotFoundModel(string contactType, string contactName)
        {
            // The dialog result starts as cancel, so closing it without a choice counts as
            // cancelling.
            Result = ContactNotFoundRetVal.CNF_CANCEL;
            ContactType = contactType;
            ContactName = contactName;
        }

        /// <summary>Gets the type of the contact.</summary>
        /// <value>The type of the contact.</value>
        public string ContactType { get; private set; }

        /// <summary>Gets the name of the contact.</summary>
        /// <value>The name of the contact.</value>
        public string ContactName { get; private set; }
        /// <summary>Gets or sets the result indicating which button was pressed.</summary>
        /// <value>The result indicating which button was pressed.</value>
        public ContactNotFoundRetVal Result { get; internal set; }
    }
}
