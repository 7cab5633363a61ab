/*
 * Manages the custom XML forms stored in an estimate. The forms text is parsed into XmlFormsData
 * at construction, and each add or delete is written back by serializing that data into
 * CustomFormsInfo.XmlText. Available templates come from the Xm8 operations on a background task,
 * each tagged with the highest MaxAllowed among added forms of the same template. Creating a form
 * fetches the template XML from the CustomForms table through a callback, adds it, syncs
 * attachment photo responses and saves it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.Forms.Interface;
using Shared.Xm8Operations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Forms.Old;
using Ixrerio.Interface.ITables;

namespace Shared.Forms.Xml
{
    public class XmlFormListHelper : IFormListHelper
    {
        private readonly Ixrerio.Busi.EstimateData.EstData _estData;
        private readonly Platform _platform;
        private readonly Xm8EstimateOperations _xm8Operations;

        /// <summary>
        /// This parsed copy of the estimate's forms XML holds changes between saves, and SaveForms
        /// must serialize it back for them to persist.
        /// </summary>
        internal Ixrerio.Data.Forms.Xml.XmlFormsData XmlFormsData { get; }

        /// <summary>
        /// No general data provider stands here (063's Xm8GeneralDataProvider stays out); the XML forms take it only for
        /// the postal time zones of date answers, and without one NodaTimeHelper uses the local time zone.
        /// </summary>
        private static Jalterel.Core.Project.Busi.IGeneralDataProvider GeneralDataProvider => null;

        public XmlFormListHelper(Ixrerio.Busi.EstimateData.EstData estData, Platform platform)
        {
            _estData = estData;
            _platform = platform;
            _xm8Operations = new Xm8EstimateOperations(_estData.Xm8State);
            // The translation callback is passed as a delegate, so form parsing can turn coverage
            // descriptions into display text.
            XmlFormsData = new Ixrerio.Data.Forms.Xml.XmlFormsData(_estData.EstimateDoc.CustomFormsInfo.XmlText, _estData.EstimateDoc.GetDOM(), GeneralDataProvider, TranslationHelper);
        }

        public IEnumerable<IAddedFormSelectionItem> GetAddedForms()
        {
            return XmlFormsData.Forms.Values.Select(formData => new AddedXmlFormSelectionItem(formData));
        }

        public Task<IEnumerable<IAvailableFormSelectionItem>> GetAvailableFormsAsync()
        {
            return Task.Run(() => _xm8Operations.GetFormSelectionItems(_platform)
                                                .Select(item =>
                                                {
                                                    // DefaultIfEmpty yields one null when no added form
                                                    // uses this template, and the null-coalescing turns
                                                    // that null into 0, so Max never throws; for
                                                    // example, forms with MaxAllowed 1 and 3 give 3.
                                                    var maxAllowed = XmlFormsData.Forms.Values.Where(form => form.DbCode == item.Name).DefaultIfEmpty().Max(form => form?.MaxAllowed ?? 0);
                                                    return (IAvailableFormSelectionItem)new AvailableXmlFormSelectionItem(item, maxAllowed);
                                                }
                                            )
            );
        }

        public IFormModel LoadForm(IAddedFormSelectionItem selectionItem, FormsPhotoResponseHelper photoResponseHelper)
        {
            var item = (AddedXmlFormSelectionItem)selectionItem;
            return new XmlFormModel(_estData, item.Form, _estData.Xm8State.IsGlobalVersion, photoResponseHelper);
        }

        public async Task<IAddedFormSelectionItem> CreateFormAsync(IAvailableFormSelectionItem selectionItem, string title, FormsPhotoResponseHelper photoResponseHelper)
        {
            // The table lookup reports through a callback, so a TaskCompletionSource turns it into
            // an awaitable result; each return path inside the callback sets a result.
            var tcs = new TaskCompletionSource<IAddedFormSelectionItem>();
            var xmlItem = (AvailableXmlFormSelectionItem)selectionItem;
            _estData.Xm8State.Xm8Tables.CustomForms.GetAsync(xmlItem.TemplateId, (found, record) =>
            {
                string xml;
                // A missing record, or XML that cannot be read, ends with a null result, and
                // nothing is saved.
                if (!found || record == null || !record.GetXml(out xml))
                {
                    tcs.SetResult(null);
                    return;
                }

                var form = XmlFormsData.AddForm(xml, _estData.EstimateDoc.GetDOM(), GeneralDataProvider, TranslationHelper, xmlItem.TemplateId);
                if (form == null)
                {
                    tcs.SetResult(null);
                    return;
                }
                form.Title = title;

                var maxAllowedForms = XmlFormsData.Forms.Values.Where(existingForm => existingForm.DbCode == xmlItem.TemplateId);
                // The selection item's limit is recomputed now that the new form is among the
                // added forms.
                xmlItem.MaxAllowed = maxAllowedForms.DefaultIfEmpty().Max(existingForm => existingForm?.MaxAllowed ?? 0);
                // Brings the new form's attachment answers in line with image docs that already
                // carry its folder ids.
                UpdateImageResponsesAfterAddingForm(form, photoResponseHelper);
                tcs.SetResult(new AddedXmlFormSelectionItem(form));
                return;
            });
            
            var addedFormSelectionItem = await tcs.Task;
            if (addedFormSelectionItem != null)
            {
                // Saving happens after the await, and only when a form was added.
                SaveForm(addedFormSelectionItem);
            }

            return addedFormSelectionItem;
        }

        public void DeleteForm(IAddedFormSelectionItem selectionItem)
        {
            var item = (AddedXmlFormSelectionItem)selectionItem;
            XmlFormsData.RemoveForm(item.Form.Id);
            SaveForms();
        }

        public void SaveForm(IAddedFormSelectionItem item)
        {
            // The item argument is not used; all forms are saved together.
            SaveForms();
        }

        private void SaveForms()
        {
            _estData.EstimateDoc.CustomFormsInfo.XmlText = XmlFormsData.XDocument.ToString();
        }

        private string TranslationHelper(TranslateEnum type, string text)
        {
            switch (type)
            {
                // Only coverage descriptions are translated; any other type returns the text
                // unchanged.
                case TranslateEnum.CoverageDescription:
                    return _estData.Translator.CoverageDescToDisplay(text);
            }

            return text;
        }

        private void UpdateImageResponsesAfterAddingForm(Ixrerio.Data.Forms.Xml.XmlForm form, FormsPhotoResponseHelper photoResponseHelper)
        {
            var attachmentQuestions = form.FindAllQuestionsOfType(QuestionType.Attachments);
            // Empty folder ids are dropped and the rest are deduplicated, so each filter id is
            // synced once; with none left, the helper is not called.
            var allPotentialDuplicateImageFilterIds = attachmentQuestions.Select(question => question.ImageFolderId).Where(filterId => !string.IsNullOrEmpty(filterId));
            var allPotentialDuplicateImageFilterIdsHashSet = allPotentialDuplicateImageFilterIds.ToHashSet();
            if (allPotentialDuplicateImageFilterIdsHashSet.Any())
            {
                photoResponseHelper.UpdateFormResponsesToMatchImageDocs(allPotentialDuplicateImageFilterIdsHashSet);
            }
        }
    }
}
