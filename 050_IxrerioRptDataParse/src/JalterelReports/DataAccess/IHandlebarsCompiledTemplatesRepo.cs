/*
 * Contract for loading precompiled templates by a set of ids and saving a batch of templates.
 */
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;

namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess
{
	public interface IHandlebarsCompiledTemplatesRepo
	{
		PrecompiledHandlebarsTemplate[] GetCompiledTemplates(string[] compiledTemplateIds);
		void AddTemplates(PrecompiledHandlebarsTemplate[] reportTemplates);
	}
}
