/*
 * Backs the assignment-referral page of a claim with bindable properties that read and write
 * straight through to the claim documents held by the model. Setters store only values that
 * differ, then set EstData.Changed and raise a change notice. The constructor first makes sure the
 * client has a primary address with a country and wraps it in an address item. It then wires the
 * commands and sets the field enabled flags in three ordered passes: all on, off for claims with a
 * transaction ID, then read-only status. Four picker buttons each build a list dialog presenter
 * and hand it to subscribers of a Show event. On OK, the first key of the chosen item is copied
 * into the matching field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;

using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.Contact.ViewModel;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Members used here but not declared here, such as _model, EstData, OnChange, Header and the
    /// report methods, come from the base class. Nearly every value property is paired with an
    /// Enabled flag. The flags are plain auto-properties that raise no change notice of their own.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class AssignReferralPresenter : ClaimManagerPresenter<AssignReferralModel, ClaimManagerType>
    {
        #region Constructor

        /// <summary>
        /// The order of steps matters. The address item must exist before AddressChanged is hooked,
        /// and the three enabling passes can each only keep or clear flags set by the pass before.
        /// The one exception is the two direct assignments inside SetReadOnly.
        /// </summary>
        public AssignReferralPresenter([NotNull] AssignReferralModel model) : base(model)
        {
            AddressDoc addressDoc;
            // GetPrimary reports through its bool whether a primary address exists. When none
            // does, a blank AddressDoc is added to the client's address list, so the address item
            // always edits a document held in that list.
            if (!EstData.ClaimInfo.AdminInfo.ClientDoc.Addresses.GetPrimary(out addressDoc))
            {
                // create a new address
                addressDoc = new AddressDoc();
                EstData.ClaimInfo.AdminInfo.ClientDoc.Addresses.Add(addressDoc);
            }

            // This one jurisdiction flag decides both the fallback country below and which country
            // data GetCountryInfo returns.
            bool usCaJurisdiction = EstData.Xm8State.IsAvailable(AvailableEnum.Us_Ca_Jurisdiction);
            // Only an UNKNOWN country is replaced, and a country already set is kept. For example,
            // a freshly added blank address becomes CANADA when Us_Ca_Jurisdiction is available
            // and USA otherwise.
            if (addressDoc.Country == CountryType.UNKNOWN)
                addressDoc.Country = usCaJurisdiction ? CountryType.CANADA : CountryType.USA;

            Dictionary<CountryType, string> timeZones;
            Dictionary<CountryType, System.Collections.ObjectModel.ObservableCollection<StateInfo>> states;
            // Fills the state and time-zone lookups keyed by country for the chosen jurisdiction.
            // Both are passed into the address item.
            Countries.GetCountryInfo(usCaJurisdiction, out states, out timeZones);

            // The address type text shown is translated from the document's Type through the
            // claim's translator.
            Address = new AddressItem(addressDoc, model.EstData.Xm8State.Translator.AddressTypeDescToDisplay(addressDoc.Type), timeZones, states, false);
            // Each picker command opens its own list dialog. The three report commands forward to
            // the base ViewReport, PrintReport and UploadReport.
            CoverageCodeButtonClickedCommand = new RelayCommand(OpenCoverageCodeSL);
            ReasonButtonClickedCommand = new RelayCommand(OpenReasonSL);
            OriginButtonClickedCommand = new RelayCommand(OpenOriginSL);
            TypeButtonClickedCommand = new RelayCommand(OpenTypeSL);
            ViewButtonCommand = new RelayCommand(OnViewButtonCommandExecuted);
            PrintButtonCommand = new RelayCommand(OnPrintButtonCommandExecuted);
            UploadButtonCommand = new RelayCommand(OnUploadButtonCommandExecuted);

            // Address edits do not pass through any setter in this class, so this handler is what
            // marks the claim changed for them. Deinitialized removes it again.
            Address.AddressChanged += OnAddressChanged;

            // First pass: every flag on, including AccessName, AccessPhone, AccessPhoneExt,
            // DescLossInfo and CoverageNotes, which the disable helper leaves untouched.
            EnableFields();

            // A non-empty TransactionID clears the same flags as read-only mode. Example: a
            // TransactionID of length 5 on a claim that is not read-only leaves AccessNameEnabled
            // true but ClientNumEnabled false, because SetReadOnly(false) never turns a flag back
            // on except the two text fields.
            if (EstData.XNetInfo.TransactionID.Length > 0)
                DisableFieldsOnReadOnly();

            // Runs last, so read-only status can only narrow what the earlier passes left enabled.
            SetReadOnly(_model.EstData.IsReadOnlyStatus());

            // A single merge document entry, built from the page Header and the model's Template
            // and typed as a claim report.
            Documents = new System.Collections.ObjectModel.ObservableCollection<MergeDocumentItem>
                            {
                                new MergeDocumentItem(Header, _model.Template, MergeDocumentItem.DocType.CLAIM_REPORTS)
                            };
        }

        #endregion

        #region Events

        /// <summary>
        /// Each event is raised with a freshly built list presenter when its picker button is
        /// pressed. With no subscriber nothing is shown, but the presenter is still created and its
        /// close handler attached.
        /// </summary>
        public event Action<GenericListPresenter> ShowReasonSLEvent;
        public event Action<GenericListPresenter> ShowOriginSLEvent;
        public event Action<GenericListPresenter> ShowTypeSLEvent;
        public event Action<GenericListPresenter> ShowCoverageCodeSLEvent;

        /// <summary>
        /// Undoes the AddressChanged subscription made in the constructor, so the address item
        /// stops calling back into this presenter.
        /// </summary>
        public override void Deinitialized()
        {
            Address.AddressChanged -= OnAddressChanged;
        }

        /// <summary>
        /// The changed item is not inspected; any address edit just flags the claim as changed.
        /// </summary>
        private void OnAddressChanged([CanBeNull] IAddressItem item)
        {
            OnChildControlsPropertyChanged();
        }

        /// <summary>
        /// Sets the claim-wide Changed flag without raising any property notice.
        /// </summary>
        private void OnChildControlsPropertyChanged()
        {
            _model.EstData.Changed = true;
        }

        /// <summary>
        /// Each press builds a new list model over the admin info document and a new presenter,
        /// replacing the one held in CoverageCodePresenter. The close handler is attached before
        /// the presenter is handed to subscribers.
        /// </summary>
        private void OpenCoverageCodeSL()
        {
            var genericListModel = new GenericListModel(_model.AdminInfoDoc, GenericSmartListType.CoverageCodeList);
            CoverageCodePresenter = new GenericListPresenter(genericListModel);
            CoverageCodePresenter.WindowClosedEvent += GenericListWindowClosed;

            // Copying the delegate to a local keeps the null check and the call on the same
            // invocation list, even if a subscriber detaches in between.
            Action<GenericListPresenter> handler = ShowCoverageCodeSLEvent;
            if (handler != null)
                handler(CoverageCodePresenter);
        }

        /// <summary>
        /// Same steps as OpenCoverageCodeSL, but for the reason list; an OK result lands in
        /// ReasonText.
        /// </summary>
        private void OpenReasonSL()
        {
            var genericListModel = new GenericListModel(_model.AdminInfoDoc, GenericSmartListType.ReasonList);
            ReasonListPresenter = new GenericListPresenter(genericListModel);
            ReasonListPresenter.WindowClosedEvent += GenericListWindowClosed;

            Action<GenericListPresenter> handler = ShowReasonSLEvent;
            if (handler != null)
                handler(ReasonListPresenter);
        }

        /// <summary>
        /// Same steps for the origin list; an OK result lands in OriginText.
        /// </summary>
        private void OpenOriginSL()
        {
            var genericListModel = new GenericListModel(_model.AdminInfoDoc, GenericSmartListType.OriginList);
            OriginListPresenter = new GenericListPresenter(genericListModel);
            OriginListPresenter.WindowClosedEvent += GenericListWindowClosed;

            Action<GenericListPresenter> handler = ShowOriginSLEvent;
            if (handler != null)
                handler(OriginListPresenter);
        }

        /// <summary>
        /// Same steps for the type list; an OK result lands in TypeText.
        /// </summary>
        private void OpenTypeSL()
        {
            var genericListModel = new GenericListModel(_model.AdminInfoDoc, GenericSmartListType.TypeList);
            TypeListPresenter = new GenericListPresenter(genericListModel);
            TypeListPresenter.WindowClosedEvent += GenericListWindowClosed;

            Action<GenericListPresenter> handler = ShowTypeSLEvent;
            if (handler != null)
                handler(TypeListPresenter);
        }

        /// <summary>
        /// One handler serves all four pickers, and the list type stored on the model picks the
        /// field to fill. Only an OK result writes a value and detaches this handler from that
        /// picker's presenter. Any other result writes nothing and leaves the subscription in
        /// place.
        /// </summary>
        private void GenericListWindowClosed([NotNull] GenericListModel model)
        {
            if (model.DialogResult == Result.OK)
            {
                // The first key of the selected item becomes the field text. Example: an item
                // whose key array starts with "R1" sets the field to "R1". CurrentItem is
                // dereferenced without a check, so it must be set whenever the result is OK.
                string text = model.CurrentItem.GetKeys().GetValue(0).ToString();
                switch (model.SmartListType)
                {
                    // Writing through the property setter means picking the code already stored
                    // does not flag the claim as changed.
                    case GenericSmartListType.CoverageCodeList:
                        CoverageCodeText = text;
                        // Detaches from the presenter stored when this picker was last opened.
                        CoverageCodePresenter.WindowClosedEvent -= GenericListWindowClosed;
                        break;
                    case GenericSmartListType.OriginList:
                        OriginText = text;
                        OriginListPresenter.WindowClosedEvent -= GenericListWindowClosed;
                        break;
                    case GenericSmartListType.ReasonList:
                        ReasonText = text;
                        ReasonListPresenter.WindowClosedEvent -= GenericListWindowClosed;
                        break;
                    case GenericSmartListType.TypeList:
                        TypeText = text;
                        TypeListPresenter.WindowClosedEvent -= GenericListWindowClosed;
                        break;
                    // Any other list type is ignored, and no handler is detached.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Identifies this presenter as the assignment-referral page.
        /// </summary>
        public override ClaimManagerType Type
        {
            get { return ClaimManagerType.AssignmentReferral; }
        }

        /// <summary>
        /// The three report handlers are parameterless wrappers, so RelayCommand can call the base
        /// report methods.
        /// </summary>
        private void OnViewButtonCommandExecuted()
        {
            ViewReport();
        }

        private void OnPrintButtonCommandExecuted()
        {
            PrintReport();
        }

        private void OnUploadButtonCommandExecuted()
        {
            UploadReport();
        }

        /// <summary>
        /// Sealed, so the call from the constructor cannot reach a further override. Each &amp;=
        /// line can only clear a flag. With isReadOnly false, each flag keeps its current value
        /// (true stays true, false stays false); with isReadOnly true, each becomes false.
        /// DescLossInfoEnabled and CoverageNotesEnabled are assigned outright, so lifting read-only
        /// turns them back on.
        /// </summary>
        public override sealed void SetReadOnly(bool isReadOnly)
        {
            base.SetReadOnly(isReadOnly);
            // The helper skips the access fields and the two text fields; the lines after it cover
            // those.
            if (isReadOnly)
                DisableFieldsOnReadOnly();
            this.ReferralDateEnabled &= !isReadOnly;
            this.ReferredByEnabled &= !isReadOnly;
            this.ReferredByPhoneEnabled &= !isReadOnly;
            this.ReferredByPhoneExtEnabled &= !isReadOnly;
            this.ReceivedByEnabled &= !isReadOnly;
            this.AccessNameEnabled &= !isReadOnly;
            this.AccessPhoneEnabled &= !isReadOnly;
            this.AccessPhoneExtEnabled &= !isReadOnly;
            this.ClientSpecificEnabled &= !isReadOnly;
            this.TandEEnabled &= !isReadOnly;
            this.FeeScheduledEnabled &= !isReadOnly;
            this.LimitedAssignmentEnabled &= !isReadOnly;
            this.DescLossInfoEnabled = !isReadOnly;
            this.CoverageNotesEnabled = !isReadOnly;
        }

        #endregion

        #region Public Methods

        public override void SaveMergeDocsList()
        {
            //no-op
        }

        public override void UpdateImageCountIfNecessary()
        {
            //no-op
        }

        public bool DefPrimary { get; set; }

        #endregion

        #region Properties

        #region Commands

        /// <summary>
        /// The picker commands are exposed as ICommand, while the report commands below keep the
        /// concrete RelayCommand type.
        /// </summary>
        [NotNull]
        public ICommand CoverageCodeButtonClickedCommand { get; private set; }

        [NotNull]
        public ICommand ReasonButtonClickedCommand { get; private set; }

        [NotNull]
        public ICommand OriginButtonClickedCommand { get; private set; }

        [NotNull]
        public ICommand TypeButtonClickedCommand { get; private set; }

        [NotNull]
        public RelayCommand ViewButtonCommand { get; private set; }

        [NotNull]
        public RelayCommand PrintButtonCommand { get; private set; }

        [NotNull]
        public RelayCommand UploadButtonCommand { get; private set; }

        #endregion

        #region Models

        /* Smart Lists */

        [NotNull]
        private GenericListPresenter CoverageCodePresenter { get; set; }

        /// <summary>
        /// Set each time its picker opens, and read again in GenericListWindowClosed to detach the
        /// handler after OK.
        /// </summary>
        [NotNull]
        private GenericListPresenter ReasonListPresenter { get; set; }

        [NotNull]
        protected GenericListPresenter OriginListPresenter { get; set; }

        [NotNull]
        private GenericListPresenter TypeListPresenter { get; set; }

        #endregion

        #region Carpetbag-bound properties

        /// <summary>
        /// Created once in the constructor around the primary address document. Its editability is
        /// tracked separately in AddressEnabled.
        /// </summary>
        [NotNull]
        public AddressItem Address { get; private set; }

        public bool AddressEnabled { get; set; }

        /// <summary>
        /// The value properties share one pattern. The getter reads straight from the claim
        /// documents. The setter writes only when the new value differs, then sets EstData.Changed
        /// and raises OnChange for itself. Setting an equal value changes nothing and leaves the
        /// claim unflagged.
        /// </summary>
        [NotNull]
        public string ClientNum
        {
            get { return _model.EstData.Adm.ClientCode; }
            set
            {
                if (ClientNum != value)
                {
                    _model.EstData.Adm.ClientCode = value;
                    EstData.Changed = true;
                    OnChange(() => ClientNum);
                }
            }
        }

        public bool ClientNumEnabled { get; set; }

        /// <summary>
        /// The setter writes the name to both ClientInfoDoc.ClientDesc and
        /// Adm.AssignmentReferralClientName. The getter, and so the equality check, reads only
        /// ClientDesc.
        /// </summary>
        [NotNull]
        public string ClientName
        {
            get { return _model.ClientInfoDoc.ClientDesc; }
            set
            {
                if (ClientName != value)
                {
                    _model.ClientInfoDoc.ClientDesc = value;
                    _model.EstData.Adm.AssignmentReferralClientName = value;
                    EstData.Changed = true;
                    OnChange(() => ClientName);
                }
            }
        }

        public bool ClientNameEnabled { get; set; }

        [NotNull]
        public string PrimaryContact
        {
            get { return _model.ClientInfoDoc.PrimaryContact; }
            set
            {
                if (PrimaryContact != value)
                {
                    _model.ClientInfoDoc.PrimaryContact = value;
                    EstData.Changed = true;
                    OnChange(() => PrimaryContact);
                }
            }
        }

        public bool PrimaryContactEnabled { get; set; }

        /// <summary>
        /// Null means not yet loaded. The getter fills it once from the primary phone, or with
        /// String.Empty when there is none, and never reloads it, so later changes to the phone
        /// document made elsewhere are not seen here.
        /// </summary>
        private string _clientPhone = null;

        [NotNull]
