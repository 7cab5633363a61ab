/*
 * Subclass of DataCleaner that calls the culture-only base constructor and then runs the file or
 * document preparation itself. The document constructor hands the progress init and step handlers
 * to the report's events.
 */
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report.Print
{
    public class DataCleanerProgressBar : DataCleaner
    {
        public DataCleanerProgressBar(ICurrentCultureInfo currentCultureInfo, string xmlFile, string cultureCode, OrientationData orientaion)
            : base(currentCultureInfo, cultureCode)
        {
            RunDataCleanerFromFile(xmlFile, orientaion);
        }

        public DataCleanerProgressBar(ICurrentCultureInfo currentCultureInfo, ReportDocExt repDocExt, PrintProgressInit initHandler, PrintProgressHandler stepHandler, string cultureCode, OrientationData orientaion)
            : base(currentCultureInfo, cultureCode)
        {
            RunDataCleanerFromDoc(repDocExt, orientaion, initHandler, stepHandler);
        }
    }
}
