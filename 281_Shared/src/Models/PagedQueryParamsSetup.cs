/*
 * How paging is prepared for a query; the default value is ResetToFirstPage.
 */
namespace Shared.Models
{
    public enum PagedQueryParamsSetup
    {
        ResetToFirstPage,
        GetNextPage,
        RefreshAllPages
    }
}
