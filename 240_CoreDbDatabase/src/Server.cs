using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Data;
using System.IO;
using System.Net.NetworkInformation;

using Core.Sys.NoRes;
using Core.Sys;
using Core.Data;

using Core.Interface.IDatabase;

using Core.Data.Res;


namespace Core.Db.Database
{
	/// <summary>Object that represents a server within the 5.1 data layer. driverEnum, name, port user password, connection string</summary>
	[Serializable]
	public partial class Server
	{
		#region *** Static constructors and destructor ***
		#endregion Statics *** Static constructors and destructor ***

		#region *** Static constants (generated) ***
		#endregion Static (generated) constants ***

		#region *** Public static constants ***
		#endregion Public static constants ***

		#region *** Static enumerated constants ***
		#endregion Enumerated static constants ***

		#region *** Static data members ***
		#endregion Static data members ***

		#region *** Static functions ***
		#region Public static

		#endregion Public static
		#region Private static
		#endregion Private static
		#endregion Static functions ***

		#region *** Constants (generated) ***
		#endregion Constants *** Constants (generated) ***

		#region *** Public constants ***
		#endregion Public constants ***

		#region *** Enumerated constants ***
		#endregion Enumerated constants ***

		#region *** Data members ***

		/// <summary>Driver used to access ATM.  Currently this value does not change over time.</summary>
		private readonly DriverEnum _driver = DriverEnum.Unknown;

		/// <summary>
		/// One shared encryptor for every server. Stored password bytes can only be read by an
		/// encryptor built with these same key and IV bytes.
		/// </summary>
		private static readonly Sys.Encryption _encryptor = new Sys.Encryption(Convert.FromBase64String("S0VZX0hFUkU="), Convert.FromBase64String("SVZfX0hFUkU="));

		private readonly byte[] _password = null;

		[NotNull]
		private readonly string _name = "";

		private readonly string _port = "";

		private readonly string _user = "";

		private string _userOverride;

		private byte[] _passwordOverride;

		private string _connectionString = "";

		private bool _usePooling;

		private readonly ComputerSettings _computerSettings;

		#endregion Data members ***

		#region *** Constructors, destructor ***
		/// <summary>Main constructor.</summary>
		/// <param name="driver">driver used to access external server</param>
		/// <param name="name">name of file, data source or server</param>
		/// <param name="port">IP port used to communicate with server</param>
		/// <param name="user">user name used to communicate with server</param>
		/// <param name="password">password used to communicate with server</param>
		/// <param name="usePooling">use conenction pooling</param>
		/// <param name="computerSettings"></param>
		public Server(DriverEnum driver, [NotNull] string name, string port, string user, byte[] password, bool usePooling, ComputerSettings computerSettings = null)
		{
			_driver = driver;
			_name = name;
			_port = port;
			_user = user;

			// The password arrives encrypted. Decrypting and encrypting again means _password
			// always holds this encryptor's output, and bytes that were not made by this class
			// fail here.
			string decrypted = _encryptor.Decrypt(password);
			_password = _encryptor.Encrypt(decrypted);

			_computerSettings = computerSettings;
			_usePooling = usePooling;
			// Built before the trailing separator is trimmed from file-style names, so the
			// connection string uses the name as it was passed in.
			MakeConnectionString();
			if (Core.Sys.Settings.DriverStyle(_driver) == ServerStyle.Files)
				_name = _name.TrimEnd(Path.DirectorySeparatorChar);
		}
		#endregion Constructors, constructor chains, and destructor ***

		#region *** Public (unmodified virtual) functions ***
		[NonSerialized]
		IServerCommunicate _serverCommnuicate;
		internal IServerCommunicate ServerCommunication
		{
			get
			{
				// Created lazily because the field is not serialized and is null after
				// deserialization.
				if (_serverCommnuicate == null)
					_serverCommnuicate = new ServerCommunicate();
				return _serverCommnuicate;
			}
		}

		/// <summary>Driver used to access Database in memory.  Currently this value does not change over time.</summary>
		public DriverEnum Driver
		{
			get
			{
				return _driver;
			}
		}


		/// <summary>name of user used connect to server</summary>
		internal string User
		{
			get
			{
				return _user;
			}
		}

		/// <summary>port to use to connect to server</summary>
		public string Port
		{
			get
			{
				return _port;
			}
		}

