/*
 * Carries the options for PDF-mapping report generation over PDFMappingTemplate items; it adds no
 * state of its own, passes its three constructors' arguments to the base options, and reports the
 * PDFMapping generation type.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Report.PDFMapping;
using Jalterel.Core.Report.Ixrerio.Rpt.DataParse;

namespace Jalterel.Core.Report {
	public class PrintLibOptionsPDFMappingTemplate : PrintLibOptionsBase<PDFMappingTemplate> {
		public PrintLibOptionsPDFMappingTemplate(string currentUICulture) : base(currentUICulture) { }
		public PrintLibOptionsPDFMappingTemplate(IGeneralDataProvider provider, string currentUICulture) : base(provider, currentUICulture) { }
		public PrintLibOptionsPDFMappingTemplate(IEnumerable<PDFMappingTemplate> resultTemplates, IGeneralDataProvider provider, string currentUICulture) : base(resultTemplates, provider, currentUICulture) { }

		public override ReportGenerationTypeEnum Type { get { return ReportGenerationTypeEnum.PDFMapping; } }
	}
}
