/*
 * Describes one stored report: its names, extension and ID, a stamp, modified and packaged times,
 * and the report content as raw bytes.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IProjReportColDoc
    {
        string Name { get; set; }
        string Extension { get; set; }
        string ExtReportName { get; set; }
        int ReportID { get; set; }
        string Stamp { get; set; }
        DateTime DateTimeModified { get; set; }
        DateTime DateTimePackaged { get; set; }
        //RTF
        byte[] Report { get; set; }
    }
}