		/// <summary>password of user used connect to server</summary>
		internal byte[] Password
		{
			get
			{
				return _password;
			}
		}

		/// <summary>connection string for a driver</summary>
		internal string ConnectionString
		{
			get
			{
				return _connectionString;
			}
		}

		/// <summary>
		///DO NOT USE THIS PROPERTY 
		///it's solely for the connection manager persistence.
		///</summary>
		public string FullIdentity
		{
			get
			{
				return Driver + ((_driver == DriverEnum.DB2) ? "" : "." + _name);
			}
		}

		/// <summary>connection string combined with the driver</summary>
		private XConnectionString DriverConnectionString
		{
			get
			{
				return new XConnectionString(_driver, _connectionString);
			}
		}
		#endregion Public (unmodified virtual) functions ***

		#region *** Public functions ***
		#region Driver dependent settings

		#region Get Field Delimiters
		/// <summary>
		/// Get the field delimiters used in a fully qualified field reference.  Driver dependent.
		/// </summary>
		/// <param name="driver">driver attribute</param>
		/// <param name="left">left delimiter</param>
		/// <param name="right">right delimiter</param>
		public static void GetFieldDelimiters(DriverEnum driver, [NotNull]out string left, [NotNull]out string right)
		{
			switch (driver)
			{
				case DriverEnum.Codebase:
				case DriverEnum.FoxProForCodebase:
				case DriverEnum.Oracle:
					// Odbc, OleDb and Oracle quote identifiers with double quotes. SQL-style
					// drivers use brackets. Other drivers get no quoting.
					left = right = "\"";
					break;
				case DriverEnum.SQLServer:
				case DriverEnum.Access:
				case DriverEnum.SQLite:
					left = "[";
					right = "]";
					break;
				default: left = right = string.Empty; break;
			}
		}
		#endregion Get Field Delimiters
		#region Get Table Extension
		/// <summary>
		/// Get the extension used for table files.  May be string.Empty.  Driver dependent.
		/// </summary>
		[NotNull]
		public string TableExtension
		{
			get
			{
				switch (_driver)
				{
					case DriverEnum.Codebase: return ".dbx";
					case DriverEnum.FoxProForCodebase: return ".dbx";
				}
				return string.Empty;
			}
		}
		#endregion Get Table Extension
		#endregion Driver dependent settings

		#region Encryption
		/// <summary>
		/// Encrypt a string with an encryption safe for storage in a database.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static byte[] Encrypt(string text)
		{
			return _encryptor.Encrypt(text);
		}

		/// <summary>
		/// Decrypt a string previously encrypted	using this class.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string Decrypt(byte[] text)
		{
			return _encryptor.Decrypt(text);
		}

		/// <summary>
		/// Decrypt teh password back into clear text.
		/// </summary>
		/// <returns></returns>
		internal string DecryptedPassword()
		{
			return _encryptor.Decrypt(_password);
		}
		#endregion Encryption

		#region Connection strings
		#region Change Pooling
		/// <summary>
		/// Change the pooling attribute of this server
		/// </summary>
		/// <param name="usePooling"></param>
		internal void ChangePooling(bool usePooling)
		{
			// Pooling is part of the connection string, so the string must be rebuilt whenever
			// pooling changes.
			_usePooling = usePooling;
			MakeConnectionString();
		}
		#endregion Change Pooling

		#region Overrides
		#region Override
		/// <summary>
		/// Use user name and password values other than those used to construct this connection string.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="password"></param>
		internal void OverrideUserAndPassword(string user, string password)
		{
			_userOverride = user;
			// Override values take precedence in MakeConnectionString until ResetUserAndPassword
			// clears them.
			_passwordOverride = _encryptor.Encrypt(password);
			MakeConnectionString();
		}
		#endregion Override

		#region Reset
		internal void ResetUserAndPassword()
		{
			_userOverride = null;
			_passwordOverride = null;
			MakeConnectionString();
		}
		#endregion Reset

		#endregion Overrides

