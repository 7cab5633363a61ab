using System;
using System.Data;

using Core.Data;

namespace Core.Db.Database
{

	#region XConnection
	/// <summary>
	/// Owns the wrapped IDbConnection, so disposing this object disposes it as well.
	/// </summary>
	[Serializable]
	public class XConnection : System.IDisposable
	{
		#region private & internal
		private static int _counter;

		private readonly Server.DriverEnum _driver;
		private readonly bool _isRemote;
		private readonly IDbConnection _connection;

		internal readonly int ID;
		internal bool LogConnection;
		#endregion

		#region constructor/destructor
		public XConnection(Server.DriverEnum driver, IDbConnection connection, bool isRemote)
		{
			_driver = driver;
			_connection = connection;
			_isRemote = isRemote;
			// Not thread-safe; connections created concurrently can receive the same ID. Numbering
			// starts at 1.
			ID = ++_counter;
		}

		// NOTE: Leave out the finalizer altogether if this class doesn't 
		// own unmanaged resources itself, but leave the other methods
		// exactly as they are. 
		~XConnection()
		{
			// Finalizer calls Dispose(false)
			Dispose(false);
		}

		// The bulk of the clean-up code is implemented in Dispose(bool)
		protected virtual void Dispose(bool disposing)
		{
			// The finalizer path skips disposing the connection, because it may already have been
			// finalized.
			if (disposing)
			{
				Connection.Dispose();
				// free managed resources
			}
			// free unmanaged resources
		}

		public void Dispose()
		{
			Dispose(true);
			// After an explicit Dispose the finalizer is not needed and is suppressed.
			GC.SuppressFinalize(this);
		}
		#endregion

		#region public properties
		public Server.DriverEnum Driver
		{
			get {return _driver;}
		}
		public bool IsRemote
		{
			get {return _isRemote;}
		}

		public IDbConnection Connection
		{
			get {return _connection;}
		}

		#endregion

		#region public methods
		public void Open()
		{
			Connection.Open();
		}

		public XCommand CreateCommand()
		{
			return new XCommand(this, _connection.CreateCommand());
		}// CreateCommand

		public void Close()
		{
			Connection.Close();
		}// Close
		#endregion

	}
	#endregion
}
