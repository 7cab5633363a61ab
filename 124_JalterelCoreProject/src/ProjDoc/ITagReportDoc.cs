/*
 * Settings for a tag report: client name, file number, report date, number range, start row and
 * column, top margin and a document exists flag.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface ITagReportDoc
    {
        string ClientName { get; set; }
        string FileNumber { get; set; }
        DateTime ReportDate { get; set; }
        /// <summary>
        /// StartNumber and EndNumber are independent ints; the type does not require EndNumber to
        /// be at least StartNumber.
        /// </summary>
        int StartNumber { get; set; }
        int StartColumn { get; set; }
        int EndNumber { get; set; }
        int StartRow { get; set; }
        double TopMargin { get; set; }
        bool DocExists { get; set; }
    }
}
