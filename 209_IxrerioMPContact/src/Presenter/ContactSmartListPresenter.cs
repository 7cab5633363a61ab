/*
 * Runs a contact or company smart-list dialog. It wraps a SmartListPresenter that shares the same
 * model, sends that list's button and mouse events to the model, and passes the model's error,
 * close and add/edit events on to the window through public delegates and actions. For add/edit on
 * an AdministrativeSmartlistModel it builds a company or contact document, loading it
 * asynchronously when editing. It then wraps the document in an AddEditPresenter or
 * ContactInfoPresenter whose close handler saves and calls the model's AddEditClosing. When the
 * view loads with an unmatched selection, a contact-not-found dialog can create the missing
 * contact, save it asynchronously, and then reselect it. The constructor must run InitEvents
 * before InitList, because InitList uses the SlPresenter that InitEvents creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using RS = Core.Data.Res.RS;

namespace Ixrerio.MP.Contact.Presenter
{
    /// <summary>
    /// Acts as the dialog presenter for a ContactSmartListModel and, through
    /// IDataSelectionProvider, reports the model's selected rows.
    /// </summary>
    public class ContactSmartListPresenter : PresenterDialog<ContactSmartListModel>, IDataSelectionProvider
    {
        // These are public because they hook to events in the Window
        public Action<ContactInfoPresenter> ContinueWithContactAddEdit;
        public Action<AddEditPresenter> ContinueWithCompanyAddEdit;

        /// <summary>
        /// Receives the ContactNotFoundPresenter built in CheckForContactNotFound; the window shows
        /// it, and its close result comes back to ContactNotFoundDialogClosed.
        /// </summary>
        public event Action<ContactNotFoundPresenter> ShowContactNotFound;

        #region Delegates

        public delegate void DelegateAddEditTypeShowDialog(IModel addEditModel, string title);
        public delegate void DelegateShowError(string text, bool serious);
        public delegate void DelegateCloseListView(bool accept);

        /// <summary>
        /// Raised by CloseForm whenever the model raises its own close event, passing through the
        /// accept flag unchanged.
        /// </summary>
        public DelegateCloseListView EventCloseForm { get; set; }
        /// <summary>
        /// Raised by ShowAddEdit only when the add/edit model is an AddTypeModel; administrative
        /// models are handled in this class instead.
        /// </summary>
        public DelegateAddEditTypeShowDialog EventShowAddEdit { get; set; }

        #endregion

        #region Properties

        [NotNull]
        public string WindowTitle
        {
            // The title depends only on the model's smart list ID.
            get { return ContactSLData.GetSmartListTitle(_model.SmartListID); }
        }

        public TextValidator.CharacterCasing CharCasing
        {
            get { return _model.CharCasing; }
        }

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
        }

        [NotNull]
        public SmartListPresenter SlPresenter { get; set; }

        public SmartListModel.SmartListIDEnum SmartListID
        {
            get { return _model.SmartListID; }
        }

        public int SelectedRowCount
        {
            // Counts the model's SelectedKeys, not the keys held by SlPresenter.
            get { return _model.SelectedKeys.Count; }
        }

        public string SelectedType
        {
            get { return _model.SelectedType; }
        }

        public string SelectedName
        {
            get { return _model.SelectedName; }
        }

        private ContactTypeEnum Type
        {
            get
            {
                // Picks the contact kind for new documents and quick codes: the claim-rep list
                // gives ClaimRep, the estimator list gives Estimator, and every other list gives
                // Other.
                switch (SmartListID)
                {
                    case SmartListModel.SmartListIDEnum.XM8ClaimRepSmartListID:   return ContactTypeEnum.ClaimRep;
                    case SmartListModel.SmartListIDEnum.XM8EstimatorSmartListID:  return ContactTypeEnum.Estimator;
                    default:                                         return ContactTypeEnum.Other;
                }
            }
        }

        #endregion

        #region Constructor

        public ContactSmartListPresenter([NotNull] ContactSmartListModel model) : base(model)
        {
            // Order matters: InitEvents creates SlPresenter, and InitList configures it and seeds
            // its keys, so swapping the calls would leave InitList with no presenter.
            InitEvents();
            InitList();
        }

        #endregion

        #region Public Methods

        public override void Initialized()
        {
            TestEvents();
        }

        public void ViewLoaded()
        {
            // The not-found check runs only when the model asks for it, and it still returns early
            // if there is no unmatched text.
            if (_model.CheckForContactNotFound)
            {
                CheckForContactNotFound();
            }
        }

        void InitEvents()
        {
            // The list presenter is built on this presenter's own model, so both see the same
            // selection and data.
            SlPresenter = new SmartListPresenter(_model, false);
            SlPresenter.InsertKeyEvent += _model.InsertKeyPressed;
            SlPresenter.OkButtonClick += OkButtonClicked;
            SlPresenter.AddButtonClick += AddButtonClicked;
            SlPresenter.EditButtonClick += EditButtonClicked;
            // A double-click uses the same handler as the OK button, so double-clicking a row
            // accepts it.
            SlPresenter.MouseDoubleClick += OkButtonClicked;
            SlPresenter.CancelButtonClick += CancelPressed;
            SlPresenter.NoneLinkClick += NoneClicked;

            // InitList sets these panel options again right after the constructor calls this
            // method, and its values win; for example, the search panel ends up shown.
            SlPresenter.ShowGroupPanel = false;
            SlPresenter.ShowButtonsPanel = true;
            SlPresenter.ShowSearchPanel = false;
            SlPresenter.ShowComboBox = false;
            SlPresenter.ButtonListDockSide = SmartListModel.ButtonListDockSide.Right;

            // The model's events go to private relays, which forward to the window's delegates or
            // handle the add/edit flow here.
            _model.EventShowError += SendWarning;
            _model.EventCloseForm += CloseForm;
            _model.EventShowAddEdit += ShowAddEdit;
        }

        public void CleanUpPresenter()
        {
            if (SlPresenter != null)
            {
                // Removes exactly the list handlers that InitEvents added, before releasing memory
                // through the base class.
                SlPresenter.InsertKeyEvent -= _model.InsertKeyPressed;
                SlPresenter.OkButtonClick -= OkButtonClicked;
                SlPresenter.AddButtonClick -= AddButtonClicked;
                SlPresenter.EditButtonClick -= EditButtonClicked;
                SlPresenter.MouseDoubleClick -= OkButtonClicked;
                SlPresenter.CancelButtonClick -= CancelPressed;
                SlPresenter.NoneLinkClick -= NoneClicked;
            }
            CleanUpMemory();
        }

        /// <summary>This method is called when the corresponding window is Loaded</summary>
        public void NotifyUiLoaded()
        {
            // Lets the model select its current item once the window exists.
            _model.SetSelectedItem();
        }

        /// <summary>Refresh list</summary>
        public void RefreshList()
        {
            _model.Refresh();
        }

        #endregion

        #region Refactored Code from ListViewForm

        void TestEvents()
        {
        }

        void CheckForContactNotFound()
        {
            // Nothing is shown when the model has no unmatched selection text (null or empty).
            if (string.IsNullOrEmpty(_model.SelectionNotFound))
            {
                return;
            }

            // The dialog gets the display name of the current contact kind and the text that was
            // not found; its close handler is attached before the dialog is shown so the result is
            // not missed.
            var contactNotFoundModel = new ContactNotFoundModel(ContactType.TypeToDisplay(Type), _model.SelectionNotFound);
            var contactNotFoundPresenter = new ContactNotFoundPresenter(contactNotFoundModel);
            contactNotFoundPresenter.WindowClosedEvent += ContactNotFoundDialogClosed;
            SysAction.RunAction(ShowContactNotFound, contactNotFoundPresenter);
        }

        void ContactNotFoundDialogClosed([NotNull] ContactNotFoundModel cnfModel)
        {
            // Both ADD and EDIT first create and save a contact under the typed name. EDIT then
            // also opens the add/edit dialog for it. CANCEL closes the whole window, and any other
            // result does nothing.
            switch (cnfModel.Result)
            {
                case ContactNotFoundRetVal.CNF_ADD:
                    var addName = cnfModel.ContactName;
                    CreateNewContact(addName, success =>
                    {
                        if (success)
                        {
                            // Runs only if the save reported success, so a failed save leaves the
                            // list and selection unchanged.
                            RefreshAfterNewContactAdded(cnfModel.ContactName);
                        }
                    });
                    break;
                case ContactNotFoundRetVal.CNF_CANCEL:
                    CloseWindow();
                    break;
                case ContactNotFoundRetVal.CNF_EDIT:
                    var editName = cnfModel.ContactName;
                    CreateNewContact(editName, success =>
                    {
                        if (success)
                        {
                            RefreshAfterNewContactAdded(cnfModel.ContactName);
                            // SetupAddEditModel must run before CurrentAddEditModel is read, since
                            // the dialog shows whatever model that setup leaves behind.
                            _model.SetupAddEditModel(cnfModel.ContactName);
                            var addEditModel =  _model.CurrentAddEditModel;
                            ShowAddEdit(addEditModel, ContactSLData.GetAddingTitle(SmartListID));
                        }
                    });
                    break;
                default:
                    break;
            }
        }

        void RefreshAfterNewContactAdded(string addedName)
        {
            // The refresh runs with no selected type; only afterwards does the new name become the
            // selection, so SetSelectedItem can highlight the newly added row.
            _model.SelectedType = string.Empty;
            _model.Refresh();

            _model.SelectedType = addedName;
            _model.SaveOrUpdateTypeText(string.Empty, addedName);
            _model.SetSelectedItem();
        }

        void CreateNewContact(string contactName, [NotNull] Action<bool> OnComplete)
        {
            // The quick code is generated asynchronously. The document is built, stored through
            // the name model, and saved only inside the callback, so OnComplete is reached only
            // through SaveNewDoc.
            ContactNameModel.GenerateQuickCodeAsync(Type, contactName, _model.Xm8state, quickCode =>
            {
                var contact = ContactType.DocOfType(Type);
                contact.Name = contactName;
                contact.QuickCode = quickCode;
                // The contact is wrapped with NO_FLAGS and the model's state so its name model can
                // apply SaveInformation before saving.
                var contactModel = new ContactInfoModel(Type, contact, ContactFlags.NO_FLAGS, _model.Xm8state);

                var cnm = contactModel.GetContactNameModel();
                cnm.SaveInformation();
                SaveNewDoc(cnm.Contact, OnComplete);
            });
        }

        void SaveNewDoc([NotNull] ContactDoc doc, [NotNull] Action<bool> onComplete)
        {
            // Reports failure without saving if the model is not an AdministrativeSmartlistModel,
            // has no Contact table, or the document cannot be converted to data.
            var asm = _model as AdministrativeSmartlistModel;
            if (asm == null)
            {
                onComplete(false);
                return;
            }

            var contact = asm.Contact;
            if (contact == null)
            {
                onComplete(false);
                return;
            }

            var data = new ContactDocData();
            // A copy of the document is converted, while the original supplies the quick code
            // passed with the data.
            var docCopy = new ContactDoc(doc);
            if (!data.FromDoc(docCopy))
            {
                onComplete(false);
                return;
            }

            // The false argument requests an add rather than an edit. An empty or null error
            // string means success, and any other string is shown as a warning before the callback
            // runs.
            contact.AddOrUpdateIfValidAsync(Type, false, doc.QuickCode, data, error =>
            {
                var success = string.IsNullOrEmpty(error);
                if (!success)
                {
                    SendWarning(error);
                }

                onComplete(success);
            });
        }

        void InitList()
        {
            // These settings replace the ones from InitEvents; here the search panel is switched
            // on.
            SlPresenter.ShowGroupPanel = false;
            SlPresenter.ShowButtonsPanel = true;
            SlPresenter.ShowSearchPanel = true;
            SlPresenter.ShowComboBox = false;
            SlPresenter.ButtonListDockSide = SmartListModel.ButtonListDockSide.Right;

            _model.SetSelectedItem();
            // The list starts with no key selected, or with exactly one key when the model already
            // has a selected type.
            SlPresenter.SelectedKeys.Clear();
            if (!string.IsNullOrEmpty(_model.SelectedType))
            {
                // Each key is a string array; here it holds one element, the selected type name.
                SlPresenter.SelectedKeys.Add(new[]{ _model.SelectedType });
            }
        }

        /// <summary>
        /// Adapts a menu click to a list refresh; the sender and event arguments are ignored.
        /// </summary>
        internal void RefreshMenuHandler(object sender, EventArgs e)
        {
            RefreshList();
        }

        #region Base Contructor Helpers

        /// <summary>Makes a new AddEditPresenter</summary>
        /// <remarks>
        /// <para>This is a helper method that is used by at least everything that can perform Company Adds.</para>
        /// </remarks>
        public AddEditPresenter CreateAddEditPresenter(string title1, IXm8State xm8State, CompanyDoc refDoc, ContactFlags flags, AdministrativeSmartlistModel model, bool isAdding)
        {
            var aemodel = new AddEditCompanyModel(title1, xm8State, refDoc, flags, isAdding);
            var aepresenter = new AddEditPresenter(aemodel);
            // Every close of the company dialog calls AddEditClosing(true) on the list model,
            // whatever the returned model holds.
            aepresenter.WindowClosedEvent += returnedModel => model.AddEditClosing(true);
            return aepresenter;
        }

        /// <summary>Makes a ContactInfoPresenter</summary>
        /// <remarks>
        /// <Para>Handles all details about creating a contactInfo presenter </Para>
        /// </remarks>
        public ContactInfoPresenter CreateContactInfoPresenter([NotNull] IXm8State xm8State, ref ContactDoc contactDoc, ContactFlags flags, [NotNull] AdministrativeSmartlistModel model, bool isEditing)
        {
            var type = ContactType.TypeOfDoc(contactDoc);
            // The title follows the model's Editing flag, while isEditing is only passed on to the
            // save call.
            var title1 = model.Editing ? ContactSLData.GetEditingTitle(type) : ContactSLData.GetAddingTitle(type);
            var model1 = new ContactInfoModel(type, contactDoc, flags, xm8State, title1);
            var presenter = new ContactInfoPresenter(model1);
            presenter.WindowClosedEvent += returnedModel =>
            {
                // Only an OK result saves; any other result returns without calling
                // AddEditClosing.
                if (returnedModel != null && returnedModel.DialogResult == Result.OK)
                {
                    var data = new ContactDocData();
                    // A copy of the returned contact is converted so conversion cannot alter the
                    // returned model's document.
                    var doc = new ContactDoc(returnedModel.Contact);
                    if (!data.FromDoc(doc))
                    {
                        SendWarning(RS.COULD_NOT_SAVE_XML);
                        // On conversion failure the user is warned and the list is still closed
                        // out with the returned quick code.
                        model.AddEditClosing(true, returnedModel.Contact.QuickCode);
                        return;
                    }
                    // The save receives isEditing and the contact's BeginningContactCode along
                    // with the converted data.
                    xm8State.Xm8Tables.Contact.AddOrUpdateIfValidAsync(type, isEditing, returnedModel.BeginningContactCode, data, error =>
                    {
                        if (!string.IsNullOrEmpty(error))
                        {
                            SendWarning(error);
                        }

                        // The list model is updated after every save attempt, whether or not it
                        // failed, using the quick code from the returned contact.
                        model.AddEditClosing(true, returnedModel.Contact.QuickCode);
                    });
                }
            };

            return presenter;
        }

        #endregion

        #endregion

        #region Refactored Concepts Section

        void CloseForm(bool accept)
        {
            // Copying the delegate to a local before the null check means the call uses the same
            // value that was checked.
            var anonEvent = EventCloseForm;
            if (anonEvent != null)
            {
                anonEvent(accept);
            }
        }

        void ContinueWithCompanyEdit([NotNull] string type, [NotNull] string code, ContactFlags flags, [NotNull] AdministrativeSmartlistModel model, [NotNull] string newTitle)
        {
            // Loads the company record asynchronously. If no bytes arrive or loading fails, a
            // fresh document of the same type is used, so the dialog always opens in edit mode
            // (isAdding false).
            model.Company.SelectDocAsync(type, code, bytes =>
            {
                var doc = CompanyTypes.DocOfType(type);
                if (bytes == null || !doc.Load(bytes, true))
                {
                    doc = CompanyTypes.DocOfType(type);
                }

                ContinueWithCompanyAddEdit(CreateAddEditPresenter(newTitle, model.Xm8state, doc, flags, model, false));
            });
        }

        void ContinueWithContactEdit(ContactTypeEnum type, [NotNull] string code, ContactFlags flags, [NotNull] AdministrativeSmartlistModel model)
        {
            // Missing or unloadable data opens a blank ContactDoc. A document that loads is
            // replaced by the result of GetDocBasedOnType before the edit presenter is created.
            model.Contact.SelectDocAsync(type, code, bytes =>
            {
                var doc = new ContactDoc();
                if (bytes == null || !doc.Load(bytes, true))
                {
                    doc = new ContactDoc();
                }
                else
                {
                    doc = doc.GetDocBasedOnType();
                }

                ContinueWithContactAddEdit(CreateContactInfoPresenter(model.Xm8state, ref doc, flags, model, true));
            });
        }

        void ShowAddEdit(IModel addEditModel, string title)
        {
            // Dispatches by model kind: AddTypeModel goes to the window,
            // AdministrativeSmartlistModel is handled here, and any other model is ignored.
            if (addEditModel is AddTypeModel)
            {
                var anonEvent = EventShowAddEdit;
                if (anonEvent != null)
                {
                    anonEvent(addEditModel, title);
                }
            }
            else if (addEditModel is AdministrativeSmartlistModel)
            {
                var aModel = addEditModel as AdministrativeSmartlistModel;
                var company = aModel.Company;
                var contact = aModel.Contact;
                // Coverage is always set, and ai is added only when adding. For example, an edit
                // passes coverage alone, and an add passes coverage combined with ai.
                var flags = ContactFlags.coverage;
                if (!aModel.Editing)
                {
                    flags |= ContactFlags.ai;
                }

                IXm8State xm8State = aModel.Xm8state;
                if (aModel.Editing)
                {
                    // Editing uses the first selected row cast to TypeListRow, so at least one
                    // such row must be selected; its Type and TypeName give the type string and
                    // code.
                    var selectedItem = (TypeListRow)aModel.GetSelectedRows()[0];
                    var type = selectedItem.Type;
                    var code = selectedItem.TypeName;
                    // When the model has both a Company and a Contact table, the company path is
                    // taken.
                    if (company != null)
                    {
                        var editTitle = ContactSLData.GetEditingTitle(SmartListID);
                        ContinueWithCompanyEdit(type, code, flags, aModel, editTitle);
                    }
                    else if (contact != null)
                    {
                        ContinueWithContactEdit(ContactType.StringToType(type), code, flags, aModel);
                    }
                }
                else
                {
                    if (company != null)
                    {
                        var newCompanyDoc = new CompanyDoc();
                        // The list ID picks the company document subclass: the reference list and
                        // Brokers both get ReferenceDoc, estimating agencies get EstAgencyDoc,
                        // contractors get ContractorDoc, and any other list keeps a plain
                        // CompanyDoc.
                        switch (SmartListID)
                        {
                            case SmartListModel.SmartListIDEnum.XM8ReferenceSmartListID:
                            case SmartListModel.SmartListIDEnum.Brokers:
                                newCompanyDoc = new ReferenceDoc();
                                break;
                            case SmartListModel.SmartListIDEnum.EstimatingAgencies:
                                newCompanyDoc = new EstAgencyDoc();
                                break;
                            case SmartListModel.SmartListIDEnum.XM8ContractorSmartListID:
                                newCompanyDoc = new ContractorDoc();
                                break;
                        }
                        var addTitle = ContactSLData.GetAddingTitle(SmartListID);
                        ContinueWithCompanyAddEdit(CreateAddEditPresenter(addTitle, xm8State, newCompanyDoc, flags, aModel, true));
                    }
                    else if (contact != null)
                    {
                        var newContactDoc = new ContactDoc();
                        // Estimator and claim-rep lists get their specific document types and
                        // other lists keep a plain ContactDoc; CreateContactInfoPresenter reads
                        // the type back from the document.
                        switch (SmartListID)
                        {
                            case SmartListModel.SmartListIDEnum.XM8EstimatorSmartListID:
                                newContactDoc = new EstimatorDoc();
                                break;
                            case SmartListModel.SmartListIDEnum.XM8ClaimRepSmartListID:
                                newContactDoc = new ClaimRepDoc();
                                break;
                        }

                        ContinueWithContactAddEdit(CreateContactInfoPresenter(xm8State, ref newContactDoc, flags, aModel, false));
                    }
                }
            }
        }

        #endregion

        #region LIST VIEW METHODS

        /// <summary>
        /// This method is the click event for the AddButton.
        /// </summary>
        /// <param name="sender">Object performing the event.</param>
        /// <param name="eventArgs">EventArgs</param>
        public virtual void AddButtonClicked(object sender, EventArgs eventArgs)
        {
            // The model handles the add and later raises its add/edit event, which reaches
            // ShowAddEdit.
            _model.AddButtonClicked();
        }

        public void AddEditClosing(bool result)
        {
            // The type is read before the model's AddEditClosing runs. It comes from an
            // AddEditModel or AddTypeModel, otherwise it is null, and that null then becomes the
            // selected type and a one-element key.
            var currentType = _model.CurrentAddEditModel is AddEditModel ? ((AddEditModel)_model.CurrentAddEditModel).Type : _model.CurrentAddEditModel is AddTypeModel ? ((AddTypeModel)_model.CurrentAddEditModel).Type : null;
            _model.AddEditClosing(result);
            _model.SelectedType = currentType;
            _model.SetSelectedItem();
            SlPresenter.SelectedKeys.Clear();
            SlPresenter.SelectedKeys.Add(new[] { currentType });
        }

        /// <summary>Closes the window</summary>
        public void CancelPressed(object sender, EventArgs eventArgs)
        {
            _model.CancelPressed();
        }

        /// <summary>Deletes the selected types</summary>
        public void DeleteButtonClicked(List<TypeListRow> selectedItems)
        {
            // The rows to delete come from the caller, not from SlPresenter.
            _model.DeleteSelectedTypes(selectedItems);
        }

        public void EditButtonClicked(object sender, EventArgs eventArgs)
        {
            // If the current item is not a TypeListRow, the cast gives null, and the model
            // receives that null.
            _model.EditButtonClicked(SlPresenter.CurrentItem as TypeListRow);
        }

        public void EditButtonClicked(bool showError)
        {
            // Same as the event handler, but the caller chooses whether the model reports errors.
            _model.EditButtonClicked(SlPresenter.CurrentItem as TypeListRow, showError);
        }

        /// <summary>
        /// Handles the insert key pressed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="eventArgs">EventArgs</param>
        public void InsertKeyPressed(object sender, EventArgs eventArgs)
        {
            // SlPresenter's insert-key event is wired straight to the model's handler, so this
            // method serves callers outside that wiring.
            _model.InsertKeyPressed(sender, eventArgs);
        }

        public void OkButtonClicked(object sender, EventArgs eventArgs)
        {
            // If the current item is not a TypeListRow, null is passed, just as for Edit.
            _model.OkButtonClicked(SlPresenter.CurrentItem as TypeListRow);
        }

        public void NoneClicked(object sender, EventArgs e)
        {
            _model.NoneButtonClicked();
        }
        #endregion

        #region IDataSelectionProvider Members

        public IEnumerable<object> GetSelectedItems()
        {
            var result = new List<object>();
            // The model exposes the row getter as a delegate that may be unset, and in that case
            // an empty array is returned.
            if (_model.GetSelectedRows != null)
            {
                result.AddRange(_model.GetSelectedRows());
            }
            // Returns a new array, so callers cannot change the list built here.
            return result.ToArray();
        }

        #endregion
    }
}
