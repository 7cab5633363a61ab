/*
 * Connects the personnel rows of the admin info screen to the contact and company tables. When a
 * row's smart button is clicked, a claim-asserted row opens a claimant editor; any other row first
 * checks whether its quick code exists, then shows either a contact-not-found dialog or a smart
 * list. When a row's editor loses focus, its text is cleared if the code cannot be found. Dialogs
 * and lists are handed to the view through the events, and their results are written back to the
 * row last clicked, which is held in a field. Initialized must run before the model's row actions
 * reach this presenter, and CleanUpPresenter undoes that subscription and every smart list hookup
 * made since.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.AdminInfo;

namespace Ixrerio.MP.EWD.Presenter.AdminInfo
{
    public class AdminInfoPersonnelPresenter : Presenter<AdminInfoPersonnelModel>, IInspectionPresenter
    {
        #region Fields: Interger, Bool & Char 

        /// <summary>
        /// Keeps Initialized from subscribing to the model's row actions twice; CleanUpPresenter
        /// resets it so a later Initialized call subscribes again.
        /// </summary>
        private bool _isInitialized;

        #endregion

        #region Fields: String

        #endregion

        #region Fields: Object

        /// <summary>
        /// Row whose smart button was clicked last; the claimant dialog commands and the smart list
        /// handlers write their results into this row, so it is set by SmartEditorClick before any
        /// of those dialogs opens.
        /// </summary>
        private PersonnelItem _personnelItem;
        /// <summary>
        /// Claimant editor and its model from the latest claim-asserted click; OkClick reads the
        /// edited contact from _addEditModel, and CleanUpPresenter clears the presenter's commands.
        /// </summary>
        private AddEditPresenter _addEditPresenter;
        private AddEditContactModel _addEditModel;
        private MortgageeCtrlPresenter _mortgageeCtrlPresenter;
        private LossPayeeCtrlPresenter _lossPayeeCtrlPresenter;
        /// <summary>
        /// Collects one cleanup closure for each smart list opened by AddEventsShowWindow;
        /// CleanUpPresenter runs them all once and then drops the whole chain.
        /// </summary>
        private PresenterCleanUp CleanUpPresenterEvent; // delegate

        #endregion

        #region Events

        public event Action<ContactSmartListPresenter> OpenContactSL;

        public event Action CloseContactSL;

        public event Action<AddEditPresenter> ShowClaimant;

        public event Action<ContactNotFoundPresenter> ShowContactNotFound;

        public event Action<AddEditPresenter> ShowCompanyEdit;

        public event Action<ContactInfoPresenter> ShowContactInfo;

        #endregion

        #region Constructors

        public AdminInfoPersonnelPresenter(AdminInfoPersonnelModel model)
            : base(model)
        {
            _model = model;
        }

        #endregion

        #region Public properties

        public MortgageeCtrlModel MortModel
        {
            get { return _model.MortModel; }
        }

        public LossPayeeCtrlModel LossModel
        {
            get { return _model.LossModel; }
        }

        /// <summary>
        /// Built lazily on first read and initialized right away, so callers always get a ready
        /// presenter; ReloadData reads it, which creates it if the view has not yet done so.
        /// </summary>
        public MortgageeCtrlPresenter MortPresenter
        {
            get
            {
                if(_mortgageeCtrlPresenter == null)
                {
                    _mortgageeCtrlPresenter = new MortgageeCtrlPresenter(MortModel);
                    _mortgageeCtrlPresenter.Initialized();
                }
                return _mortgageeCtrlPresenter;
            }
        }

        /// <summary>
        /// Lazily built and initialized in the same way as MortPresenter.
        /// </summary>
        public LossPayeeCtrlPresenter LossPresenter
        {
            get
            {
                if (_lossPayeeCtrlPresenter == null)
                {
                    _lossPayeeCtrlPresenter = new LossPayeeCtrlPresenter(LossModel);
                    _lossPayeeCtrlPresenter.Initialized();
                }
                return _lossPayeeCtrlPresenter;
            }
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Only the first call after construction or cleanup subscribes; further calls do nothing,
        /// so a handler is never attached twice.
        /// </summary>
        public override void Initialized()
        {
            if (!_isInitialized)
            {
                _isInitialized = true;
                // register for events
                _model.SmartBtnAction += SmartEditorClick;
                _model.SmartEditorLostFocusAction += SmartEditorLostFocus;
            }
        }

        #endregion Initialize

        #region AdminInfo

        /// <summary>
        /// Claim-asserted rows edit the estimate's claimant in a dialog with OK, Delete and Cancel
        /// wired to this class. Other rows with a quick code are checked against the tables first:
        /// a missing code opens the not-found dialog, a found one opens the smart list. Rows
        /// without a doc or code go straight to the smart list.
        /// </summary>
        public void SmartEditorClick([NotNull] PersonnelItem personnelItem)
        {
            _personnelItem = personnelItem;
            if (personnelItem.Type == AdminContactType.ClaimAsserted)
            {
                // The claimant editor starts from no flags and adds only EntryAtContact.
                var flags = Ixrerio.Data.Contact.ContactFlags.NO_FLAGS;
                flags = flags | Ixrerio.Data.Contact.ContactFlags.EntryAtContact;
                var claimantDoc = new Ixrerio.Data.Contact.ClaimantDoc(_model.EstimateData.Contacts.Claimant);
                _addEditModel = new AddEditContactModel(ContactTypeEnum.Claimant, RS.CLAIMANT, _model.State, claimantDoc, flags);
                _addEditPresenter = new AddEditPresenter(_addEditModel);
                _addEditPresenter.DeleteContactVisible = true;
                _addEditPresenter.OkButtonCommand = new RelayCommand(OkClick);
                _addEditPresenter.DeleteButtonCommand = new RelayCommand(DeleteContactClick);
                _addEditPresenter.CancelButtonCommand = new RelayCommand(CancelClick);
                ShowClaimant(_addEditPresenter);
            }
            else
            {
                #region Pre-Queueing Checks

                // Wrapped as an action so that the found branch of the existence callback and the
                // no-code branch open the same smart list search.
                var showTheSmartList = new Action(()=>AddEditOrSelect(ContactNotFoundRetVal.Search, personnelItem));
                if (personnelItem.Doc != null && !string.IsNullOrEmpty(personnelItem.Doc.QuickCode))
                {
                    Action<bool> action = (exists =>
                        {
                            if (!exists)
                            {
                                OnPersonnelItemNotFound(personnelItem);
                            }
                            else
                            {
                                showTheSmartList();
                            }
                        });
                    // A row whose type maps to neither a contact type nor a company type gets no
                    // lookup here, so nothing opens for it.
                    var mightBeContact = personnelItem.TypeAsContactTypeEnum != null;
                    var mightBeCompany = personnelItem.TypeAsCompanyTypeString != null;
                    if (mightBeContact)
                    {
                        // The lookup uses the row's own contact type. As on leaving the editor, a trade
                        // contractor code that is not found is looked up again as an estimator.
                        var contactType = personnelItem.TypeAsContactTypeEnum.Value;
                        // If a trade contractor code is missing, the second lookup's answer
                        // decides the outcome, so a code known only as an estimator still counts
                        // as found.
                        _model.State.Xm8Tables.Contact.ExistsAsync(contactType, personnelItem.Doc.QuickCode, exists =>
                        {
                            if (!exists && contactType == ContactTypeEnum.TradeContractor)
                                _model.State.Xm8Tables.Contact.ExistsAsync(ContactTypeEnum.Estimator, personnelItem.Doc.QuickCode, action);
                            else
                                action(exists);
                        });

                    }
                    else if (mightBeCompany)
                    {
                        // The company quick code is replaced by the editor text, upper-cased and
                        // trimmed at both ends only, e.g. " ab c " becomes "AB C"; the lost-focus
                        // path instead removes every space.
                        var upOrCleanQuickCode = personnelItem.SmartEditorText.ToUpper().Trim(); // purposeflow#1904 trim
                        personnelItem.Doc.QuickCode = upOrCleanQuickCode;
                        _model.State.Xm8Tables.Company.ExistsAsync(personnelItem.TypeAsCompanyTypeString, personnelItem.Doc.QuickCode, action);
                    }
                }
                else
                {
                    showTheSmartList();
                }

                #endregion Pre-Queueing Checks
            }
            // Rechecks the required inputs right after the dialog or lookup has been started.
            _model.CheckReqInput();
        }

        /// <summary>
        /// Checks the typed code once the editor loses focus and clears the row's text when the
        /// code does not exist. Nothing happens when it is found, and no dialog is opened here.
        /// </summary>
        public void SmartEditorLostFocus([NotNull] PersonnelItem personnelItem, RoutedEventArgs routedEventArgs)
        {
            // Empty text and claimant rows are left alone; this return also skips the
            // CheckReqInput call at the end.
            if (string.IsNullOrEmpty(personnelItem.SmartEditorText) || personnelItem.Type == AdminContactType.ClaimAsserted)
            {
                return;
            }
            #region Pre-Queueing Checks

            var mightBeContact = personnelItem.TypeAsContactTypeEnum != null;
            var mightBeCompany = personnelItem.TypeAsCompanyTypeString != null;

            // Runs with the lookup result. A trade contractor that is not found is looked up again
            // as an estimator, and its text is blanked only if that lookup also fails. Any other
            // missing code is cleared through ClearSmartEditorTextNoSave.
            Action<bool> existenceCheck = (exists =>
                {
                    if (!exists)
                    {
                        if (personnelItem.TypeAsContactTypeEnum == Ixrerio.Interface.ITables.ContactTypeEnum.TradeContractor)
                        {
                            // fix for defect#4300
                            Action<bool> action = (exists2) =>
                            {
                                if (!exists2)
                                {
                                    personnelItem.SmartEditorText = string.Empty; // for purposeflow#1905
                                }
                            };

                            _model.State.Xm8Tables.Contact.ExistsAsync(ContactTypeEnum.Estimator, personnelItem.Doc.QuickCode, action);
                        }
                        else
                        {
                            personnelItem.ClearSmartEditorTextNoSave();
                        }
                    }
                });
            if (mightBeContact)
            {
                var contactType = personnelItem.TypeAsContactTypeEnum.Value;
                _model.State.Xm8Tables.Contact.ExistsAsync(contactType, personnelItem.Doc.QuickCode, existenceCheck);
            }
            else if (mightBeCompany)
            {
                // Company codes on this path are upper-cased with all spaces removed, e.g. "ab c"
                // becomes "ABC", before being stored on the doc and looked up.
                var upOrCleanQuickCode = personnelItem.SmartEditorText.ToUpper().Replace(" ", "");
                personnelItem.Doc.QuickCode = upOrCleanQuickCode;
                _model.State.Xm8Tables.Company.ExistsAsync(personnelItem.TypeAsCompanyTypeString, personnelItem.Doc.QuickCode, existenceCheck);
            }
            #endregion Pre-Queueing Checks
            _model.CheckReqInput();
        }
        /// <summary>
        /// Picks which smart list to open for a row type; types without a case, including
        /// ClaimAsserted, give None.
        /// </summary>
        private Core.MP.Model.SmartListModel.SmartListIDEnum GetSmartListIDFromContactType(AdminContactType contactType)
        {
            switch (contactType)
            {
                case AdminContactType.ClaimRep:
                    return Core.MP.Model.SmartListModel.SmartListIDEnum.ClaimRepContact;
                case AdminContactType.InsuranceRep:
                    // With Sys_BlockInsURI available, insurance reps are chosen from
                    // InsuranceRepContact, otherwise from InsuranceRepUser; the flag value only
                    // serves to make that choice.
                    var contactFlags = _model.State.IsAvailable(AvailableEnum.Sys_BlockInsURI)
                                            ? Ixrerio.Data.Contact.ContactFlags.SL_INSURER
                                            : Ixrerio.Data.Contact.ContactFlags.FilterOnMyCO;
                    if (contactFlags == Ixrerio.Data.Contact.ContactFlags.SL_INSURER)
                    {
                        return Core.MP.Model.SmartListModel.SmartListIDEnum.InsuranceRepContact;
                    }
                    return Core.MP.Model.SmartListModel.SmartListIDEnum.InsuranceRepUser;
                case AdminContactType.Contractor:
                    return Core.MP.Model.SmartListModel.SmartListIDEnum.TradeContactorContact;
                case AdminContactType.Estimator:
                    return Core.MP.Model.SmartListModel.SmartListIDEnum.EstimatorContact;
                case AdminContactType.SalesRep:
                    return Core.MP.Model.SmartListModel.SmartListIDEnum.SalesRepContact;
                default:
                    return Core.MP.Model.SmartListModel.SmartListIDEnum.None;
            }
        }

        /// <summary>
        /// Cancel puts the row text back to the estimate's current claimant name, so names typed in
        /// the dialog are not kept.
        /// </summary>
        private void CancelClick()
        {
            _personnelItem.SmartEditorText = _model.EstimateData.Contacts.Claimant.Name;
            _addEditPresenter.CloseWindow();
        }

        /// <summary>
        /// Row text and the estimate's claimant change only after validation reports success; an
        /// invalid form leaves the dialog open and the data unchanged.
        /// </summary>
        private void OkClick()
        {
            _addEditPresenter.ValidateFields(wasValid =>
            {
                if (!wasValid) return;
                _personnelItem.SmartEditorText = _addEditModel.Contact.Name;
                // The dialog's contact is cast to ClaimantDoc because the estimate stores the
                // claimant under that type.
                _model.EstimateData.Contacts.Claimant = (ClaimantDoc)_addEditModel.Contact;
                _addEditPresenter.CloseWindow();
            });
            _model.CheckReqInput();
        }

        /// <summary>
        /// Delete replaces the claimant with a new, empty ClaimantDoc and blanks the row, then
        /// closes the editor.
        /// </summary>
        private void DeleteContactClick()
        {
            _personnelItem.SmartEditorText = string.Empty;
            _model.EstimateData.Contacts.Claimant = new ClaimantDoc();
            _addEditPresenter.CloseWindow();
        }

        /// <summary>
        /// Acts on the not-found dialog's answer, or on Search from the click path. Back edits the
        /// row's existing record, CNF_CANCEL saves the row's doc as a new record and then searches,
        /// and Search opens the smart list filled with the row's text. Contact types are checked
        /// before company types in every case.
        /// </summary>
        private void AddEditOrSelect(ContactNotFoundRetVal result, PersonnelItem personnelItem)
        {
            var mightBeContact = personnelItem.TypeAsContactTypeEnum != null;
            var mightBeCompany = personnelItem.TypeAsCompanyTypeString != null;
            switch (result)
            {
                case ContactNotFoundRetVal.Back:
                    if (mightBeContact)
                    {
                        EditContact(personnelItem);
                    }
                    else if (mightBeCompany)
                    {
                        EditCompany(personnelItem);
                    }
                    break;

                case ContactNotFoundRetVal.CNF_CANCEL:
                    var showTheSmartList = new Action(() => AddEditOrSelect(ContactNotFoundRetVal.Search, personnelItem));
                    if (mightBeContact)
                    {
                        // Only after a successful save is the quick code added to the row's
                        // autocomplete list and the smart list opened; a failed save stops the
                        // flow there.
                        AddContact(personnelItem, (success => 
                            { if (success)
                            {
                                personnelItem.AutoCompleteItems.Add(personnelItem.Doc.QuickCode);
                                showTheSmartList();
                            }}));
                    }
                    else if (mightBeCompany)
                    {
                        AddCompany(personnelItem, (success => 
                            { if (success)
                            {
                                  personnelItem.AutoCompleteItems.Add(personnelItem.Doc.QuickCode);
                                  showTheSmartList();
                              }}));
                    }
                    break;

                case ContactNotFoundRetVal.Search:
                    if (mightBeContact)
                    {
                        var smartListModel = new AdministrativeSmartlistModel(GetSmartListIDFromContactType(personnelItem.Type));
                        smartListModel.Initialize(personnelItem.TypeAsContactTypeEnum.Value, _model.State, _model.State.Translator, new string[] { personnelItem.SmartEditorText }, Core.MP.Model.SmartListModel.SLFlags.FirstTimeOnly);
                        AddEventsShowWindow(smartListModel);
                    }
                    else if (mightBeCompany)
                    {
                        // Setting Type on the company table wrapper from State stays in effect for
                        // later uses of that same wrapper, including the ExistsAsync calls above.
                        var state = _model.State;
                        var cmpCoWrapper = state.Xm8Tables.Company;
                        cmpCoWrapper.Type = personnelItem.TypeAsCompanyTypeString;
                        var smartListModel = new AdministrativeSmartlistModel(GetSmartListIDFromContactType(personnelItem.Type));
                        smartListModel.Initialize(cmpCoWrapper, _model.State, _model.State.Translator, new string[] { personnelItem.SmartEditorText }, Core.MP.Model.SmartListModel.SLFlags.FirstTimeOnly);
                        AddEventsShowWindow(smartListModel);
                    }
                    break;
            }
            _model.CheckReqInput();
        }

        /// <summary>
        /// Saves the row's company doc as a new record (isEdit false), keyed by the upper-cased
        /// editor text as the original code. It throws when the row has no company type, and
        /// reports false when the doc is not a CompanyDoc.
        /// </summary>
        private void AddCompany(PersonnelItem item, Action<bool> OnComplete)
        {
            if (string.IsNullOrEmpty(item.TypeAsCompanyTypeString))
            {
                throw new ArgumentException("The PersonnelItem passed to AddCompany must have a non-empty string in its TypeAsCompanyTypeString Property.");
            }

            var companyDoc = item.Doc as CompanyDoc;
            if (companyDoc == null)
            {
                SysAction.RunAction(OnComplete,false); // fails silently
                return;
            }
            var originalCode = item.SmartEditorText.ToUpper();
            AddEditCompanyComplete(companyDoc, item.TypeAsCompanyTypeString, false, originalCode, OnComplete);
        }

        /// <summary>
        /// Opens a company edit dialog titled with the company type's label, built on a new
        /// CompanyDoc made from the row's doc. Nothing is saved here; the dialog is only handed to
        /// the view through ShowCompanyEdit.
        /// </summary>
        private void EditCompany(PersonnelItem item)
        {
            if (string.IsNullOrEmpty(item.TypeAsCompanyTypeString))
            {
                throw new ArgumentException("The PersonnelItem passed to EditCompany must have a non-empty string in its TypeAsCompanyTypeString Property.");
            }

            var companyDoc = item.Doc as CompanyDoc;
            if (companyDoc == null)
            {
                return; // fails silently
            }
            var docCopy = new CompanyDoc(companyDoc);
            var model = new AddEditCompanyModel(RS.CONTACT_EDIT_(GetCompanyTypeString(item.TypeAsCompanyTypeString)), _model.State, docCopy, ContactFlags.NO_FLAGS, true);
            var presenter = new AddEditPresenter(model);
            
            SysAction.RunAction(ShowCompanyEdit, presenter);
        }

        /// <summary>
        /// Converts the doc to CompanyDocData and sends it to AddOrUpdateIfValidAsync. A failed
        /// conversion reports false with no warning, unlike the contact path. The table's error
        /// string is turned into the boolean result by DealWithError.
        /// </summary>
        private void AddEditCompanyComplete(CompanyDoc companyDoc, string companyType, bool isEdit, string originalCode, Action<bool> OnComplete)
        {
            var insideCompanyDoc = new CompanyDoc(companyDoc);

            var doc = new CompanyDocData();
            if (!doc.FromDoc(insideCompanyDoc))
            {
                SysAction.RunAction(OnComplete, false);
                return;
            }
            _model.State.Xm8Tables.Company.AddOrUpdateIfValidAsync(companyType, isEdit, originalCode, doc, error => DealWithError(error, OnComplete));
        }

        /// <summary>
        /// Adds the row's contact doc as a new record, using its own quick code as the original
        /// code; it throws when the row has no contact type and reports false when the doc is not a
        /// ContactDoc.
        /// </summary>
        private void AddContact(PersonnelItem item, Action<bool> OnComplete)
        {
            if (item.TypeAsContactTypeEnum == null)
            {
                throw new ArgumentException("The PersonnelItem passed to AddContact must have a non-null value for the TypeAsContactTypeEnum Property.");
            }

            var contactDoc = item.Doc as ContactDoc;
            if (contactDoc == null)
            {
                SysAction.RunAction(OnComplete, false); // fails silently
                return;
            }
            var originalCode = contactDoc.QuickCode;
            contactDoc.QuickCode = originalCode;
            AddEditContactComplete(item.TypeAsContactTypeEnum.Value, contactDoc, false, originalCode, OnComplete); // RS#18843
        }

        /// <summary>
        /// Shared save step for adding and editing contacts. A ContactDoc that cannot be converted
        /// triggers the XML save warning and reports false. Otherwise the table decides, and its
        /// error string is mapped to the outcome.
        /// </summary>
        private void AddEditContactComplete(ContactTypeEnum type, ContactDoc doc, bool isEdit, string originalCode, Action<bool> OnComplete)
        {
            var docData = new ContactDocData();
            var copy = new ContactDoc(doc);
            if (!docData.FromDoc(copy))
            {
                SendWarning(Core.Data.Res.RS.COULD_NOT_SAVE_XML);
                SysAction.RunAction(OnComplete, false);
                return;
            }
            _model.State.Xm8Tables.Contact.AddOrUpdateIfValidAsync(type, isEdit, originalCode, docData, error => DealWithError(error, OnComplete));
        }

        /// <summary>
        /// A null or empty error means success; any other text is shown as a warning and the caller
        /// is told false.
        /// </summary>
        private void DealWithError(string error, Action<bool> OnComplete)
        {
            if (!string.IsNullOrEmpty(error))
            {
                SendWarning(error);
                SysAction.RunAction(OnComplete, false);
                return;
            }
            SysAction.RunAction(OnComplete, true);
            return;
        }

        /// <summary>
        /// Shows the contact info window for the row's contact. Closing it saves the returned
        /// contact as an edit, with the code it had when the window opened as the original code,
        /// and the outcome is ignored.
        /// </summary>
        private void EditContact(PersonnelItem item)
        {
            if (item.TypeAsContactTypeEnum == null)
            {
                throw new ArgumentException(
                    "The PersonnelItem passed to EditContact must have a non-null value for the TypeAsContactTypeEnum Property.");
            }

            var type = item.TypeAsContactTypeEnum.Value;
            var contactDoc = item.Doc as ContactDoc;
            if (contactDoc == null)
            {
                return;
            }
            var model = new ContactInfoModel(type, contactDoc, ContactFlags.NO_FLAGS, _model.State);
            var presenter = new ContactInfoPresenter(model);

            presenter.WindowClosedEvent += returnedModel => AddEditContactComplete(type, returnedModel.Contact, true, returnedModel.BeginningContactCode, (_ => { }));
            SysAction.RunAction(ShowContactInfo, presenter);
        }

        /// <summary>
        /// Wraps a smart list model in a presenter, hooks its buttons to the last clicked row and
        /// hands it to the view. OK copies the selection into the row only when one exists. The
        /// None link blanks the row. Closing the list raises CloseContactSL and reloads the model
        /// data.
        /// </summary>
        private void AddEventsShowWindow(AdministrativeSmartlistModel model)
        {
            var presenter = new ContactSmartListPresenter(model);
            EventHandler handler = (o, e) =>
                {
                    if(presenter.SelectedType != null)
                    {
                        _personnelItem.SmartEditorText = presenter.SelectedType;
                    }
                };
            EventHandler handler2 = (o, e) =>
            {
                _personnelItem.SmartEditorText = string.Empty;
            };
            presenter.SlPresenter.OkButtonClick += handler;
            presenter.SlPresenter.NoneLinkClick += handler2;
            presenter.EventCloseWindow += (() =>
                {
                    CloseContactSL();
                    _model.ReloadData();
                });


            // Each list opened adds its own closure here, detaching its OK and None handlers and
            // cleaning up its presenter when CleanUpPresenter runs.
            CleanUpPresenterEvent += (() =>
            {
                // event cleanup
                presenter.SlPresenter.OkButtonClick -= handler;
                presenter.SlPresenter.NoneLinkClick -= handler2;
                handler = null;
                handler2 = null;
                presenter.CleanUpPresenter();
            });
            SysAction.RunAction(OpenContactSL, presenter);
        }

        /// <summary>
        /// Shows the not-found dialog with the row type's label and the doc's name, with the edit
        /// button hidden. Its result feeds back into AddEditOrSelect for the same row.
        /// </summary>
        public void OnPersonnelItemNotFound(PersonnelItem unfoundItem)
        {
            var model = new ContactNotFoundModel(GetContactTypeString(unfoundItem.Type), unfoundItem.Doc.Name);
            var presenter = new ContactNotFoundPresenter(model) { IsEditVisible = false };
            presenter.WindowClosedEvent += (m => AddEditOrSelect(m.Result, unfoundItem));
            SysAction.RunAction(ShowContactNotFound, presenter);
        }

        /// <summary>
        /// Maps the three known company type strings to display labels; any other value, including
        /// null, gets the generic company label.
        /// </summary>
        private string GetCompanyTypeString(string dataCompanyType)
        {
            switch (dataCompanyType)
            {
                case "Agency":
                    return Data.Res.RS.AGENCY;

                case "Contractor":
                    return Data.Res.RS.CONTACT_CONTRACTOR;

                case "Reference":
                    return Data.Res.RS.CONTACT_REF;

                default:
                    return Data.Res.RS.CONTACT_COMPANY;
            }
        }

        private string GetContactTypeString(AdminContactType type)
        {
            switch (type)
            {
                case AdminContactType.SalesRep:
                    return Ixrerio.Data.Res.RS.CONTACT_SALES_REP;

                case AdminContactType.ClaimRep:
                    return Ixrerio.Data.Res.RS.CONTACT_REP;

                case AdminContactType.Contractor:
                    return Ixrerio.Data.Res.RS.CONTACT_CONTRACTOR;

                case AdminContactType.Estimator:
                    return Ixrerio.Data.Res.RS.CONTACT_EST;

                case AdminContactType.InsuranceRep:
                    // Uses the same Sys_BlockInsURI switch as the smart list choice, so the
                    // insurance rep label matches the list that would be opened.
                    return _model.State.IsAvailable(AvailableEnum.Sys_BlockInsURI) ? Ixrerio.Data.Res.RS.CONTACT_INS : Ixrerio.Data.Res.RS.CONTACT_REF;

                default:
                    return Ixrerio.Data.Res.RS.CONTACT_CONTACT;
            }
        }

        #endregion AdminInfo

        #region Presenter

        /// <summary>
        /// The cleanup chain is run once and then set to null, so a second call does not detach the
        /// same handlers again. The claimant editor's commands are cleared, and the row actions are
        /// unsubscribed before the model cleans itself up. _isInitialized is reset so the presenter
        /// can be initialized again.
        /// </summary>
        public void CleanUpPresenter()
        {
            var handler = CleanUpPresenterEvent;
            if (handler != null)
            {
                handler();
                CleanUpPresenterEvent = null;
            }

            if (_addEditPresenter != null)
            {
                _addEditPresenter.OkButtonCommand = null;
                _addEditPresenter.DeleteButtonCommand = null;
                _addEditPresenter.CancelButtonCommand = null;
            }
            // remove event registration
            if (_model != null)
            {
                _model.SmartEditorLostFocusAction -= SmartEditorLostFocus;
                _model.SmartBtnAction -= SmartEditorClick;
                _model.CleanUp();
            }
            CloseContactSL = null;
            _isInitialized = false;
        }

        /// <summary>
        /// Define public Collection for databinding
        /// </summary>
        public ObservableCollection<PersonnelItem> PersonnelCollection
        {
            get { return _model.PersonnelCollection; }
            set
            {
                _model.PersonnelCollection = value;
                OnChange("PersonnelCollection");
            }
        }

        public bool IsReadOnly
        {
            get { return _model.ReadOnly; }
            set
            {
                _model.ReadOnly = value;
                OnChange("IsReadOnly");
            }
        }

        /// <summary>
        /// Nothing is saved here; this always reports success.
        /// </summary>
        public bool SaveData()
        {
            return true;
        }

        /// <summary>
        /// Reloads the model, then rechecks required input on both child presenters, creating them
        /// if needed. OnChange is passed an empty property name instead of a single one, so the
        /// notice covers every property. The model's reload result is returned as is.
        /// </summary>
        public bool ReloadData()
        {
            bool hasReloaded = _model.ReloadData();

            LossPresenter.CheckReqInput();
            MortPresenter.CheckReqInput();
            OnChange(string.Empty);

            return hasReloaded;
        }

        #endregion Presenter

        /// <summary>
        /// Signature of the closures collected in CleanUpPresenterEvent.
        /// </summary>
        private delegate void PresenterCleanUp();
    }
}
