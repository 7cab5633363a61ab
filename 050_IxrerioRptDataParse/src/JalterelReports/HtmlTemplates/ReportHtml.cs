/*
 * Holds the HTML for one report page: main and header markup, with nulls turned into empty
 * strings, plus an optional folder where its resources live.
 */
using Core.Sys.Functional;

namespace Ixrerio.Rpt.DataParse.JalterelReports.HtmlTemplates
{
    public class ReportHtml
    {
        public string MainContent { get; }
        public string HeaderContent { get; }
        public Option<string> ResourcesRoot { get; }

        public ReportHtml(string mainContent, string headerContent, Option<string> resourcesRoot)
        {
            MainContent = mainContent ?? "";
            HeaderContent = headerContent ?? "";
            ResourcesRoot = resourcesRoot;
        }
    }
}
