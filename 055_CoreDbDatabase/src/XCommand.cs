using System;
using System.Data;
using Core.Data;
using Core.Sys;

namespace Core.Db.Database
{
	#region XCommand
	/// <summary>
	/// Ties an IDbCommand to the XConnection that created it, so Driver and IsRemote come from that
	/// connection.
	/// </summary>
	public class XCommand : System.IDisposable
	{
		#region private & internal
		private readonly IDbCommand _command;
		private readonly XConnection _connection;
		#endregion

		#region constructor/destructor
		public XCommand(XConnection connection, IDbCommand command)
		{
			_connection = connection;
			_command = command;
		}

		// NOTE: Leave out the finalizer altogether if this class doesn't 
		// own unmanaged resources itself, but leave the other methods
		// exactly as they are. 
		~XCommand()
		{
			// Finalizer calls Dispose(false)
			Dispose(false);
		}

		// The bulk of the clean-up code is implemented in Dispose(bool)
		protected virtual void Dispose(bool disposing)
		{
			// Disposes only the command; the connection remains owned by the XConnection.
			if (disposing)
			{
				_command.Dispose();
			}
			// free unmanaged resources
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region public properties

		public XConnection Connection
		{
			get {return _connection;}
		}

		public IDbCommand Command
		{
			get {return _command;}
		}

		public Server.DriverEnum Driver
		{
			// Throws if the command was built with a null connection.
			get {return _connection.Driver;}
		}
		public bool IsRemote
		{
			get {return _connection.IsRemote;}
		}

		[NotNull]
		public IDataParameterCollection Parameters
		{
			get {return _command.Parameters;}
		}
		public string CommandText
		{
			get {return _command.CommandText;}
			set {_command.CommandText = value;}
		}
		public int CommandTimeout
		{
			get {return _command.CommandTimeout;}
			set {_command.CommandTimeout  = value;}
		}
		#endregion

	}// XCommand
	#endregion
}
