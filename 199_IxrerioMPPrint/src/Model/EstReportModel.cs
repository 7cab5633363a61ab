using Core.Interface.ITables;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Report;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.DataParse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys.NoRes;
using Jalterel.Core.Report;
using ARes = Ixrerio.Data.Res.RS;
using Core.MP.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Print.Model
{
	/// <summary>
	/// Model for handling display and printing of estimate reports
	/// </summary>
	public class EstReportModel : PrintFormChildModel
	{
		/// <summary>
		/// Default report requested by the client
		/// </summary>
		private readonly string _defaultReportName;

		/// <summary>
		/// Gets the estimate data
		/// </summary>
		public EstData EstData { get; private set; }

		/// <summary>
		/// Gets the report's name
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the printing type
		/// </summary>
		public PrintControl PrintType { get; private set; }

		/// <summary>
		/// Gets the collection of applicable reports
		/// </summary>
		public ObservableCollection<KeyValuePair<ReportTemplateSelectionItem, string>> Reports { get; set; }

		/// <summary>
		/// Gets or sets the selected report
		/// </summary>
		public KeyValuePair<ReportTemplateSelectionItem, string> SelectedReport { get; set; }

		/// <summary>
		/// Gets the <see cref="Ixrerio.Interface.ITables.IXm8State"/>
		/// </summary>
		[NotNull]
		public IXm8State State => EstData.Xm8State;

		/// <summary>
		/// Gets or sets whether this model is waiting for data to be loaded
		/// </summary>
		public bool WaitingForData { get; set; }

		/// <summary>
		/// Creates a new instance of <see cref="EstReportModel"/>
		/// </summary>
		public EstReportModel([NotNull] EstData estData, bool isValReport, string defaultReportName) : base(estData)
		{
			EstData = estData;
			Name = isValReport ? ARes.PRINT_UI_FORM_VAL_RPTS : ARes.PRINT_UI_FORM_EST_RPTS;
			PrintType = isValReport ? PrintControl.ValReport : PrintControl.EstReport;
			//	Save this for later
			_defaultReportName = defaultReportName;
		}

		/// <summary>
		/// Applies the current filter settings stored in <see cref="ProjectDoc"/> to the <see cref="EstimateReportFilter"/>
		/// </summary>
		/// <param name="onComplete"></param>
		public void ApplyFilter(Action<EstimateReportFilter> onComplete)
		{
			// The false argument and the callback are passed straight to PrintLib; the filter
			// arrives asynchronously through onComplete.
			PrintLib.GetEstimateReportFilterAsync(EstData, false, onComplete);
		}

		/// <summary>
		/// Gets the default display item
		/// </summary>
		public KeyValuePair<ReportTemplateSelectionItem, string> GetDefaultItem()
		{
			//	Favor empty 'no reports available' item instead of crashing
			if (Reports.Count == 0)
			{
				// A default key/value pair stands in for no report, and callers compare against
				// it.
				return new KeyValuePair<ReportTemplateSelectionItem, string>();
			}
			//	First check for client request
			if (_defaultReportName.Length > 0)
			{
				var item = GetItemFromName(_defaultReportName);
				// FirstOrDefault returns a default pair on no match, so equality with a new
				// default pair means not found.
				if (!item.Equals(new KeyValuePair<ReportTemplateSelectionItem, string>()))
				{
					return item;
				}
			}

			//	Check for project doc request
			if (EstData.EstimateDoc.Setting.PrintOpts.ReportName.Length > 0)
			{
				var item = GetItemFromName(EstData.EstimateDoc.Setting.PrintOpts.ReportName);
				if (!item.Equals(new KeyValuePair<ReportTemplateSelectionItem, string>()))
				{
					return item;
				}
			}

			//	Just default to first, whatever that is
			return Reports[0];
		}

		private KeyValuePair<ReportTemplateSelectionItem, string> GetItemFromName(string name)
		{
			return Reports.FirstOrDefault(report => report.Key.Name == name);
		}
		/// <summary>
		/// Loads a <see cref="ReportDoc"/> from the database
		/// </summary>
		/// <param name="reportName"></param>
		/// <param name="onComplete"></param>
		public void LoadReportDoc(string reportName, Action<Core.Data.ReportDoc> onComplete)
		{
			EstData.Xm8State.CoreTables.ReportTemplate.GetReportDocAsync(reportName, onComplete);
		}
	}
}
