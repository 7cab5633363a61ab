/*
 * Names one or more reports by code for a single project, along with the profile and report
 * culture.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class PrintReportRequest
    {
        public List<string> ReportCodes { get; set; }
        public string ProjectCode { get; set; }
        public string ReportCultureCode { get; set; }
        public string ProfileCode { get; set; }
    }
}
