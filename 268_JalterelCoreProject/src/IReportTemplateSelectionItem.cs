namespace Jalterel.Core.Project
{
    public interface IReportTemplateSelectionItem
    {
        // Gets the report generation type.
        ReportGenerationTypeEnum ReportGeneration { get; }
    }
}
