/*
 * Loads an estimate's custom forms into FormsData from the estimate document's stored forms XML,
 * its DOM and its state, passing in a callback that translates text for display. Removals change
 * only the in-memory FormsData; SaveForms writes its XDocument back as XML text into the estimate
 * document.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project;
using Jalterel.Core.Project.CustomForms;
using Ixrerio.Data.CustomForms;

namespace CustomForms.Shared
{
	public class FormsListModel
	{
		public const string PreliminaryReportDBCode = "PRELIMINARY_REPORT";
		private readonly Ixrerio.Busi.EstimateData.EstData _estimate;
		public FormsData FormsData { get; private set; }
		/// <summary>
		/// Builds a new list on every access, so changes to that list do not affect FormsData.
		/// </summary>
		public List<IForm> FormsInEstimate => FormsData.Forms.Values.ToList<IForm>();

		public FormsListModel(Ixrerio.Busi.EstimateData.EstData estimate)
		{
			_estimate = estimate;
			// _estimate is already assigned here, so the TranslationHelper callback can use it
			// even if FormsData calls it during construction.
			FormsData = new FormsData(estimate.EstimateDoc.CustomFormsInfo.XmlText, estimate.EstimateDoc.GetDOM(), estimate.Xm8State, TranslationHelper);
		}

		public void DeleteForm(IForm form)
		{
			FormsData.RemoveForm(form.Id);
		}

		public void SaveForms()
		{
			_estimate.EstimateDoc.CustomFormsInfo.XmlText = FormsData.XDocument.ToString();
		}

		/// <summary>
		/// Only coverage text is converted through the estimate's translator; every other kind is
		/// returned unchanged.
		/// </summary>
		private string TranslationHelper(TranslateEnum type, string text)
		{
			switch (type)
			{
				case TranslateEnum.Coverage:
					return _estimate.Translator.CoverageDescToDisplay(text);
				default:
					return text;
			}
		}
	}
}