#pragma warning disable 612
        public string ClientPhone
        {
            get
            {
                if (_clientPhone == null)
                {
                    PhoneDoc phone;
                    _clientPhone = _model.ClientInfoDoc.ContactMethods.GetPrimaryPhone(out phone) ? phone.PhoneUnformatted : String.Empty;
                }

                // We can trim the new-format ext here, because it would really only apply to the combined value. 
                return _clientPhone.TrimEnd();
            }
            set
            {
                // Input that fails free-form validation is dropped silently: no cache update, no
                // document write and no notice.
                if (!PhoneFormatting.ValidatePhone(PhoneFormats.FreeForm, value))
                    return;

                // The cache keeps the value as typed. The document receives it trimmed at both
                // ends, and the getter trims only the end.
                _clientPhone = value;
                // Unlike the other setters, this one does not compare with the old value. Saving
                // the phone updates the document and marks the claim as changed.
                SaveClientPhone(value, false);
                EstData.Changed = true;
                OnChange(() => ClientPhone);
            }
        }
#pragma warning restore 612

        public bool ClientPhoneEnabled { get; set; }

        [NotNull]
        public string ClientPhoneExt
        {
            // Read fresh from the primary phone on every get, unlike the cached ClientPhone.
            get
            {
                PhoneDoc phone;
                return _model.ClientInfoDoc.ContactMethods.GetPrimaryPhone(out phone) ? phone.Extension : String.Empty;
            }
            set
            {
                // Validation runs on the current ClientPhone value, not on the extension passed
                // in. When the stored phone does not validate, the new extension is not saved.
                if (!PhoneFormatting.ValidatePhone(PhoneFormats.FreeForm, ClientPhone))
                    return;
                SaveClientPhone(value, true);
                EstData.Changed = true;
                OnChange(() => ClientPhoneExt);
            }
        }

        public bool ClientPhoneExtEnabled { get; set; }

        /// <summary>
        /// Writes either the number or the extension of the primary phone, trimmed at both ends.
        /// When the client has no primary phone yet, a new one is created, marked primary and typed
        /// Business before being added, so the next GetPrimaryPhone finds it. Example: setting the
        /// extension " 12 " with no phone on file adds a Business phone whose Extension is "12".
        /// </summary>
        private void SaveClientPhone(string newPhoneNumber, bool isExtension)
        {
            PhoneDoc phone;
            if (_model.ClientInfoDoc.ContactMethods.GetPrimaryPhone(out phone))
            {
                if (isExtension)
                    phone.Extension = newPhoneNumber.Trim();
                else
                    phone.PhoneUnformatted = newPhoneNumber.Trim();
            }
            else
            {
                phone = new PhoneDoc();
                if (isExtension)
                    phone.Extension = newPhoneNumber.Trim();
                else
                    phone.PhoneUnformatted = newPhoneNumber.Trim();
                
                phone.Primary = true;
                phone.Type = "Business";
                _model.ClientInfoDoc.ContactMethods.AddPhone(phone);
            }
        }

        /// <summary>
        /// Reads and writes through ContactMethods.Email directly, so that object must exist for
        /// both get and set.
        /// </summary>
        [NotNull]
        public string ClientEmail
        {
            get { return _model.ClientInfoDoc.ContactMethods.Email.Address; }
            set
            {
                if (ClientEmail != value)
                {
                    _model.ClientInfoDoc.ContactMethods.Email.Address = value;
                    EstData.Changed = true;
                    OnChange(() => ClientEmail);
                }
            }
        }

        public bool ClientEmailEnabled { get; set; }

        [NotNull]
        public string AccessName
        {
            get { return _model.EstData.ClaimInfo.AdminInfo.AccessName; }
            set
            {
                if (AccessName != value)
                {
                    _model.EstData.ClaimInfo.AdminInfo.AccessName = value;
                    EstData.Changed = true;
                    OnChange(() => AccessName);
                }
            }
        }

        public bool AccessNameEnabled { get; set; }

        /// <summary>
        /// Holds the unformatted form used by the property, while the document keeps the free-form
        /// formatted form.
        /// </summary>
        private string _accessPhone;

        [NotNull]
        public string AccessPhone
        {
            get
            {
                // Null and empty both count as not loaded, so an empty cache is re-derived from
                // the document on every read.
                if (string.IsNullOrEmpty(_accessPhone))
                {
                    _accessPhone = PhoneFormatting.GetPhoneUnformattedPadIfNeeded(
                        _model.EstData.ClaimInfo.AdminInfo.AccessPhone, PhoneFormats.FreeForm);
                }
                return _accessPhone;
            }
            set
            {
                // Compares against the cache field rather than the getter, so a set made before
                // any read counts as a change for any non-null value.
                if (_accessPhone != value)
                {
                    _accessPhone = value;
                    // The document gets the formatted form from GetPhoneFormatted. On reload, the
                    // getter derives the unformatted form from it with
                    // GetPhoneUnformattedPadIfNeeded.
                    _model.EstData.ClaimInfo.AdminInfo.AccessPhone =
                        PhoneFormatting.GetPhoneFormatted(_accessPhone, PhoneFormats.FreeForm);
                    EstData.Changed = true;
                    OnChange(() => AccessPhone);
                }
            }
        }

        public bool AccessPhoneEnabled { get; set; }

        [NotNull]
        public string AccessPhoneExt
        {
            get { return _model.EstData.ClaimInfo.AdminInfo.AccessPhoneExt; }
            set
            {
                if (AccessPhoneExt != value)
                {
                    _model.EstData.ClaimInfo.AdminInfo.AccessPhoneExt = value;
                    EstData.Changed = true;
                    OnChange(() => AccessPhoneExt);
                }
            }
        }

        public bool AccessPhoneExtEnabled { get; set; }

        public ReceivedByEnum ReceivedBy
        {
            get { return _model.EstData.ClaimInfo.LossInfo.ReceivedBy; }
            set
            {
                if (ReceivedBy != value)
                {
                    _model.EstData.ClaimInfo.LossInfo.ReceivedBy = value;
                    EstData.Changed = true;
                    OnChange(() => ReceivedBy);
                }
            }
        }

        public bool ReceivedByEnabled { get; set; }

        public bool PreferenceLordevex
        {
            get { return _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.Lordevex; }
            set
            {
                if (PreferenceLordevex != value)
                {
                    _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.Lordevex = value;
                    EstData.Changed = true;
                    OnChange(() => PreferenceLordevex);
                }
            }
        }

        public bool PreferenceLordevexEnabled { get; set; }

        /// <summary>
        /// Besides its own notice, the setter raises one for ReturnEmailEnabled, which is computed
        /// from this value.
        /// </summary>
        public bool PreferenceEmail
        {
            get { return _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.Email; }
            set
            {
                if (PreferenceEmail != value)
                {
                    _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.Email = value;
                    EstData.Changed = true;
                    OnChange(() => PreferenceEmail);
                    OnChange(() => ReturnEmailEnabled);
                }
            }
        }

        public bool PreferenceEmailEnabled { get; set; }

        /// <summary>
        /// Also raises a notice for ReturnFaxEnabled, which is computed from this value.
        /// </summary>
        public bool PreferenceFax
        {
            get { return _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.Fax; }
            set
            {
                if (PreferenceFax != value)
                {
                    _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.Fax = value;
                    EstData.Changed = true;
                    OnChange(() => PreferenceFax);
                    OnChange(() => ReturnFaxEnabled);
                }
            }
        }

        public bool PreferenceFaxEnabled { get; set; }

        public bool PreferencePostalMail
        {
            get { return _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.PostalMail; }
            set
            {
                if (PreferencePostalMail != value)
                {
                    _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.PostalMail = value;
                    EstData.Changed = true;
                    OnChange(() => PreferencePostalMail);
                }
            }
        }

        public bool PreferencePostalMailEnabled { get; set; }

        [NotNull]
        public string ReturnEmail
        {
            get { return _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.EmailAddress; }
            set
            {
                if (ReturnEmail != value)
                {
                    _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.EmailAddress = value;
                    EstData.Changed = true;
                    OnChange(() => ReturnEmail);
                }
            }
        }

        /// <summary>
        /// Computed, not stored: true only when email return is chosen and its checkbox is enabled.
        /// Example: PreferenceEmail true with PreferenceEmailEnabled cleared by read-only gives
        /// false. A change to PreferenceEmailEnabled alone raises no notice for this property.
        /// </summary>
        public bool ReturnEmailEnabled
        {
            get { return PreferenceEmail && PreferenceEmailEnabled; }
        }

        [NotNull]
        public string ReturnFax
        {
            get { return _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.FaxPhone; }
            set
            {
                if (ReturnFax != value)
                {
                    _model.EstData.ClaimInfo.AssignmentReferral.ReturnProductPreference.FaxPhone = value;
                    EstData.Changed = true;
                    OnChange(() => ReturnFax);
                }
            }
        }

        /// <summary>
        /// Same rule as ReturnEmailEnabled, built from PreferenceFax and PreferenceFaxEnabled.
        /// </summary>
        public bool ReturnFaxEnabled
        {
            get { return PreferenceFax && PreferenceFaxEnabled; }
        }

        /// <summary>
        /// Its enabled flag is outside the disable helper and is set directly by SetReadOnly.
        /// </summary>
        [NotNull]
        public string DescLossInfo
        {
            get { return _model.EstData.ClaimInfo.LossInfo.DescLossInfo; }
            set
            {
                if (DescLossInfo != value)
                {
                    _model.EstData.ClaimInfo.LossInfo.DescLossInfo = value;
                    EstData.Changed = true;
                    OnChange(() => DescLossInfo);
                }
            }
        }

        public bool DescLossInfoEnabled { get; set; }

        /// <summary>
        /// Stored under Adm.CoverageLossInfo rather than ClaimInfo. Its enabled flag follows the
        /// same rules as DescLossInfoEnabled.
        /// </summary>
        [NotNull]
        public string CoverageNotes
        {
            get { return _model.EstData.Adm.CoverageLossInfo.CoverageNotes; }
            set
            {
                if (CoverageNotes != value)
                {
                    _model.EstData.Adm.CoverageLossInfo.CoverageNotes = value;
                    EstData.Changed = true;
                    OnChange(() => CoverageNotes);
                }
            }
        }

        public bool CoverageNotesEnabled { get; set; }

        [NotNull]
        public string ReferredBy
        {
            get { return _model.EstData.ClaimInfo.LossInfo.ReferredBy; }
            set
            {
                if (ReferredBy != value)
                {
                    _model.EstData.ClaimInfo.LossInfo.ReferredBy = value;
                    EstData.Changed = true;
                    OnChange(() => ReferredBy);
                }
            }
        }

        public bool ReferredByEnabled { get; set; }

        /// <summary>
        /// Same cache scheme as AccessPhone, applied to the loss info ReferredByPhone.
        /// </summary>
        private string _referredByPhone;

        [NotNull]
        public string ReferredByPhone
        {
            get
            {
                if (string.IsNullOrEmpty(_referredByPhone))
                {
                    _referredByPhone = PhoneFormatting.GetPhoneUnformattedPadIfNeeded(
                        _model.EstData.ClaimInfo.LossInfo.ReferredByPhone, PhoneFormats.FreeForm);
                }
                return _referredByPhone;
            }
            set
            {
                if (_referredByPhone != value)
                {
                    _referredByPhone = value;
                    _model.EstData.ClaimInfo.LossInfo.ReferredByPhone =
                        PhoneFormatting.GetPhoneFormatted(_referredByPhone, PhoneFormats.FreeForm);
                    EstData.Changed = true;
                    OnChange(() => ReferredByPhone);
                }
            }
        }

        public bool ReferredByPhoneEnabled { get; set; }

        [NotNull]
        public string ReferredByPhoneExt
        {
            get { return _model.EstData.ClaimInfo.LossInfo.ReferredByPhoneExt; }
            set
            {
                if (ReferredByPhoneExt != value)
                {
                    _model.EstData.ClaimInfo.LossInfo.ReferredByPhoneExt = value;
                    EstData.Changed = true;
                    OnChange(() => ReferredByPhoneExt);
                }
            }
        }

        public bool ReferredByPhoneExtEnabled { get; set; }

        /// <summary>
        /// Change detection relies on XWDateTime's != operator.
        /// </summary>
        [NotNull]
        public XWDateTime ReferralDate
        {
            get { return _model.EstData.ClaimInfo.AdminInfo.ReferralDate; }
            set
            {
                if (ReferralDate != value)
                {
                    _model.EstData.ClaimInfo.AdminInfo.ReferralDate = value;
                    EstData.Changed = true;
                    OnChange(() => ReferralDate);
                }
            }
        }

        public bool ReferralDateEnabled { get; set; }

        /// <summary>
        /// Also written by the reason picker through GenericListWindowClosed, so a picked value
        /// goes through the same change check.
        /// </summary>
        [NotNull]
        public string ReasonText
        {
            get { return _model.EstData.ClaimInfo.AdminInfo.Reason; }
            set
            {
                if (ReasonText != value)
                {
                    _model.EstData.ClaimInfo.AdminInfo.Reason = value;
                    EstData.Changed = true;
                    OnChange(() => ReasonText);
                }
            }
        }

        public bool ReasonTextEnabled { get; set; }

        [NotNull]
        public string OriginText
        {
            get { return _model.EstData.ClaimInfo.AdminInfo.Origin; }
            set
            {
                if (OriginText != value)
                {
                    _model.EstData.ClaimInfo.AdminInfo.Origin = value;
                    EstData.Changed = true;
                    OnChange(() => OriginText);
                }
            }
        }

        public bool OriginTextEnabled { get; set; }

        [NotNull]
        public string TypeText
        {
            get { return _model.EstData.ClaimInfo.AdminInfo.Type; }
            set
            {
                if (TypeText != value)
                {
                    _model.EstData.ClaimInfo.AdminInfo.Type = value;
                    EstData.Changed = true;
                    OnChange(() => TypeText);
                }
            }
        }

        public bool TypeTextEnabled { get; set; }

        /// <summary>
        /// Branch, OrigBranchNumber and OrigFileNumber live on the model's AdminInfoDoc, while
        /// BranchNumber and FileNumber live on EstData.Adm, which is a separate store.
        /// </summary>
        [NotNull]
        public string Branch
        {
            get { return _model.AdminInfoDoc.Branch; }
            set
            {
                if (Branch != value)
                {
                    _model.AdminInfoDoc.Branch = value;
                    EstData.Changed = true;
                    OnChange(() => Branch);
                }
            }
        }

        public bool BranchEnabled { get; set; }

        [NotNull]
        public string BranchNumber
        {
            get { return _model.EstData.Adm.BranchNumber; }
            set
            {
                if (BranchNumber != value)
                {
                    _model.EstData.Adm.BranchNumber = value;
                    EstData.Changed = true;
                    OnChange(() => BranchNumber);
                }
            }
        }

        public bool BranchNumberEnabled { get; set; }

        [NotNull]
        public string FileNumber
        {
            get { return _model.EstData.Adm.FileNumber; }
            set
            {
                if (FileNumber != value)
                {
                    _model.EstData.Adm.FileNumber = value;
                    EstData.Changed = true;
                    OnChange(() => FileNumber);
                }
            }
        }

        public bool FileNumberEnabled { get; set; }

        [NotNull]
        public string OrigBranchNumber
        {
            get { return _model.AdminInfoDoc.OrigBranch; }
            set
            {
                if (OrigBranchNumber != value)
                {
                    _model.AdminInfoDoc.OrigBranch = value;
                    EstData.Changed = true;
                    OnChange(() => OrigBranchNumber);
                }
            }
        }

        public bool OrigBranchNumberEnabled { get; set; }

        [NotNull]
        public string OrigFileNumber
        {
            get { return _model.AdminInfoDoc.OrigFileNumber; }
            set
            {
                if (OrigFileNumber != value)
                {
                    _model.AdminInfoDoc.OrigFileNumber = value;
                    EstData.Changed = true;
                    OnChange(() => OrigFileNumber);
                }
            }
        }

        public bool OrigFileNumberEnabled { get; set; }

        [NotNull]
        public string CoverageCodeText
        {
            get { return _model.EstData.ClaimInfo.AdminInfo.Coverage; }
            set
            {
                if (CoverageCodeText != value)
                {
                    _model.EstData.ClaimInfo.AdminInfo.Coverage = value;
                    EstData.Changed = true;
                    OnChange(() => CoverageCodeText);
                }
            }
        }

        public bool CoverageCodeTextEnabled { get; set; }

        /// <summary>
        /// Uses SysMath.CompareDoubles instead of != and writes only when it returns a nonzero
        /// result.
        /// </summary>
        public double HourlyRate
        {
            get { return _model.AdminInfoDoc.HourlyRate; }
            set
            {
                if (SysMath.CompareDoubles(HourlyRate, value) != 0)
                {
                    _model.AdminInfoDoc.HourlyRate = value;
                    EstData.Changed = true;
                    OnChange(() => HourlyRate);
                }
            }
        }

        public bool HourlyRateEnabled { get; set; }

        public bool TelephoneCharge
        {
            get { return _model.AdminInfoDoc.TelephoneCharge; }
            set
            {
                if (TelephoneCharge != value)
                {
                    _model.AdminInfoDoc.TelephoneCharge = value;
                    EstData.Changed = true;
                    OnChange(() => TelephoneCharge);
                }
            }
        }

        public bool TelephoneChargeEnabled { get; set; }

        public bool CaseCreationHour
        {
            get { return _model.AdminInfoDoc.CaseCreationHour; }
            set
            {
                if (CaseCreationHour != value)
                {
                    _model.AdminInfoDoc.CaseCreationHour = value;
                    EstData.Changed = true;
                    OnChange(() => CaseCreationHour);
                }
            }
        }

        public bool CaseCreationHourEnabled { get; set; }

        /// <summary>
        /// The four billing arrangement flags are stored as independent booleans; no setter here
        /// changes another.
        /// </summary>
        public bool ClientSpecific
        {
            get { return _model.EstData.ClaimInfo.AssignmentReferral.BillingArrangement.ClientSpecific; }
            set
            {
                if (ClientSpecific != value)
                {
                    _model.EstData.ClaimInfo.AssignmentReferral.BillingArrangement.ClientSpecific = value;
                    EstData.Changed = true;
                    OnChange(() => ClientSpecific);
                }
            }
        }

        public bool ClientSpecificEnabled { get; set; }

        public bool TandE
        {
            get { return _model.EstData.ClaimInfo.AssignmentReferral.BillingArrangement.TandE; }
            set
            {
                if (TandE != value)
                {
                    _model.EstData.ClaimInfo.AssignmentReferral.BillingArrangement.TandE = value;
                    EstData.Changed = true;
                    OnChange(() => TandE);
                }
            }
        }

        public bool TandEEnabled { get; set; }

        public bool FeeScheduled
        {
            get { return _model.EstData.ClaimInfo.AssignmentReferral.BillingArrangement.FeeScheduled; }
            set
            {
                if (FeeScheduled != value)
                {
                    _model.EstData.ClaimInfo.AssignmentReferral.BillingArrangement.FeeScheduled = value;
                    EstData.Changed = true;
                    OnChange(() => FeeScheduled);
                }
            }
        }

        public bool FeeScheduledEnabled { get; set; }

        public bool LimitedAssignment
        {
            get { return _model.EstData.ClaimInfo.AssignmentReferral.BillingArrangement.LimitedAssignment; }
            set
            {
                if (LimitedAssignment != value)
                {
                    _model.EstData.ClaimInfo.AssignmentReferral.BillingArrangement.LimitedAssignment = value;
                    EstData.Changed = true;
                    OnChange(() => LimitedAssignment);
                }
            }
        }

        public bool LimitedAssignmentEnabled { get; set; }

        #endregion

        #endregion

        #region Private Helpers

        /// <summary>
        /// Clears every enabled flag except AccessName, AccessPhone, AccessPhoneExt, DescLossInfo
        /// and CoverageNotes. It is used both for claims with a transaction ID and for read-only
        /// mode.
        /// </summary>
        private void DisableFieldsOnReadOnly()
        {
            ClientNumEnabled = false;
            CoverageCodeTextEnabled = false;
            BranchEnabled = false;
            BranchNumberEnabled = false;
            FileNumberEnabled = false;
            ReasonTextEnabled = false;
            OriginTextEnabled = false;
            TypeTextEnabled = false;
            OrigBranchNumberEnabled = false;
            OrigFileNumberEnabled = false;
            ReferralDateEnabled = false;
            HourlyRateEnabled = false;
            TelephoneChargeEnabled = false;
            CaseCreationHourEnabled = false;
            ReferredByEnabled = false;
            ReferredByPhoneEnabled = false;
            ReferredByPhoneExtEnabled = false;
            ReceivedByEnabled = false;
            ClientNameEnabled = false;
            PrimaryContactEnabled = false;
            AddressEnabled = false;
            ClientEmailEnabled = false;
            ClientPhoneEnabled = false;
            ClientPhoneExtEnabled = false;
            PreferenceLordevexEnabled = false;
            PreferencePostalMailEnabled = false;
            PreferenceEmailEnabled = false;
            PreferenceFaxEnabled = false;
            ClientSpecificEnabled = false;
            TandEEnabled = false;
            FeeScheduledEnabled = false;
            LimitedAssignmentEnabled = false;
        }

        /// <summary>
        /// Turns on every enabled flag in the class, including the five the disable helper skips.
        /// It is called first in the constructor, before anything can clear flags.
        /// </summary>
        private void EnableFields()
        {
            ClientNumEnabled = true;
            CoverageCodeTextEnabled = true;
            BranchEnabled = true;
            BranchNumberEnabled = true;
            FileNumberEnabled = true;
            ReasonTextEnabled = true;
            OriginTextEnabled = true;
            TypeTextEnabled = true;
            OrigBranchNumberEnabled = true;
            OrigFileNumberEnabled = true;
            ReferralDateEnabled = true;
            HourlyRateEnabled = true;
            TelephoneChargeEnabled = true;
            CaseCreationHourEnabled = true;
            ReferredByEnabled = true;
            ReferredByPhoneEnabled = true;
            ReferredByPhoneExtEnabled = true;
            ReceivedByEnabled = true;
            AccessNameEnabled = true;
            AccessPhoneEnabled = true;
            AccessPhoneExtEnabled = true;
            ClientNameEnabled = true;
            PrimaryContactEnabled = true;
            AddressEnabled = true;
            ClientEmailEnabled = true;
            ClientPhoneEnabled = true;
            ClientPhoneExtEnabled = true;
            PreferenceLordevexEnabled = true;
            PreferencePostalMailEnabled = true;
            PreferenceEmailEnabled = true;
            PreferenceFaxEnabled = true;
            ClientSpecificEnabled = true;
            TandEEnabled = true;
            FeeScheduledEnabled = true;
            LimitedAssignmentEnabled = true;
            DescLossInfoEnabled = true;
            CoverageNotesEnabled = true;
        }

        #endregion

        #region Nested type: GenericListPresenter

        /// <summary>
        /// Dialog presenter for one smart list. It listens to the inner SmartListPresenter's OK and
        /// Cancel buttons, records the choice in the model's DialogResult, then closes the window.
        /// The outer presenter later reads that result from the same model.
        /// </summary>
        public class GenericListPresenter : PresenterDialog<GenericListModel>
        {
            private readonly SmartListPresenter _slPresenter;

            public GenericListPresenter(GenericListModel genericListModel) : base(genericListModel)
            {
                // The inner presenter receives this dialog's own model instance, not a copy made
                // here.
                _slPresenter = new SmartListPresenter(_model, false);
                _slPresenter.OkButtonClick += OnOk;
                _slPresenter.CancelButtonClick += OnCancel;
            }

            /// <summary>
            /// Nothing to set up here; the button subscriptions are made in the constructor.
            /// </summary>
            public override void Initialized()
            {
            }

            /// <summary>
            /// Detaches from the inner buttons before the base close logic, so later clicks no
            /// longer reach this dialog.
            /// </summary>
            public override void DialogClosed()
            {
                _slPresenter.OkButtonClick -= OnOk;
                _slPresenter.CancelButtonClick -= OnCancel;
                base.DialogClosed();
            }

            /// <summary>
            /// DialogResult is set before CloseWindow, so code that runs on close already sees the
            /// outcome.
            /// </summary>
            private void OnCancel(object sender, EventArgs e)
            {
                _model.DialogResult = Result.Cancel;
                CloseWindow();
            }

            private void OnOk(object sender, EventArgs e)
            {
                _model.DialogResult = Result.OK;
                CloseWindow();
            }

            [NotNull]
            public SmartListPresenter SlPresenter
            {
                get { return _slPresenter; }
            }

            /// <summary>
            /// Passes straight through to the model's Title; nothing is kept here.
            /// </summary>
            [NotNull]
            public string Title
            {
                get { return _model.Title; }
                set { _model.Title = value; }
            }
        }

        #endregion
    }
}
