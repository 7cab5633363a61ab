/*
 * Loads the personnel contacts of an estimate into editable items and keeps them in sync with the
 * estimate's documents and required-input rules. ReloadData builds one PersonnelItem per contact
 * slot from ContactLayout, fills each from the matching document in EstimateData.Contacts, and
 * wires its buttons and focus handlers. Saving goes from SaveItem or SaveContact, through a
 * type-specific helper, into an asynchronous table lookup whose result is copied into the
 * estimate's document. Saving the claim rep can also fill in the estimator. After most edits
 * CheckReqInput re-runs validation, and UpdateFields maps each violation back onto an item's
 * warning.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.Busi;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using System;
using System.Windows.Threading;
using System.Windows;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.EWD.Model.AdminInfo
{
    /// <summary>
    /// Model for the personnel contacts of the admin info.
    /// </summary>
    public class AdminInfoPersonnelModel : IInspectionModel
    {
        #region const

        /// <summary>
        /// Passed as WidthBinding to every item that PopulateContacts creates.
        /// </summary>
        private const int PERSONNEL_NARROW = 100;

        #endregion

        #region fields

        /// <summary>
        /// Set once in the constructor. When false, CheckReqInput does nothing and new items get no
        /// CheckRequiredInputAsync delegate.
        /// </summary>
        private bool ShowValidationErrors;
        /// <summary>
        /// Stops overlapping validations: CheckReqInput sets it before starting a check, and only
        /// UpdateFields clears it again.
        /// </summary>
        private bool _checkingReqInput = false;
        /// <summary>
        /// May be null. In that case ReloadData builds the items on the calling thread.
        /// </summary>
        private Dispatcher _dispatcher;
        /// <summary>
        /// Rule names passed to CheckRequiredInputAsync. PopulateContacts adds "INSPECT_" plus each
        /// item's ReqField, skipping names already present, so the list only grows across reloads.
        /// </summary>
        private List<string> Rules = new List<string>() { "INSPECT_ADJUSTER_ADDRESS", "INSPECT_ADJUSTER_PHONE_NUMBER", "INSPECT_ADJUSTER_FCN_NUMBER", "INSPECT_ADJUSTING_COMPANY", "INSPECT_ADM_REFERENCE" };
        private delegate void CleanUpModelDelegate();
        /// <summary>
        /// Multicast delegate with one handler per created item. Each handler drops that item's
        /// smart and save actions when CleanUp runs.
        /// </summary>
        private CleanUpModelDelegate CleanUpEvent;

        #endregion

        #region public properties

        /// <summary>
        /// Called with the rule list and a callback that takes the violations found. Items capture
        /// its value when they are created, so a value set after ReloadData reaches items only at
        /// the next reload.
        /// </summary>
        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

        #endregion

        #region actions

        public event Action<PersonnelItem> SmartBtnAction;
        public event Action<PersonnelItem, RoutedEventArgs> SmartEditorLostFocusAction;
        public event Action<PersonnelItem> SavePersonnelItem;

        #endregion

        #region constructors

        /// <summary>
        /// State and EdPl must be set before ReloadData, because PopulateContacts reads EdPl.ED and
        /// its Xm8State to build the items.
        /// </summary>
        public AdminInfoPersonnelModel([NotNull] EDPL edpl, bool showValidationErrors, Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            ShowValidationErrors = showValidationErrors;
            State = edpl.ED.Xm8State;
            EdPl = edpl;
            ReloadData();
        }

        #endregion

        #region private properties

        /// <summary>
        /// Returns the first item of the given type, or null when the layout produced none.
        /// </summary>
        private PersonnelItem GetContactCtr(AdminContactType type)
        {
            return PersonnelCollection.Where(item => item.Type == type).FirstOrDefault();
        }

        /// <summary>
        /// Trimmed editor text of the first item of the given type, or null when no such item
        /// exists.
        /// </summary>
        private string GetContactVal(AdminContactType type)
        {
            return PersonnelCollection.Where(item => item.Type == type).Select(item => item.SmartEditorText.Trim()).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup as GetContactVal, but it reads the item's previous editor text.
        /// </summary>
        private string GetPrevContactVal(AdminContactType type)
        {
            return PersonnelCollection.Where(item => item.Type == type).Select(item => item.PrevSmartEditorText.Trim()).FirstOrDefault();
        }

        /// <summary>
        /// Handler that ReloadData subscribes to SavePersonnelItem. Read-only mode, or no estimate
        /// data, ends it without saving.
        /// </summary>
        private void SaveItem(PersonnelItem personnelItem)
        {
            if (ReadOnly)
            {
                return;
            }

            if (EstimateData == null)
            {
                return;
            }

            if (personnelItem != null)
            {
                // The quick-code check is skipped, so even unchanged text is looked up again. Once
                // the save completes, a claim rep save may default the estimator, and then
                // validation runs again.
                SaveContact(personnelItem, true, wasSaved =>
                {
                    if (personnelItem.Type == AdminContactType.ClaimRep)
                    {
                        SetDefaultEstimator();
                    }
                    CheckReqInput();
                });
            }
        }

        /// <summary>
        /// Fills an item from a person contact document and queues the loading of its autocomplete
        /// codes. Those codes are appended when the lookup answers, which may be after this method
        /// returns.
        /// </summary>
        private void PopulateContactsOfType(ContactTypeEnum[] types, RequiredField requiredField, [NotNull] ContactDoc doc, [NotNull] PersonnelItem item)
        {
            if (String.IsNullOrEmpty(doc.QuickCode) && !String.IsNullOrEmpty(doc.Name))
            {
                string name = doc.Name;
                // Derives a quick code from the name: first five characters, upper-cased, spaces
                // removed. "Acme Roofing" gives "Acme " and then "ACME"; "Bo" gives "BO". The
                // document itself is changed.
                doc.QuickCode = name.Substring(0, name.Length < 5 ? name.Length : 5).ToUpper().Replace(" ", "").Trim();
            }

            item.ReqField = requiredField;
            item.Doc = doc;
            item.SmartEditorText = doc.QuickCode;
            item.SmartAppearLabel = doc.Name;
            item.MaxLength = 15;
            // A null result leaves the autocomplete list as it was.
            State.Xm8Tables.Contact.GetSelectionItemsAsync(types, items =>
            {
                if (items == null)
                {
                    return;
                }
                foreach (var contact in items)
                {
                    item.AutoCompleteItems.Add(contact.Code);
                }
            });
        }

        /// <summary>
        /// Company counterpart of PopulateContactsOfType. It derives the quick code the same way,
        /// but looks up autocomplete codes by company type name.
        /// </summary>
        private void PopulateCompaniesOfType([NotNull] string type, RequiredField requiredField, [NotNull] CompanyDoc doc, [NotNull] PersonnelItem item)
        {

            if (String.IsNullOrEmpty(doc.QuickCode) && !String.IsNullOrEmpty(doc.Name))
            {
                string name = doc.Name;
                doc.QuickCode = name.Substring(0, name.Length < 5 ? name.Length : 5).ToUpper().Replace(" ", "").Trim();
            }

            item.ReqField = requiredField;
            item.Doc = doc;
            item.SmartEditorText = doc.QuickCode;
            item.SmartAppearLabel = doc.Name;
            item.MaxLength = 15;
            State.Xm8Tables.Company.GetSelectionItemsAsync(type, items =>
            {
                if (items == null)
                {
                    return;
                }

                foreach (var company in items)
                {
                    item.AutoCompleteItems.Add(company.Code);
                }
            });
        }

        /// <summary>
        /// Runs only when errors are shown, a checker is set, no check is in flight and estimate
        /// data exists. Every warning is cleared first, so only violations reported to UpdateFields
        /// show afterwards.
        /// </summary>
        internal void CheckReqInput()
        {
            if (ShowValidationErrors && CheckRequiredInputAsync != null && !_checkingReqInput && EstimateData != null)
            {
                _checkingReqInput = true;

                foreach (PersonnelItem item in PersonnelCollection)
                {
                    item.WarningMessage = "";
                    item.ShowErrors = false;
                }
                CheckRequiredInputAsync(Rules, UpdateFields);
            }
        }

        /// <summary>
        /// Callback of CheckRequiredInputAsync. It turns each violation's status into a message on
        /// the item whose ReqField matches, then releases the in-flight flag.
        /// </summary>
        private void UpdateFields(List<Violation> violations)
        {
            // Comparing both sides with the same "INSPECT_" prefix amounts to comparing ReqField
            // with ADM_CLAIM_REP as strings. The adjuster violations have no item of their own and
            // are also shown on this item.
            var claimRepItem = PersonnelCollection.FirstOrDefault(item => item != null && "INSPECT_" + item.ReqField == "INSPECT_" + RequiredField.ADM_CLAIM_REP);
            foreach (Violation violation in violations)
            {
                var status = violation.RequiredFieldStatus;
                if (status != null)
                {
                    var message = RequiredFieldStatus.GetDesc(status, EstimateData.Xm8State);
                    switch (status.Field)
                    {
                        case RequiredField.ADM_CONTACTS:
                            // won't show-up
                            break;
                        case RequiredField.ADM_CLAIM_REP:
                            if (claimRepItem != null)
                            {
                                // The claim rep's own message goes in front of any text already
                                // there, and ShowErrors only ever turns on. If an adjuster address
                                // message "A" arrives before claim rep message "C", the result is
                                // "C, A".
                                claimRepItem.WarningMessage = string.IsNullOrEmpty(claimRepItem.WarningMessage) ? message : message + ", " + claimRepItem.WarningMessage;
                                claimRepItem.ShowErrors = claimRepItem.ShowErrors || (status.InputStatus != RequiredInputStatus.OK);
                            }
                            break;
                        case RequiredField.ADJUSTER_ADDRESS:
                        case RequiredField.ADJUSTER_FCN_NUMBER:
                        case RequiredField.ADJUSTER_PHONE_NUMBER:
                        case RequiredField.ADJUSTING_COMPANY:
                            if (claimRepItem != null)
                            {
                                // Adjuster and adjusting company messages go after the existing
                                // text instead, so several of them build up as "C, A, P".
                                claimRepItem.WarningMessage = string.IsNullOrEmpty(claimRepItem.WarningMessage) ? message : claimRepItem.WarningMessage + ", " + message;
                                claimRepItem.ShowErrors = claimRepItem.ShowErrors || (status.InputStatus != RequiredInputStatus.OK);
                            }
                            break;
                        case RequiredField.ADM_ESTIMATOR:
                            // Estimator, agency, contractor and reference items get one message
                            // each. A later violation for the same field replaces the earlier text
                            // and flag rather than adding to them.
                            var estimatorItem = PersonnelCollection.FirstOrDefault(item => item != null && "INSPECT_" + item.ReqField == "INSPECT_" + RequiredField.ADM_ESTIMATOR);
                            if (estimatorItem != null)
                            {
                                estimatorItem.WarningMessage = message;
                                estimatorItem.ShowErrors = status.InputStatus != RequiredInputStatus.OK;
                            }
                            break;
                        case RequiredField.ADM_AGENCY:
                            var agencyItem = PersonnelCollection.FirstOrDefault(item => item != null && "INSPECT_" + item.ReqField == "INSPECT_" + RequiredField.ADM_AGENCY);
                            if (agencyItem != null)
                            {
                                agencyItem.WarningMessage = message;
                                agencyItem.ShowErrors = status.InputStatus != RequiredInputStatus.OK;
                            }
                            break;
                        case RequiredField.ADM_CONTRACTOR:
                            var contractorItem = PersonnelCollection.FirstOrDefault(item => item != null && "INSPECT_" + item.ReqField == "INSPECT_" + RequiredField.ADM_CONTRACTOR);
                            if (contractorItem != null)
                            {
                                contractorItem.WarningMessage = message;
                                contractorItem.ShowErrors = status.InputStatus != RequiredInputStatus.OK;
                            }
                            break;
                        case RequiredField.ADM_REFERENCE:
                            var refernceItem = PersonnelCollection.FirstOrDefault(item => item != null && "INSPECT_" + item.ReqField == "INSPECT_" + RequiredField.ADM_REFERENCE);
                            if (refernceItem != null)
                            {
                                refernceItem.WarningMessage = message;
                                refernceItem.ShowErrors = status.InputStatus != RequiredInputStatus.OK;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // Cleared after every violation has been applied, so the next CheckReqInput may start
            // a new check.
            _checkingReqInput = false;
        }

        /// <summary>
        /// Rebuilds PersonnelCollection from the contact layout. The first call creates the
        /// collection; later calls clear the existing one, so bindings to it keep working.
        /// </summary>
        private void PopulateContacts()
        {
            if (PersonnelCollection == null)
            {
                PersonnelCollection = new ObservableCollection<PersonnelItem>();
            }
            else
            {
                ClearPersonnelCollection();
            }

            ContactsDoc contacts = EstimateData.Contacts;
            // The layout decides which slots appear and in what order. Dummy entries are skipped
            // below.
            ContactIdent[] contactsList = ContactLayout.GetContacts(EstimateData);
            foreach (ContactIdent contact in contactsList)
            {
                if (contact.Type != AdminContactType.Dummy)
                {
                    // A claimant slot is left out when the profile code is "2T" and the client's
                    // carrier contact type is the claimant type.
                    if (!(contact.Type == AdminContactType.Claimant && EstimateData.Xm8State.ProfileCode == "2T" && EstimateData.Client.CarrierContactType == ContactDoc.CONTACT_TYPE_CLAIMANT))
                    {
                        // get contacts
                        PersonnelItem personnelItem = new PersonnelItem()
                        {
                            Type = contact.Type,
                            PersonnelLabel = contact.Label,
                            ButtonVisible = true,
                            State = EdPl.ED.Xm8State,
                            WidthBinding = PERSONNEL_NARROW,
                            SmartEditorReadOnly = false,
                            CheckRequiredInputAsync = ShowValidationErrors ? CheckRequiredInputAsync : null
                        };

                        switch (contact.Type)
                        {
                            case AdminContactType.ClaimRep:
                                PopulateContactsOfType(new ContactTypeEnum[] { ContactTypeEnum.ClaimRep }, RequiredField.ADM_CLAIM_REP, contacts.ClaimRep, personnelItem);
                                break;
                            case AdminContactType.Reference:
                                PopulateCompaniesOfType("Reference", RequiredField.ADM_REFERENCE, contacts.Reference, personnelItem);
                                break;
                            case AdminContactType.Agency:
                                PopulateCompaniesOfType("Agency", RequiredField.ADM_AGENCY, contacts.Agency, personnelItem);
                                break;
                            case AdminContactType.Contractor:
                                PopulateCompaniesOfType("Contractor", RequiredField.ADM_CONTRACTOR, contacts.Contractor, personnelItem);
                                break;
                            case AdminContactType.Estimator:
                                PopulateContactsOfType(new ContactTypeEnum[] { ContactTypeEnum.ClaimRep, ContactTypeEnum.Estimator }, RequiredField.ADM_ESTIMATOR, contacts.Estimator, personnelItem);
                                break;
                            case AdminContactType.Claimant:
                                personnelItem.SmartEditorText = contacts.Claimant.Name;
                                personnelItem.SmartAppearLabel = string.Empty;
                                personnelItem.ShowErrors = false;
                                break;
                        }

                        // Runs the external SmartBtnAction for this item, then validates again.
                        Action smartAction = () =>
                        {
                            SysAction.RunAction(SmartBtnAction, personnelItem);
                            CheckReqInput();
                        };

                        // Raises SavePersonnelItem, which includes SaveItem, and then validates
                        // again.
                        Action saveAction = () =>
                        {
                            SysAction.RunAction(SavePersonnelItem, personnelItem);
                            CheckReqInput();
                        };

                        personnelItem.ButtonCommand = new RelayCommand(smartAction);
                        // Lost focus is only passed on to SmartEditorLostFocusAction subscribers;
                        // nothing is saved here.
                        personnelItem.OnLostFocus = (item, e) => SysAction.RunAction(SmartEditorLostFocusAction, item, e);
                        // Focusing any item, not only the estimator, records whether the estimator
                        // editor is blank at that moment.
                        personnelItem.OnGotFocus = (item, e) => UserSwitchedWhichContactTypeTheyWereEditting();
                        personnelItem.SaveCommand = new RelayCommand(saveAction);
                        // Lets CleanUp drop this item's closures even if the item itself is still
                        // referenced elsewhere.
                        CleanUpEvent += delegate { smartAction = null; saveAction = null; };
                        PersonnelCollection.Add(personnelItem);

                        // Claimant items never get a ReqField set here, so their rule name comes
                        // from whatever value PersonnelItem starts with.
                        if (!Rules.Contains("INSPECT_" + personnelItem.ReqField))
                        {
                            Rules.Add("INSPECT_" + personnelItem.ReqField);
                        }
                    }
                }
            }
            // Validates once for the newly built set of items.
            CheckReqInput();
        }

        /// <summary>
        /// Drops the commands before clearing, so items still referenced elsewhere no longer call
        /// back into this model.
        /// </summary>
        private void ClearPersonnelCollection()
        {
            foreach (PersonnelItem item in PersonnelCollection)
            {
                item.SaveCommand = null;
                item.ButtonCommand = null;
            }
            PersonnelCollection.Clear();
        }

        #endregion

        #region public properties

        /// <summary>
        /// Builds a new model on every get, using the current estimate, state, read-only flag and
        /// validation setting.
        /// </summary>
        public MortgageeCtrlModel MortModel
        {
            get { return new MortgageeCtrlModel(EstimateData, State, ReadOnly, ShowValidationErrors); }
        }

        public LossPayeeCtrlModel LossModel
        {
            get { return new LossPayeeCtrlModel(EstimateData, State, ReadOnly, ShowValidationErrors); }
        }

        /// <summary>
        /// Set when an item gains focus, to whether the estimator editor was blank.
        /// SetDefaultEstimator only acts while it is true.
        /// </summary>
        bool _canSetEstimator;

        public void UserSwitchedWhichContactTypeTheyWereEditting()
        {
            PersonnelItem item = GetContactCtr(AdminContactType.Estimator);
            if (item != null)
            {
                _canSetEstimator = string.IsNullOrWhiteSpace(item.SmartEditorText);
            }
        }

        /// <summary>
        /// Copies the claim rep into the estimator after a claim rep save. It needs both
        /// availability flags, a non-empty claim rep code, and _canSetEstimator to be true.
        /// </summary>
        private void SetDefaultEstimator()
        {
            // If either feature is unavailable, nothing is changed.
            if (!State.IsAvailable(AvailableEnum.K1029) || !State.IsAvailable(AvailableEnum.K991))
            {
                return;
            }

            string crStr = GetContactVal(AdminContactType.ClaimRep);
            if (string.IsNullOrEmpty(crStr))
            {
                return;
            }

            PersonnelItem estItem = GetContactCtr(AdminContactType.Estimator);
            // Assumes the layout produced an estimator item whenever it produced a claim rep item.
            string estStr = estItem.SmartEditorText.Trim();

            // Inside this branch canSetEstimator always comes out true, because _canSetEstimator
            // is already true.
            if (_canSetEstimator)
            {
                bool canSetEstimator = _canSetEstimator || String.IsNullOrEmpty(estStr);
                // First checks whether the code exists as a claim rep. SetDefaultEstimatorCont
                // falls back to the estimator table when it does not.
                EstimateData.Xm8Tables.Contact.ExistsAsync(ContactTypeEnum.ClaimRep, crStr, existed =>
                    {
                        SetDefaultEstimatorCont(canSetEstimator, crStr, existed, estItem);
                    });
            }
        }

        /// <summary>
        /// Second step of the estimator default. A code that is not a claim rep is checked among
        /// estimators before SetDefaultEstimatorCont2 decides.
        /// </summary>
        private void SetDefaultEstimatorCont(bool canSetEstimator, string crStr, bool existed, PersonnelItem estItem)
        {
            if (!existed)
            {
                EstimateData.Xm8Tables.Contact.ExistsAsync(ContactTypeEnum.Estimator, crStr, exists =>
                    {
                        SetDefaultEstimatorCont2(canSetEstimator, crStr, exists, estItem);
                    });
            }
            else
            {
                SetDefaultEstimatorCont2(canSetEstimator, crStr, true, estItem);
            }
        }

        /// <summary>
        /// Final step. A code found as claim rep or estimator copies the claim rep document into
        /// the estimator; otherwise the estimator document and editor are cleared.
        /// </summary>
        private void SetDefaultEstimatorCont2(bool canSetEstimator, string crStr, bool existed, PersonnelItem estItem)
        {
            string strText = String.Empty;
            EstimatorDoc estimator = EstimateData.Contacts.Estimator;
            if (existed)
            {
                estItem.SmartEditorText = crStr;
                strText = crStr;
                estimator.Assign(EstimateData.Contacts.ClaimRep);
            }
            else
            {
                estItem.SmartEditorText = strText;
                estimator.Assign(new EstimatorDoc());
            }

            // Saves with quick-code checking on. If the estimator's quick code already equals
            // strText, SaveContact returns early, but this callback still runs, so the editor and
            // label are refreshed from the estimator document either way.
            SaveContact(strText, false, estimator, ContactTypeEnum.Estimator, (wasSaved, cDoc) =>
                {
                    estItem.SmartEditorText = estimator.QuickCode;
                    estItem.SmartAppearLabel = estimator.Name;
                });
            // Stores the flag computed before the lookups, which keeps defaulting enabled.
            _canSetEstimator = canSetEstimator;
        }

        /// <summary>
        /// Given a company type name, load the company matching the smart editor text into the given document.
        /// </summary>
        /// <param name="companyType">The company type name, e.g. Reference, Agency or Contractor</param>
        /// <param name="companyDoc">The CompanyDoc that receives the loaded company</param>
        private void SaveCompany(string smartEditorText, bool skipQuickCodeCheck, CompanyDoc companyDoc, string companyType, Action<bool, CompanyDoc> wasSaved)
        {
            // If the supplied text is the same as the document's quick code, immediately return
            // because no information will be changed / we have nothing to do.
            if (!skipQuickCodeCheck && companyDoc.QuickCode == smartEditorText)
            {
                SysAction.RunAction(wasSaved, false, null);
                return;
            }

            if (String.IsNullOrEmpty(smartEditorText))
            {
                // Empty text clears the company and is reported as saved. The contact version of
                // this method reports the same case as saved.
                companyDoc.Assign(new CompanyDoc());
                SysAction.RunAction(wasSaved, true, companyDoc);
                return;
            }
            // The shared company table is set to the requested type before the lookup, so it stays
            // set to that type after this call.
            ICompany company = EstimateData.Xm8Tables.Company;
            company.Type = companyType;
            company.SelectDocAsync(companyType, smartEditorText, bytes =>
                {
                    CompanyDoc doc = new CompanyDoc();
                    // Missing or unloadable bytes give an empty document. The company is still
                    // reported as saved, and the stored company is cleared.
                    if (bytes == null || !doc.Load(bytes, true))
                    {
                        doc = new CompanyDoc();
                    }
                    // Converts the document to its type-specific form before it is copied into
                    // companyDoc.
                    doc = doc == null ? null : (CompanyDoc)doc.GetDocBasedOnType();
                    companyDoc.Assign(doc);
                    SysAction.RunAction(wasSaved, true, doc);
                });
        }

        //THIS IS NOT delete duplicate code please do not "fix" it
        //Both method conatains similar code, with DIFFERENT TYPES
        private void SaveContact(string code, bool skipQuickCodeCheck, [NotNull] ContactDoc contactDoc, ContactTypeEnum type, [NotNull] Action<bool, ContactDoc> wasSaved)
        {
            // Unchanged code reports false with a null document, so callers leave the label and
            // the changed flag alone.
            if (!skipQuickCodeCheck && contactDoc.QuickCode == code)
            {
                SysAction.RunAction(wasSaved, false, null);
                return;
            }

            if (string.IsNullOrEmpty(code))
            {
                // Empty code clears the stored contact and reports true. The cleared document is
                // still passed on, so the label becomes blank.
                contactDoc.Assign(new ContactDoc());
                SysAction.RunAction(wasSaved, true, contactDoc);
                return;
            }

            // Uses the local SelectDocAsync, which tries the estimator table when a claim rep code
            // is not found.
            SelectDocAsync(type, code, bytes =>
                {
                    ContactDoc doc = new ContactDoc();
                    // Unlike the company path, the result reported is whether a record was
                    // actually loaded. An unknown code clears the stored contact and reports
                    // false.
                    bool loaded = bytes != null && doc.Load(bytes, true);
                    if (!loaded)
                    {
                        doc = new ContactDoc();
                    }
                    doc = doc == null ? null : (ContactDoc)doc.GetDocBasedOnType();
                    contactDoc.Assign(doc);
                    // The caller receives contactDoc itself, now holding the loaded or emptied
                    // values.
                    SysAction.RunAction(wasSaved, loaded, contactDoc);
                });
        }

        //THIS IS NOT delete duplicate code please do not "fix" it
        //Both method conatains similar code, with DIFFERENT TYPES
        private void SelectDocAsync(ContactTypeEnum type, string code, Action<byte[]> onComplete)
        {
            // Only a ClaimRep lookup with a null result goes on to the estimator table. Every
            // other type reports its first result directly.
            EstimateData.Xm8Tables.Contact.SelectDocAsync(type, code, bytes =>
            {
                if (bytes == null && type == ContactTypeEnum.ClaimRep)
                {
                    EstimateData.Xm8Tables.Contact.SelectDocAsync(ContactTypeEnum.Estimator, code, onComplete);
                    return;
                }
                onComplete(bytes);
            });
        }

        /// <summary>
        /// Given a contact type and a code, alert the delegate with whether or not the referenced contact exists and can be used.
        /// </summary>
        /// <param name="type">The type of the referenced contact</param>
        /// <param name="code">The code in reference to a contact (for our purposes this is the code in the reference field on the <see cref="AdminInfoPersonnelCtrl"/></param>
        /// <param name="contactDoc">The <see cref="ContactDoc"/> document associated with the referenced contact</param>
        /// <param name="isValid">The delegate to alert of the contact's status</param>
        private void ValidateContact([NotNull] string code, [NotNull] ContactDoc contactDoc, ContactTypeEnum type, Action<bool> isValid)
        {
            // Empty text and the already stored quick code both count as valid without a table
            // lookup.
            if (code.Length == 0 || code == contactDoc.QuickCode)
            {
                SysAction.RunAction(isValid, true);
                return;
            }

            EstimateData.Xm8Tables.Contact.ExistsAsync(type, code, isValid);
        }

        /// <summary>
        /// Given a company type name and a code, alert the delegate with whether or not the referenced company exists and can be used.
        /// </summary>
        /// <param name="companyType">The company type name, e.g. Reference, Agency or Contractor</param>
        /// <param name="code">The code in reference to a company (for our purposes this is the code in the reference field on the <see cref="AdminInfoPersonnelCtrl"/></param>
        /// <param name="companyDoc">The <see cref="CompanyDoc"/> document associated with the referenced company</param>
        /// <param name="isValid">The delegate to alert of the company's status</param>
        private void ValidateCompany([NotNull] string code, [NotNull] CompanyDoc companyDoc, string companyType, Action<bool> isValid)
        {
            // Same shortcut as ValidateContact. Otherwise the company table answers whether the
            // code exists for the given type name.
            if (code.Length == 0 || code == companyDoc.QuickCode)
            {
                SysAction.RunAction(isValid, true);
                return;
            }

            ICompany company = EstimateData.Xm8Tables.Company;
            company.ExistsAsync(companyType, code, isValid);
        }

        /// <summary>
        /// Reports through isValidAction whether the item's current text can be used. Read-only
        /// mode, claimant items and unknown types always report true.
        /// </summary>
        public void ValidateContacts([NotNull] PersonnelItem personnelItem, [NotNull] Action<bool> isValidAction)
        {
            if (ReadOnly)
            {
                SysAction.RunAction(isValidAction, true);
                return;
            }

            // Null editor text is treated as empty, which the validate helpers accept as valid.
            string strText = personnelItem.SmartEditorText ?? string.Empty;
            switch (personnelItem.Type)
            {
                //Type Contact
                case AdminContactType.ClaimRep:
                    ValidateContact(strText, EstimateData.Contacts.ClaimRep, ContactTypeEnum.ClaimRep, isValidAction);
                    break;
                case AdminContactType.Reference:
                    ValidateCompany(strText, EstimateData.Contacts.Reference, "Reference", isValidAction);
                    break;
                case AdminContactType.Agency:
                    ValidateCompany(strText, EstimateData.Contacts.Agency, "Agency", isValidAction);
                    break;
                case AdminContactType.Contractor:
                    ValidateCompany(strText, EstimateData.Contacts.Contractor, "Contractor", isValidAction);
                    break;
                case AdminContactType.Estimator:
                    ValidateContact(strText, EstimateData.Contacts.Estimator, ContactTypeEnum.Estimator, isValidAction);
                    break;
                default:
                    SysAction.RunAction(isValidAction, true);
                    break;
            }
        }

        private void SaveContactOfType(ContactTypeEnum type, [NotNull] ContactDoc doc, [NotNull] PersonnelItem item, bool skipQuickCodeCheck, 
                                      [NotNull] Action<bool> correctlySaved)
        {

            // Wraps SaveContact for a person contact item and passes on whether it saved.
            SaveContact(item.SmartEditorText, skipQuickCodeCheck, doc, type,
                            (wasSaved, contactDoc) =>
                            {
                                // A null document marks the unchanged-code path, so the label is
                                // only updated when a document came back.
                                if (contactDoc != null)
                                {
                                    item.SmartAppearLabel = contactDoc.Name;
                                }
                                // Only a successful save marks the estimate as changed.
                                if (wasSaved)
                                {
                                    EstimateData.Changed = true;
                                }
                                SysAction.RunAction(correctlySaved, wasSaved);
                            });
        }

        /// <summary>
        /// Company counterpart of SaveContactOfType. Here an unknown code still counts as saved,
        /// because SaveCompany reports true.
        /// </summary>
        private void SaveCompanyOfType([NotNull] string type, [NotNull] CompanyDoc doc, [NotNull] PersonnelItem item, bool skipQuickCodeCheck, 
                                      [NotNull] Action<bool> correctlySaved)
        {
            SaveCompany(item.SmartEditorText, skipQuickCodeCheck, doc, type,
                            (wasSaved, companyDoc) =>
                            {
                                if (companyDoc != null)
                                {
                                    item.SmartAppearLabel = companyDoc.Name;
                                }
                                if (wasSaved)
                                {
                                    EstimateData.Changed = true;
                                }
                                SysAction.RunAction(correctlySaved, wasSaved);
                            });
        }

        /// <summary>
        /// Method to save a contact in the XML
        /// </summary>
        /// <param name="personnelItem">Item with information to save as a contact and code associated with the contact</param>
        /// <param name="skipQuickCodeCheck">Flag to indicate otherwise</param>
        /// <param name="correctlySaved">Called with False if the code wasn't associated with a saved contact and the contact hasn't previously been saved, True otherwise.</param>
        public void SaveContact([NotNull] PersonnelItem personnelItem, bool skipQuickCodeCheck, [NotNull] Action<bool> correctlySaved)
        {
            // Sends the item to the contact or company save that matches its type, together with
            // the document stored for that slot.
            switch (personnelItem.Type)
            {
                case AdminContactType.ClaimRep:
                    SaveContactOfType(ContactTypeEnum.ClaimRep, EstimateData.Contacts.ClaimRep, personnelItem, skipQuickCodeCheck, correctlySaved);
                    break;
                case AdminContactType.Reference:
                    SaveCompanyOfType("Reference", EstimateData.Contacts.Reference, personnelItem, skipQuickCodeCheck, correctlySaved);
                    break;
                case AdminContactType.Agency:
                    SaveCompanyOfType("Agency", EstimateData.Contacts.Agency, personnelItem, skipQuickCodeCheck, correctlySaved);
                    break;
                case AdminContactType.Contractor:
                    SaveCompanyOfType("Contractor", EstimateData.Contacts.Contractor, personnelItem, skipQuickCodeCheck, correctlySaved);
                    break;
                case AdminContactType.Estimator:
                    SaveContactOfType(ContactTypeEnum.Estimator, EstimateData.Contacts.Estimator, personnelItem, skipQuickCodeCheck, correctlySaved);
                    break;
                // For claimant items nothing is saved and correctlySaved is never called.
                case AdminContactType.Claimant: // Claimant contact was not edited
                    break;
            }
            // Starts validation at once, so it can run before the asynchronous save has finished.
            // The SaveItem callback then validates again.
            CheckReqInput();
        }

        #region IInspectionModel

        /// <summary>
        /// <see cref="IInspectionModel.CleanUp"/>
        /// </summary>
        public void CleanUp()
        {
            // Removes every SavePersonnelItem subscriber, including the SaveItem handler that
            // ReloadData added.
            SavePersonnelItem = null;

            // The event is copied to a local before it is invoked, and cleared afterwards, so each
            // item handler runs once.
            CleanUpModelDelegate cleanUp = CleanUpEvent;
            if (cleanUp != null)
            {
                cleanUp();
                CleanUpEvent = null;
            }

            // Unhooks the items' commands and empties the collection. A later ReloadData builds it
            // again.
            ClearPersonnelCollection();
        }

        #endregion IInspectionModel

        /// <summary>
        /// Set from the estimate's state in the constructor. Used for table lookups, availability
        /// checks and new items.
        /// </summary>
        public IXm8State State { get; set; }
        /// <summary>
        /// Created by the first PopulateContacts call. Later reloads clear and refill this same
        /// instance.
        /// </summary>
        public ObservableCollection<PersonnelItem> PersonnelCollection { get; set; }

        /// <summary>
        /// Read through EdPl on every access, so it always reflects the estimate EdPl currently
        /// holds.
        /// </summary>
        public EstData EstimateData
        {
            get { return EdPl.ED; }
        }

        [NotNull]
        private EDPL EdPl { get; set; }

        /// <summary>
        /// When true, SaveItem does nothing and ValidateContacts reports every item as valid. The
        /// value is also passed to the mortgagee and loss payee models.
        /// </summary>
        public bool ReadOnly { get; set; }

        public void SetReadOnly(bool readOnly)
        {
            this.ReadOnly = readOnly;
        }

        /// <summary>
        /// Reload the in mempory data that we retrived from the datasource. This
        /// Will allow outside forces to reset that data.
        /// </summary>
        /// <returns>Yes if the method went OK else no.</returns>
        public bool ReloadData()
        {
            // Save!
            SavePersonnelItem += new Action<PersonnelItem>(SaveItem);

            // ReloadData returns true whether it builds the items directly or through the
            // dispatcher. Each call adds the SaveItem subscription again; CleanUp removes it.
            if (_dispatcher == null)
            {
                PopulateContacts();
            }
            else
            {
                // Dispatcher.Invoke waits until PopulateContacts has run on the dispatcher's
                // thread, so the collection is rebuilt before ReloadData returns.
                _dispatcher.Invoke(DispatcherPriority.Normal, new Action(PopulateContacts));
            }
            return true;
        }
        #endregion public properties
    }
}
