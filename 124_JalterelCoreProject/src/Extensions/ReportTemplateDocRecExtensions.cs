/*
 * Turns an XML string into a report document, choosing the parser by the template record's
 * ReportGeneration type. SectionTokenDataPath parses as ReportDoc2 and PDFMapping as
 * PDFMapReportDoc. Null or empty input, an Unknown type and any unlisted type all give null.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Project.Extensions
{
    public static class ReportTemplateDocRecExtensions
    {
        public static IReportDoc GetDocFromXmlString(this IReportTemplateDocRec reportTemplateDocRec, string input)
        {
            if(string.IsNullOrEmpty(input))
            {
                return null;
            }

            // The input check runs first, so empty input returns null whatever the generation type
            // is.
            switch(reportTemplateDocRec.ReportGeneration)
            {
                case ReportGenerationTypeEnum.Unknown:
                    return null;

                case ReportGenerationTypeEnum.SectionTokenDataPath:
                    return ReportDoc2.FromXmlString(input);

                case ReportGenerationTypeEnum.PDFMapping:
                    return PDFMapReportDoc.FromXmlString(input);
                default:
                    return null;
            }
        }
    }
}
