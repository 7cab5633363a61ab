/*
 * Carries one read-write report date for a tag report document.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface ITagReportDoc
    {
        DateTime ReportDate { get; set; }
    }
}
