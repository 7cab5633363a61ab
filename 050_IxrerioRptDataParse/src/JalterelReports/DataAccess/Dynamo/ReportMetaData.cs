/*
 * Holds a report's localized names and its option list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo
{
	public class ReportMetaData
	{
		public ReportNames reportName { get; set; }
		public List<string> reportOptions { get; set; }

		/// <summary>
		/// Hyphens are removed before matching, so "fr-CA" selects frCA. Any other code falls back
		/// to enUS, including "es-MX" and lowercase "fr-ca".
		/// </summary>
		public string GetReportName(string languageCode)
		{
			var simpleLanguageCode = languageCode.Replace("-", "");
			if (simpleLanguageCode == "frCA")
			{
				return reportName.frCA;
			}

			return reportName.enUS;
		}

		public static ReportMetaData ForNotFound { get; } = new ReportMetaData()
		{
			reportName = new ReportNames()
			{
				enUS = "template not found"
			},
			reportOptions = new List<string>()
		};
	}
}
