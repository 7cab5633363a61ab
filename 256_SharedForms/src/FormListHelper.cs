using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.Forms.Interface;
using Shared.Util;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Forms;
using Ixrerio.Interface.ITables;
using VALDANOR.Forms.Busi;

namespace Shared.Forms {
    /// <summary>
    /// Adapts the estimate's forms data to the form list screen, covering listing, creating,
    /// opening, saving and deleting forms.
    /// </summary>
    public class FormListHelper : IFormListHelper {
        private readonly EstData _estData;
        private readonly string _cultureCode;
        private readonly IFormTemplateLoader _templateLoader;

        internal FormsData FormsData { get; }

        public FormListHelper(EstData estData, Jalterel.Core.Project.Platform platform) {
            _estData = estData;
            _cultureCode = _estData.Xm8State.CultureCode;
            _templateLoader = Shared.IoC.IoCContainer.Instance.Resolve<IFormTemplateLoader>();
            FormsData = estData.FormsData;

            // Form data must be initialized with the action handler before any listing or loading,
            // since every method below reads FormsData.
#if false // Shared's FormActionUtil, the handler that queues form actions, is out of Shared.dll (the built queue
          // task builder has no form-action task); without a handler FormsData drops the actions.
            estData.InitializeFormsData(formAction => FormActionUtil.HandleFormAction(formAction, estData));
#endif
        }

        public IEnumerable<IAddedFormSelectionItem> GetAddedForms() {
            return FormsData.FormsDoc.Items.Select(formDoc => new AddedFormSelectionItem(formDoc));
        }

        public async Task<IEnumerable<IAvailableFormSelectionItem>> GetAvailableFormsAsync() {
            // Template lookup runs on a worker thread, and the Select is lazy, so each record
            // lookup happens when the caller enumerates the result.
            return await Task.Run(() => {
                return _templateLoader.GetSelectionItems(_estData.Xm8State.ProfileCode)
                    .Select(item => {
                        var rec = _templateLoader.GetFormRecordByVersionId(item.VersionId, _estData.FormSettings);
                        return new AvailableFormSelectionItem(item, rec.Settings, _cultureCode);
                    });
            });
        }

        public IFormModel LoadForm(IAddedFormSelectionItem selectionItem, FormsPhotoResponseHelper photoResponseHelper) {
            // The cast expects the AddedFormSelectionItem type; any other IAddedFormSelectionItem
            // implementation throws InvalidCastException.
            var formItem = (AddedFormSelectionItem)selectionItem;

            IFormOnEstimateRecord loadedFormRecord;

            string timezone = _estData.GetEstimateTimeZonePlatformSpecificId();
            // An item with no id, or one whose id is no longer on the estimate, is treated as new
            // and added from its template version.
            if(!string.IsNullOrEmpty(formItem.Id) && FormsData.FormsDoc.Items.Any(doc => doc.IdInEst == formItem.Id)) {
                loadedFormRecord = FormsData.LoadForm(formItem.Id, timezone);
            } else {
                try {
                    loadedFormRecord = FormsData.AddNewForm(formItem.FormTemplateVersionId, _cultureCode, timezone);
                } catch(TimeZoneNotFoundException timezoneException) {
                    // If we fail to load the form due to a timezone error, log the error and return a record flagged with that error.
                    LogTimezoneError(timezoneException, timezone);
                    // The record returned on error has a null form, so the FormModel constructor
                    // below will fail reading it.
                    loadedFormRecord = new FormOnEstimateRecord(null, null, null, null, false, FormRecordErrorType.TimezoneNotFound);
                }
            }
            
            return new FormModel((FormOnEstimateRecord)loadedFormRecord, _estData, _cultureCode, photoResponseHelper);
        }

        public Task<IAddedFormSelectionItem> CreateFormAsync(IAvailableFormSelectionItem selectionItem, string title, FormsPhotoResponseHelper photoResponseHelper) {
            IFormOnEstimateRecord record;
            var availableItem = (AvailableFormSelectionItem)selectionItem;

            string timezone = _estData.GetEstimateTimeZonePlatformSpecificId();

            try {
                record = FormsData.AddNewForm(availableItem.VersionId, _cultureCode, timezone);
            } catch(TimeZoneNotFoundException timezoneException) {
                LogTimezoneError(timezoneException, timezone);
                record = new FormOnEstimateRecord(null, null, null, null, false, FormRecordErrorType.TimezoneNotFound);
            }

            // Doc is null when the timezone lookup failed, and the caller then gets a null item
            // instead of an exception.
            var doc = record.Doc;
            if(doc == null) {
                return Task.FromResult<IAddedFormSelectionItem>(null);
            }

            // The new form is saved right away under the given title so it shows up in the
            // added-forms list.
            FormsData.SaveLoadedForm(doc.IdInEst, title);
            return Task.FromResult<IAddedFormSelectionItem>(new AddedFormSelectionItem(doc));
        }

        public void DeleteForm(IAddedFormSelectionItem selectionItem) {
            var item = (AddedFormSelectionItem)selectionItem;
            // Removal is by id in the estimate; the item must come from GetAddedForms or
            // CreateFormAsync.
            FormsData.RemoveForm(item.Id);
        }

        public void SaveForm(IAddedFormSelectionItem item) {
            FormsData.SaveLoadedForm(item.Id, item.Title);
        }

        public int GetFormCompatibilityNumber(IAvailableFormSelectionItem availableItem) {
            // Compares against the active template for the template id, not against the version
            // the item was listed with.
            return _templateLoader.GetCompatibilityNumberOfActiveTemplate(availableItem.TemplateId);
        }

        /// <summary>
        /// Logs that a timezone error has occured when loading or creating a form.
        /// </summary>
        private void LogTimezoneError(TimeZoneNotFoundException timezoneException, string timezone) {
            var logger = IoC.IoCContainer.Instance.Resolve<Logging.IMobileLogger>();
            logger.Log(Logging.MessageLevel.Medium, Logging.MessageSensitivity.VeryLow, "Tried using an nvalid timezone (" + timezone + ") when loading a form.");
            logger.LogException(Logging.ExceptionLevel.NonFatal, timezoneException, new Dictionary<string, string>() {
                { Logging.AnalyticsStrings.LoggingKey.EstimateKey, _estData.ToKeyPlus().ToDisplay() },
                { Logging.AnalyticsStrings.LoggingKey.Context, timezone }
            });
        }
    }
}
