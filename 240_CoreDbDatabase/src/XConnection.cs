/*
 * Wraps an IDbConnection with its driver kind and a process-wide sequence number, forwarding Open,
 * Close and Dispose to the wrapped connection; CreateCommand returns an XCommand linked back to
 * this object.
 */
using System;
using System.Data;
using Core.Sys;

namespace Core.Db.Database
{
    [Serializable]
    public class XConnection : IDisposable
    {
        /// <summary>
        /// Shared by every instance; each constructor call advances it to produce the next ID.
        /// </summary>
        static long _counter;

        readonly DriverEnum _driver;
        readonly IDbConnection _connection;

        internal readonly long ID;
        internal bool LogConnection;

        public XConnection(DriverEnum driver, IDbConnection connection)
        {
            _driver = driver;
            _connection = connection;
            // At long.MaxValue the counter restarts, so the next ID is 1 instead of overflowing.
            if (_counter == long.MaxValue)
                _counter = 0;
            ID = ++_counter;
        }

        ~XConnection()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Connection.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public DriverEnum Driver => _driver;

        public IDbConnection Connection => _connection;

        public void Open()
        {
            Connection.Open();
        }

        public XCommand CreateCommand()
        {
            return new XCommand(this, _connection.CreateCommand());
        }

        public void Close()
        {
            Connection.Close();
        }
    }
}
