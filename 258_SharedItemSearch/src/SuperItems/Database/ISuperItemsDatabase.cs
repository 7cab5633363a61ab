/*
 * Storage-level contract for super items over SQLite: creating and dropping tables, inserting
 * single or batched items, and selecting by price-list item id or by filters.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems.Database
{
    public interface ISuperItemsDatabase : IDisposable
    {
        string ConnectionString { get; }

        //create
        void CreateTables(SqliteConnection connection);

        //drop
        void DeleteTables(SqliteConnection connection);

        //add
        void Insert(SqliteConnection connection, SuperItem item);
        void Insert(SqliteConnection connection, ICollection<SuperItem> items);

        //select
        SuperItem Select(SqliteConnection connection, string byPriceListItemId, string cultureCodeFilter);
        List<SuperItem> SelectSuperItemSelectionItems(SqliteConnection connection, string cultureCodeFilter, List<string> priceListItemIdsFilter, string searchTermFilter, bool orderByRank = false);
    }
}
