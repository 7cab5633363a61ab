/*
 * Keeps the estimate's preliminary report in step with the images whose FilterID equals
 * PhotoAlbumModel.PreliminaryFilterID. It stores their count in the report's enclosures, finds the
 * PRELIMINARY_REPORT form or creates it, puts the images' file names into an annotated-image
 * question, and then saves the forms and the estimate.
 */
using CustomForms.Shared;
using Shared.Data;
using Shared.Forms;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Xm8Operations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Abstractions;
using System.Threading.Tasks;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
	public class PreliminaryReportPhotoHelper
	{
		private readonly EstData _estData;
		private readonly string _projectGuid;
		private readonly IEstimateSaver _estimateSaver;
		private readonly IFileSystem _fileSystem;
		private readonly string _attachmentsPath;

		public PreliminaryReportPhotoHelper(EstData estData, string projectGuid, IEstimateSaver estimateSaver, IFileSystem fileSystem, string attachmentPath)
		{
			_estData = estData;
			_projectGuid = projectGuid;
			_estimateSaver = estimateSaver;
			_fileSystem = fileSystem;
			_attachmentsPath = attachmentPath;
		}

		/// <summary>
		/// Being async void, it cannot be awaited, so callers return before the form lookup or
		/// creation and the saves finish.
		/// </summary>
		public async void UpdatePreliminaryFormAsync()
		{
			IList<IProjImageDoc> images = GetPreliminaryImages();
			var enclosures = ((ProjectDoc) _estData.EstimateDoc).ClaimInfo.PreliminaryRpt.Enclosures;

			// The method returns early only when both counts are zero; equal nonzero counts, such
			// as 3 and 3, still rewrite the answers.
			if (images.Count == enclosures.Photographs && enclosures.Photographs == 0)
			{
				// nothing changed, abort
				return;
			}

			enclosures.Photographs = images.Count;

			FormsListModel forms = new FormsListModel(_estData);
			IForm form = await GetPrelimiaryReportFormAsync(forms);

			IEnumerable<string> filenames = images.Select(image => new PhotoModel(_projectGuid, (ProjImageDoc) image, _fileSystem, _attachmentsPath, _estimateSaver)).Select(model => model.FileName);
			// This picks the first annotated-image question of the last group that has one, in the
			// last section that has one, and yields null if there is none.
			form.Sections.Select(pair => pair.Value)
				.Aggregate((IFormQuestion) null, (accum, section) => 
					section.QuestionGroups.Select(pair => pair.Value)
						.Aggregate<IFormQuestionGroup, IFormQuestion>(null, (a2, group) =>
							group.Questions.Select(pair => pair.Value).FirstOrDefault(q => q.Type == QuestionType.AnnotatedImage) ?? a2)	 ?? accum)
				.SetImageAnswers(filenames.ToList());

			forms.SaveForms();
			_estimateSaver?.SaveEstimate();
		}

		private IList<IProjImageDoc> GetPreliminaryImages()
		{
			return ((ProjectDoc) _estData.EstimateDoc).Images.Items.Where(imageDoc => imageDoc.FilterID == PhotoAlbumModel.PreliminaryFilterID).ToList();
		}

		private async Task<IForm> GetPrelimiaryReportFormAsync(FormsListModel formsListModel)
		{
			// The form is matched on DbCode, and a new one is created only when no match exists.
			IForm form = formsListModel.FormsInEstimate.FirstOrDefault(f => f.DbCode.Equals("PRELIMINARY_REPORT"));

			if (form == null)
			{
				form = await CreatePreliminaryReportFormAsync(formsListModel);
			}

			return form;
		}

		private async Task<IForm> CreatePreliminaryReportFormAsync(FormsListModel formsListModel)
		{
			IPreferences preferences = FactoryManager.PreferenceFactory.Create();

			AddFormsModel addFormsModel = new AddFormsModel(new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State), _estData, formsListModel.FormsData, preferences.Platform);

			// The form to add is picked by Name, and its Description becomes the new form's title.
			CustomFormSelectionItem selectionItem = addFormsModel.AvailableForms.FirstOrDefault(model => model.Name.Equals("PRELIMINARY_REPORT"));
			var form = await addFormsModel.AddFormToEstimateAsync(selectionItem);
			form.Title = selectionItem.Description;

			return form;
		}
	}
}
