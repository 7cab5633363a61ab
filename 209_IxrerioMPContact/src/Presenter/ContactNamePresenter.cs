/*
 * Acts as the presenter for a contact's name, email, quick code, addresses, phone and claim-rep
 * adjuster fields. Most properties pass straight through to ContactNameModel. Model events are
 * relayed to the view through the message-box and focus events. Edits to name, email, address or
 * phone raise InfoChanged with the model's contact. The import flow builds a contact-type smart
 * list presenter, hands it out through OpenClientInfoAction, and on accepted close loads the
 * chosen document asynchronously into the model. InitPhoneControl must run before phone edits are
 * reported, and CleanUpPresenter nulls the model, so it has to be the last call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using ContactType = Ixrerio.Interface.ITables.ContactType;
using Translator = Ixrerio.Interface.ITables.Translator;

namespace Ixrerio.MP.Contact.Presenter
{
    public class ContactNamePresenter : Presenter<ContactNameModel>, IInspectionPresenter, IInspectionViolation
    {
        public delegate void DelegateMessageBox(string message);

        /// <summary>
        /// Backing fields for the view events below; ShowMessageBox and SetFocus read them, and
        /// CleanUpPresenter clears them to drop every subscriber at once.
        /// </summary>
        private DelegateMessageBox _messageBoxHandler;
        private DelegateSetFocus _setFocusHandler;

        public delegate void DelegateSetFocus(string controlName, bool simpleFocus);

        public delegate void DelegateAddressTypeChanged(object sender, EventArgs e);

        private Action<ContactDoc> _infoChangedHandler;
        private Action<ContactSmartListPresenter> _openClientInfoHandler;

        private AdministrativeSmartlistModel _adminModel;
        private ContactSmartListPresenter _adminPresenter;
        private PhoneControlModel _phoneModelEventsTiedTo;

        /// <summary>
        /// Each accessor loops: it reads the current delegate, builds the combined or reduced one,
        /// and swaps it in only if the field still holds what was read, retrying otherwise. That
        /// way two subscribers added at the same moment cannot overwrite each other.
        /// </summary>
        public event DelegateMessageBox _viewMessageBox
        {
            add
            {
                DelegateMessageBox original;
                DelegateMessageBox val;
                do
                {
                    original = _messageBoxHandler;
                    var value2 = (DelegateMessageBox) Delegate.Combine(original, value);
                    val = System.Threading.Interlocked.CompareExchange(ref _messageBoxHandler, value2, original);
                } while ((object) val != (object) original);
            }
            remove
            {
                DelegateMessageBox original;
                DelegateMessageBox val;
                do
                {
                    original = _messageBoxHandler;
                    var value2 = (DelegateMessageBox) Delegate.Remove(original, value);
                    val = System.Threading.Interlocked.CompareExchange(ref _messageBoxHandler, value2, original);
                } while ((object) val != (object) original);
            }
        }

        /// <summary>
        /// Same compare-and-swap accessor pattern as _viewMessageBox, applied to the focus handler
        /// field.
        /// </summary>
        public event DelegateSetFocus _viewSetFocus
        {
            add
            {
                DelegateSetFocus original;
                DelegateSetFocus val;
                do
                {
                    original = _setFocusHandler;
                    var value2 = (DelegateSetFocus) Delegate.Combine(original, value);
                    val = System.Threading.Interlocked.CompareExchange(ref _setFocusHandler, value2, original);
                } while ((object) val != (object) original);
            }
            remove
            {
                DelegateSetFocus original;
                DelegateSetFocus val;
                do
                {
                    original = _setFocusHandler;
                    var value2 = (DelegateSetFocus) Delegate.Remove(original, value);
                    val = System.Threading.Interlocked.CompareExchange(ref _setFocusHandler, value2, original);
                } while ((object) val != (object) original);
            }
        }


        /// <summary>
        /// Raised by OnContactDataChanged with the model's Contact, and by LoadBytes with the
        /// freshly loaded document.
        /// </summary>
        public event Action<ContactDoc> InfoChanged
        {
            add
            {
                Action<ContactDoc> original;
                Action<ContactDoc> val;
                do
                {
                    original = _infoChangedHandler;
                    var value2 = (Action<ContactDoc>) Delegate.Combine(original, value);
                    val = System.Threading.Interlocked.CompareExchange(ref _infoChangedHandler, value2, original);
                } while ((object) val != (object) original);
            }
            remove
            {
                Action<ContactDoc> original;
                Action<ContactDoc> val;
                do
                {
                    original = _infoChangedHandler;
                    var value2 = (Action<ContactDoc>) Delegate.Remove(original, value);
                    val = System.Threading.Interlocked.CompareExchange(ref _infoChangedHandler, value2, original);
                } while ((object) val != (object) original);
            }
        }

        /// <summary>
        /// Subscribers receive the smart list presenter created in ClickedClientInfo so they can
        /// show it; the import continues only when that presenter raises WindowClosedEvent.
        /// </summary>
        public event Action<ContactSmartListPresenter> OpenClientInfoAction
        {
            add
            {
                Action<ContactSmartListPresenter> original;
                Action<ContactSmartListPresenter> val;
                do
                {
                    original = _openClientInfoHandler;
                    var value2 = (Action<ContactSmartListPresenter>) Delegate.Combine(original, value);
                    val = System.Threading.Interlocked.CompareExchange(ref _openClientInfoHandler, value2,
                        original);
                } while ((object) val != (object) original);
            }
            remove
            {
                Action<ContactSmartListPresenter> original;
                Action<ContactSmartListPresenter> val;
                do
                {
                    original = _openClientInfoHandler;
                    var value2 = (Action<ContactSmartListPresenter>) Delegate.Remove(original, value);
                    val = System.Threading.Interlocked.CompareExchange(ref _openClientInfoHandler, value2,
                        original);
                } while ((object) val != (object) original);
            }
        }

        /// <summary>
        /// Created once in the constructor from the model's contact addresses; the setter is
        /// private, so the instance never changes afterward.
        /// </summary>
        public ViewModel.MultiAddressModel MultiAddressModel { get; private set; }

        public PhoneControlModel PhoneModel
        {
            get { return _model.PhoneControlModel; }
        }

        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }
            set { _model.Xm8State = value; }
        }


        /// <summary>
        /// The setter writes both the model and the address model so their assignment state stays
        /// in step.
        /// </summary>
        public bool Assignment
        {
            get { return _model.Assignment; }
            set
            {
                _model.Assignment = value;
                MultiAddressModel.IsAssignment = value;
            }
        }


        public bool SlNoImageLink
        {
            get { return _model.SlNoImageLink; }
            set { _model.SlNoImageLink = value; }
        }


        public bool NoQuickCode
        {
            get { return _model.NoQuickCode; }
            set { _model.NoQuickCode = value; }
        }

        public bool DefPrimary
        {
            get { return _model.DefPrimary; }
            set { _model.DefPrimary = value; }
        }

        public bool Compressed
        {
            get { return _model.Compressed; }
            set { _model.Compressed = value; }
        }

        public bool SlInserting
        {
            get { return _model.SlInserting; }
            set { _model.SlInserting = value; }
        }


        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
            set { _model.ReadOnly = value; }
        }


        public ICommand ImportCommand { get; set; }

        public string EmailErrorText
        {
            get { return _model.EmailErrorText; }
            set { _model.EmailErrorText = value; }
        }

        public bool EmailErrorVisible
        {
            get { return _model.EmailErrorVisible; }
            set { _model.EmailErrorVisible = value; }
        }

        public string NameErrorText
        {
            get { return _model.NameErrorText; }
            set { _model.NameErrorText = value; }
        }

        public bool NameErrorVisible
        {
            get { return _model.NameErrorVisible; }
            set { _model.NameErrorVisible = value; }
        }

        public string NameControlName
        {
            get { return _model.NameControlName; }
            set { _model.NameControlName = value; }
        }

        public string EmailControlName
        {
            get { return _model.EmailControlName; }
            set { _model.EmailControlName = value; }
        }

        public string SatLinkControlName
        {
            get { return _model.SatLinkControlName; }
            set { _model.SatLinkControlName = value; }
        }

        public string QuickCodeControlName
        {
            get { return _model.QuickCodeControlName; }
            set { _model.QuickCodeControlName = value; }
        }

        /// <summary>
        /// Fixed limits for the view: 80 characters for the name and 320 for the email.
        /// </summary>
        public int NameMaxLength
        {
            get { return 80; }
        }

        public int EmailMaxLength
        {
            get { return 320; }
        }


        #region IInspectionViolation Members

        /// <summary>
        /// One subscription is attached to both the model and the address model, so a single
        /// handler hears violation updates from either source.
        /// </summary>
        public event Action UpdateViolationStatus
        {
            add
            {
                _model.UpdateViolationStatus += value;
                MultiAddressModel.UpdateViolationStatus += value;
            }
            remove
            {
                _model.UpdateViolationStatus -= value;
                MultiAddressModel.UpdateViolationStatus -= value;
            }
        }

        #endregion


        public bool ShowImageLink
        {
            get { return _model.ShowImageLink; }
            set { _model.ShowImageLink = value; }
        }


        /// <summary>
        /// The getter maps null to "", while the setter compares against the raw stored value.
        /// </summary>
        public string NameText
        {
            get { return _model.NameText ?? ""; }
            set
            {
                // Equal input returns before NameModified is set, so re-assigning the same name
                // does not mark it modified. The change check after InputNameChanged reads the
                // model again, so notification follows the value the model actually kept. For
                // example, prior "Ann" and new "Bob" sets the flag and raises InfoChanged.
                string priorName = _model.NameText;
                if (priorName == value) return;

                _model.NameText = value;
                _model.NameModified = true;
                _model.InputNameChanged();
                if (_model.NameText != priorName)
                {
                    OnContactDataChanged();
                }
            }
        }

        /// <summary>
        /// Picks the label in this order: a non-empty alternate label, translated with ":"
        /// appended; then the last/first-name label when a profile code is set and that feature is
        /// available; otherwise RS.NAME plus ":".
        /// </summary>
        public string NameLabelText
        {
            get
            {
                if (!string.IsNullOrEmpty(AlternateNameLabel))
                {
                    return
                        ((Translator) Xm8State.Translator).MiscStrToDisplay(AlternateNameLabel) +
                        ":";
                }
                return (!string.IsNullOrEmpty(Xm8State.ProfileCode) && IsAvailable(AvailableEnum.CONTACT_LAST_FIRST_NAME))
                    ? RS.CONTACT_LAST_FIRST_NAME
                    : RS.NAME + ":";
            }
        }

        public string QuickCodeText
        {
            get { return _model.QuickCodeText ?? ""; }
            // Unlike name and email, a quick code edit never raises InfoChanged.
            set
            {
                _model.QuickCodeText = value;
                _model.InputQuickCodeChanged();
            }
        }

        public string EmailText
        {
            get { return _model.EmailText ?? ""; }
            // No early return and no modified flag here. InputEmailChanged runs on every
            // assignment, and InfoChanged fires only if the stored email differs from the prior
            // one.
            set
            {
                string priorEmail = _model.EmailText;
                _model.EmailText = value;
                _model.InputEmailChanged();
                if (_model.EmailText != priorEmail)
                {
                    OnContactDataChanged();
                }
            }
        }


        public string ImportButtonText
        {
            get { return _model.ImportButtonText; }
            // These import setters raise OnChange with the property name themselves after writing
            // the model.
            set
            {
                _model.ImportButtonText = value;
                OnChange("ImportButtonText");
            }
        }

        public bool QuickCodeVisible
        {
            get { return _model.QuickCodeVisible; }
            set { _model.QuickCodeVisible = value; }
        }

        public bool EmailEnabled
        {
            get { return _model.EmailEnabled; }
            set { _model.EmailEnabled = value; }
        }

        public bool ImportEnabled
        {
            get { return _model.ImportEnabled; }
            set
            {
                _model.ImportEnabled = value;
                OnChange("ImportEnabled");
            }
        }

        public bool ImportVisible
        {
            get { return _model.ImportVisible; }
            set
            {
                _model.ImportVisible = value;
                OnChange("ImportVisible");
            }
        }

        public bool QuickCodeEnabled
        {
            get { return _model.QuickCodeEnabled; }
            set { _model.QuickCodeEnabled = value; }
        }


        public bool NameEnabled
        {
            get { return _model.NameEnabled; }
            set { _model.NameEnabled = value; }
        }

        public bool ECSDownloaded
        {
            get { return _model.ECSDownloaded; }
            set { _model.ECSDownloaded = value; }
        }

        [CanBeNull]
        public string AlternateNameLabel
        {
            get { return _model.AlternateNameLabel; }
            set { _model.AlternateNameLabel = value; }
        }

        public string AdjFCNLblText
        {
            get { return RS.IXRERIO_CONTACT_ADJ_FCN; }
        }

        public string AdjNumberLblText
        {
            get { return RS.IXRERIO_CONTACT_ADJ_NUMBER; }
        }

        public int AdjFCNMaxLength
        {
            get { return 20; }
        }

        public int AdjNumMaxLength
        {
            get { return 20; }
        }


        public bool AdjFCNReadOnly
        {
            get { return _model.AdjFCNReadOnly; }
            // The adjuster setters raise OnChange through a lambda naming the property.
            set
            {
                _model.AdjFCNReadOnly = value;
                OnChange(() => AdjFCNReadOnly);
            }
        }

        public bool AdjNumberReadOnly
        {
            get { return _model.AdjNumberReadOnly; }
            set
            {
                _model.AdjNumberReadOnly = value;
                OnChange(() => AdjNumberReadOnly);
            }
        }

        public bool AdjFCNVisible
        {
            get { return _model.AdjFCNVisible; }
            set
            {
                _model.AdjFCNVisible = value;
                OnChange(() => AdjFCNVisible);
            }
        }

        public bool AdjNumberVisible
        {
            get { return _model.AdjNumberVisible; }
            set
            {
                _model.AdjNumberVisible = value;
                OnChange(() => AdjNumberVisible);
            }
        }

        public string AdjFCNText
        {
            get { return _model.AdjFCNText; }
            set
            {
                _model.AdjFCNText = value;
                OnChange(() => AdjFCNText);
            }
        }

        public string AdjNumberText
        {
            get { return _model.AdjNumberText; }
            set
            {
                _model.AdjNumberText = value;
                OnChange(() => AdjNumberText);
            }
        }

        /// <summary>
        /// Order matters here. Model events are wired first, then the import command and address
        /// model are built and their events hooked. Only after that are the claim-rep fields
        /// filled, since FillClaimRepFields goes through setters that raise OnChange.
        /// </summary>
        public ContactNamePresenter([NotNull] ContactNameModel model)
            : base(model)
        {
            _model = model;
            _model.OnChangeEvent += OnChange;
            InitModelEvents();
            ImportCommand = new RelayCommand(ClickedClientInfo);
            MultiAddressModel = new ViewModel.MultiAddressModel(model.Contact.Addresses, model.DefAddrType,
                model.Xm8State, null, model.Assignment, model.AddressRequired)
            {
                ShowGPSCoordinates = true
            };
            MultiAddressModel.SelectedAddressTypeChanged += OnAddressTypeChanged;
            MultiAddressModel.AddressChanged += OnAddressChange;

            if (_model.IsClaimRep)
            {
                FillClaimRepFields();
            }
        }

        public override void Initialized()
        {
        }

        private void InitModelEvents()
        {
            _model._presenterMessageBox += ShowMessageBox;
            _model._presenterSetFocus += SetFocus;
            _model.AddressFieldsValid += MarkAddressErrors;
            _model.DoPresenterRefresh += DoPresenterRefresh;
            _model.ReadOnlyChanged += OnReadOnlyChanged;
        }

        /// <summary>
        /// Answers the model's AddressFieldsValid event with the inverse of
        /// MultiAddressModel.MarkErrors().
        /// </summary>
        public bool MarkAddressErrors()
        {
            return !MultiAddressModel.MarkErrors();
        }

        /// <summary>
        /// Inits the phone control shared to both presenters
        /// </summary>
        public virtual void InitPhoneControl()
        {
            _model.InitPhoneControl();
            // Keeps the exact phone model that was subscribed to, so CleanUpPresenter unhooks that
            // instance even if the model's PhoneControlModel is later replaced.
            _phoneModelEventsTiedTo = _model.PhoneControlModel;
            _phoneModelEventsTiedTo.PhoneChanged += OnPhoneChanged;
        }

        public virtual void FillFields()
        {
            _model.FillFields();
        }

        /// <summary>
        /// Detaches from the address model, clears all view subscribers, unhooks every model and
        /// phone event and nulls _model. After this, only members that null-check _model, such as
        /// EmailLeave and NameLeave, can still be called.
        /// </summary>
        public void CleanUpPresenter()
        {
            MultiAddressModel.SelectedAddressTypeChanged -= OnAddressTypeChanged;
            MultiAddressModel.AddressChanged -= OnAddressChange;
            MultiAddressModel.Cleanup();
            _messageBoxHandler = null;
            _setFocusHandler = null;
            _infoChangedHandler = null;
            _openClientInfoHandler = null;
            if (_model != null)
            {
                _model.DoPresenterRefresh -= DoPresenterRefresh;
                _model.OnChangeEvent -= OnChange;
                _model._presenterMessageBox -= ShowMessageBox;
                _model._presenterSetFocus -= SetFocus;
                _model.AddressFieldsValid -= MarkAddressErrors;
                _model.ReadOnlyChanged -= OnReadOnlyChanged;
                _model = null;
            }
            if (_phoneModelEventsTiedTo != null)
            {
                _phoneModelEventsTiedTo.PhoneChanged -= OnPhoneChanged;
                _phoneModelEventsTiedTo = null;
            }
        }

        /// <summary>
        /// Only ever turns ShowImageLink on: when the selected address is a property address and
        /// SlNoImageLink is set. It never turns it off.
        /// </summary>
        public void ShouldShowImageLink()
        {
            if (MultiAddressModel != null)
            {
                var item = MultiAddressModel.SelectedAddressItem;
                if (item != null && item.AddressType == RS.CONTACT_PROPERTY && SlNoImageLink)
                {
                    ShowImageLink = true;
                }
            }
        }

        public void SetReadOnly(bool isReadOnly)
        {
            _model.SetReadOnly(isReadOnly);
        }

        private void DoPresenterRefresh()
        {
            MultiAddressModel.Refresh();
        }

        private void ShowMessageBox(string message)
        {
            // Copying the handler to a local first means the null check and the call see the same
            // delegate even if a subscriber is removed in between.
            DelegateMessageBox handler = _messageBoxHandler;
            if (handler != null)
            {
                handler(message);
            }
        }

        private void SetFocus(string controlName, bool simpleFocus)
        {
            DelegateSetFocus handler = _setFocusHandler;
            if (handler != null)
                handler(controlName, simpleFocus);
        }


        private void OnReadOnlyChanged(bool isReadOnly)
        {
            // A read-only contact also locks address editing.
            MultiAddressModel.EnableAddressModifications = !isReadOnly;
        }

        private void OnContactDataChanged()
        {
            // Sends the model's current Contact to InfoChanged subscribers through
            // SysAction.RunAction.
            SysAction.RunAction(_infoChangedHandler, _model.Contact);
        }

        private void OnAddressChange(IAddressItem addressItem)
        {
            OnContactDataChanged();
        }

        private void OnPhoneChanged(object s, object e)
        {
            OnContactDataChanged();
        }

        private void OnAddressTypeChanged([CanBeNull] string newType)
        {
            ShouldShowImageLink();
        }

        public void EmailLeave()
        {
            // Inspection is notified of violation changes only when the model is showing
            // required-field errors.
            if (_model != null && _model.ShowRequiredFieldErrors) 
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
        }

        public void NameLeave()
        {
             if (_model != null && _model.ShowRequiredFieldErrors) 
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
        }


        public void LnkSatImageLinkClicked(object sender, RoutedEventArgs e)
        {
            _model.LnkSatImageLinkClicked(sender, e);
        }

        /// <summary>
        /// Last Step in our Import Contact via Misc Type command
        /// This window gets closed and the selected item is processed by the model
        /// </summary>
        private void OnImportContactWindowClosed([NotNull] ContactSmartListModel model)
        {
            // Unhooks and drops the smart list objects first, so each import click starts from a
            // fresh presenter. The import command is re-enabled at the end whether or not the
            // dialog was accepted.
            _adminPresenter.WindowClosedEvent -= OnImportContactWindowClosed;
            _adminPresenter = null;
            _adminModel = null;

            var adminModel = model as AdministrativeSmartlistModel;
            if (adminModel != null && adminModel.DialogAccepted)
            {
                // Only the first selected row is used; its type string is converted to a contact
                // type and the document is fetched asynchronously, with LoadBytes as the callback.
                var selectedRow = (Data.SmartListRows.TypeListRow) adminModel.GetSelectedRows.Invoke()[0];
                var contact = adminModel.Contact;

                contact.SelectDocAsync(ContactType.StringToType(selectedRow.Type), selectedRow.TypeName, LoadBytes);
            }
            ((RelayCommand) ImportCommand).IsEnabled = true;
        }

        private void LoadBytes(byte[] bytes)
        {
            // Null bytes or a failed load both fall back to an empty ContactDoc. The result is
            // converted by type, wrapped in a ClientDoc and assigned into the model's contact.
            // Subscribers get the loaded doc itself, and only then does the model refresh.
            ContactDoc doc = new ContactDoc();
            if (bytes == null || !doc.Load(bytes, true))
                doc = new ContactDoc();

            doc = doc.GetDocBasedOnType();

            _model.Contact.Assign(new Data.ProjDoc.ClientDoc(doc));
            var infoChanged = _infoChangedHandler;
            if (infoChanged != null) infoChanged(doc);
            _model.Refresh(true); // Cleans up and gives a refreshed look                
        }

        private bool IsAvailable(AvailableEnum enumInQuestion)
        {
            return Xm8State.IsAvailable(enumInQuestion);
        }


        /// <summary>
        /// Disables the import command until OnImportContactWindowClosed re-enables it, so a second
        /// click cannot start a parallel import. The smart list is created for all contact types.
        /// </summary>
        private void ClickedClientInfo()
        {
            ((RelayCommand) ImportCommand).IsEnabled = false;
            // Open up the contact type smart list window and listen for the result
            _adminModel = new AdministrativeSmartlistModel(SmartListModel.SmartListIDEnum._MISC_CONTACT);
            _adminModel.Initialize(ContactTypeEnum.All, _model.Xm8State, _model.Xm8State.Translator, new[] {""}, SmartListModel.SLFlags.SL_NONE);
            _adminPresenter = new ContactSmartListPresenter(_adminModel);
            _adminPresenter.WindowClosedEvent += OnImportContactWindowClosed;
            var action = _openClientInfoHandler;
            if (action != null) action(_adminPresenter);
        }

        private void FillClaimRepFields()
        {
            // Casts the contact to ClaimRepDoc, so this runs only when IsClaimRep is set. A single
            // flag, CR_BSA_FIELDS_READ_ONLY, drives both read-only states, and both fields are
            // always made visible.
            AdjNumberText = ((ClaimRepDoc) _model.Contact).AdjusterNumber;
            AdjNumberReadOnly = FlagFunctions.IsFlagOn(_model.Flags, ContactFlags.CR_BSA_FIELDS_READ_ONLY);
            AdjFCNText = ((ClaimRepDoc) _model.Contact).AdjusterFCN;
            AdjFCNReadOnly = FlagFunctions.IsFlagOn(_model.Flags, ContactFlags.CR_BSA_FIELDS_READ_ONLY);
            AdjFCNVisible = true;
            AdjNumberVisible = true;
        }

        public bool isUKAddressFormatAvailable()
        {
            return IsAvailable(AvailableEnum.UK_ADDRESS_NEEDED);
        }


        #region Presenter Interface Members

        /// <summary>
        ///     Perform the Save Data
        /// </summary>
        public bool SaveData()
        {
            // Returns whatever the model reports from saving.
            return _model.SaveInformation();
        }

        public bool ReloadData()
        {
            // After the model refresh, claim-rep fields are copied again from the model's contact;
            // the method always returns true.
            _model.Refresh();

            if (_model.IsClaimRep)
                FillClaimRepFields();

            return true;
        }

        #endregion
    }
}
