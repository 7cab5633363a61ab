/*
 * Templates repository that stores nothing: any lookup yields an empty array, so JintHtmlService
 * falls back to TemplateNotFound, and AddTemplates ignores its input.
 */
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;

namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess
{
	public class FailedTemplatesRepo : IHandlebarsCompiledTemplatesRepo
	{
		public PrecompiledHandlebarsTemplate[] GetCompiledTemplates(string[] compiledTemplateIds)
		{
			return new PrecompiledHandlebarsTemplate[0];
		}
		public void AddTemplates(PrecompiledHandlebarsTemplate[] reportTemplates)
		{
		}
	}
}
