/*
 * Carries the template identifiers that describe one report section.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports {
  using HtmlTemplates;

  public class ReportSectionDescription {
    public TemplateIdentifiers TemplateIdentifiers { get; set; }
  }
}
