/*
 * Lists the outcomes an export can report: success, an invalid path, or failed XML generation.
 */
namespace Ixrerio.Rpt.DataReports
{
    public enum PSAExportResult
    {
        Success = 0x0,
        InvalidPath = 0x1,
        XMLGenerationFailed = 0x2,
    }
}
