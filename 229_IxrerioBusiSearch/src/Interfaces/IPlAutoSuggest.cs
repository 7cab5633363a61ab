/*
 * Asynchronous auto-suggest contract over an EDPL. Each of the three overloads takes a nullable
 * category and query and reports through a required callback. The third overload also takes a
 * result count and a list of categories to exclude.
 */
namespace Ixrerio.Busi.Search.Interfaces
{
    using System;
    using System.Collections.Generic;

    using Core.Sys;

    public interface IPlAutoSuggest
    {
        void PerformAutoSuggestAsync([CanBeNull] string Category, [CanBeNull] string query, [NotNull] PlAutoSuggestCompleted OnComplete);

        void PerformAutoSuggestAsync([CanBeNull] string Category, [CanBeNull] string query, [NotNull] Action<List<PlSuggestResult>> OnComplete);

        void PerformAutoSuggestAsync([CanBeNull] string Category, [CanBeNull] string query, int maxResults, [NotNull] List<string> categoriesToExclude, [NotNull] PlAutoSuggestExtendedCompleted OnComplete);

        [NotNull]
        EDPL.EDPL EDPL { get; }
    }
}
