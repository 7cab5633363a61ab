/*
 * Describes a report template by name, type, description and permanence; its generation type can
 * only be read.
 */
using System;
using Sketch.CoreEnumerations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Project
{
    public interface IReportTemplateSelectionItem
    {
        String Name { get; set; }
        TemplateTypeEnum Type { get; set; }
        ReportGenerationTypeEnum ReportGeneration { get; }
        string Desc { get; set; }
        bool Permanent { get; set; }
    }
}
