/*
 * Disposable contract for starting searches, with an option to move them to the front. It also
 * checks or cancels searches by project code and checks or clears a query cache.
 */
namespace Ixrerio.Busi.Search.Interfaces
{
    using System;

    using Core.Sys;

    public interface ISearchProvider : IDisposable
    {
        void NewSearch([NotNull] SearchQuery searchData, bool moveToFront = false);

        bool HasSearchRequests([CanBeNull] string projCode);

        void CancelSearchesByProjCode([CanBeNull] string projCode);

        bool CheckCache([CanBeNull] string query);

        void ClearCache();

        void Cleanup();
    }
}
