/*
 * Base presenter for a claim report screen, serving as a bindable layer over a ClaimManagerModel
 * and its EstData estimate. Layout and print-option flags mostly read and write the model, while
 * the NFIP header and form-number choices are kept in EstData.ClaimInfo. The Documents merge list
 * holds the reports and attachments to combine. Print, preview, export, email and upload all go
 * through OnPrintClaimReport, which builds a pipe-delimited merge string from the selected
 * documents and raises PrintClaimReport. The report is the first disabled document; it also
 * decides which flood XML goes up and which filter IDs apply. Preview and print save first and
 * fire only after the model's asynchronous validation succeeds; the remaining helpers format
 * addresses, phones, dates and currency.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.Global.Model;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public abstract class ClaimManagerPresenter<TModel, TType> : Presenter<TModel>, ITypeProvider<TType>, IClaimManagerPresenter
        where TModel : ClaimManagerModel
        where TType : struct
    {
        #region Events

        public event Action<TModel> EventInitialized;
        public event Action<TModel> EventDeinitialized;
        /// <summary>
        /// Arguments, in order: the packaged merge string, the description of the first disabled
        /// document (empty if none), the chosen action, the XML kind derived from that document's
        /// name, and the filter IDs for it.
        /// </summary>
        public event Action<string, string, PrintActionSelection, FloodReportXmlToUpload, SysDictionary<string>> PrintClaimReport;

        #endregion Events

        #region Properties

        public abstract TType Type { get; }

        [NotNull]
        public EstData EstData
        {
            get { return _model.EstData; }
        }

        public string Header
        {
            get { return _model.Header; }
            set
            {
                _model.Header = value;
                OnChange(() => Header);
            }
        }

        /// <summary>
        /// True when nothing has subscribed to PrintClaimReport; OnPrintClaimReport still hands the
        /// event to SysAction.RunAction without checking this.
        /// </summary>
        public bool IsPrintClaimReportNull { get { return PrintClaimReport == null; } }

        public bool IsHeaderVisible
        {
            get { return _model.IsHeaderVisible; }
            set
            {
                _model.IsHeaderVisible = value;
                OnChange(() => IsHeaderVisible);
            }
        }

        public bool IsFooterVisible
        {
            get { return _model.IsFooterVisible; }
            set
            {
                _model.IsFooterVisible = value;
                OnChange(() => IsFooterVisible);
            }
        }

        public bool IsPrintControlPanelVisible
        {
            get { return _model.IsPrintControlPanelVisible; }
            set
            {
                _model.IsPrintControlPanelVisible = value;
                OnChange(() => IsPrintControlPanelVisible);
            }
        }

        public bool IsPrintButtonVisible
        {
            get { return _model.IsPrintButtonVisible; }
            set
            {
                _model.IsPrintButtonVisible = value;
                OnChange(() => IsPrintButtonVisible);
            }
        }

        public bool IsExportButtonVisible
        {
            get { return _model.IsExportButtonVisible; }
            set
            {
                _model.IsExportButtonVisible = value;
                OnChange(() => IsExportButtonVisible);
            }
        }

        public bool IsExportDropDownButtonVisible
        {
            get { return _model.IsExportDropDownButtonVisible; }
            set
            {
                _model.IsExportDropDownButtonVisible = value;
                OnChange(() => IsExportDropDownButtonVisible);
            }
        }

        public bool IsUploadButtonVisible
        {
            // Read from EstData on every access, with no setter or change notice of its own; a
            // binding only sees a new value after Refresh or SetBusy(false).
            get { return _model.EstData.CanBeUploaded(); }
        }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
            set
            {
                _model.IsReadOnly = value;
                OnChange(() => IsReadOnly);
            }
        }

        public bool HasTemplate
        {
            get { return _model.HasTemplate; }
            set
            {
                _model.HasTemplate = value;
                OnChange(() => HasTemplate);
                // The two visibility getters below AND their model flag with HasTemplate, so they
                // are re-announced whenever HasTemplate changes.
                OnChange(() => IsIncludeNFIPHeaderSelectionVisible);
                OnChange(() => IsIncludeFormNumberSelectionVisible);
            }
        }
        
        public bool IsIncludeNFIPHeaderSelectionVisible
        {
            // Example: the model flag is true but HasTemplate is false, so this returns false and
            // the option stays hidden.
            get { return _model.IsIncludeNFIPHeaderSelectionVisible && HasTemplate; }
            set
            {
                _model.IsIncludeNFIPHeaderSelectionVisible = value;
                OnChange(() => IsIncludeNFIPHeaderSelectionVisible);
            }
        }

        public bool IsIncludeNFIPHeaderSelected
        {
            // Stored in EstData.ClaimInfo rather than the model, and read through
            // GetPrintNFIPHeader with the project's FEMA flood flag, so the reported value can
            // differ from the raw PrintNFIPHeader field.
            get { return EstData.ClaimInfo.GetPrintNFIPHeader(EstData.Info.IsFemaFlood); }
            set
            {
                // Compared against the effective value, so setting the value already shown writes
                // nothing, sends no notices and does not mark the estimate changed.
                if (IsIncludeNFIPHeaderSelected != value)
                {
                    EstData.ClaimInfo.PrintNFIPHeader = value;
                    OnChange(() => IsIncludeNFIPHeaderSelected);
                    // IsIncludeFormNumberSelectionEnabled depends on this value, so it is
                    // re-announced along with the form-number selection.
                    OnChange(() => IsIncludeFormNumberSelectionEnabled);
                    OnChange(() => IsIncludeFormNumberSelected);
                    OnIsIncludeNFIPHeaderSelectedChanged();
                }
            }
        }

        public bool IsIncludeFormNumberSelectionVisible
        {
            get { return _model.IsIncludeFormNumberSelectionVisible && HasTemplate; }
            set
            {
                _model.IsIncludeFormNumberSelectionVisible = value;
                OnChange(() => IsIncludeFormNumberSelectionVisible);
                OnChange(() => IsIncludeFormNumberSelectionEnabled);
            }
        }

        /// <summary>
        /// Enabled only while the option is visible and the NFIP header is selected; with no
        /// header, the form-number choice is shown but cannot be changed.
        /// </summary>
        public bool IsIncludeFormNumberSelectionEnabled { get { return IsIncludeFormNumberSelectionVisible && IsIncludeNFIPHeaderSelected; } }

        public bool IsIncludeFormNumberSelected
        {
            get
            {
                EstData estData = EstData;
                return estData.ClaimInfo.GetPrintFormNumber(estData.Info.IsFemaFlood);
            }
            set
            {
                EstData estData = EstData;
                // Same pattern as the header option: it writes only when the FEMA-aware effective
                // value differs, then runs the change hook.
                if (estData.ClaimInfo.GetPrintFormNumber(estData.Info.IsFemaFlood) != value)
                {
                    estData.ClaimInfo.PrintFormNumber = value;
                    OnChange(() => IsIncludeFormNumberSelected);
                    OnIsIncludeFormNumberSelectedChanged();
                }
            }
        }

        public bool Printing
        {
            get { return _model.Printing; }
            set
            {
                _model.Printing = value;
                OnChange(() => Printing);
            }
        }

        public bool IsBusy
        {
            // Unlike the other flags, this one lives in the _isBusy field and not in the model;
            // SetBusy changes Printing, not this property.
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange(() => IsBusy);
            }
        }

        /// <summary>
        /// Assigned from outside. SelectAll, AddDroppedItems, the Has... checks and every print
        /// action enumerate it without a null check, so it must be set before any of them run.
        /// </summary>
        public ObservableCollection<MergeDocumentItem> Documents { get; set; }

        public ICommand RemoveMergeDoc { get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Defaults go through the property setters, so each one reaches the model and OnChange.
        /// The plain export button starts hidden and the export drop-down starts shown.
        /// </summary>
        protected ClaimManagerPresenter(TModel model) : base(model)
        {
            IsHeaderVisible = true;
            IsFooterVisible = true;
            IsPrintControlPanelVisible = true;
            RemoveMergeDoc = new RelayCommand<MergeDocumentItem>(OnRemoveMergeDocument);
            IsPrintButtonVisible = true;
            IsExportButtonVisible = false;
            IsExportDropDownButtonVisible = true;
        }

        #endregion Constructors

        #region Public Methods

        public override void Initialized()
        {
            SysAction.RunAction(EventInitialized, _model);
        }

        public MailParams GetEmailParams()
        {
            SystemSettingsDoc systemSettings = EstData.Xm8State.SystemSettings;
            // When no default e-mail title is set, the subject becomes "<product label>: <project
            // code>", and the label depends on whether the running product is the remodeler build.
            string titleOrDefault = (systemSettings.EmailDefaultTitle.Length == 0)
                ? string.Format("{0}: {1}", BuildType.IsRemodeler(EstData.Xm8State.InstanceProduct) ? RS.XACTREMODEL : RS.JALTEREL, EstData.Info.ProjCode)
                : systemSettings.EmailDefaultTitle;
            // UseOutlook is the inverse of the NoEmailSignature setting.
            var mp = new MailParams { Subject = titleOrDefault, EmailText = systemSettings.EmailDefaultTitle, UseOutlook = !systemSettings.NoEmailSignature};
            // With UseInsuredEmail on, the only recipient is the client's e-mail address;
            // otherwise ToAddresses is left unassigned.
            if (systemSettings.UseInsuredEmail)
            {
                mp.ToAddresses = new string[1];
                mp.ToAddresses[0] = EstData.Client.ContactMethods.Email.Address;
            }
            return mp;
        }

        public virtual void Deinitialized()
        {
            SysAction.RunAction(EventDeinitialized, _model);
        }

        public virtual void SetReadOnly(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
        }

        public bool SignatureCaptureAvailable()
        {
            return EstData.Xm8State.IsAvailable(AvailableEnum.Flood_SignatureCapture);
        }

        /// <summary>
        /// Returns true with the record only when core tables exist, the report template table
        /// exists and the lookup by name succeeds; every other path returns false with a null
        /// record.
        /// </summary>
        public bool GetReportTemplateRecord([NotNull] string templateName, [CanBeNull] out object templateRec)
        {
            ICoreTables coreTables = EstData.Xm8State.CoreTables;
            if (coreTables != null)
            {
                IReportTemplate rt = coreTables.ReportTemplate;
                ReportTemplateRec rec;
                if (rt != null && rt.Get(templateName, out rec))
                {
                    templateRec = rec;
                    return true;
                }
            }
            templateRec = null;
            return false;
        }

        /// <summary>
        /// A null options object is ignored. Culture is copied only when a translator exists, so
        /// without one the options keep their existing culture, while ProfileCode and Xm8State are
        /// always overwritten.
        /// </summary>
        public void SetPrintLibXm8StateOptions([NotNull] ref PrintLibOptions options)
        {
            if (options != null)
            {
                IXm8State state = EstData.Xm8State;
                if (state.Translator != null)
                {
                    options.Culture = state.Translator.Culture;
                }
                options.ProfileCode = state.ProfileCode;
                options.Xm8State = state;
            }
        }

        private SysDictionary<string> GetFilterIDs([CanBeNull] string docName)
        {
            var filterIDs = new SysDictionary<string>();
            // Adds the single filter "UIG2" only for the preliminary report when a photo sheet is
            // also ticked for merging; every other case gets an empty dictionary.
            if (docName == "PRELIMINARY_REPORT" && Documents.Where(item => item.Merge).Any(item => item.DocName == "PHOTO_SHEET"))
            {
                filterIDs.Add("UIG2");
            }
            return filterIDs;
        }

        public bool IsProjFemaFlood()
        {
            return EstData.Info.IsFemaFlood;
        }

        /// <summary>
        /// Disabled entries are skipped, so the report item chosen by OnPrintClaimReport keeps
        /// whatever Merge state it had.
        /// </summary>
        public virtual void SelectAll(bool value)
        {
            foreach (MergeDocumentItem doc in Documents)
            {
                if (doc.Enabled)
                {
                    doc.Merge = value;
                }
            }
        }

        public void AddDroppedItems(IList<MergeDocumentItem> items)
        {
            if (items == null) return;
            // The Where filter runs lazily during the loop, so each item is checked after earlier
            // ones were added; an item repeated within the same batch is therefore also added only
            // once.
            foreach (MergeDocumentItem item in items.Where(item => !Documents.Contains(item)))
            {
                Documents.Add(item);
            }
        }

        private void OnRemoveMergeDocument(MergeDocumentItem item)
        {
            // Non-deletable items are ignored. The MergeChanged handler is cleared before removal
            // so the removed item can no longer call back into this presenter.
            if (item == null || !item.Deletable) return;
            if (Documents.Contains(item))
            {
                item.MergeChanged = null;
                Documents.Remove(item);
            }
        }

        public void UpdateAttTemDocsIfNecessary()
        {
            UpdateAttTemDocsIfNecessary(Documents);
        }

        /// <summary>
        /// Prunes merge entries whose sources are gone, and only for FEMA flood projects. Both
        /// lists are copied with ToList first, so removing from mdis inside the loops does not
        /// disturb the enumeration.
        /// </summary>
        protected void UpdateAttTemDocsIfNecessary(ObservableCollection<MergeDocumentItem> mdis)
        {
            if (!IsProjFemaFlood()) return;
            List<MergeDocumentItem> attItems = mdis.Where(item => item.DocumentType == MergeDocumentItem.DocType.ATTACHED_DOCUMENTS).ToList();
            List<MergeDocumentItem> temItems = mdis.Where(item => item.DocumentType == MergeDocumentItem.DocType.TEMPLATE_DOCUMENTS).ToList();
            AttachedDocuments attachedDocuments = EstData.AttachedDocs;
            foreach (MergeDocumentItem attItem in attItems)
            {
                bool isAttachedInProject = false;
                // An attached entry's DocName holds the attachment ID and its Description holds
                // the filename. Convert.ToInt32 gives 0 for a null name and throws for non-numeric
                // text.
                int idToCheck = Convert.ToInt32(attItem.DocName);
                string filterToCheck = attItem.Description;
                AttachedDocument att;
                // Walks the project's attachments with GetFirst/GetNext until the ID and the
                // ordinal filename both match; an empty attachment set leaves the flag false, so
                // the entry is removed.
                if (attachedDocuments.GetFirst(out att))
                {
                    do
                    {
                        if (att.ID == idToCheck
                            && string.CompareOrdinal(att.Filename, filterToCheck) == 0)
                        {
                            isAttachedInProject = true;
                            break;
                        }
                    } while (attachedDocuments.GetNext(ref att));
                }
                if (!isAttachedInProject)
                {
                    mdis.Remove(attItem);
                }
            }
            var officeTemplate = new OfficeTemplate();
            officeTemplate.Initialize(EstData.Xm8State);
            // Template entries match on DisplayText against Description and Profile against
            // DocName. They are removed inside the callback, which can run after this method has
            // returned.
            officeTemplate.GetTemplateListAsync(string.Empty, templates =>
                {
                    foreach (MergeDocumentItem temItem in temItems)
                    {
                        string tDisplayText = temItem.Description;
                        string tProfile = temItem.DocName;
                        if (!templates.Any(tem => string.CompareOrdinal(tem.DisplayText, tDisplayText) == 0 &&
                                                  string.CompareOrdinal(tem.Profile, tProfile) == 0))
                        {
                            mdis.Remove(temItem);
                        }
                    }
                });
        }

        /// <summary>
        /// Updates the list for an existing report name or appends a new entry, then stores the
        /// whole collection as the user's last-used lists with attached documents stripped out.
        /// </summary>
        protected void SaveMergeDocsLists(string report, string list)
        {
            DocumentMergeListsDoc mergesDoc = EstData.Setting.MergeLists;
            DocumentMergeListDoc mergeDoc;
            if (mergesDoc.GetByName(report, out mergeDoc))
            {
                mergeDoc.List = list;
            }
            else
            {
                var dmld = new DocumentMergeListDoc { Report = report, List = list };
                mergesDoc.Add(dmld);
            }
            EstData.Xm8State.UserLastUsed.DocumentMergeLists = MergeDocumentItem.RemoveAttachedDocsFromCollection(mergesDoc);
        }

        /// <summary>
        /// Keeps MergeChanged subscriptions in step with a collection change and returns false for
        /// an action DetermineWhatNeedsRun does not handle. Remove unhooks onChange from old items
        /// that have handlers, Add hooks only items with none so nothing is subscribed twice, and
        /// Replace does both. Reset ignores both item lists and hooks SaveMergeDocsList onto every
        /// unhooked item in Documents.
        /// </summary>
        protected bool ResetMDIHandlers(NotifyCollectionChangedAction action, IEnumerable<MergeDocumentItem> oldItems, IEnumerable<MergeDocumentItem> newItems, Action onChange)
        {
            bool runOld, runNew, reset;
            if (!DetermineWhatNeedsRun(action, out runOld, out runNew, out reset)) return false;
            if (runOld)
            {
                foreach (MergeDocumentItem mdi in oldItems.Where(mdi => mdi.MergeChanged != null))
                {
                    mdi.MergeChanged -= onChange;
                }
            }
            if (runNew)
            {
                foreach (MergeDocumentItem mdi in newItems.Where(mdi => mdi.MergeChanged == null))
                {
                    mdi.MergeChanged += onChange;
                }
            }
            if (reset)
            {
                foreach (MergeDocumentItem mdi in Documents.Where(mdi => mdi.MergeChanged == null))
                {
                    mdi.MergeChanged += SaveMergeDocsList;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps each collection action to which item lists need handling. Move returns true but
        /// asks for nothing, so a reorder never touches handlers.
        /// </summary>
        private static bool DetermineWhatNeedsRun(NotifyCollectionChangedAction action, out bool runOld, out bool runNew, out bool reset)
        {
            switch (action)
            {
                case NotifyCollectionChangedAction.Add:
                    runOld = false;
                    runNew = true;
                    reset = false;
                    return true;
                case NotifyCollectionChangedAction.Move:
                    runOld = false;
                    runNew = false;
                    reset = false;
                    return true;
                case NotifyCollectionChangedAction.Remove:
                    runOld = true;
                    runNew = false;
                    reset = false;
                    return true;
                case NotifyCollectionChangedAction.Replace:
                    runOld = true;
                    runNew = true;
                    reset = false;
                    return true;
                case NotifyCollectionChangedAction.Reset:
                    runOld = false;
                    runNew = false;
                    reset = true;
                    return true;
                default:
                    runOld = false;
                    runNew = false;
                    reset = false;
                    return false;
            }
        }

        public virtual void UploadReport()
        {
            OnPrintClaimReport(PrintActionSelection.Upload);
        }

        /// <summary>
        /// Each incoming attachment is copied with a fresh ID from NextAvailID before being added,
        /// so IDs already in the estimate are not reused; an empty set adds nothing.
        /// </summary>
        public void UpdateUploadedAttachments(AttachmentsDoc attaches)
        {
            if (attaches.Count <= 0) return;
            AttachmentDoc att;
            if (!attaches.GetFirst(out att)) return;
            var attachDoc = new AttachmentDoc(att)
                {
                    ID = EstData.Attachments.NextAvailID
                };
            EstData.Attachments.Add(attachDoc);
            while (attaches.GetNext(ref att))
            {
                attachDoc = new AttachmentDoc(att)
                    {
                        ID = EstData.Attachments.NextAvailID
                    };
                EstData.Attachments.Add(attachDoc);
            }
        }

        public bool HasAttOrTemDocsInList()
        {
            // Always false for projects that are not FEMA flood, whatever the list holds.
            return IsProjFemaFlood() && Documents.Any(doc => (doc.DocumentType == MergeDocumentItem.DocType.ATTACHED_DOCUMENTS) || (doc.DocumentType == MergeDocumentItem.DocType.TEMPLATE_DOCUMENTS));
        }

        public bool HasPhotoInMergeList()
        {
            return IsProjFemaFlood() && Documents.Any(doc => doc.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS);
        }

        public virtual void ViewReport()
        {
            // Saves before validating, so validation sees current data. Preview fires only if the
            // asynchronous result is true, while export and email below fire without validation.
            Save();
            _model.IsValidAsync(result =>
                {
                    if (result)
                    {
                        OnPrintClaimReport(PrintActionSelection.Preview);
                    }
                });
        }

        public virtual void ExportReport()
        {
            Save();
            OnPrintClaimReport(PrintActionSelection.Export);
        }

        public virtual void ExportEmailReport()
        {
            Save();
            OnPrintClaimReport(PrintActionSelection.Email);
        }

        public virtual void PrintReport()
        {
            Save();
            _model.IsValidAsync(result =>
                {
                    if (result)
                    {
                        OnPrintClaimReport(PrintActionSelection.Print);
                    }
                });
        }

        public virtual void Refresh()
        {
            // Passes an empty property name, the common INotifyPropertyChanged signal that every
            // property may have changed.
            OnChange(string.Empty);
        }

        /// <summary>
        /// Clearing busy also refreshes, so computed properties such as IsUploadButtonVisible are
        /// read again after a print job.
        /// </summary>
        public void SetBusy(bool isBusy)
        {
            Printing = isBusy;
            if (!isBusy)
            {
                Refresh();
            }
        }

        public abstract void SaveMergeDocsList();

        public abstract void UpdateImageCountIfNecessary();

        /// <summary>
        /// By default a change marks the estimate as modified; overrides must call the base method
        /// to keep that behaviour.
        /// </summary>
        protected virtual void OnIsIncludeNFIPHeaderSelectedChanged()
        {
            EstData.Changed = true;
        }

        protected virtual void OnIsIncludeFormNumberSelectedChanged()
        {
            EstData.Changed = true;
        }

        [NotNull]
        protected string GetFormattedDate(XWDateTime date)
        {
            // A date with zero or negative ticks counts as unset and yields an empty string.
            return date.Ticks > 0 ? date.ToShortDateString() : string.Empty;
        }

        public static double CurrencyToDouble([NotNull] string currency)
        {
            double result;
            // Parses with the current culture and currency style. For example, "$1,234.50" under a
            // US culture gives 1234.5, while unparsable or null input gives 0.
            return double.TryParse(currency, NumberStyles.Currency, CultureInfo.CurrentCulture, out result) ? result : 0;
        }

        [NotNull]
        protected string GetAddress([NotNull] AddressesDoc addresses, [NotNull] string type)
        {
            AddressDoc address;
            bool valid = addresses.Get(type, out address);
            return GetAddress(valid, address);
        }

        [NotNull]
        protected string GetAddress([NotNull] AddressesDoc addresses)
        {
            AddressDoc address;
            bool valid = addresses.GetPrimary(out address);
            return GetAddress(valid, address);
        }

        [NotNull]
        private string GetAddress(bool valid, [CanBeNull] AddressDoc addrDoc)
        {
            // An empty string is returned when the lookup fails or all address parts are blank;
            // otherwise street, city/state and postal code are joined with line breaks.
            if (!valid) return string.Empty;
            bool isEmpty = IsAddressEmpty(addrDoc);
            return !isEmpty ? addrDoc.StreetCityStatePostal("\n", "\n") : string.Empty;
        }

        protected bool IsAddressEmpty([NotNull] AddressDoc address)
        {
            // Whitespace-only parts count as blank, so an address made only of spaces is treated
            // as empty.
            return address.Street.Trim().Length == 0 &&
                address.City.Trim().Length == 0 &&
                address.State.Trim().Length == 0 &&
                address.PostalUnformatted.Trim().Length == 0;
        }

        [NotNull]
        protected string GetPhone([NotNull] ContactMethodsDoc methods)
        {
            PhoneDoc phone;
            // The lookup's return flag is not checked; the private overload returns an empty
            // string only when the out phone is null.
            methods.GetPrimaryPhone(out phone);
            return GetPhone(phone);
        }

        [NotNull]
        protected string GetPhone([NotNull] ContactMethodsDoc methods, [NotNull] string type)
        {
            PhoneDoc phone;
            methods.GetPhone(type, out phone);
            return GetPhone(phone);
        }

        [NotNull]
        private string GetPhone([CanBeNull] PhoneDoc phoneDoc)
        {
            return phoneDoc == null
                       ? string.Empty
                       : PhoneFormatting.FormatPhone(phoneDoc.PhoneUnformatted, phoneDoc.Extension, RS.CONTACT_EXT_,false, phoneDoc.Format);
        }

        #endregion Public Methods

        #region Private Methods

        private void OnPrintClaimReport(PrintActionSelection selection)
        {
            string description = null;
            string docName = null;
            // The first disabled entry is treated as the report being printed. If none exists,
            // docName stays null, which leads to no XML upload, no filter IDs and an empty
            // description.
            MergeDocumentItem doc = Documents.FirstOrDefault(item => !item.Enabled);
            if (doc != null)
            {
                description = doc.Description;
                docName = doc.DocName;
            }

            SysAction.RunAction(PrintClaimReport, PackageMergeListToPrint(), description ?? string.Empty, selection, DetermineWhatXmlToUpload(docName), GetFilterIDs(docName));
        }

        private string PackageMergeListToPrint()
        {
            // Each ticked entry is prefixed with "|" and the first one is stripped. Example: one
            // ticked standard report and one attachment with ID 5 give "SR:name:desc|AD:5"; with
            // nothing ticked the result is "".
            string mergeString = Documents.Where(doc => doc.Merge).Aggregate("", (current, doc) => current + "|" + PackageMergeItemToPrint(doc));
            if (mergeString.Length > 0)
                mergeString = mergeString.Substring(1);
            return mergeString;
        }

        /// <summary>
        /// Attachments send only the ID, templates send description then profile name, and
        /// everything else sends name then description.
        /// </summary>
        private static string PackageMergeItemToPrint(MergeDocumentItem item)
        {
            if (item.DocumentType == MergeDocumentItem.DocType.ATTACHED_DOCUMENTS)
            {
                return "AD:" + item.DocName;
            }
            if (item.DocumentType == MergeDocumentItem.DocType.TEMPLATE_DOCUMENTS)
            {
                return "TD:" + item.Description + ":" + item.DocName;
            }
            return "SR:" + item.DocName + ":" + item.Description;
        }

        private static FloodReportXmlToUpload DetermineWhatXmlToUpload([CanBeNull] string docName)
        {
            // Several proof-of-loss and replacement-cost forms share the ProofOfLoss kind; null or
            // any other name gives None.
            switch (docName)
            {
                case "FINAL_REPORT":
                    return FloodReportXmlToUpload.Final;
                case "PRELIMINARY_REPORT":
                    return FloodReportXmlToUpload.Prelim;
                case "FEMA_PROOF_OF_LOSS":
                case "REPLACEMENT_COST":
                case "FEMA_ICC_PROOF_OF_LOSS":
                case "GENERAL_PROOF_OF_LOSS":
                    return FloodReportXmlToUpload.ProofOfLoss;
                case "ADVANCE_PAYMENT_REQUEST":
                    return FloodReportXmlToUpload.Advance;
            }
            return FloodReportXmlToUpload.None;
        }

        private void Save()
        {
            _model.Save();
        }

        #endregion Private Methods

        #region Fields

        private bool _isBusy;

        #endregion Fields
    }
}
