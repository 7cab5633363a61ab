/*
 * Wraps one open SQLite connection and forwards each table and query call to the
 * ISuperItemsDatabase resolved from the IoC container, passing that connection every time.
 * Construction resolves the database, reads its connection string and opens the connection with an
 * Update handler attached. Instances come only from CreateConnection and should be disposed, which
 * closes the connection, detaches the handler and disposes it. While the connection is open, every
 * row insert, update or delete on it is written to the console.
 */
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;
using Shared.IoC;
using Shared.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems.Database
{
    public class SuperItemsDBConnection : IDisposable
    {
        /// <summary>
        /// Resolved once per instance; it supplies both the connection string and all SQL, so this
        /// class holds no query logic of its own.
        /// </summary>
        private ISuperItemsDatabase _database;
        private SqliteConnection _connection;

        /// <summary>
        /// Resolution must come first because Open needs the resolved database's connection string.
        /// </summary>
        private SuperItemsDBConnection()
        {
            _database = IoCContainer.Instance.Resolve<ISuperItemsDatabase>();
            Open(_database.ConnectionString);
        }

        public static SuperItemsDBConnection CreateConnection()
        {
            return new SuperItemsDBConnection();
        }

        /// <summary>
        /// Close runs before disposal so the Update handler is removed from the same connection it
        /// was attached to.
        /// </summary>
        public void Dispose()
        {
            Close();
            _connection.Dispose();
        }

        public void CreateTables()
        {
            _database.CreateTables(_connection);
        }

        public void DeleteTables()
        {
            _database.DeleteTables(_connection);
        }

        public void Insert(SuperItem item)
        {
            _database.Insert(_connection, item);
        }

        public void Insert(ICollection<SuperItem> items)
        {
            _database.Insert(_connection, items);
        }

        public SuperItem Select(string byPriceListItemId, string cultureCodeFilter)
        {
            return _database.Select(_connection, byPriceListItemId, cultureCodeFilter);
        }

        public string SelectId(string byPriceListItemId)
        {
            return _database.SelectId(_connection, byPriceListItemId);
        }

        public string SelectPriceListItemId(string superItemId)
        {
            return _database.SelectPriceListItemId(_connection, superItemId);
        }

        public IList<SuperItem> SelectSuperItemsWithNameContaining(string searchTerm, string cultureCodeFilter)
        {
            return _database.SelectSuperItemsWithNameContaining(_connection, searchTerm, cultureCodeFilter);
        }

        /// <summary>
        /// The default "%" is a LIKE pattern matching every culture code, so all translations come
        /// back.
        /// </summary>
        public LanguageSpecificValues SelectTranslatedNames(string bySuperItemId, string cultureCodeFilter = "%")
        {
            return _database.SelectTranslatedNames(_connection, bySuperItemId, cultureCodeFilter);
        }

        private void Open(string connectionString)
        {
            _connection = new SqliteConnection(connectionString);
            _connection.Update += ConnectionUpdated;

            if (_connection.State == ConnectionState.Closed)
            {
                _connection.Open();
            }
        }

        private void Close()
        {
            if (_connection.State == ConnectionState.Open)
            {
                _connection.Close();
            }

            _connection.Update -= ConnectionUpdated;
        }

        /// <summary>
        /// Raised by SQLite for each changed row; the logged line carries the change kind,
        /// database, table and row id.
        /// </summary>
        private void ConnectionUpdated(object sender, UpdateEventArgs e)
        {
            Console.WriteLine($"{nameof(SuperItemsDBConnection)} - Update/Delete/Insert - Event: {e.Event}, Database: {e.Database}, Table: {e.Table}, Row: {e.RowId}");
        }
    }
}
