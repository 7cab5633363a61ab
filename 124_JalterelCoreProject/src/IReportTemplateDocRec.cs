/*
 * A report template selection item that also carries its report document.
 */
using Sketch.CoreEnumerations;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Project
{
    public interface IReportTemplateDocRec : IReportTemplateSelectionItem
    {
        IReportDoc Doc { get; }
    }
}
