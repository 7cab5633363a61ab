/*
 * Declares the SQLite layer under super item storage: each call takes a SqliteConnection from the
 * caller, and ConnectionString is exposed for opening one. Tables are created and deleted
 * explicitly, inserts take one item or a collection, and selects return an item, ids in either
 * direction, name-search results or translated names.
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

        void CreateTables(SqliteConnection connection);
		void DeleteTables(SqliteConnection connection);

		void Insert(SqliteConnection connection, SuperItem item);
		void Insert(SqliteConnection connection, ICollection<SuperItem> items);

        SuperItem Select(SqliteConnection connection, string byPriceListItemId, string cultureCodeFilter);   
        string SelectId(SqliteConnection connection, string byPriceListItemId);
        string SelectPriceListItemId(SqliteConnection connection, string bySuperItemId);
        IList<SuperItem> SelectSuperItemsWithNameContaining(SqliteConnection connection, string searchTerm, string cultureCodeFilter = "%");
        LanguageSpecificValues SelectTranslatedNames(SqliteConnection connection, string bySuperItemId, string cultureCodeFilter = "%");
    }
}
