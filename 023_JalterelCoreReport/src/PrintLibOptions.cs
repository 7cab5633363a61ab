/*
 * Carries the options for section/token/data-path report generation: the base options plus
 * letterhead, margins and two PDF flags, and two lists, top-section info and completed reports,
 * for callers to fill during generation. Both constructors run Init, so margins start at zero on
 * every side and letterhead at Plain.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Report.Print;
using Jalterel.Core.Report.Ixrerio.Rpt.DataParse;
using iTextSharp.text;

namespace Jalterel.Core.Report {
	public class PrintLibOptions : PrintLibOptionsBase<ParseTemplate> {
		public LetterHeadEnum LetterHead { get; set; }
		public InchMargins Margins { get; set; }
		public bool PLType { get; set; }
		public bool StripEmbeddedPdfs { get; set; }

		/// <summary>
		/// Public fields that TopList and CompleteReports also return; both start empty.
		/// </summary>
		public List<TopSectionInfo> _topList = new List<TopSectionInfo>(1);
		public List<Report> _completeReports = new List<Report>();

		public PrintLibOptions(string currentUICulture) : base(currentUICulture) { Init(); }

		void Init() {
			Margins = new InchMargins(0, 0, 0, 0);
			LetterHead = LetterHeadEnum.Plain;
		}

		public PrintLibOptions(IEnumerable<ParseTemplate> resultTemplates, IGeneralDataProvider provider, string currentUICulture) : base(resultTemplates, provider, currentUICulture) { Init(); }

		public List<Report> CompleteReports { get { return _completeReports; } }

		public List<TopSectionInfo> TopList { get { return _topList; } }

		public override ReportGenerationTypeEnum Type { get { return ReportGenerationTypeEnum.SectionTokenDataPath; } }
	}
}
