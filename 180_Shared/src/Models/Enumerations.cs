/*
 * Plain enums for project-list sorting, supplement item controls, login controller steps and paged
 * query setup.
 */
namespace Shared.Models
{
    public enum SortView
    {
        Name,
        ClaimNumber
    }

    public enum SortDirection
    {
        Ascending,
        Descending
    }

    public enum SupplementItemModelType
    {
        Check,
        ToggleSwitch,
        Unknown
    }

    // For the login controller
    public enum LoginContext
    {
        Region,
        Splash,
        LoginHelp,
        Login,
        Profiles,
        ResetPassword,
        Instances,
        Finish,
        Error,
        ExitApp,
    }

    /// <summary>
    /// Chooses how paging parameters are prepared: restart at the first page, advance one page, or
    /// reload all pages.
    /// </summary>
    public enum PagedQueryParamsSetup
    {
        ResetToFirstPage,
        GetNextPage,
        RefreshAllPages
    }
}