		#region Make (hidden solutions to properties)
		/// <summary>
		/// Hidden solution to connection string attribute
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private void MakeConnectionString()
		{
			// Override credentials win over the constructed ones field by field, so overriding
			// only the user still uses the stored password when the override password is null.
			string password = _encryptor.Decrypt(_passwordOverride ?? Password);
			// SqlCe always uses pooling on build-master debug builds, whatever _usePooling says.
			_connectionString = Core.Sys.Settings.MakeConnectionString(Driver, GetName(NameStyleEnum.Database), Port, _userOverride ?? User, password, _usePooling || (_driver == DriverEnum.SQLite && DebugMode.BuildMaster), _computerSettings, true);
		}
		#endregion Make (hidden solutions to properties)

		#endregion Connection strings

		#region Is Local Instance
		/// <summary>
		/// Check that the given server refers to the local instance or to the server name for this computer.
		/// </summary>
		/// <param name="server">server to check, most likely just the server name, with or without SQL instance name</param>
		/// <param name="isVariable">(return value) true if the server parameter is some local variant (local), (.), etc.</param>
		/// <returns></returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.IndexOf(System.String)")]
		public static bool IsLocalInstance(string server, out bool isVariable)
		{
			isVariable = false;
			// A "server\instance" name is cut at the backslash, so only the machine part is
			// compared.
			int x = server.IndexOf('\\');
			if (x >= 0)
			{
				// check the instance and the computer name, not any variable resolution
				server = server.Substring(0, x);
			}
			// "(local)" (any case) and "." count as local variables. A machine-name match is local
			// but not a variable.
			if (string.Compare(server, "(local)", true) == 0
				|| server == ".")
			{
				isVariable = true;
			}
			if (isVariable || string.Compare(server, Environment.MachineName, true) == 0)
				return true;
			return false;
		}
		#endregion Is Local Instance

		#region Get Name
		/// <summary>
		/// Get a name of the underlying server in a desired style.
		/// </summary>
		/// <param name="style"></param>
		/// <returns></returns>
		[NotNull]
		public string GetName(NameStyleEnum style)
		{
			return GetName(_name, style);
		}

		[NotNull]
		internal static string GetName([NotNull] string name, NameStyleEnum style)
		{
			switch (style)
			{
				case NameStyleEnum.Database:
					return name;
				case NameStyleEnum.Comparison:
					// The Comparison style is lower-cased. Every other style returns the name
					// unchanged.
					return name.ToLower();
				case NameStyleEnum.Display:
					return name;
				case NameStyleEnum.DataSet:
					return name;
				case NameStyleEnum.CodeConstant:
					return name;
			}
			return name;
		}
		#endregion Get Name

		#region *** Database functions ***

		#region Data Layer Components

		/// <summary>
		/// Kept out of inlining so that this method appears as its own frame in stack traces.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal XConnection NewConnection(string connectionString)
		{
			return ServerCommunication.NewConnection(new XConnectionString(_driver, connectionString));
		}
		#region New Command
		/// <summary>
		/// Create a new command.  The class of command depends on the driver value.
		/// </summary>
		/// <param name="conn">connection to associate with the command, which performs thread safety</param>
		/// <param name="commandText">SQL command text</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal XCommand CreateCommand(XConnection conn, string commandText)
		{
			return ServerCommunication.CreateCommand(conn, commandText);
		}
		#endregion Create Command

		#region Open
		/// <summary>
		/// Open a connection.  This will first close the connection if already open (to maintain the call max open connections parameter).
		/// Retries opening the connection if the max requested connection parameter has been reached and there are active readers
		/// on this connection.  If this fails, and keepoen is true, the connection is closed and the retry is performed.
		/// </summary>
		/// <param name="connection"></param>
		internal void OpenConnection(XConnection connection)
		{
			ServerCommunication.OpenConnection(connection);
		}

		/// <summary>
		/// Open a connection thereby testing the ability to communicate with the underlying server.
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="testException">if true, the exception is re-thrown after recording it.  If false, the exception is recorded and fails silently.</param>
		internal void OpenConnection(XConnection connection, bool testException)
		{
			ServerCommunication.OpenConnection(connection, testException);
		}

		/// <summary>
		/// Close a connection.
		/// </summary>
		/// <param name="connection"></param>
		internal void CloseConnection(XConnection connection)
		{
			ServerCommunication.CloseConnection(connection);
		}
		#endregion Open

		#region Dataadapter & commandbuilder
		/// <summary>
		/// Return a new data addapter based on this command.  Driver dependent.
		/// </summary>
		/// <param name="selectCommand"></param>
		/// <returns></returns>
		public DbDataAdapter NewDataAdapter(XCommand selectCommand)
		{
			return ServerCommunication.NewDataAdapter(selectCommand);
		}

