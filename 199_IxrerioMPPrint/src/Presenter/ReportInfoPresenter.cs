/*
 * Shows a report's notes as the detailed description on the estimate's info tab. When a new report
 * arrives, ReportChanged stores it on the model, and Refresh reads that report's notes. Refresh
 * renders the notes for the estimate translator's culture and pushes the text through the
 * DetailedDescription setter, which raises the change for the view. With no report, or a report
 * without notes, the description becomes an empty string.
 */
namespace Ixrerio.MP.Print.Presenter
{
	#region

	using System.Linq.Expressions;
	using System.Windows;
	using Core.Interface.ITables;
	using Core.MP.ViewModel;
	using Core.Sys.Windows;
	using Jalterel.Core.Project.Extensions.ProjDoc;
	using Jalterel.Core.Project.Report;
	using Jalterel.Core.Report;
	using ReportDocExt = Core.Rpt.Data.ReportDocExt;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Data.Res;
	using Ixrerio.MP.Print.Model;

	#endregion

	public class ReportInfoPresenter : EstimateTabPresenter<ReportInfoModel>
	{
		public override object Header
		{
			get { return RS.PRINT_UI_REPORT_INFO_NAVIGATION_MENU_BAR_CONTENT; }
		}

		public override EstimateReportTab Tab
		{
			get { return EstimateReportTab.Info; }
		}

		public string DetailedDescription
		{
			get { return _model.DetailedDescription; }
			set
			{
				_model.DetailedDescription = value;
				OnChange(() => DetailedDescription);
			}
		}

		public ReportInfoPresenter(ReportInfoModel model)
			: base(model)
		{}

		public override void Initialized()
		{}

		public override void ReportChanged(ReportDocExt newReport)
		{
			_model.ReportDocExt = newReport;
			// Refresh must run after the assignment, since it reads the report back from the
			// model.
			Refresh();
		}

		public override void Refresh()
		{
			var description = string.Empty;

			var report = _model.ReportDocExt;
			if (report != null)
			{
				Core.Sys.MultiLangString notes = report.Doc.GetNotes();
				description = notes != null
					? Core.Rpt.Data.Report.GetDisplayString(notes, _model.EstData.Translator.Culture)
					: string.Empty;
			}

			// The value goes through the property rather than the model, so the change
			// notification fires and the view shows the new text.
			DetailedDescription = description;
		}

		public override void SaveSettings()
		{}
	}
}
