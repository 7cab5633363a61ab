/*
 * Describes one database server: its driver, name, port, credentials and an optional impersonation
 * login. The constructor builds a driver-specific connection string from these values. Passwords
 * are held as bytes from a single static encryptor and are decrypted only when a connection string
 * is built or a caller asks for them. Every database operation is delegated to an
 * IServerCommunicate that is created lazily. Static helpers probe the DB2_PE, MSDE, ORACLE and
 * SQLITE classes to pick a default driver and server, and SQL Server-only methods read and change
 * settings through sp_configure.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

using Core.Sys;
using Core.Interface.IDatabase;
using Core.Data;
using Core.Data.Res;

namespace Core.Db.Database
{
	[Serializable]
	public class Server
	{
		#region tables

		/// <summary>
		/// The numeric values are set explicitly, so reordering the members does not renumber them.
		/// </summary>
		public enum DriverEnum
		{
			Access = 0,
			Codebase = 1,
			FoxPro = 2,
			FoxProForCodebase = 3,
			DB2 = 4,
			SQLServer = 5,
			SQLite = 6,
			Oracle = 7,
			Unknown = 8
		};

		/// <summary>
		/// GetDatabases relies on these values. With Container, each database is one file in the
		/// server directory. With Files, each database is a subdirectory. With DBMS, the server
		/// itself manages its databases.
		/// </summary>
		public enum StyleEnum
		{
			Container = 0,
			Files = 1,
			DBMS = 2,
		};

		/// <summary>
		/// One key and IV are shared by every instance and by the static Encrypt and Decrypt
		/// methods. As a result, bytes encrypted anywhere through this class can be decrypted by
		/// any Server.
		/// </summary>
		private static readonly Encryption _encryptor = new Encryption(
			System.Convert.FromBase64String("S0VZX0hFUkU="),
			System.Convert.FromBase64String("SVZfSEVSRSE="));

		#endregion tables

		#region properties

		/// <summary>
		/// The key used for a SQLite password in the connection string.
		/// </summary>
		public const string PASSWORD_TAG = "Password=";

		private readonly DriverEnum _driver;
		private readonly bool _isRemote;
		private readonly byte[] _password;
		private readonly byte[] _impPassword;
		/// <summary>
		/// Filled on the first DecryptedImpPassword call and reused afterwards.
		/// </summary>
		private string _decrImpPassword;
		/// <summary>
		/// Not serialized, so it is null after deserialization. The ServerCommunication getter then
		/// creates a new default instance.
		/// </summary>
		[NonSerialized]
		private IServerCommunicate _serverCommnuicate;

		/// <summary>
		/// Builds a server with no impersonation login and with pooling turned on.
		/// </summary>
		public Server(DriverEnum driver, string name, bool isRemote, string port, string user, byte[] password)
			: this(driver, name, isRemote, port, user, password, null, null, true)
		{
		}

		/// <summary>
		/// The same as the constructor above, but the caller chooses whether pooling is used.
		/// </summary>
		public Server(DriverEnum driver, string name, bool isRemote, string port, string user, byte[] password, bool usePooling)
			: this(driver, name, isRemote, port, user, password, null, null, usePooling)
		{
		}

		[NotNull]
		private readonly string _name = "";
		private readonly string _port = "";
		private readonly string _user = "";
		private readonly string _impUser = "";
		/// <summary>
		/// Both fields are set by MakeConnectionString. The extension stays empty for drivers that
		/// do not assign one, such as Codebase and DB2.
		/// </summary>
		private string _connectionString = "";
		private string _databaseExtension = "";

		public Server(DriverEnum driver, [NotNull] string name, bool isRemote, string port, string user, byte[] password, string impUser, byte[] impPassword, bool usePooling)
		{
			_driver = driver;
			_name = name;
			_isRemote = isRemote;
			_port = port;
			_user = user;
			// encode password here to keep clear text as short lived
			string decrypted = _encryptor.Decrypt(password);
			_password = _encryptor.Encrypt(decrypted);
			_impUser = impUser;

			string decrImpPassword = _encryptor.Decrypt(impPassword);
			_impPassword = _encryptor.Encrypt(decrImpPassword);

			// The connection string is built with `_name` before trimming. This has no effect for
			// the Files drivers, whose connection strings do not include the name.
			MakeConnectionString(decrypted, usePooling);

			StyleEnum style = DriverStyle(_driver);
			if (style == StyleEnum.Files)
			{
				// for file based drivers make sure the directory name doesn't end in a separator
				_name = _name.TrimEnd(Path.DirectorySeparatorChar);
			}
		}
		
		/// <summary>
		/// The getter creates the default ServerCommunicate only when the field is null. The setter
		/// replaces whatever instance is there.
		/// </summary>
		internal IServerCommunicate ServerCommunication
		{
			get
			{
				if (_serverCommnuicate == null)
				{
					_serverCommnuicate = new ServerCommunicate();
				}
				return _serverCommnuicate;
			}
			set
			{
				_serverCommnuicate = value;
			}
		}
		
		#endregion properties

		#region API

		#region data members

		public DriverEnum Driver
        {
			get { return _driver; }
		}

		internal string User
		{
			get { return _user; }
		}

		public string Port
		{
			get { return _port; }
		}

		internal byte[] Password
		{
			get { return _password; }
		}

		public bool IsRemote
		{
			get { return _isRemote; }
		}

		internal string ImpUser
		{
			get { return _impUser; }
		}

		internal byte[] ImpPassword
		{
			get { return _impPassword; }
		}

		internal string ConnectionString
		{
			get { return _connectionString; }
		}

		internal string DatabaseExtension
		{
			get { return _databaseExtension; }
		}

		public string Identity
		{
			get
			{
				// Makes version 2.0 work with version 1.0 - version 1.0 identity does not include the server name
				string sname = (_driver == DriverEnum.DB2) ? "" : "."+_name;
				return Driver + sname;
			}
		}

		public string FullIdentity
		{
			get
			{
				return Identity;
			}
		}

		public static string AdminUser
		{
			get { return "sa"; }
		}

		public static string AdminPassword
		{
			get { return "ADMIN_PASSWORD_PLACEHOLDER"; }
		}

		/// <summary>
		/// A new wrapper is built on each access from the current `_connectionString`, so a rebuilt
		/// string takes effect on the next use.
		/// </summary>
		private XConnectionString DriverConnectionString
		{
			get { return new XConnectionString(_driver, _connectionString, _isRemote); }
		}
		#endregion data members

        #region static methods

        /// <summary>
        /// Chooses the quotes placed around field names. Codebase and Oracle use double quotes,
        /// Access, SQL Server and SQLite use square brackets (a column `Name` becomes `[Name]`),
        /// and every other driver uses none.
        /// </summary>
        public static void GetFieldDelimiters(DriverEnum driver, [NotNull] out string left, [NotNull] out string right)
		{
			switch (driver)
			{
				case DriverEnum.Codebase:
				case DriverEnum.Oracle:
					right = left = "\"";
					break;

				case DriverEnum.Access:
				case DriverEnum.SQLServer:
				case DriverEnum.SQLite:
					left = "[";
					right = "]";
					break;

				default:
					left = right = String.Empty;
					break;
			}
		}
		
		#endregion static methods

		#region name processing

		[NotNull]
		public string TableExtension
		{
			get
			{
				// Only the Codebase drivers use a table file extension; all other drivers return
				// an empty string.
				switch (_driver)
				{
					case DriverEnum.Codebase:
					case DriverEnum.FoxProForCodebase:
						return ".dbx";

					default:
						return String.Empty;
				}
			}
		}

		#endregion name processing

		#region comparing

		/// <summary>
		/// A different driver always returns 1, so this is an equality test on the driver rather
		/// than an ordering. Name, user and connection string are then compared with culture-aware
		/// CompareTo. Port and IsRemote are not compared.
		/// </summary>
		public int Compare(Server server)
		{
			int diff = (_driver == server._driver) ? 0 : 1;
			if (diff != 0)
				return diff;

			diff = _name.CompareTo(server._name);
			if (diff != 0)
				return diff;

			diff = _user.CompareTo(server._user);
			if (diff != 0)
				return diff;

			diff = _connectionString.CompareTo(server._connectionString);
			if (diff != 0)
				return diff;

			diff = _connectionString.CompareTo(server._connectionString);
			if (diff != 0)
				return diff;

			return diff;
		}
		
		#endregion comparing

		#region miscellaneous

		/// <summary>
		/// Lets callers produce the encrypted password bytes the constructors expect.
		/// </summary>
		public static byte[] Encrypt(string text)
		{
			return _encryptor.Encrypt(text);
		}

		public static string Decrypt(byte[] text)
		{
			return _encryptor.Decrypt(text);
		}

		/// <summary>
		/// Decrypts on every call, unlike the impersonation password, which is cached.
		/// </summary>
		internal string DecryptedPassword()
		{
			return _encryptor.Decrypt(_password);
		}

		internal string DecryptedImpPassword()
		{
			if (_decrImpPassword == null)
				_decrImpPassword = _encryptor.Decrypt(_impPassword);
			return _decrImpPassword;
		}

		/// <summary>
		/// Files style returns the names of the subdirectories. Container style returns the names
		/// of files matching the database extension, with the extension removed, e.g. `sales.mdb`
		/// gives `sales`. DBMS style, or a directory that does not exist, returns an empty array.
		/// </summary>
		public string[] GetDatabases()
		{
			string[] databases = new string[0];

			switch (DriverStyle(_driver))
			{
				case StyleEnum.Files:
					{
						string s = "";
						// A bare drive such as `C:` is extended to `C:\` so that the drive's root
						// is listed.
						if (_name[_name.Length - 1] == ':')
							s = @"\";
						DirectoryInfo di = new DirectoryInfo(_name + s);
						if (di.Exists)
						{
							DirectoryInfo[] dis = di.GetDirectories();
							databases = new string[dis.Length];
							int index = 0;
							foreach (DirectoryInfo ddi in dis)
								databases[index++] = ddi.Name;
						}
					}
					break;
				case StyleEnum.Container:
					{
						string s = "";
						if (_name[_name.Length - 1] == ':')
							s = @"\";
						DirectoryInfo di = new DirectoryInfo(_name + s);
						if (di.Exists)
						{
							FileInfo[] fis = di.GetFiles("*" + _databaseExtension);
							databases = new string[fis.Length];
							int index = 0;
							foreach (FileInfo dfi in fis)
								// remove extension
								databases[index++] = dfi.Name.Remove(dfi.Name.Length - _databaseExtension.Length,
									_databaseExtension.Length);
						}
					}
					break;
				case StyleEnum.DBMS:
					// this is used only to select a database that's already been specified
					// so no need to do something here
					break;
			}

			return databases;
		}

		/// <summary>
		/// Rebuilds the connection string from the stored password so that only the pooling setting
		/// changes.
		/// </summary>
		internal void AlterConnectionString(bool usePooling)
		{
			string pwd = _encryptor.Decrypt(_password);
			MakeConnectionString(pwd, usePooling);
		}
		
		/// <summary>
		/// Sets `_connectionString`, and `_databaseExtension` where the driver needs one, with the
		/// clear-text password written in. Access and FoxPro strings name only the ODBC driver. For
		/// example, SQL Server with name `(local)`, user `sa`, password `x` and pooling on gives
		/// `Server=(local);Pooling=true;User ID=sa;Password=x;`. An Unknown driver leaves both
		/// fields unchanged.
		/// </summary>
		private void MakeConnectionString(string pwd, bool usePooling)
		{
			switch (_driver)
			{
				case DriverEnum.Access:
					_databaseExtension = ".mdb";
					_connectionString = @"Driver={Microsoft Access Driver (*.mdb)};";
					break;
				case DriverEnum.FoxPro:
					_databaseExtension = ".dbc";
					_connectionString = @"Driver={Microsoft Visual FoxPro Driver};SourceType=DBC;";
					break;
				case DriverEnum.FoxProForCodebase:
					_connectionString = @"Driver={Microsoft Visual FoxPro Driver};SourceType=DBF;";
					break;
				case DriverEnum.Codebase:
					_connectionString = "Driver={CodeBaseDB2Stand};UID=;";
					break;

				case DriverEnum.DB2:
				{
						// must use pooling for building installer and for setup
						if (DebugMode.BuildMaster)
							usePooling = true;

						string s = String.Empty;
						_connectionString = s + "Pooling=" + (usePooling ? "true" : "false") + ";";
						if (!String.IsNullOrEmpty(_user))
						{
							_connectionString = _connectionString
								+ "User ID=" + _user + ";"
								+ "Password=" + pwd + ";";
						}
					}
					break;

				case DriverEnum.Oracle:
					_connectionString = (usePooling) ? "Pooling=true;" : "Pooling=false;";
					// With no user, Oracle uses `Integrated Security=yes` and SQL Server uses
					// `Integrated Security=sspi`, so the password is ignored.
					if (String.IsNullOrEmpty(_user))
					{
						_connectionString += "Integrated Security=yes;";
					}
					else
					{
						_connectionString = _connectionString
							+ "User ID=" + _user + ";"
							+ "Password=" + pwd + ";";
					}

					break;

				case DriverEnum.SQLServer:
					// SQLOLEDB & SQLNCLI9 packages returned by enumerator appear not to work, use other package just for enumerating
					// Even though database is specified it is not supported by the driver (it was supported up to version 2.0.50727)
					_connectionString = "Server=" + _name + ";Pooling=" + (usePooling ? "true" : "false") + ";";
					if (String.IsNullOrEmpty(_user))
					{
						_connectionString += "Integrated Security=sspi;";
					}
					else
					{
						_connectionString = _connectionString
							+ "User ID=" + _user + ";"
							+ "Password=" + pwd + ";";
					}
					break;

				case DriverEnum.SQLite:
					_databaseExtension = ".db3";
					_connectionString = "Version=3;Pooling=" + (usePooling ? "true" : "false") + ";Max Pool Size=100;";
					// The password entry is added only when the password is non-empty.
					if (!String.IsNullOrEmpty(pwd))
						_connectionString += PASSWORD_TAG + pwd + ";";
					break;
			}
		}
    
		/// <summary>
		/// Runs all four install probes. If exactly one product is installed, its driver is
		/// returned. With several or none installed, DB2 is returned only for the Assessment
		/// product when DB2 is present. Otherwise the result is Unknown, e.g. when both SQL Server
		/// and SQLite are installed.
		/// </summary>
		public static DriverEnum GetDefaultDriver()
		{
			bool msdeInstalled = MSDE.IsInstalled();
			bool iseriesInstalled = DB2_PE.IsInstalled();
			bool oracleInstalled = ORACLE.IsInstalled();
			bool sqliteInstalled = SQLITE.IsInstalled();

			// this dependency should be configured from some configuration data that also
			// sets up for features in the installer, an error will occur in the builder
			// currently if a server driver is configured in the bundle but isn't installed

			if (msdeInstalled && !iseriesInstalled && !oracleInstalled && !sqliteInstalled)
				return DriverEnum.SQLServer;
			
			if (iseriesInstalled && !msdeInstalled && !oracleInstalled && !sqliteInstalled)
				return DriverEnum.DB2;
			
			if (oracleInstalled && !iseriesInstalled && !msdeInstalled && !sqliteInstalled)
				return DriverEnum.Oracle;
			
			if (sqliteInstalled && !oracleInstalled && !iseriesInstalled && !msdeInstalled)
				return DriverEnum.SQLite;
			
			// if iseries is available use it, but if any other are available
			// this point shouldn't be reached because then multiple would be installed
			
			if (iseriesInstalled && BuildType.Product == BuildProductEnum.Assessment)
				return DriverEnum.DB2;

			return DriverEnum.Unknown;
		}
		
		/// <summary>
		/// Any driver not listed, including Unknown, falls back to DBMS.
		/// </summary>
		public static StyleEnum DriverStyle(DriverEnum driver)
		{
			StyleEnum style = StyleEnum.DBMS;

			switch (driver)
			{
				case DriverEnum.Access:
					style = StyleEnum.Container;
					break;
				case DriverEnum.Codebase:
					style = StyleEnum.Files;
					break;
				case DriverEnum.DB2:
					style = StyleEnum.DBMS;
					break;
				case DriverEnum.FoxPro:
					style = StyleEnum.Container;
					break;
				case DriverEnum.FoxProForCodebase:
					style = StyleEnum.Files;
					break;
				case DriverEnum.SQLServer:
					style = StyleEnum.DBMS;
					break;
				case DriverEnum.SQLite:
					style = StyleEnum.DBMS;
					break;
				case DriverEnum.Oracle:
					style = StyleEnum.DBMS;
					break;
			}

			return style;
		}

		/// <summary>
		/// Reading Status throws when no service has this name; any such exception means the
		/// service does not exist.
		/// </summary>
		internal static bool ServiceExists(string serviceName)
		{
			try
			{
				System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(serviceName);
				System.ServiceProcess.ServiceControllerStatus x = sc.Status;
				return true;
			}
			catch
			{
			}

			return false;
		}

		/// <summary>
		/// For SQL Server, the named instance `(local)\FENDANEX` is tried before `(local)`, and the
		/// first whose service exists wins. Oracle, the Access drivers and Codebase give an empty
		/// string.
		/// </summary>
		public static string GetDefaultServer(DriverEnum driver)
		{
			string sname = String.Empty;

			switch (driver)
			{
				case DriverEnum.DB2:
					sname = Environment.MachineName;
					break;

				case DriverEnum.SQLServer:
				{
					string[] values = new string[] { @"(local)\FENDANEX", "(local)" };
					foreach (string instance in values)
					{
						string service = MSDE.InstanceToService(instance);
						if (service.Length > 0)
						{
							sname = instance;
							break;
						}
					}
					break;
				}
				case DriverEnum.SQLite:
					sname = Paths.DataPath;
					break;

				case DriverEnum.Oracle:
					break;
			}

			return sname;
		}

		/// <summary>
		/// Everything from the first backslash on is dropped before comparing. For example,
		/// `.\SQLEXPRESS` gives true with isVariable true, and `HOST\X` on a machine named HOST
		/// gives true with isVariable false. The comparisons ignore case.
		/// </summary>
		public static bool IsLocalInstance(string server, out bool isVariable)
		{
			isVariable = false;
			int index = server.IndexOf('\\');
			if (index >= 0)
				server = server.Substring(0, index);
			
			if (0 == String.Compare(server, "(local)", true) || server == ".")
				isVariable = true;

			if (isVariable || 0 == String.Compare(server, Environment.MachineName, true))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Runs `sp_configure 'name'` on a new connection and reads the first row's minimum,
		/// maximum, config_value and run_value. On any failure or empty result, every output stays
		/// -1 and the method returns false.
		/// </summary>
		private bool GetConfiguration(string name, out int min, out int max, out int config, out int current)
		{
			min = max = config = current = -1;
			bool ret = false;

			// Single quotes are doubled, so `a'b` is sent as `'a''b'`.
			string s = "sp_configure '" + name.Replace("'", "''") + "'";
			using (XConnection conn = this.NewConnection())
			using (XCommand command = this.CreateCommand(conn, s))
			{
				try
				{
					DataSet dataSet = new DataSet();
					if (this.FillDataSet(command, dataSet) >= 0)
					{
						DataTableCollection tables = dataSet.Tables;
						if (tables.Count > 0)
						{
							DataRowCollection rows = tables[0].Rows;
							if (rows.Count > 0)
							{
								DataRow row = rows[0];
								min = row.ColumnAsInteger("minimum");
								max = row.ColumnAsInteger("maximum");
								config = row.ColumnAsInteger("config_value");
								current = row.ColumnAsInteger("run_value");
								ret = true;
							}
						}
					}
				}
				catch
				{
				}
				finally
				{
					// Closes the connection even after a swallowed error; the using blocks then
					// dispose the command and the connection.
					conn.Close();
				}
			}

			return ret;
		}

		/// <summary>
		/// `reconfigure` must follow `sp_configure` for the new value to be applied. Each statement
		/// runs through ServerCommunication with layoutChange set to false. Any exception gives
		/// false.
		/// </summary>
		private bool SetConfiguration(string name, string value)
		{
			string s;
			bool ret;
			try
			{
				s = "sp_configure '" + name.Replace("'", "''") + "', '" + value.Replace("'", "''") + "'";
				this.ServerCommunication.ExecuteNonQuery(this.DriverConnectionString, s, false);

				s = "reconfigure";
				this.ServerCommunication.ExecuteNonQuery(this.DriverConnectionString, s, false);
				ret = true;
			}
			catch
			{
				ret = false;
			}

			return ret;
		}

		private bool ShowingAdvancedOptions()
		{
			int min;
			int max;
			int config;
			int current;
			bool ret = this.GetConfiguration("show advanced options", out min, out max, out config, out current);
			if (!ret)
				return false;

			// Checks the running value, not the configured value.
			return current == 1;
		}

		/// <summary>
		/// `max server memory` is an advanced option, so `show advanced options` is switched on
		/// around the read. It is switched off again only if it was off before. Drivers other than
		/// SQL Server return true with all outputs at -1.
		/// </summary>
		public bool GetMaxMemory(out int current, out int min, out int max)
		{
			current = min = max = -1;
			if (this._driver == DriverEnum.SQLServer)
			{
				// don't disable it on exit if it's already enabled
				bool already = this.ShowingAdvancedOptions();
				if (!already && !this.SetConfiguration("show advanced options", "1"))
					return false;
				int config;
				if (!GetConfiguration("max server memory", out min, out max, out config, out current))
					return false;

				if (!already && !this.SetConfiguration("show advanced options", "0"))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Follows the same advanced-option sequence as GetMaxMemory, sending the size in megabytes
		/// as text. Drivers other than SQL Server do nothing and return true.
		/// </summary>
		public bool SetMaxMemory(int maxMegabytes)
		{
			if (this._driver == DriverEnum.SQLServer)
			{
				bool already = this.ShowingAdvancedOptions();
				if (!already && !this.SetConfiguration("show advanced options", "1"))
					return false;

				if (!this.SetConfiguration("max server memory", maxMegabytes.ToString()))
					return false;

				if (!already && !this.SetConfiguration("show advanced options", "0"))
					return false;
			}

			return true;
		}

		public bool CanCreateDatabaseAndTables()
		{
			try
			{
				switch (_driver)
				{
					case Server.DriverEnum.SQLServer:
						object result = this.ServerCommunication.ExecuteScalar(this.DriverConnectionString, "select PERMISSIONS()");
						// 3 = can create database + 1 = can create tables
						int permission = Convert.ToInt32(result);
						// The low two bits of PERMISSIONS() must both be set. For example, 3 gives
						// true and 1 gives false. Other drivers and query errors fall through to
						// true.
						return ((permission & 3) == 3);
				}
			}
			catch
			{
			}

			// indeterminate so say it does
			return true;
		}

		/// <summary>
		/// Takes the file name of master's first file and keeps the directory with its trailing
		/// backslash. For example, `C:\MSSQL\DATA\master.mdf` gives `C:\MSSQL\DATA\`. Other
		/// drivers, a path without a backslash, or an error give null.
		/// </summary>
		internal string GetDefaultDataFilePath()
		{
			try
			{
				switch (_driver)
				{
					case Server.DriverEnum.SQLServer:
						object result = this.ServerCommunication.ExecuteScalar(this.DriverConnectionString, "select filename from master.dbo.sysfiles where fileid = 1");
						string path = Convert.ToString(result);
						int index = path.LastIndexOf('\\');
						if (index >= 0)
						{
							path = path.Substring(0, index + 1);
							return path;
						}
						break;
				}
			}
			catch
			{
			}

			return null;
		}

		#endregion miscellaneous

		#region names

		[NotNull]
		public string GetName(NameStyleEnum style)
		{
			return GetName(_name, style);
		}

		/// <summary>
		/// Window and WebWindow give lower case, Page goes through IDbUtils.NameToDisplay, and
		/// every other style returns the name unchanged.
		/// </summary>
		[NotNull]
		internal static string GetName([NotNull] string name, NameStyleEnum style)
		{
			switch (style)
			{
				case NameStyleEnum.Name:
					return name;

				case NameStyleEnum.Window:
					return name.ToLower();

				case NameStyleEnum.Page:
					// input may have case conflicts so make it consistent
					return IDbUtils.NameToDisplay(name);

				case NameStyleEnum.WebWindow:
					return name.ToLower();
				case NameStyleEnum.Variable:
					return name;
				case NameStyleEnum.DatabaseObject:
					return name;
			}
			return name;
		}
		
		#endregion names

		#region database functions

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal XConnection NewConnection(string connectionString)
        {
			// Uses the caller's connection string together with this server's driver and remote
			// flag.
			return ServerCommunication.NewConnection(new XConnectionString(_driver, connectionString, _isRemote));
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal XCommand CreateCommand(XConnection conn, string commandText)
		{
			return this.ServerCommunication.CreateCommand(conn, commandText);
		}

		/// <summary>
		/// Uses this server's own connection string; GetConfiguration relies on it.
		/// </summary>
		XConnection NewConnection()
		{
			return ServerCommunication.NewConnection(DriverConnectionString);
		}

		internal void OpenConnection(XConnection connection)
		{
			this.ServerCommunication.OpenConnection(connection);
		}

		internal void OpenConnection(XConnection connection, bool testException)
		{
			this.ServerCommunication.OpenConnection(connection, testException);
		}

		internal void CloseConnection(XConnection connection)
		{
			this.ServerCommunication.CloseConnection(connection);
		}

		public DbDataAdapter NewDataAdapter(XCommand selectCommand)
		{
			return this.ServerCommunication.NewDataAdapter(selectCommand);
		}

		internal void BuildInsertCommand([NotNull]IDataAdapter adapter, [NotNull]XConnection conn, [NotNull]string quotePrefix, [NotNull]string quoteSuffix)
		{
			this.ServerCommunication.BuildInsertCommand(adapter, conn, quotePrefix, quoteSuffix);
		}

		public bool CanConnect(out bool serviceRestarted, out string reason)
		{
			// The server name is passed alongside the connection string, and the callee reports
			// whether it restarted a service.
			return this.ServerCommunication.CanConnect(this.DriverConnectionString, _name, out serviceRestarted, out reason);
		}

		internal object ExecuteScalar(XCommand command)
		{
			return this.ServerCommunication.ExecuteScalar(command);
		}

		internal int ExecuteNonQuery(XCommand command, bool layoutChange)
		{
			return this.ServerCommunication.ExecuteNonQuery(command, layoutChange);
		}

		internal int ExecuteNonQuery(string command, bool layoutChange)
		{
			// Executes the statement through this server's own connection string rather than an
			// existing command.
			return this.ServerCommunication.ExecuteNonQuery(this.DriverConnectionString, command, layoutChange);
		}

		internal IDataReader ExecuteReader(XCommand command, CommandBehavior behavior)
		{
			return this.ServerCommunication.ExecuteReader(command, behavior);
		}

		internal int FillDataSet(XCommand selectCommand, [NotNull]DataSet dataSet)
		{
			return this.ServerCommunication.FillDataSet(selectCommand, dataSet);
		}
		
		#endregion database functions

		#endregion API
	}
}
