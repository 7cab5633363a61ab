/*
 * Manages the forms stored on an estimate. It turns each stored form document into a live Form
 * built from its template and saved response JSON, caches those records by IdInEst, and writes the
 * response back as JSON on save. New forms are created from a template version, calculated,
 * serialized, and then added to both the document and the cache. Actions raised by the form
 * factory, by upgrades and by responses from the optional message hub all pass through
 * OnFormAction, which fills in estimate data before handing them to HandleFormAction.
 * UpgradeOldForms converts legacy stored data once per instance, and Dispose unhooks the factory
 * event and the hub subscription.
 */
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Newtonsoft.Json;
using VALDANOR.Forms.Busi;
using VALDANOR.Forms.Busi.FormActions;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Jalterel.Core.Collections;
using VALDANOR.Forms.Busi.ExternalData;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Busi.Utils.Legacy;
using VALDANOR.Forms.Responses.Data;
using Claims.Services.FormBuilder.Data;
using Core.Data;
using Core.Sys.ScaledXML;
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.Forms;
using VALDANOR.Forms.FormActionConsumer;
using TinyMessenger;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Ixrerio.Data.Forms
{
    public class FormsData : IFormsData, IDisposable
    {
        /// <summary>
        /// Raises FormActionEvent for the forms it creates; the constructor subscribes to it and
        /// Dispose unsubscribes.
        /// </summary>
        private readonly FormFactory _formFactory;
        private readonly FormsExternalDataProvider _formsExternalDataProvider;
        /// <summary>
        /// Timezone used when forms are loaded through the CompatibleFormRecords properties; the
        /// public LoadForm and AddNewForm methods take their own timezone instead.
        /// </summary>
        private readonly string _timezone;
        /// <summary>
        /// Invoked each time estimate data is needed, and the result is not stored, so every use
        /// sees the XactDoc current at that moment.
        /// </summary>
        private readonly Func<XactDoc> _getEstimateXactDoc;
        /// <summary>
        /// Cache of records keyed by IdInEst. Only records with ErrorType None are added, so a
        /// failed load is retried on the next call. RemoveForm keeps this cache in step with
        /// FormsDoc.
        /// </summary>
        private readonly Dictionary<string, IFormOnEstimateRecord> _loadedCompatibleFormRecords = new Dictionary<string, IFormOnEstimateRecord>();
        private readonly ITinyMessengerHub _messageHub;
        /// <summary>
        /// Null when no hub was supplied; it is disposed only by Dispose(true).
        /// </summary>
        private readonly TinyMessageSubscriptionToken _subscriptionToken;
        /// <summary>
        /// Set only after every item has been upgraded, so an exception from any item leaves it
        /// false and a later call starts over.
        /// </summary>
        private bool _hasUpgradeRun;

        private readonly IFormTemplateLoader _templateLoader;
        private readonly IFormSettingsDoc _settingsDoc;
        private readonly Platform _platform;

        /// <summary>
        /// Receives every action that goes through OnFormAction, and is also passed straight to
        /// AttachmentUtils during upgrades. When it is null, actions are dropped after
        /// preprocessing.
        /// </summary>
        public Func<APIFormAction, bool> HandleFormAction;

        public FormsData(IFormsDoc formsDoc, Platform platform, IFormTemplateLoader loader, 
            [NotNull] Func<XactDoc> getEstimateXactDoc, string timezone, IFormSettingsDoc settingsDoc, 
            ITinyMessengerHub messageHub = null)
        {
            _hasUpgradeRun = false;
            _platform = platform;
            _templateLoader = loader;
            _settingsDoc = settingsDoc;
            FormsDoc = formsDoc;
            _timezone = timezone;
            _formFactory = new FormFactory();
            // Routes factory-raised actions through OnFormAction so that create actions get
            // estimate data filled in before they reach HandleFormAction.
            _formFactory.FormActionEvent += OnFormAction;
            _formsExternalDataProvider = new FormsExternalDataProvider(getEstimateXactDoc);
            _getEstimateXactDoc = getEstimateXactDoc;
            _messageHub = messageHub;
            // With no hub the subscription is skipped and the token stays null. Otherwise
            // responses can arrive as soon as construction returns.
            _subscriptionToken = _messageHub?.Subscribe<FormActionResponseMessage>(message => HandleFormActionResponse(message.Response));
        }

        public string EstimateProjectGuid { get; set; }
        public string ProfileCode { get; set; }
        public long XidCurrentUser { get; set; }
        public IFormsDoc FormsDoc { get; }

        /// <summary>
        /// Rebuilt on every read. It keeps compatible docs, loads each one (reusing cached
        /// records), drops records whose Form is null, and keys the result by IdInEst. ToDictionary
        /// throws if FormsDoc holds two docs with the same IdInEst.
        /// </summary>
        public Dictionary<string, IFormOnEstimateRecord> CompatibleFormRecords =>
            FormsDoc.Items.Where(formDoc => FormUtils.IsFormCompatible(formDoc, _platform, _templateLoader))
                .Select(f => LoadForm(f, _timezone))
                .Where(f => f.Form != null)
                .ToDictionary(record => record.Doc.IdInEst, record => record); 

        /// <summary>
        /// Uses the same filter but keeps failed loads, so callers can read each record's
        /// ErrorType.
        /// </summary>
        public List<IFormOnEstimateRecord> CompatibleFormRecordsIncludingErrors =>
            FormsDoc.Items.Where(formDoc => FormUtils.IsFormCompatible(formDoc, _platform, _templateLoader))
                .Select(f => LoadForm(f, _timezone)).ToList();

        public Dictionary<string, string> IncompatibleFormTitlesByIdInEst => GetIncompatibleFormTitlesByIdInEst();

        public void UpgradeOldForms()
        {
            if(_hasUpgradeRun)
                return;
            
            FormsDoc.Items.ForEach(UpgradeData);
            _hasUpgradeRun = true;
        }

        /// <summary>
        /// A cached record is returned with its form's TimeZone switched to the requested zone.
        /// Otherwise the doc is looked up and built by the private overload, which caches the
        /// result only on success.
        /// </summary>
        public IFormOnEstimateRecord LoadForm(string idInEst, string timezone)
        {
            if (_loadedCompatibleFormRecords.ContainsKey(idInEst))
            {
                var formRecord = _loadedCompatibleFormRecords[idInEst];
                if(formRecord.Form.TimeZone != timezone)
                    formRecord.Form.TimeZone=timezone;
                return formRecord;
            }
            var formDoc = GetFormDoc(idInEst);
            return LoadForm(formDoc, timezone);
        }

        /// <summary>
        /// Only the template fetch is awaited; everything after it runs synchronously in
        /// ContinueAddingNewForm. Loader exceptions are logged and returned as an
        /// ExceptionGettingTemplate record with no doc or form, rather than thrown.
        /// </summary>
        public async Task<IFormOnEstimateRecord> AddNewFormAsync(string formTemplateVersionId, string cultureCode, string timezone)
        {
            // New forms are marked as not coming from the estimate; records built from stored docs
            // use true.
            var wasOnEstimate = false;

            FormRecord formTemplateRecord;
            try
            {
                formTemplateRecord = await _templateLoader.GetFormRecordByVersionIdAsync(formTemplateVersionId, _settingsDoc);
            }
            catch (Exception e)
            {
                Log.LogException(e);
                return new FormOnEstimateRecord(null, null, null, null, wasOnEstimate, FormRecordErrorType.ExceptionGettingTemplate);
            }

            return ContinueAddingNewForm(formTemplateRecord, cultureCode, timezone, wasOnEstimate);
        }

        /// <summary>
        /// Synchronous twin of AddNewFormAsync, with the same behaviour on errors.
        /// </summary>
        public IFormOnEstimateRecord AddNewForm(string formTemplateVersionId, string cultureCode, string timezone)
        {
            var wasOnEstimate = false;

            FormRecord formTemplateRecord;
            try
            {
                formTemplateRecord = _templateLoader.GetFormRecordByVersionId(formTemplateVersionId,_settingsDoc);
            }
            catch (Exception e)
            {
                Log.LogException(e);
                return new FormOnEstimateRecord(null, null, null, null, wasOnEstimate, FormRecordErrorType.ExceptionGettingTemplate);
            }

            return ContinueAddingNewForm(formTemplateRecord, cultureCode, timezone, wasOnEstimate);
        }

        /// <summary>
        /// Builds, calculates and serializes the form before calling FormsDoc.Add, so a failure at
        /// any earlier step leaves the document unchanged. Every failure except a
        /// TimeZoneNotFoundException returns an error record with a null doc and form.
        /// </summary>
        private IFormOnEstimateRecord ContinueAddingNewForm(FormRecord templateRecord, string cultureCode, string timezone, 
            bool wasOnEstimate)
        {
            // The same Guid becomes the form's runtime id and, as a string, its IdInEst. This is
            // what lets HandleFormActionResponse map a response's FormId back to the cached
            // record.
            var formId = Guid.NewGuid();
            var id = formId.ToString();

            var template = templateRecord?.TemplateDTO;
            if (template == null)
                return new FormOnEstimateRecord(null, null, null, null, wasOnEstimate, FormRecordErrorType.FailToRetrieveTemplate);

            Form formToAdd;
            try
            {
                // Response data is null here, whereas the load path passes the parsed stored
                // responses.
                formToAdd = _formFactory.Create(template, null, formId, _formsExternalDataProvider,timezone);
                formToAdd.XIdOfUser = XidCurrentUser;
            }
            catch (Exception e)
            {
                Log.LogException(e);
                return new FormOnEstimateRecord(null, null, null, null, wasOnEstimate, FormRecordErrorType.FailToCreateForm);
            }
            var settings = templateRecord.Settings;

            string responseJson;
            try
            {
                // CalculateAll runs before serializing, so the stored FormData already holds the
                // computed values.
                formToAdd.CalculateAll();
                responseJson = JsonConvert.SerializeObject(formToAdd.ToDTO(),FormUtils.StandardSerializerSettings);
            }
            catch (TimeZoneNotFoundException e)
            {
                Log.LogException(e);
                throw;
            }
            catch (Exception e)
            {
                Log.LogException(e);
                return new FormOnEstimateRecord(null, null, null, null, wasOnEstimate, FormRecordErrorType.FailToSerializeResponseData);
            }

            // Sets a floor of 4 on the stored compatibility number. A template number of 2 is
            // stored as 4, while 6 stays 6. UpgradeForm writes the same 4 onto upgraded legacy
            // docs.
            var fixedCompatNum = Math.Max(template.CompatibilityNumber, 4);
            var formDoc = new FormDoc
            {
                IdInEst = id,
                Title = template.Name.TranslatableText_ToString(cultureCode),
                TemplateId = template.FormTemplateId,
                FormTemplateVersionId= template.Id,
                CompatibilityNumber = fixedCompatNum,
                CreatedBy = XidCurrentUser,
                CreatedOn = new XWDateTime(DateTime.UtcNow, SaveFormat.DateTime),
                FormData = responseJson,
            };

            FormsDoc.Add(formDoc);

            // The cast assumes FormsDoc is the concrete Ixrerio.Data.ProjDoc.FormsDoc. Any other
            // IFormsDoc throws InvalidCastException.
            var formRecord = new FormOnEstimateRecord((Ixrerio.Data.ProjDoc.FormsDoc)FormsDoc, formDoc, formToAdd, settings, wasOnEstimate, FormRecordErrorType.None);
            // Once cached, later LoadForm, SaveLoadedForm and response handling for this id all
            // use this same Form instance.
            _loadedCompatibleFormRecords.Add(formDoc.IdInEst, formRecord);

            return formRecord;
        }

        /// <summary>
        /// Only cached forms are saved; an id that was never loaded or added is silently ignored.
        /// The form's Name follows the title only while the form is incomplete, but the doc's
        /// Title, IsCompleted, audit fields and FormData are always rewritten.
        /// </summary>
        public void SaveLoadedForm(string idInEst, string title)
        {
            if (!_loadedCompatibleFormRecords.ContainsKey(idInEst))
                return;

            try
            {
                var record = _loadedCompatibleFormRecords[idInEst];
                if(!record.Form.IsCompleted)
                    record.Form.Name = title;
                var responseDTO = record.Form.ToDTO();
                // As with the FormsDoc cast elsewhere, this requires the record's Doc to be a
                // concrete FormDoc.
                var formDoc = (FormDoc) record.Doc;
                formDoc.Title = title;
                formDoc.IsCompleted = responseDTO.IsCompleted;
                formDoc.UpdatedBy = XidCurrentUser;
                formDoc.UpdatedOn = new XWDateTime(DateTime.UtcNow, SaveFormat.DateTime);

                formDoc.FormData = JsonConvert.SerializeObject(responseDTO, FormUtils.StandardSerializerSettings);
            }
            catch (JsonSerializationException e)
            {
                Log.LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Removes the form from both the document and the cache, so a later load cannot return a
        /// stale record. Removing an uncached id from the dictionary does nothing.
        /// </summary>
        public void RemoveForm(string id)
        {
            FormsDoc.RemoveByIdInEst(id);
            _loadedCompatibleFormRecords.Remove(id);
        }

        /// <summary>
        /// Reading CompatibleFormRecords loads every compatible form. Each form then has the
        /// estimate's attached images recorded on it and is saved under its current title. The
        /// XactDoc delegate is invoked once per form.
        /// </summary>
        public void RecordAttachedImagesFromEstimateOnForms()
        {
            CompatibleFormRecords.Values.ToList().ForEach(record =>
            {
                AttachmentUtils.RecordAttachedImagesOnForm(record.Form, _getEstimateXactDoc.Invoke());
                SaveLoadedForm(record.Doc.IdInEst, record.Doc.Title);
            });
        }

        /// <summary>
        /// Only forms that have attachment fields are considered, and a form whose subfolder map
        /// comes back empty is left out. For example, two forms with attachment fields, one of
        /// which has no subfolders, give a single entry. The culture code is passed straight to
        /// AttachmentUtils.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetImageSubFolderNamesById(string cultureCode)
        {
            var dict = new Dictionary<string, Dictionary<string, string>>();

            foreach (var kvp in CompatibleFormRecords.Where(kvp => AttachmentUtils.HasAttachmentFields(kvp.Value.Form)))
            {
                var subFolders = AttachmentUtils.GetImageSubFoldersById(kvp.Value.Form, cultureCode);
                if(subFolders.Count > 0)
                    dict.Add(kvp.Key, subFolders);
            }

            return dict;
        }

        /// <summary>
        /// A successful CreateForm response is answered with an update action built from the stored
        /// doc, whether or not that form is cached. All other responses apply only to cached forms.
        /// They are routed by runtime type to the matching attachment handler, and types that match
        /// none are ignored.
        /// </summary>
        private void HandleFormActionResponse(FormActionResponse actionResponse)
        {
            var formId = actionResponse.FormId.ToString();
            if(actionResponse.ActionType == APIFormActionType.CreateForm && actionResponse.Success)
            {
                var formDoc = FormsDoc.Items.FirstOrDefault(f => f.IdInEst == formId);
                if(formDoc != null)
                {
                    var updateAction = FormUtils.CreateUpdateAPIFormAction(formDoc);
                    // A null update action means nothing is sent.
                    if(updateAction != null)
                        OnFormAction(updateAction);
                }
                return;
            }

            if (!_loadedCompatibleFormRecords.ContainsKey(formId))
                return;

            var form = _loadedCompatibleFormRecords[formId].Form;
            
            if (actionResponse is AddAttachmentFormActionResponse addAttachmentResponse)
                form.HandleAttachmentUploadResponse(addAttachmentResponse.AttachmentId, actionResponse.Success);
            else if(actionResponse is GetAttachmentDownloadFormActionResponse getAttachmentDownloadResponse)
                form.HandleAttachmentDownloadResponse(getAttachmentDownloadResponse.AttachmentId, getAttachmentDownloadResponse.DownloadResponse);
            else if (actionResponse is GetAttachmentThumbnailsFormActionResponse getAttachmentThumbnailsResponse)
                form.HandleAttachmentThumbnailResponses(getAttachmentThumbnailsResponse.ThumbnailResponses);
        }

        /// <summary>
        /// A cache hit returns the stored record unchanged, without touching its TimeZone, unlike
        /// the public overload.
        /// </summary>
        private IFormOnEstimateRecord LoadForm(IFormDoc formDoc, string timezone)
        {
            if (_loadedCompatibleFormRecords.ContainsKey(formDoc.IdInEst))
                return _loadedCompatibleFormRecords[formDoc.IdInEst];

            var record = GenerateFormRecordIfCompatible(formDoc, timezone);

            // Failed records are not cached, so each later load rebuilds the form and recomputes
            // its error.
            if (record.ErrorType == FormRecordErrorType.None)
                _loadedCompatibleFormRecords.Add(formDoc.IdInEst, record);
            return record;
        }

        private Dictionary<string, string> GetIncompatibleFormTitlesByIdInEst()
        {
            return FormUtils.GetIncompatibleFormTitlesByIdInEst(FormsDoc, _platform, _templateLoader);
        }

        public Dictionary<string, string> GetIncompatibleByNumberFormTitlesByIdInEst()
        {
            // Unlike the other incompatibility queries, this one does not consult the template
            // loader.
            return FormUtils.GetIncompatibleByNumberFormTitlesByIdInEst(FormsDoc, _platform);
        }

        public List<IFormDoc> GetIncompatibleBecauseMissingTemplateFormDoc()
        {
            return FormUtils.GetIncompatibleBecauseMissingTemplateFormDoc(FormsDoc, _platform, _templateLoader);
        }

        private IFormDoc GetFormDoc(string idInEst)
        {
            return FormsDoc.Items.FirstOrDefault(formDoc => formDoc.IdInEst == idInEst);
        }

        /// <summary>
        /// Runs in order: compatibility check, presence of FormData, parsing, template fetch, then
        /// form creation. The first failure returns a record that carries the doc but no form,
        /// tagged with that step's error type.
        /// </summary>
        private FormOnEstimateRecord GenerateFormRecordIfCompatible(IFormDoc formDoc, string timezone)
        {
            // Every record built here is marked as coming from the estimate, unlike newly added
            // forms.
            bool isOnEstimate = true;

            if (!FormUtils.IsFormCompatible(formDoc, _platform, _templateLoader))
                return new FormOnEstimateRecord((Ixrerio.Data.ProjDoc.FormsDoc)FormsDoc, formDoc, null, null, isOnEstimate, FormRecordErrorType.NotCompatible);

            if (string.IsNullOrEmpty(formDoc.FormData))
                return new FormOnEstimateRecord((Ixrerio.Data.ProjDoc.FormsDoc)FormsDoc, formDoc, null, null, isOnEstimate, FormRecordErrorType.NoResponseDataInEstimate);
            
            FormResponseDTO responseDTO;
            try
            {
                responseDTO = Parser.ParseStringToFormResponseDTO(formDoc.FormData);
            }
            catch(Exception e)
            {
                Log.LogException(e);
                return new FormOnEstimateRecord((Ixrerio.Data.ProjDoc.FormsDoc)FormsDoc, formDoc, null, null, isOnEstimate, FormRecordErrorType.ExceptionParsingResponseData);
            }

            FormRecord formTemplateRecord;
            try
            {
                formTemplateRecord = _templateLoader.GetFormRecordByVersionId(formDoc.FormTemplateVersionId, _settingsDoc);
            }
            catch (Exception e)
            {
                Log.LogException(e);
                return new FormOnEstimateRecord((Ixrerio.Data.ProjDoc.FormsDoc)FormsDoc, formDoc, null, null, isOnEstimate, FormRecordErrorType.ExceptionGettingTemplate);
            }

            var template = formTemplateRecord?.TemplateDTO;
            if (template == null)
                return new FormOnEstimateRecord((Ixrerio.Data.ProjDoc.FormsDoc)FormsDoc, formDoc, null, null, isOnEstimate, FormRecordErrorType.FailToRetrieveTemplate);

            Form formToAdd;
            try
            {
                // Because Guid.Parse sits inside the try, a non-Guid IdInEst ends as a
                // FailToCreateForm record rather than an exception.
                formToAdd = _formFactory.Create(template, responseDTO, Guid.Parse(formDoc.IdInEst), _formsExternalDataProvider, timezone);
                formToAdd.XIdOfUser = XidCurrentUser;
            }
            catch (Exception e)
            {
                Log.LogException(e);
                return new FormOnEstimateRecord((Ixrerio.Data.ProjDoc.FormsDoc)FormsDoc, formDoc, null, null, isOnEstimate, FormRecordErrorType.FailToCreateForm);
            }
            var formSettings = formTemplateRecord?.Settings;

            return new FormOnEstimateRecord((Ixrerio.Data.ProjDoc.FormsDoc)FormsDoc, formDoc, formToAdd, formSettings, isOnEstimate, FormRecordErrorType.None);
        }

        /// <summary>
        /// Sends a full create action for every doc first. It then either upgrades attachment
        /// responses in FormData that is already converted, or converts legacy JsonFormEstDataStr.
        /// A non-Guid IdInEst throws and stops the whole upgrade run.
        /// </summary>
        private void UpgradeData(IFormDoc formDoc)
        {
            if (!Guid.TryParse(formDoc.IdInEst, out var formId))
            {
                var idHasFormatError = new Exception("Error occurred upgrading form data for " + formDoc.Title + ". Incorrectly formatted Form Id");
                Log.LogException(idHasFormatError);
                throw idHasFormatError;
            }

            OnFormAction(FormUtils.CreateFullCreateFormAPIFormAction(formDoc, EstimateProjectGuid, XidCurrentUser));

            if (string.IsNullOrEmpty(formDoc.JsonFormEstDataStr))
            {
                UpgradeImageDataPostFormUpgrade(formDoc, formId);
                return;
            }

            UpgradeForm(formDoc, formId);
        }

        /// <summary>
        /// For docs without legacy data, it re-parses FormData. Only when AttachmentUtils finds
        /// responses to upgrade does it fetch the estimate DOMs, upgrade those responses and write
        /// the parsed DTO back. Any failure is wrapped with the form title and rethrown.
        /// </summary>
        private void UpgradeImageDataPostFormUpgrade(IFormDoc formDoc, Guid formId)
        {
            if (string.IsNullOrEmpty(formDoc.FormData))
                return;

            try
            {
                var responseDTO = Parser.ParseStringToFormResponseDTO(formDoc.FormData);
                var responsesToUpgrade = AttachmentUtils.GetResponsesToUpgradePostFormUpgrade(responseDTO);
                if (responsesToUpgrade.Count == 0)
                    return;

                var xactDoc = _getEstimateXactDoc.Invoke();
                var dom = xactDoc.GetDOM();
                var domForExtFiles = xactDoc.GetDOMForExtFiles();
                AttachmentUtils.UpgradeAttachmentResponsesPostFormUpgrade(responsesToUpgrade, dom, domForExtFiles, formId, XidCurrentUser, HandleFormAction);
                formDoc.FormData = JsonConvert.SerializeObject(responseDTO, FormUtils.StandardSerializerSettings);
            }
            catch (Exception e)
            {
                var ex = new Exception("Error occurred upgrading form data for " + formDoc.Title, e);
                Log.LogException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Sends a create action, remaps legacy filter ids in the estimate DOM, upgrades the
        /// attachment responses and stores the result as FormData. The legacy string is cleared and
        /// the compatibility number set only after all of these succeed, so a failed upgrade keeps
        /// the legacy data.
        /// </summary>
        private void UpgradeForm(IFormDoc formDoc, Guid formId)
        {
            try
            {
                var result = Parser.ParseLegacyJsonFormEstDataStrForUpgradeData(formDoc.JsonFormEstDataStr); 
                var xactDoc = _getEstimateXactDoc.Invoke();
                var dom = xactDoc.GetDOM();
                var domForExtFiles = xactDoc.GetDOMForExtFiles();

                // This create action goes through OnFormAction, so the estimate guid and user are
                // filled in, just as for the full create action UpgradeData already sent.
                SendFormCreationAction(formDoc);
                AttachmentUtils.UpgradeFilterIds(result.FilterIdByLegacyFilterId, dom);
                AttachmentUtils.UpgradeAttachmentResponses(result.ResponseDTO, dom, domForExtFiles, formId, XidCurrentUser, HandleFormAction);
                formDoc.FormData = JsonConvert.SerializeObject(result.ResponseDTO, FormUtils.StandardSerializerSettings);
            }
            catch (Exception e)
            {
                var ex = new Exception("Error occurred upgrading form data for " + formDoc.Title, e);
                Log.LogException(ex);
                throw ex;
            }
            
            formDoc.JsonFormEstDataStr = null;
            formDoc.CompatibilityNumber = 4;
        }

        /// <summary>
        /// With disposing false nothing is released; the event and the subscription are touched
        /// only by an explicit Dispose.
        /// </summary>
        ~FormsData()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _formFactory.FormActionEvent -= OnFormAction;
                _subscriptionToken?.Dispose();
            }
        }

        private void SendFormCreationAction(IFormDoc formDoc)
        {
            OnFormAction(FormUtils.GetCreateFormAPIFormActionFromFormDoc(formDoc));
        }

        /// <summary>
        /// Create actions get EstimateProjectGuid and XidCurrentUser filled in, and attachment
        /// additions go through SetThumbnail. Then the action is passed to HandleFormAction if one
        /// is set. Both properties are read at call time, so values set later apply only to later
        /// actions.
        /// </summary>
        private void OnFormAction(APIFormAction action)
        {
            if (action is CreateFormAPIFormAction createFormAction)
                FormUtils.FillInEstimateDataForCreateAPIAction(createFormAction, EstimateProjectGuid, XidCurrentUser);

            if (action is AddAttachmentAPIFormAction addAttachmentAction)
            {
                SetThumbnail(addAttachmentAction);
            }

            HandleFormAction?.Invoke(action);
        }

        private void SetThumbnail(AddAttachmentAPIFormAction addAttachmentAction)
        {
        }
    }
}