		/// <summary>
		/// Build an insert command for an adapter.  This function is directed by driver parameters.  This function is indirectly
		/// responsible for the factory settings of the insert command for the adapter (new xconnection with connection string,
		/// parameters with the InsertParameters bitmap.
		/// </summary>
		/// <param name="adapter"></param>
		/// <param name="conn"></param>
		/// <param name="quotePrefix"></param>
		/// <param name="quoteSuffix"></param>
		internal void BuildInsertCommand([NotNull] IDataAdapter adapter, [NotNull] XConnection conn, [NotNull] string quotePrefix, [NotNull] string quoteSuffix)
		{
			ServerCommunication.BuildInsertCommand(adapter, conn, quotePrefix, quoteSuffix);
		}

		#endregion Dataadapter & commandbuilder
		#endregion Data Layer Components

		#region Connect

		/// <summary>
		/// Check that the connection for this server can be opened. 
		/// </summary>
		/// <param name="serviceRestarted"></param>
		/// <param name="reason"></param>
		/// <returns></returns>
		public bool CanConnect(out bool serviceRestarted, out string reason)
		{
			// Tests with the connection string currently built, so user or password overrides and
			// pooling changes apply.
			return ServerCommunication.CanConnect(new XConnectionString(_driver, _connectionString), _name, out serviceRestarted, out reason);
		}

		#endregion Connect

		#region Command
		#region Execute Scalar
		/// <summary>
		/// Execute a scalar function.
		/// </summary>
		/// <param name="command">the connection referenced by the command will be opened or closed by this function (command timeout is observed)</param>
		/// <param name="layoutChange">executes a command under an exclusive lock on the database if the underlying table layout may change</param>
		/// <returns></returns>
		internal object ExecuteScalar(XCommand command, bool layoutChange)
		{
			return ServerCommunication.ExecuteScalar(command, layoutChange);
		}

		#endregion Execute Scalar

		#region Execute non query
		/// <summary>
		/// Execute a non query function.
		/// </summary>
		/// <param name="command">the connection referenced by the command will be opened or closed by this function (command timeout is observed)</param>
		/// <param name="layoutChange"></param>
		/// <returns></returns>
		internal int ExecuteNonQuery(XCommand command, bool layoutChange)
		{
			return ServerCommunication.ExecuteNonQuery(command, layoutChange);
		}

		/// <summary>
		/// Executes a non-query command to the server, used most often for database maintenance.
		/// </summary>
		/// <param name="command"></param>
		/// <param name="layoutChange"></param>
		/// <returns></returns>
		internal int ExecuteNonQuery(string command, bool layoutChange)
		{
			
			return ServerCommunication.ExecuteNonQuery(new XConnectionString(_driver, _connectionString), command, layoutChange);
		}

		#endregion Execute non query

		#region Execute Reader
		/// <summary>
		/// Return a reader from a command.  The command's connection must be open at the time the reader is requested, and must be closed after
		/// the reader has been closed.  The CommandBehavior attribute should always be set to CloseConnection to ensure system resources are 
		/// reclaimed when disposing of the reader (though there are additional closing actions to do if CloseConnection is not set).
		/// </summary>
		/// <param name="command"></param>
		/// <param name="behavior"></param>
		/// <returns></returns>
		internal System.Data.IDataReader ExecuteReader(XCommand command, System.Data.CommandBehavior behavior)
		{
			return ServerCommunication.ExecuteReader(command, behavior);
		}
		#endregion Execute Reader

		#region Fill DataSet
		/// <summary>
		/// Used to fill a dataset with a fully qualfied data adapter.
		/// </summary>
		/// <param name="selectCommand"></param>
		/// <param name="dataSet"></param>
		/// <returns></returns>
		internal int FillDataSet(XCommand selectCommand, [NotNull] System.Data.DataSet dataSet)
		{
			return ServerCommunication.FillDataSet(selectCommand, dataSet);
		}

		#endregion Fill DataSet
		#endregion Command
		#endregion *** Database functions ***

		#endregion *** Functions ***

		#region *** Collections ***
		#endregion Collections ***

		#region *** Variables ***
		#endregion Variables ***
	}
}
