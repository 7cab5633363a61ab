/*
 * Pairs a template name with a template id.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.HtmlTemplates
{
	public class TemplateIdentifiers
	{
		public string TemplateName { get; set; }
		public string TemplateId { get; set; }
	}
}
