/*
 * Builds Report objects from precompiled Handlebars templates. GetReportsFromSQLite resolves the
 * report-collection and compiled-template repositories from the IoC container, and then hands both
 * to GetReportsFromRepo. That method reads the template ids listed for the profile code, fetches
 * the compiled templates for those ids and maps each one through the caller's factory. Because
 * GetReportsFromRepo takes the repository and the id source as arguments, it can run without the
 * container.
 */
using System.Linq;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;
using Ixrerio.UI.EW.JalterelReports.ViewModels;
using Shared.IoC;
using System;

namespace Ixrerio.UI.EW.JalterelReports.DataAccess
{
    public class GetsReports
    {
        public static Report[] GetReportsFromSQLite(Func<PrecompiledHandlebarsTemplate, Report> makeReport, string profileCode)
        {
	        var o = IoCContainer.Instance;
            var reportCollectionRepo = o.Resolve<IReportsCollectionsRepo>();
            var compiledTemplatesRepo = o.Resolve<IHandlebarsCompiledTemplatesRepo>();

            // The lambda delays the collection lookup until GetReportsFromRepo calls it, before
            // any templates are fetched.
            return GetReportsFromRepo(compiledTemplatesRepo,
                                    () => GetReportIds(reportCollectionRepo, profileCode),
                                    makeReport);
        }

        public static Report[] GetReportsFromRepo(IHandlebarsCompiledTemplatesRepo templateRepo,
                                                    Func<string[]> getReportTemplateIds,
                                                    Func<PrecompiledHandlebarsTemplate, Report> makeReport)
        {
            var templateIds = getReportTemplateIds();
            var globalTemplates = templateRepo.GetCompiledTemplates(templateIds);
            return globalTemplates.Select(makeReport).ToArray();
        }

        private static string[] GetReportIds(IReportsCollectionsRepo reportCollectionRepo, string profileCode)
        {
            var getReportsChoicesResult = reportCollectionRepo.GetReportsCollection(profileCode);
            // A failed collection lookup gives an empty id list instead of throwing.
            if (getReportsChoicesResult.IsFailure)
            {
                return new string[0];
            }
            return getReportsChoicesResult.Value.GetTemplateIds();
        }
    }
}
