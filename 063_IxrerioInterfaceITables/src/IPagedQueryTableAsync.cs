// Written from its caller: the tree holds no declaration of it. IPriceList2 (the only part naming it, unqualified,
// in this namespace) derives from it beside IBasicTableAsync; no caller names a member of its own.
namespace Ixrerio.Interface.ITables
{
    /// <summary>A table whose selection items, chosen by a filter, are also read a page at a time.</summary>
    public interface IPagedQueryTableAsync<Filter, SelectionItem, QueryParams>
    {
    }
}
