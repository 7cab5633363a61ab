/*
 * Carries an exception, which may be null, together with the search query it relates to.
 */
using System;
using Core.Sys;

namespace Ixrerio.Busi.Search.SearchCore
{
    public class CommunicationErrorEventArgs
    {
        [CanBeNull]
        public Exception Ex { get; private set; }

        [NotNull]
        public SearchQuery Query { get; private set; }

        public CommunicationErrorEventArgs([CanBeNull]Exception exception, [NotNull]SearchQuery searchQuery)
        {
            Ex = exception;
            Query = searchQuery;
        }
    }
}
