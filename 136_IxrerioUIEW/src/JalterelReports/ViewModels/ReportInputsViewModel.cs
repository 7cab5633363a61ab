/*
 * Report pairs a display name, chosen for a language code from the template metadata, with a
 * template id and turns them into a PdfRequest with default PdfOptions. ReportInputsViewModel
 * holds the report list and the current selection, and raises PropertyChanged when the selection
 * changes, which the reports context uses to trigger a new render.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;
using Ixrerio.Rpt.DataParse.JalterelReports.Pdf;

namespace Ixrerio.UI.EW.JalterelReports.ViewModels
{
	public class Report
	{
		public string ReportName { get; }
		string TemplateId { get; }

		public Report(string languageCode, PrecompiledHandlebarsTemplate handlebarsTemplate)
		{
			this.ReportName = handlebarsTemplate.reportMetaData.GetReportName(languageCode);
			this.TemplateId = handlebarsTemplate.templateId;
		}

		public PdfRequest ToPdfRequest()
		{
			return new PdfRequest(new PdfOptions(), ReportName, TemplateId);
		}
	}

	/// <summary>
	/// this is a custom mvvm view model object which assists in the binding between the report inputs and the
	/// ReportContainer view
	/// </summary>
	public class ReportInputsViewModel : INotifyPropertyChanged
	{
		public IEnumerable<Report> Reports { get; }


		private Report _selectedReport;

		public Report SelectedReport 
		{
			get => _selectedReport;
			set
			{
				// Reference comparison: re-selecting the current report raises no event and so
				// causes no re-render.
				if (value == _selectedReport)
					return;
				_selectedReport = value;
				RaisePropertyChanged();
			}
		}
		
		public PdfRequest ToPdfRequest()
		{
			// Delegates to the selected report, which is null when the list was empty.
			return this._selectedReport.ToPdfRequest();
		}

		public ReportInputsViewModel(Report[] reports, Core.Interface.ITables.LanguageRecord[] languages)
		{
			this.Reports = reports;
			// The first report is selected by default; an empty array leaves the selection null.
			this._selectedReport = reports.FirstOrDefault();
		}

		void RaisePropertyChanged()
		{
			// A null property name tells bindings that every property may have changed.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
