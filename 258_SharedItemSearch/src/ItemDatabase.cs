/*
 * Base class for the SQLite table classes. A constructor gets a connection from the given handler,
 * or from StandardConnectionHandler, opens it if it is closed and keeps it for subclass queries.
 * Subclasses set _qualifiedTableName, and Dispose closes and disposes the connection.
 */
using System;
using Mono.Data.Sqlite;

namespace Shared.ItemSearch
{
    public class ItemDatabase : IDisposable
    {
        protected SqliteConnection _connection;
        protected string _qualifiedTableName;
        public string QualifiedTableName => _qualifiedTableName;

        public ItemDatabase(string databaseFilePath)
        {
            Setup(databaseFilePath, new StandardConnectionHandler());
        }

        public ItemDatabase(string databaseFilePath, IConnectionHandler connectionHandler)
        {
            Setup(databaseFilePath, connectionHandler);
        }

        private void Setup(string databaseFilePath, IConnectionHandler connectionHandler)
        {
            _connection = connectionHandler.CreateConnection(databaseFilePath);
            // Only a closed connection is opened; a connection the handler returns in any other
            // state is used as it is.
            if (_connection.State == System.Data.ConnectionState.Closed)
                _connection.Open();
        }

        /// <summary>
        /// Returns empty for null and doubles single quotes, so O'Neil becomes O''Neil, for text
        /// placed inside a single-quoted SQL literal.
        /// </summary>
        protected static String DatabaseSafeString(string text)
        {
            if (text == null)
                return String.Empty;

            text = text.Replace("'", "''");

            return text;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ItemDatabase()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_connection != null)
            {
                _connection.Close();

                _connection.Dispose();
            }
        }
    }
}
