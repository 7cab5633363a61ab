/*
 * Report totals details, exposing only a get-only categories sub-document.
 */
namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    public interface IRTDetailsDoc
    {
        IRTCategoriesDoc Categories { get; }
    }
}
