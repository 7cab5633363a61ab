/*
 * Wraps an IDbCommand with the XConnection it belongs to, forwarding text, parameters and timeout
 * to the wrapped command and reading the driver kind from the connection.
 */
using System;
using System.Data;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Db.Database
{
    public class XCommand : IDisposable
    {
        readonly XConnection _connection;
        readonly IDbCommand _command;

        public XCommand(XConnection connection, IDbCommand command)
        {
            _connection = connection;
            _command = command;
        }

        ~XCommand()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only an explicit Dispose releases the wrapped command; the finalizer path does nothing,
        /// and the connection is never disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _command.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public XConnection Connection => _connection;

        public IDbCommand Command => _command;

        public DriverEnum Driver => _connection.Driver;

        [Core.Sys.NoRes.NotNullAttribute]
        public IDataParameterCollection Parameters => _command.Parameters;

        public string CommandText
        {
            get => _command.CommandText;
            set => _command.CommandText = value;
        }

        public int CommandTimeout
        {
            // Write-only; the value goes straight to the wrapped command.
            set => _command.CommandTimeout = value;
        }
    }
}
