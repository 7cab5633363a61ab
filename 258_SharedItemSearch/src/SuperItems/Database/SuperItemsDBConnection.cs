/*
 * Holds one open SQLite connection and passes it as the first argument of every call on a database
 * object resolved from the IoC container. CreateConnection builds the wrapper and opens the
 * connection from that object's connection string. Dispose closes the connection, detaches the
 * update logger and disposes it, so the wrapper belongs in a using block and its methods need to
 * run before Dispose.
 */
using Mono.Data.Sqlite;
using Shared.IoC;
using System;
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems.Database
{
    public class SuperItemsDBConnection : IDisposable
    {
        /// <summary>
        /// Resolved once in the constructor; every table and query method below delegates to it.
        /// </summary>
        private ISuperItemsDatabase _database;
        private SqliteConnection _connection;

        #region Public Methods

        #region Connection

        /// <summary>
        /// Private, so instances come only from CreateConnection; resolving the database has to
        /// happen before Open because the connection string is read from it.
        /// </summary>
        private SuperItemsDBConnection()
        {
            // NOTE: This sets up an open connection to the database.
            _database = IoCContainer.Instance.Resolve<ISuperItemsDatabase>();
            Open(_database.ConnectionString);
        }

        /// <summary>
        /// Creates a connection to the database automatically opening it.
        /// </summary>
        /// <returns>Returns a connection to the database.</returns>
        public static SuperItemsDBConnection CreateConnection()
        {
            return new SuperItemsDBConnection();
        }

        public void Dispose()
        {
            // Close runs first so the Update handler is removed before the connection object is
            // disposed.
            Close();
            _connection.Dispose();
        }

        #endregion

        #region SuperItemsDatabase...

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

        public List<SuperItem> SelectSuperItemSelectionItems(string cultureCodeFilter, List<string> priceListItemIdsFilter, string searchTermFilter, bool orderByRank = false)
        {
            return _database.SelectSuperItemSelectionItems(_connection, cultureCodeFilter, priceListItemIdsFilter, searchTermFilter, orderByRank);
        }

        #endregion

        #endregion

        #region Private Methods

        private void Open(string connectionString)
        {
            _connection = new SqliteConnection(connectionString);
            // SQLite raises Update for each row inserted, updated or deleted through this
            // connection, and ConnectionUpdated writes one console line per row.
            _connection.Update += ConnectionUpdated;

            if (_connection.State == System.Data.ConnectionState.Closed)
            {
                _connection.Open();
            }
        }

        private void Close()
        {
            if (_connection.State == System.Data.ConnectionState.Open)
            {
                _connection.Close();
            }

            // Runs whether or not the connection was open, so the handler is unhooked even when
            // Close finds the connection already closed.
            _connection.Update -= ConnectionUpdated;
        }

        private void ConnectionUpdated(object sender, UpdateEventArgs e)
        {
            Console.WriteLine(string.Format("{0} - Update/Delete/Insert - Event: {1}, Database: {2}, Table: {3}, Row: {4}", GetType().Name, e.Event, e.Database, e.Table, e.RowId));
        }

        #endregion
    }
}
