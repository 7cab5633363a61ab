/*
 * Internal contract that takes a non-null result item and reports a list of items, together with
 * an item, through a callback.
 */
namespace Ixrerio.Busi.Search.Interfaces
{
    using System;
    using System.Collections.Generic;

    using Core.Data;
    using Core.Sys;

    internal interface IMilDrillDown
    {
        void GetReplacementItems([NotNull] SearchResultItem originalItem, Action<List<SearchResultItem>, SearchResultItem> success);
    }
}
