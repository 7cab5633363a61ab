/*
 * Carries PDF rendering settings: a page size that defaults to A4 and a wait time of 5000
 * milliseconds; PageSize offers two fixed named instances.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.Pdf
{
    public class PdfOptions
    {
        public PageSize PageSize { get; set; } = PageSize.A4;
        public int MillisecondsToTimeout { get; set; } = 5000;
    }

    public class PageSize
    {
        public static PageSize A4 { get; } = new PageSize("A4");
        public static PageSize Letter { get; } = new PageSize("Letter");

        private PageSize(string name)
        {
            PageSizeName = name;
        }

        public string PageSizeName { get; }
    }
}
