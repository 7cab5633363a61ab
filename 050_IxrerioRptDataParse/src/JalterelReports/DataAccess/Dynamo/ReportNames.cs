/*
 * Per-language display names; GetReportName reads only enUS and frCA.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo
{
	public class ReportNames
	{
		public  string enUS { get; set; }
		public string esMX { get; set; }
		public string frCA { get; set; }
	}
}
