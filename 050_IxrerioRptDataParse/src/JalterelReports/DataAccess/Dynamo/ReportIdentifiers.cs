/*
 * Links a report name to the id of its compiled template.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo
{
	public class ReportIdentifiers
	{
		public string reportName { get; set; }
		public string compiledTemplateId { get; set; }
	}
}
