/*
 * View model for a paged contact list window. It owns a ContactDataHandler over the contact table
 * and exposes commands for OK, Cancel, add, edit, duplicate and delete. Add, edit and duplicate
 * build a ContactInfoModel and its presenter, then raise EventShowContactDlg for the view to show
 * the dialog. When the presenter's WindowClosedEvent fires, they save through the contact table,
 * and FinishedSavingContact either refreshes the list or sends a warning. Selection changes decide
 * which commands are enabled. Changes to the combobox index are forwarded through
 * ContactChangeFilterInViewModels. For outgoing drags, the selected contacts are packed into
 * files; dropped files are passed to the communication singleton and the list is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Core.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Core.Data;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.MVVM;

namespace Ixrerio.MP.Contact.ViewModel
{
    public class ContactPagedSlViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Private Data

        /// <summary>
        /// Shared state that supplies the contact table and the availability check behind Delete.
        /// </summary>
        private IXm8State _state;
        /// <summary>
        /// Presenter of the contact dialog that is currently open; its close handler detaches
        /// itself when the dialog closes.
        /// </summary>
        private ContactInfoPresenter _contactInfoPresenter;

        private RelayCommand _okCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _addCommand;
        private RelayCommand _editCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _duplicateCommand;


        #endregion

        #region ICommands

        /// <summary>
        /// The command is created on first access and cached, so bindings and SetEnabledButtons
        /// work on the same instance.
        /// </summary>
        public RelayCommand OkCommand
        {
            get { return _okCommand ?? (_okCommand = new RelayCommand(OnOk)); }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(OnCancel)); }
        }

        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(OnAdd)); }
        }

        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(OnEdit)); }
        }

        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(OnDelete)); }
        }

        public RelayCommand DuplicateCommand
        {
            get { return _duplicateCommand ?? (_duplicateCommand = new RelayCommand(OnDuplicate)); }
        }
        #endregion

        #region Events

        public event Action<ContactInfoPresenter> EventShowContactDlg;
        /// <summary>
        /// These are plain delegate fields, not events, so the view assigns them, and an assignment
        /// replaces any earlier handler.
        /// </summary>
        public Action CloseWindow;
        public Action<int> ContactChangeFilterInViewModels;

        #endregion

        #region Constructor
        public ContactPagedSlViewModel(IXm8State state, bool okCancelVisible)
        {
            _state = state;
            // The handler is built first; the following SetEnabledButtons call sees no selection
            // yet, so Edit and Delete start out disabled.
            ContactDataHandler = new ContactDataHandler(_state.Xm8Tables.Contact);
            MaxRowsPerPage = 50;

            // MultiSelect
            SetEnabledButtons();
            OkCancelVisible = okCancelVisible;
            IsMultiSelectComboboxVisible = true;
            // The combobox is 150 wide under US English and 190 otherwise.
            MultiSelectComboboxWidth = Core.Sys.Cultures.IsEnglishUS ? 150 : 190;
            // The order of these items matters, because OnSetPayload reads an entry by
            // MultiSelectComboboxSelectedIndex to fill in a row's missing Type.
            MultiSelectComboboxItems = new ObservableCollection<string>
                { RS.CONTACT_SL_CR_EST, RS.CONTACT_COMPANY_SL, RS.CONTACT_REF_SL, RS.CONTACT_CONTRACTOR_SL, RS.CONTACT_AGENCY_SL, RS.CONTACT_CONTACT_SL };
        }
        #endregion

        #region Public properties

        public ContactDataHandler ContactDataHandler { get; private set; }

        public bool OkCancelVisible
        {
            get { return _okCancelVisible; }
            set
            {
                _okCancelVisible = value;
                OnChange(() => OkCancelVisible);
            }
        }
        public bool DeleteBtnVisible
        {
            // Re-evaluated on every read, so Delete availability follows the current state rather
            // than a cached value.
            get { return _state.IsAvailable(AvailableEnum.SettingsEstimate); } 
        }

        public string DuplicateHeader
        {
            get { return Core.Data.Res.RS.DUPLICATE_MENU; }
        }

        private bool _isDroppingPossible = true;
        #endregion

        #region Drag/Drop
        public RelayCommand DraggingOverBlankAreaCommand
        {
            // Unlike the cached commands above, each read returns a new command.
            get { return new RelayCommand(DragOverBlankArea); }
        }

        public RelayCommand DraggingOverRowCommand
        {
            get { return new RelayCommand(DragOverRow); }
        }

        public object DataFiles
        {
            get { return _dataFiles; }
            set
            {
                _dataFiles = value;
                OnChange("DataFiles");
            }
        }

        public string DragActionContent
        {
            get { return _dragActionContent; }
            set
            {
                _dragActionContent = value;
                OnChange("DragActionContent");
            }
        }

        public bool IsDroppingPossible
        {
            get { return _isDroppingPossible; }
            set
            {
                _isDroppingPossible = value;
                OnChange("IsDroppingPossible");
            }
        }

        /// <summary>
        /// Dragging over a row behaves exactly like dragging over blank space.
        /// </summary>
        public void DragOverRow()
        {
            DragOverBlankArea();
        }

        /// <summary>
        /// Always reports that a drop is possible and shows the create-from-scope text.
        /// </summary>
        public void DragOverBlankArea()
        {
            DragActionContent = RS.CREATE_PROJ_FROM_SCOPE;
            IsDroppingPossible = true;
        }

        public void OnIfDropIsPossible(object sender, IfDropIsPossibleEventArgs args)
        {
            var dragStartedByMyself = args.DragStartedByMyself;

            // A drop is allowed only when the drag began elsewhere and DataFiles has been set,
            // which happens in OnSetPayload.
            var isDropPossible = !dragStartedByMyself && (DataFiles != null);

            if (args.Callback != null)
                args.Callback(isDropPossible);
        }

        public void OnDoDropFiles(object sender, DoDropFilesEventArgs doDropFilesEventArgs)
        {
            // Get all the file names
            var dataObject = doDropFilesEventArgs.Data;
            // FileDrop data is an array of paths; the cast yields null when the dragged data
            // carries no file list, and then nothing happens.
            var fileData = (Array)dataObject.GetData(DataFormats.FileDrop);
            if (fileData != null)
            {
                // Maybe was drop item from File Explorer
                var content = new FileFlattener();
                var fileNamesList = content.FlattenOneLevel(fileData) as IEnumerable<string>;

                List<XfrDataType> dataTypeList = new List<XfrDataType>
                                                     {
                                                         XfrDataType.ltadf,
                                                         XfrDataType.lttef,
                                                         XfrDataType.ltbcf,
                                                         XfrDataType.ltffo,
                                                         XfrDataType.ltpff,
                                                         XfrDataType.locf,
                                                     };
                // Hands the paths and the allowed transfer types to the communication singleton,
                // then refreshes with the IMPORT reason, because the dropped files may have held
                // contacts.
                ControlCenterSingleton.Instance.XnetCommunication.DropDraggedFiles(fileNamesList, dataTypeList, false);

                // scr8100407 refresh in case dropped files were contacts
                ContactDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.IMPORT);
            }
        }

        /// <summary>
        /// Builds the outgoing drag payload by packing each selected contact row into a file and
        /// collecting the paths that were produced.
        /// </summary>
        public void OnSetPayload(object sender, SetPayloadEventArgs setPayloadEventArgs)
        {
            List<string> returnList = new List<string>();

            TempXferPacker transfer = new TempXferPacker(_state);

            string path;
            // SelectedItems is never null, because its getter substitutes an empty collection;
            // rows that are not ContactPagedSlRow are skipped.
            foreach (IPagedSmartListRow item in SelectedItems)
            {
                ContactPagedSlRow contactItem = item as ContactPagedSlRow;
                if(contactItem == null)
                    continue;

                // fix 19668  if multiSelect get type
                if (string.IsNullOrEmpty(contactItem.Type))
                {
                    // A row with an empty Type takes the combobox text at the selected index, and
                    // the row is changed in place; for example, index 2 gives the
                    // RS.CONTACT_REF_SL text.
                    contactItem.Type = MultiSelectComboboxItems[MultiSelectComboboxSelectedIndex];
                }

                // Only rows that were packed successfully contribute a path.
                bool didAdd = transfer.TryAddFileFromContactRow(contactItem, out path);
                if (didAdd)
                    returnList.Add(path);
            }

            // DataFiles is set even when the list is empty, so it becomes non-null; the callback
            // still receives false in that case.
            DataFiles = returnList;
            bool result = returnList.Count > 0;
            SysAction.RunAction(setPayloadEventArgs.Callback, result);
        }

        #endregion

        #region Public methods/properties

        // selection
        public ObservableCollection<IPagedSmartListRow> SelectedItems
        {
            // When the field is unset, each read returns a new empty collection, so items added to
            // it are not kept; SetEnabledButtons reads the field, not this getter.
            get { return _selectedItems ?? new ObservableCollection<IPagedSmartListRow>(); }
            set
            {
                // Only replacing the whole collection re-evaluates the buttons; adding to or
                // removing from the same collection does not.
                _selectedItems = value;
                SetEnabledButtons();
            }
        }
        [NotNull]
        public ObservableCollection<string> MultiSelectComboboxItems
        {
            get { return this._multiSelectComboboxItems; }
            [param: NotNull]
            set
            {
                this._multiSelectComboboxItems = value;
                OnChange(() => this.MultiSelectComboboxItems);
            }
        }
        public int MultiSelectComboboxSelectedIndex
        {
            get { return _multiSelectComboboxSelectedIndex; }
            set
            {
                _multiSelectComboboxSelectedIndex = value;
                // Other view models are told about the new index unless ChangingItems is set,
                // which lets code move the index without triggering a filter change.
                if (!ChangingItems)
                    SysAction.RunAction<int>(ContactChangeFilterInViewModels, _multiSelectComboboxSelectedIndex);
                OnChange(() => MultiSelectComboboxSelectedIndex);
            }
        }

        public bool IsMultiSelectComboboxVisible
        {
            get { return _isMultiSelectComboboxVisible; }
            set
            {
                _isMultiSelectComboboxVisible = value;
                OnChange(() => IsMultiSelectComboboxVisible);
            }
        }
        public int MultiSelectComboboxWidth
        {
            get { return _multiSelectComboboxWidth; }
            set
            {
                _multiSelectComboboxWidth = value;
                OnChange(() => MultiSelectComboboxWidth);
            }
        }
        public bool ChangingItems { get; set; }

        /// <summary>
        /// Edit is enabled only for exactly one selected row, and Delete for any non-empty
        /// selection when deletion is available; for example, with three rows selected, Edit is off
        /// and Delete is on if available.
        /// </summary>
        private void SetEnabledButtons()
        {
            bool isEmptySelection = (_selectedItems == null) || (_selectedItems.Count == 0);

            EditCommand.IsEnabled = !isEmptySelection && (_selectedItems.Count == 1);
            DeleteCommand.IsEnabled = !isEmptySelection && DeleteBtnVisible;
        }

        public int MaxRowsPerPage { get; private set; }

        /// <summary>
        /// True after OK and false after Cancel, set before CloseWindow runs so the closing code
        /// can read it.
        /// </summary>
        public bool DialogResult { get; private set; }
        #endregion

        #region Private methods
        /// <summary>
        /// Opens an add dialog for a new document of the handler's current Type; the dialog's close
        /// goes to OnCloseContact, which does the save.
        /// </summary>
        void OnAdd()
        {
            // create a new contact doc
            ContactDoc contactDoc = ContactType.DocOfType(ContactDataHandler.Type);
            ContactInfoModel model = new ContactInfoModel(ContactDataHandler.Type, contactDoc, ContactFlags.NO_FLAGS, _state, GetTitle(false));
            _contactInfoPresenter = new ContactInfoPresenter(model);
            _contactInfoPresenter.WindowClosedEvent += OnCloseContact;
            SysAction.RunAction(EventShowContactDlg, _contactInfoPresenter);
        }

        private void OnOk()
        {
            DialogResult = true;
            SysAction.RunAction(CloseWindow);
        }

        private void OnCancel()
        {
            DialogResult = false;
            SysAction.RunAction(CloseWindow);
        }

        /// <summary>
        /// An empty or null errorString means the save succeeded; otherwise only a warning is sent.
        /// On success, a row is built from the saved document, with an empty phone when there is no
        /// primary phone and an empty company when Company is null.
        /// </summary>
        private void FinishedSavingContact(String errorString, ContactInfoModel returnedModel, bool isEdit)
        {
            if (String.IsNullOrEmpty(errorString))
            {
                // Display a Contact SmartListRow
                ContactDoc contactDoc = returnedModel.Contact;

                // PhoneNumber
                PhoneDoc phoneDoc ;
                contactDoc.ContactMethods.GetPrimaryPhone(out phoneDoc);
                string phoneText = String.Empty;
                if (phoneDoc != null)
                    phoneText = phoneDoc.Phone;

                // Company
                string company = (contactDoc.Company == null) ? (String.Empty) : (contactDoc.Company.Name);

                // Set SlRow
                var newRow = new ContactPagedSlRow
                {
                    Code = contactDoc.QuickCode,
                    Name = contactDoc.Name,
                    XnetAddress = contactDoc.XactNetAddress,
                    Company = company,
                    PhoneNum = phoneText,
                    Position = contactDoc.Position
                };

                if (isEdit)
                {
                    // For an edit, the single selected row is replaced before the IMPORT refresh;
                    // with zero or several rows selected, only the refresh runs.
                    if (SelectedItems.Count == 1)
                        SelectedItems[0] = newRow;
                    this.ContactDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.IMPORT);             
                }
                else // else Insert
                {
                    // For an insert, the new row is passed to the refresh with the ItemsAdded
                    // reason.
                    List<IPagedSmartListRow> newRows = new List<IPagedSmartListRow>();
                    newRows.Add(newRow);
                    this.ContactDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.ItemsAdded, newRows);
                }
            }
            else
            {
                // Display a warning if needed
                SendWarning(errorString);
            }
        }

        private void OnEdit()
        {
            // Loads the first selected contact asynchronously; the dialog opens only when a
            // document comes back, so an empty selection or a failed load does nothing.
            CreateContactDocAsync(delegate(ContactDoc returnedContactDoc)
            {
                if (returnedContactDoc != null)
                {
                    ContactInfoModel contactInfoModel = new ContactInfoModel(ContactDataHandler.Type, returnedContactDoc, ContactFlags.NO_FLAGS, _state, GetTitle(true));
                    _contactInfoPresenter = new ContactInfoPresenter(contactInfoModel);
                    _contactInfoPresenter.WindowClosedEvent += OnCloseContact;
                    this.EventShowContactDlg(_contactInfoPresenter);
                }
            });
        }

        /// <summary>
        /// Duplicate loads the selected contact, clears its beginning code and its displayed quick
        /// code, and marks the name model as inserting, so saving creates a new contact; the
        /// dialog's close is routed to DuplicateWindowClosed.
        /// </summary>
        private void OnDuplicate()
        {
            CreateContactDocAsync(delegate(ContactDoc returnedContactDoc)
            {
                if (returnedContactDoc != null)
                {
                    ContactInfoModel contactInfModel = new ContactInfoModel(ContactDataHandler.Type, returnedContactDoc, ContactFlags.NO_FLAGS, _state, GetTitle(false))
                    {
                        BeginningContactCode = String.Empty,
                    };

                    // scr 9259 Set SlInserting
                    contactInfModel.GetContactNameModel().SlInserting = true;

                    _contactInfoPresenter = new ContactInfoPresenter(contactInfModel);
                    _contactInfoPresenter.ContactNamePres.QuickCodeText = String.Empty;
                    _contactInfoPresenter.WindowClosedEvent += DuplicateWindowClosed;
                    EventShowContactDlg(_contactInfoPresenter);
                }
            });
        }

        private void DuplicateWindowClosed(ContactInfoModel returnedModel)
        {
            // Saves only on OK; a failed conversion to ContactDocData is reported as
            // COULD_NOT_SAVE_XML through FinishedSavingContact.
            if (returnedModel.DialogResult == Result.OK)
            {// Save if validated for a new one
                var docData = new ContactDocData();
                if (docData.FromDoc(returnedModel.Contact) == false)
                {
                    FinishedSavingContact(Core.Data.Res.RS.COULD_NOT_SAVE_XML, returnedModel, true);
                }
                else
                {
                    // The flag is false and the key is the new quick code; the result is handled
                    // as an insert, so the new row is added to the list.
                    _state.Xm8Tables.Contact.AddOrUpdateIfValidAsync(ContactDataHandler.Type, false,
                                                                     returnedModel.Contact.QuickCode, docData,
                                                                     errorString =>
                                                                     FinishedSavingContact(errorString, returnedModel,
                                                                                           false));
                }
            }

            // The handler is detached and the presenter released whatever the dialog result was.
            if (_contactInfoPresenter != null)
            {
                _contactInfoPresenter.WindowClosedEvent -= DuplicateWindowClosed;
                _contactInfoPresenter = null;
            }
        }

        /// <summary>
        /// Close handler shared by add and edit; the save is started here, and the outcome arrives
        /// later in FinishedSavingContact.
        /// </summary>
        private void OnCloseContact([NotNull] ContactInfoModel model)
        {
            if (model.DialogResult == Result.OK)
            {// we have to do the save here and pass back the result
                // because we are going to remain open if there is a problem
                var docData = new ContactDocData();
                if (docData.FromDoc(model.Contact) == false)  
                {
                    FinishedSavingContact(Core.Data.Res.RS.COULD_NOT_SAVE_XML, model, true);
                }
                else
                {
                    // We will delete the contact with the old key if it is here
                    // because we changed the key
                    _state.Xm8Tables.Contact.AddOrUpdateIfValidAsync(ContactDataHandler.Type,
                        !String.IsNullOrEmpty(model.BeginningContactCode), model.BeginningContactCode, docData,
                        errorString => FinishedSavingContact(errorString, model, true));
                }
            }
            // Detached right after the save is started, not after it completes.
            _contactInfoPresenter.WindowClosedEvent -= OnCloseContact;
        }

        // Async; must call handler which deals with result when done
        private void CreateContactDocAsync([NotNull] Action<ContactDoc> OnCreateComplete)
        {
            // With no callback there is no one to give the result to, so the method simply
            // returns.
            if (OnCreateComplete == null)
                return;

            // An empty selection reports null to the callback rather than skipping it, so callers
            // always get an answer.
            if (SelectedItems == null || (SelectedItems.Count < 1))
            {
                OnCreateComplete(null);
                return;
            }

            // Only the first selected row is loaded, even when several are selected.
            ContactPagedSlRow row = SelectedItems[0] as ContactPagedSlRow;
            if (row == null)
            {
                OnCreateComplete(null);
                return;
            }

            // Fetches the stored bytes for the current Type and the row's code; missing bytes or a
            // failed Load give null, and otherwise GetDocBasedOnType converts the loaded document
            // before the callback.
            _state.Xm8Tables.Contact.SelectDocAsync(this.ContactDataHandler.Type, row.Code, delegate(byte[] bytes)
            {
                ContactDoc contactDoc = new ContactDoc();
                if (bytes == null || (contactDoc.Load(bytes, true) == false))
                {// Not OK
                    contactDoc = null;
                }
                contactDoc = (contactDoc == null) ? (null) : (contactDoc.GetDocBasedOnType());
                OnCreateComplete(contactDoc);
            });
        }


        /// <summary>
        /// Claim and Estimate get the claim-and-estimate titles; every other type, All included,
        /// gets the contact titles.
        /// </summary>
        private string GetTitle(bool isEdit)
        {
            string returnString;
            switch (this.ContactDataHandler.Type)
            {
                case ContactTypeEnum.Claim:
                case ContactTypeEnum.Estimate:
                    returnString = isEdit ? RcEditClaimAndEst : RcAddClaimAndEst;
                    break;
                default:// Contact and All
                    returnString = isEdit ? RcEditContact : RcAddContact;
                    break;
            }
            return returnString;
        }

        private void OnDelete()
        {
            // Returns early when deletion is unavailable, which also guards against the command
            // being invoked while Delete is disabled.
            if (!DeleteBtnVisible)
            {
                return;// Shouldn't be here
            }
            // The plural prompt is used when more than one row is selected.
            string prompt = (SelectedItems.Count > 1) ? Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS : Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM;
            AskYesNoQuestion(prompt, delegate(bool performDelete)
            {
                if (performDelete)
                {
                    // Shows the busy indicator, then builds one key per selected row from the
                    // handler's current Type and the row's code.
                    this.ContactDataHandler.ChangeBusy(true, BusyIndicatorType.CONFIRM_DELETE);
                    var deleteList = new List<ContactKeyItem>();
                    foreach (ContactPagedSlRow row in SelectedItems)
                    {
                        deleteList.Add(new ContactKeyItem { Type = this.ContactDataHandler.Type, Code = row.Code });
                    }
                    _state.Xm8Tables.Contact.DeleteListAsync(deleteList, DeleteRowsComplete);
                }
            });
        }

        /// <summary>
        /// Removes the rows that are selected when the reply arrives; the returned codes are not
        /// used.
        /// </summary>
        private void DeleteRowsComplete(ObservableCollection<string> codesDeleted)
        {
            this.ContactDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.ItemsRemoved, SelectedItems);
        }

        private delegate void ClosedDelegate();
        private event ClosedDelegate VmClosed;

        #region Resource Members
        public string RcEditContact
        {
            // Each title combines the edit or add format text with a noun: contact, or claim and
            // estimate.
            get { return RS.CONTACT_EDIT_(RS.CONTACT_CONTACT); }
        }
        public string RcAddContact
        {
            get { return RS.CONTACT_ADD_(RS.CONTACT_CONTACT); }
        }
        public string RcEditClaimAndEst
        {
            get { return RS.CONTACT_EDIT_(RS.CONTACT_REP_EST); }
        }
        public string RcAddClaimAndEst
        {
            get { return RS.CONTACT_ADD_(RS.CONTACT_REP_EST); }
        }
        #endregion



        #endregion

        #region Cleanup
        /// <summary>
        /// Raises VmClosed for any handler that is attached.
        /// </summary>
        public void CleanUpViewModel()
        {
            ClosedDelegate vmClosed = VmClosed;
            if (vmClosed != null) vmClosed();
        }
        #endregion

        #region Private Data
        private bool _okCancelVisible;
        private object _dataFiles;
        private string _dragActionContent;
        private ObservableCollection<IPagedSmartListRow> _selectedItems;
        private ObservableCollection<string> _multiSelectComboboxItems;
        private int _multiSelectComboboxSelectedIndex;
        private bool _isMultiSelectComboboxVisible;
        private int _multiSelectComboboxWidth;
        #endregion
    }
}
