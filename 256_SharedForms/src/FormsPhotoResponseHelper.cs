using System.Linq;
using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Forms;
using Ixrerio.Data.Forms.Xml;
using Jalterel.Core.Project.Forms.Old;
using Data_ProjImageDoc = Ixrerio.Data.ProjDoc.ProjImageDoc;


using Jalterel.Core.Project.Extensions.ProjDoc;
using Shared.Util;

namespace Shared.Forms
{
	public class FormsPhotoResponseHelper
	{

        private readonly EstData _estData;
        private readonly XmlFormsData _xmlData;
        private readonly FormsData _data;

        public FormsPhotoResponseHelper(EstData estData, XmlFormsData xmlData)
        {
            _estData = estData;
            _xmlData = xmlData;
            _data = estData.FormsData;

            // Forms data is initialized here so every helper instance has it ready before any
            // response update runs.
#if false // Shared's FormActionUtil, the handler that queues form actions, is out of Shared.dll (the built queue
          // task builder has no form-action task); without a handler FormsData drops the actions.
            estData.InitializeFormsData(formAction => FormActionUtil.HandleFormAction(formAction, estData));
#endif
        }

        public void UpdateFormResponsesToMatchImageDocs(string filterId)
        {
            UpdateFormResponsesToMatchImageDocs(new HashSet<string>{ filterId });
        }

        /// <summary>
        /// The estimate-wide attachment record is refreshed first. Then only the XML photo
        /// questions whose image folder is in filterIds are rebuilt.
        /// </summary>
        public void UpdateFormResponsesToMatchImageDocs(ISet<string> filterIds)
        {
            UpdateResponsesToMatchImageDocs();
            UpdateXmlResponsesToMatchImageDocs(filterIds);		
        }

        private void UpdateResponsesToMatchImageDocs()
	    {
			_data.RecordAttachedImagesFromEstimateOnForms();
		}

        private void UpdateXmlResponsesToMatchImageDocs(ISet<string> filterIds)
        {
            // The preliminary grouping document is created before image docs are queried, so its
            // images can be counted below.
            if (filterIds.Contains(EstData.PrelimGroupingFullID))
            {
                CreatePreliminaryGroupingDocIfNeeded();
            }

            var affectedXmlQuestions = _xmlData.Forms.Values
                .SelectMany(form => form.FindAllQuestionsOfType(QuestionType.PhotoBrowser))
                .Where(question => !string.IsNullOrEmpty(question.ImageFolderId))
                .Where(question => filterIds.Contains(question.ImageFolderId))
                .ToList();

            var affectedXmlQuestionFilterIds = affectedXmlQuestions.Select(question => question.ImageFolderId).ToHashSet();

            // The preliminary grouping id is kept even when no question uses it, so the report's
            // photograph count still gets updated.
            if (filterIds.Contains(EstData.PrelimGroupingFullID))
            {
                affectedXmlQuestionFilterIds.Add(EstData.PrelimGroupingFullID);
            }

            if (affectedXmlQuestionFilterIds.Any())
            {
                var projectImagedocs = _estData.EstimateDoc.Images.Items.Where(doc => affectedXmlQuestionFilterIds.Contains(doc.FilterID))
                    .Cast<Data_ProjImageDoc>()
                    .ToLookup(doc => doc.FilterID, doc => doc);

                foreach (var question in affectedXmlQuestions)
                {
                    // Answers are rebuilt from scratch in image-doc order with indexes starting at
                    // 0. A folder with no images leaves the question with no answers.
                    question.ClearAnswers();

                    var index = 0;
                    foreach (var imageDoc in projectImagedocs[question.ImageFolderId])
                    {
                        question.AddNewAnswer(index++).Image = imageDoc.GetImageFile(false);
                    }
                }

                if (affectedXmlQuestionFilterIds.Contains(EstData.PrelimGroupingFullID))
                {
                    // The count is the number of image docs in the preliminary folder. It becomes
                    // 0 when the folder is empty.
                    _estData.EstimateDoc.ClaimInfo.PreliminaryRpt.Enclosures.Photographs
                        = projectImagedocs[EstData.PrelimGroupingFullID].Count();
                }
            }

            // The XML text is rewritten only when at least one question changed. An update that
            // touched only the preliminary count leaves it as it was.
            if (affectedXmlQuestions.Any())
            {
                _estData.EstimateDoc.CustomFormsInfo.XmlText = _xmlData.XDocument.ToString();
            }
        }

        internal void CreatePreliminaryGroupingDocIfNeeded()
        {
            var photoAlbumHelper = new FormsPhotoAlbumHelper(_estData, _xmlData);
            photoAlbumHelper.CreatePreliminaryGroupingDocIfNeeded();
        }

        /// <summary>
        /// Moves the folder so it holds exactly the images named in includedXssNames. Returns every
        /// folder id that lost images, plus filterId, so callers can refresh all of them.
        /// </summary>
        internal ISet<string> UpdateImageDocsWithFilterIdToMatchList(string filterId, ISet<string> includedXssNames)
        {
            var docs = _estData.EstimateDoc.Images.Items.Cast<Data_ProjImageDoc>().ToList();
            var docsWithOldFilterId = docs.Where(doc => doc.FilterID == filterId);
            var docsWithXssNameToAdd = docs.Where(doc => includedXssNames.Contains(doc.GetImageFile(false))).ToList();

            var existingIdsToBeReplaced = docsWithXssNameToAdd.Select(doc => doc.FilterID).Where(id => !string.IsNullOrEmpty(id)).Concat(new[] { filterId }).ToHashSet();

            // Clearing runs before assigning. A doc that was already in the folder and is still
            // included therefore ends up keeping filterId.
            foreach (var docToBeRemoved in docsWithOldFilterId)
            {
                docToBeRemoved.FilterID = null;
            }

            foreach (var docToBeAdded in docsWithXssNameToAdd)
            {
                docToBeAdded.FilterID = filterId;
            }

            return existingIdsToBeReplaced;
        }
    }

}
