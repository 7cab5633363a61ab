/*
 * Internal contract taking a non-null item, an optional success callback that receives a list and
 * an item, and an optional error delegate.
 */
namespace Ixrerio.Busi.Search.Interfaces
{
    using System;
    using System.Collections.Generic;

    using Core.Data;
    using Core.Sys;

    internal interface INexTagDrillDown
    {
        void GetDrillDownItems([NotNull] SearchResultItem item, [CanBeNull] Action<List<SearchResultItem>, SearchResultItem> success, [CanBeNull] NexTag.DrillDownErrorDelegate error);
    }
}
