using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using System.Xml;
namespace Core.Sys
{
	using Core.Sys.NoRes;
	using Jalterel.Core.ResourceStrings.General;

	[Serializable]

	public class Settings
	{
		/// <summary>
		/// File name Xml settings are read from.
		/// </summary>
		private readonly string _filename = "";

		/// <summary>
		/// Current database driver to use.
		/// </summary>
		private DriverEnum _driver = DriverEnum.Unknown;

		private string _server = "";
		private string _port = "";
		private string _user = "";
		private byte[] _password;
		private string _database = "";
		private string _owner = "";
		private string _uncBase = "";
		private string _dataPath = "";
		private bool _updating = false;

		/// <summary>
		/// Used internally for thread synchronization
		/// </summary>
		private static readonly object _syncObj = new object();

		private TableCollectionInfoCollection _tableCollectionInfoCollection =
			new TableCollectionInfoCollection();

		private ComputerSettingsCollection _computerSettingsCollection =
			new ComputerSettingsCollection();


		private DataExistsInfo _dataExists = new DataExistsInfo();

		/// <summary>
		/// Culture info for data and for converting the data
		/// </summary>
		public static readonly CultureInfo DataCultureInfo = new CultureInfo("en-US", false);

		/// <summary>
		/// Parameterized constructor.
		/// Determines the settings file from the specified file or folder.
		/// </summary>
		/// <param name="filePath">full pathname for the file to use</param>
		public Settings(string filePath)
		{
			var filename = string.Empty;

			if (File.Exists(filePath))
			{
				_dataPath = Path.GetDirectoryName(filePath);
				filename = Path.GetFileName(filePath);
			}
			else if (Directory.Exists(filePath))
			{
				_dataPath = filePath;
			}
			else
			{
				// A path that is neither an existing file nor an existing directory is rejected.
				throw new ArgumentException(RS.INVALID_PARAMETER_VALUE(filePath), "filePath");
			}

			// A directory argument resolves to <dir>/core/config.xml, for example "/data" gives
			// "/data/core/config.xml". The core folder is created on first read.
			this._filename = filename.IsNullOrEmpty() ?
				GetFilename(_dataPath) : filename;
		}

		/// <summary>
		/// Default constructor
		///
		/// When using this constructor, no settings file is set, so the
		/// XML settings can not be read or written.
		/// </summary>
		public Settings() {}

		/// <summary>
		/// Copy constructor.
		/// Performs a deep copy of the specified object.
		/// </summary>
		/// <param name="settings">object to copy</param>
		public Settings(Settings settings)
		{
			_filename = settings._filename;
			_driver = settings._driver;
			_server = settings._server;
			_port = settings._port;
			_user = settings._user;
			_database = settings._database;
			_owner = settings._owner;
			_uncBase = settings._uncBase;
			_dataPath = settings._dataPath;
			_updating = settings._updating;

			// The password array is copied so the two instances never share one buffer.
			CopyBytes(settings._password, out _password);

			// The collections are deep-copied through their copy constructors, and a null source
			// stays null.
			_tableCollectionInfoCollection = null;
			if (settings._tableCollectionInfoCollection != null)
			{
				_tableCollectionInfoCollection = new TableCollectionInfoCollection(settings._tableCollectionInfoCollection);
			}
			_computerSettingsCollection = null;
			if (settings._computerSettingsCollection != null)
			{
				_computerSettingsCollection = new ComputerSettingsCollection(settings._computerSettingsCollection);
			}

			_dataExists = new DataExistsInfo(settings._dataExists);
		}

		private static void CopyBytes(byte[] from, out byte[] to)
		{
			if (from != null)
			{
				to = new byte[from.Length];
				from.CopyTo(to, 0);
				return;
			}

			to = null;
		}

		/// <summary>
		/// Filename that the settings came from / will be written to.
		/// </summary>
		public string Filename
		{
			get { return _filename; }
		}

		/// <summary>
		/// Driver type
		/// </summary>
		public DriverEnum Driver
		{
			get { return _driver; }
			set { _driver = value; }
		}

		/// <summary>
		/// Server name
		/// </summary>
		public string Server
		{
			get { return _server; }
			set { _server = value; }
		}


		/// <summary>
		/// Server port
		/// </summary>
		public string Port
		{
			get { return _port; }
		}

		/// <summary>
		/// User
		/// </summary>
		public string User
		{
			get { return _user; }
		}

		/// <summary>
		/// Password
		/// </summary>
		public byte[] Password
		{
			get { return _password; }
			set { this._password = value; }
		}

		/// <summary>
		/// Database name
		/// </summary>
		public string Database
		{
			get { return _database; }
			set { _database = value; }
		}

		/// <summary>
		/// Owner
		/// </summary>
		public string Owner
		{
			get { return _owner; }
		}

		/// <summary>
		/// Unc base
		/// </summary>
		public string UncBase
		{
			get { return this._uncBase; }
		}

		/// <summary>
		/// default path to the data
		/// </summary>
		public string DataPath
		{
			get { return _dataPath; }
		}

		/// <summary>
		/// tells if the data set is currently updating
		/// </summary>
		public bool Updating
		{
			get { return this._updating; }
			set { this._updating = value; }
		}

		/// <summary>
		/// the list of computer settings
		/// </summary>
		public ComputerSettingsCollection ComputerSettingsCollection
		{
			get { return this._computerSettingsCollection; }
		}

		private static string GetFilename(string rootPath, string fileName = "config.xml")
		{
			return Path.Combine(Path.Combine(rootPath, "core"), fileName);
		}

		/// <summary>
		/// Maps a DAP type to a driver name
		/// </summary>
		/// <param name="driver">driver to get the name from</param>
		/// <returns>string form of the driver</returns>
		public static string DriverToText(DriverEnum driver)
		{
			var text = "";
			switch (driver)
			{
			case DriverEnum.OleMsAccess:
				text = "Access";
				break;
			case DriverEnum.OdbcDb2:
				text = "Codebase";
				break;
			case DriverEnum.Db2:
				text = "DB2";
				break;
			case DriverEnum.OleMsVfp:
				text = "FoxPro";
				break;
			case DriverEnum.OleCodebaseVfp:
				text = "FoxPro for Codebase";
				break;
			case DriverEnum.SqlServer:
				text = "SQL Server";
				break;
			case DriverEnum.SQLite:
				text = "SQLite";
				break;
			case DriverEnum.Oracle:
				text = "Oracle";
				break;
			case DriverEnum.PostgreSql:
				text = "PostgreSQL";
				break;
			}
			return text;
		}

		/// <summary>
		/// Maps form of a driver name to the DAP type
		/// </summary>
		/// <param name="text">string to get the driver from</param>
		/// <returns>driver</returns>
		public static DriverEnum TextToDriver(string text)
		{
			// Any unrecognised text, including "" and null, falls back to SqlServer. Load relies
			// on this fallback to detect an invalid name.
			var driver = DriverEnum.SqlServer; // make sql server the default driver

			switch (text)
			{
			case "Access":
				driver = DriverEnum.OleMsAccess;
				break;
			case "Codebase":
				driver = DriverEnum.OdbcDb2;
				break;
			case "DB2":
				driver = DriverEnum.Db2;
				break;
			case "FoxPro":
				driver = DriverEnum.OleMsVfp;
				break;
			case "FoxPro for Codebase":
				driver = DriverEnum.OleCodebaseVfp;
				break;
			case "SQL Server":
				driver = DriverEnum.SqlServer;
				break;
			case "SQLite":
				driver = DriverEnum.SQLite;
				break;
			case "Oracle":
				driver = DriverEnum.Oracle;
				break;
			case "PostgreSQL":
				driver = DriverEnum.PostgreSql;
				break;
			}

			return driver;
		}

		/// <summary>
		/// Returns the server style of a driver
		/// </summary>
		/// <param name="driver">driver to get the server style for</param>
		/// <returns>drivers server style</returns>
		public static ServerStyle DriverStyle(DriverEnum driver)
		{
			// Unknown and any unlisted driver are treated as the SqlServer style.
			var ss = ServerStyle.SqlServer;

			switch (driver)
			{
			case DriverEnum.OleMsAccess:
				ss = ServerStyle.Access;
				break;
			case DriverEnum.OdbcDb2:
				ss = ServerStyle.Codebase;
				break;
			case DriverEnum.Db2:
				ss = ServerStyle.SqlServer;
				break;
			case DriverEnum.OleMsVfp:
				ss = ServerStyle.Access;
				break;
			case DriverEnum.OleCodebaseVfp:
				ss = ServerStyle.Codebase;
				break;
			case DriverEnum.SqlServer:
				ss = ServerStyle.SqlServer;
				break;
			case DriverEnum.SQLite:
				ss = ServerStyle.SqlServer;
				break;
			case DriverEnum.Oracle:
				ss = ServerStyle.SqlServer;
				break;
			case DriverEnum.PostgreSql:
				ss = ServerStyle.SqlServer;
				break;
			}

			return ss;
		}

		/// <summary>
		///  Gets the table collection. If one exists, it's returned, otherwise the
		///  default is returned
		///
		///  Implicitly creates a new TableCollectionInfo if name doesn't exist.
		/// </summary>
		public TableCollectionInfo GetTableCollectionInfo(string name, int defaultAppLayoutVersion)
		{
			TableCollectionInfo tci = null;

			if (!_tableCollectionInfoCollection.TryGetValue(name, out tci))
			{
				// The new entry is added to the collection, so it is written on the next save.
				// Both versions start at the application default.
				tci = new TableCollectionInfo
				{
					Name = name,
					LayoutVersion = defaultAppLayoutVersion,
					DataVersion = defaultAppLayoutVersion
				};
				_tableCollectionInfoCollection.Add(tci.Name, tci);
			}

			return tci;
		}
        /// <summary>
		/// Convert the passed in database name into the name used for the database.
		/// For Codebase style drivers a trailing directory separator is trimmed.
		/// </summary>
		public static string GetDatabaseName(DriverEnum driver, string databaseName)
		{
			if (DriverStyle(driver) == ServerStyle.Codebase)
			{
                // Only Codebase-style drivers are trimmed, for example "data/" becomes "data" when
                // '/' is the separator. A null databaseName throws here.
                return databaseName.TrimEnd(Path.DirectorySeparatorChar);
			}

			return databaseName;
		}

		/// <summary>
		///  Combines the server name and the database name into a filename.
		///  Even if the Driver is an "in-memory" database, we still need it to make
		///  the distinction between one in memory database and another.
		/// </summary>
		[NotNull]
		private static string GetContainerFilename(DriverEnum driver, string serverName, string databaseName)
		{
			// this function will be called even before the database name is entered
			// hence we will allow null arguments here and return a path to the unc

			var server = serverName;
			// A null or empty database gives back just the server part, so a path exists before a
			// database name is entered.
			var database = databaseName ?? "";

			if (String.IsNullOrEmpty(database))
			{
				return server;
			}

			// For example, SQLite with "/srv" and "sales" gives "/srv/sales.db3". Drivers without
			// an extension get no suffix.
			return Path.Combine(server, database + GetDatabaseExtension(driver));
		}

		/// <summary>
		/// Returns the file extension that should be used to make a filename of
		/// a in memory database for a particular driver
		/// </summary>
		/// <param name="driver"></param>
		/// <returns></returns>
		public static string GetDatabaseExtension(DriverEnum driver)
		{
			switch (driver)
			{
			case DriverEnum.OleMsAccess:
				return ".mdb";
			case DriverEnum.OleMsVfp:
				return ".dbc";
			case DriverEnum.SQLite:
				return ".db3";
			default:
				return "";
			}
		}

		/// <summary>
		/// Creates a connection string to the server using the requested driver.
		///
		/// Ideally this would be more of a client side feature.
		/// </summary>
		public static string MakeConnectionString(DriverEnum driver, string serverName, string port,
			string user, string unencryptedPassword, bool usePooling,
			ComputerSettings computerSettings,
			bool includeAdvancedPoolingFeatures = true)
		{
			var connectionString = "";

			// Drivers not listed here yield "". The database part comes separately from
			// GetConnectionStringDatabase.
			switch (driver)
			{
			case DriverEnum.OleMsAccess:
				connectionString = "Driver={Microsoft Access Driver (*.mdb)};";
				break;
			case DriverEnum.OleMsVfp:
				connectionString = "Driver={Microsoft Visual FoxPro Driver};SourceType=DBC;";
				break;
			case DriverEnum.OleCodebaseVfp:
				connectionString = "Driver={Microsoft Visual FoxPro Driver};SourceType=DBF;";
				break;
			case DriverEnum.OdbcDb2:
				connectionString = "Driver={CodeBaseDB2Stand};UID=;"; // can't put the password here.
				break;

			case DriverEnum.Db2:
				connectionString = ""
				                   + "Pooling=" + (usePooling ? "true" : "false") + ";"
				                   + (!user.IsNullOrEmpty()
					                   ? "User ID=" + user + ";Password=" + unencryptedPassword + ";"
					                   : "");
				break;

			case DriverEnum.Oracle:
				// Pool tuning keys are added only when pooling is on and computerSettings is
				// non-null. Unset values are left out so the provider defaults apply.
				connectionString = (usePooling ? "Pooling=true;" : "Pooling=false;");
				if (computerSettings != null)
				{
					if (usePooling)
					{
						if (computerSettings.MinPoolSize.HasValue)
						{
							connectionString += ("Min Pool Size=" + computerSettings.MinPoolSize.Value + ";");
						}
						if (computerSettings.MaxPoolSize.HasValue)
						{
							connectionString += ("Max Pool Size=" + computerSettings.MaxPoolSize.Value + ";");
						}
						// The Incr, Decr and timeout keys can be suppressed for providers that
						// reject them, while Connection Lifetime is still added.
						if (includeAdvancedPoolingFeatures)
						{
							if (computerSettings.IncrementPoolSize.HasValue)
							{
								connectionString += ("Incr Pool Size=" + computerSettings.IncrementPoolSize.Value +
								                     ";");
							}
							if (computerSettings.DecrementPoolSize.HasValue)
							{
								connectionString += ("Decr Pool Size=" + computerSettings.DecrementPoolSize.Value +
								                     ";");
							}
							if (computerSettings.ConnectionTimeout.HasValue)
							{
								connectionString += ("Connection Timeout=" + computerSettings.ConnectionTimeout.Value +
								                     ";");
							}
						}
						if (computerSettings.ConnectionLifetime.HasValue)
						{
							connectionString += ("Connection Lifetime=" + computerSettings.ConnectionLifetime.Value +
							                     ";");
						}
					}
				}

				// An empty or null user switches to integrated authentication in place of User ID
				// and Password.
				if (String.IsNullOrEmpty(user))
				{
					connectionString += ("Integrated Security=yes;");
				}
				else
				{
					connectionString += ("User ID=" + user + ";Password=" + unencryptedPassword + ";");
				}
				break;

			case DriverEnum.PostgreSql:
				// No Pooling keyword is written here; usePooling only gates the tuning keys below.
				connectionString = "Server=" + serverName + ";Port=" + port + ";";
				if (computerSettings != null)
				{
					if (usePooling)
					{
						if (computerSettings.MinPoolSize.HasValue)
						{
							connectionString += ("Min Pool Size=" + computerSettings.MinPoolSize.Value + ";");
						}
						if (computerSettings.MaxPoolSize.HasValue)
						{
							connectionString += ("Max Pool Size=" + computerSettings.MaxPoolSize.Value + ";");
						}
						if (includeAdvancedPoolingFeatures)
						{
							if (computerSettings.IncrementPoolSize.HasValue)
							{
								connectionString += (
									"Incr Pool Size=" + computerSettings.IncrementPoolSize.Value + ";");
							}
							if (computerSettings.DecrementPoolSize.HasValue)
							{
								connectionString += (
									"Decr Pool Size=" + computerSettings.DecrementPoolSize.Value + ";");
							}
							if (computerSettings.ConnectionTimeout.HasValue)
							{
								// PostgreSQL takes this value under the key "Timeout", not
								// "Connection Timeout" as Oracle does.
								connectionString +=
									("Timeout=" + computerSettings.ConnectionTimeout.Value + ";");
							}
						}
						if (computerSettings.ConnectionLifetime.HasValue)
						{
							connectionString +=
								("Connection Lifetime=" + computerSettings.ConnectionLifetime.Value + ";");
						}
					}
				}
				if (string.IsNullOrEmpty(user))
				{
					connectionString +=
						("Integrated Security=yes;");
				}
				else
				{
					connectionString +=
						("User Id=" + user + ";Password=" + unencryptedPassword + ";");
				}
				break;

			case DriverEnum.SqlServer:
				connectionString = ""
				                   + "Server=" + serverName + ";"
				                   + "Pooling=" + (usePooling ? "true" : "false") + ";";
				if (string.IsNullOrEmpty(user))
				{
					// The password is placed in the string as plain text, so this result must not
					// be logged.
					connectionString += ("Integrated Security=sspi;");
				}
				else
				{
					connectionString += ("User ID=" + user + ";Password=" + unencryptedPassword + ";");
				}
				break;

			case DriverEnum.SQLite:
				// Use the 'Version=3' keyword in the connection string.
				connectionString = ""
				                   + "Version=3;"
				                   + "Pooling=" + (usePooling ? "true" : "false") + ";"
				                   + "Max Pool Size=100;";
				// SQLite is file-based, so no user is sent. A password is added only when one is
				// given.
				if (!string.IsNullOrEmpty(unencryptedPassword))
				{
					connectionString +=
						"Password=" + unencryptedPassword + ";";
				}
				break;
			}

			return connectionString;
		}

		/// <summary>
		/// Combines the server name and database name into a database name
		/// </summary>
		/// <param name="driver"></param>
		/// <param name="serverName"></param>
		/// <param name="databaseName"></param>
		/// <returns></returns>
		public static string ComposeDatabaseName(DriverEnum driver, string serverName, string databaseName)
		{
			var style = Settings.DriverStyle(driver);

			switch (style)
			{
			case ServerStyle.Codebase:
			{
				var server = serverName;
				var database = databaseName;

				if (string.IsNullOrEmpty(database))
				{
					return server;
				}
				// A backslash is used on every platform, so "srv" and "db" give "srv\db".
				return server + @"\" + database;
			}

			case ServerStyle.Access:
				return GetContainerFilename(driver, serverName, databaseName);

			case ServerStyle.SqlServer:

				// SQLite is the only SqlServer-style driver that names a file; the other drivers
				// use the plain database name.
				if (driver == DriverEnum.SQLite)
				{
					return GetContainerFilename(driver, serverName, databaseName);
				}

				return databaseName;
			}

			// This is only reached for a ServerStyle value the switch does not list.
			return null;
		}

		/// <summary>
		/// The right side pane on 'Database Connections per Computer' that gets fed to the docker.
		/// </summary>
		/// <param name="driver"></param>
		/// <param name="serverName"></param>
		/// <param name="databaseName"></param>
		/// <returns></returns>
		public static string GetConnectionStringDatabase(DriverEnum driver, string serverName, string databaseName)
		{
			string connectionString = null;
			switch (driver)
			{
			case DriverEnum.OleMsAccess:
				connectionString = ""
				                   + "DBQ=" + ComposeDatabaseName(driver, serverName, databaseName) + ";";
				break;
			case DriverEnum.OleMsVfp:
				connectionString = ""
				                   + "SourceDb=" + ComposeDatabaseName(driver, serverName, databaseName) + ";";
				break;
			case DriverEnum.OleCodebaseVfp:
				connectionString = ""
				                   + "SourceDb=" + ComposeDatabaseName(driver, serverName, databaseName) + ";";
				break;
			case DriverEnum.OdbcDb2:
				// This driver takes its database from the DSN, so nothing is added.
				connectionString = "";
				break;
			case DriverEnum.Db2:
				connectionString = ""
				                   + "DATABASE=" + GetDatabaseName(driver, databaseName) + ";";
				break;
			case DriverEnum.SqlServer:
				connectionString = ""
				                   + "DATABASE=" + GetDatabaseName(driver, databaseName) + ";";
				break;
			case DriverEnum.SQLite:
				connectionString = ""
				                   + "Data Source=" + ComposeDatabaseName(driver, serverName, databaseName) + ";";
				break;
			case DriverEnum.Oracle:
				connectionString = ""
				                   + "Data Source=" + GetDatabaseName(driver, databaseName) + ";";
				break;
			case DriverEnum.PostgreSql:
				connectionString = ""
				                   + "Database=" + GetDatabaseName(driver, databaseName) + ";";
				break;
			}

			return connectionString;
		}

		//--- Xml ------------------------------------------------------------------

		/// <summary>
		/// Get the XmlDocument from the file location.
		/// If the file does not exist or can not be parsed an empty XmlDocument is
		/// returned.
		/// </summary>
		/// <param name="filename">file to open</param>
		/// <returns>XmlDocument containing the data, or empty Xml document</returns>
		private static XmlDocument GetXmlDoc(string filename)
		{
			XmlDocument doc;

			// A single static lock serialises reads from all instances. Writes in SaveToXml do not
			// take this lock.
			lock (_syncObj)
			{
				var fileInfo = new FileInfo(filename);
				var dir = fileInfo.Directory;
				FileStream fs = null;

				try
				{
					if (dir!=null && !dir.Exists)
					{
						dir.Create();
					}

					if (fileInfo.Exists)
					{
						// ReadWrite sharing lets the file be read while another writer still holds
						// it open.
						fs = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					}
				}
				catch
				{
					// A null result means "cannot access", which differs from an empty document
					// meaning "no file yet or unparsable".
					return null;
				}

				doc = new XmlDocument();
				// With a null resolver, no external DTDs or entities are fetched while parsing.
				doc.XmlResolver = null;

				if (fs != null)
				{
					try
					{
						// A malformed file gives an empty document, so the next save replaces its
						// content with freshly built settings.
						doc.Load(fs);
					}
					catch (XmlException)
					{
						// if the Xml doc is not well formed
						// then ignore the catch and just treat as an empty Xml doc
					}
				}

				// close the file if success or XmlException
				if (fs != null)
				{
					fs.Close();
				}
			}

			return doc;
		}

		private static bool ConvertDoc(XmlDocument doc)
		{
			var elJalterel = GetJalterelElement(doc);
			if (elJalterel == null) return false;

			// for single database systems
			// rename the old "Database" elements to "PrimaryDatabase" elements
			var elPrimaryDatabase = doc.CreateElement("PrimaryDatabase");

			// The children are copied to a list first because AppendChild moves each node and
			// would change ChildNodes during the enumeration.
			var nodes = new List<XmlNode>();
			foreach (XmlNode node in elJalterel.ChildNodes)
			{
				nodes.Add(node);
			}

			foreach (var node in nodes)
			{
				elPrimaryDatabase.AppendChild(node);
			}

			// After the move, the Jalterel element's only child is PrimaryDatabase. The recursive
			// call in GetStyleElement therefore finds it and stops.
			elJalterel.AppendChild(elPrimaryDatabase);

			return true;
		}

		/// <summary>
		/// returns the Jalterel element
		/// </summary>
		/// <param name="doc">doc to get the element from</param>
		/// <returns></returns>
		private static XmlElement GetJalterelElement(XmlDocument doc)
		{
			// Every getter below creates its element when it is missing, so reading a document
			// also adds empty structure to it.
			if (doc == null) return null;

			XmlElement elJalterel = null;
			foreach (XmlNode node in doc.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "Jalterel")
				{
					elJalterel = (XmlElement) node;
					break;
				}
			}

			// create one if none existed
			if (elJalterel == null)
			{
				elJalterel = doc.CreateElement("Jalterel");
				doc.AppendChild(elJalterel);
			}

			return elJalterel;
		}

		/// <summary>
		/// retrieves the style element
		/// </summary>
		/// <param name="doc">XmlDoc to pull the element from</param>
		/// <returns></returns>
		private XmlElement GetStyleElement(XmlDocument doc)
		{
			var styleName = "PrimaryDatabase";

			var elJalterel = GetJalterelElement(doc);
			if (elJalterel == null) return null;

			XmlElement elPrimaryDatabase = null;
			foreach (XmlNode node in elJalterel.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					var name = node.Name;

					if (name == styleName)
					{
						elPrimaryDatabase = (XmlElement) node;
						break;
					}
					// A Database element directly under Jalterel marks the old single-database
					// layout. The whole content is moved under PrimaryDatabase and the search runs
					// again on the converted tree.
					if ((name == "Database")) // indicates the XML doc is an old version
					{
						if (!ConvertDoc(doc)) return null; // abort
						return GetStyleElement(doc); // and start over
					}
				}
			}

			// create one if none existed
			if (elPrimaryDatabase == null)
			{
				elPrimaryDatabase = doc.CreateElement(styleName);
				elJalterel.AppendChild(elPrimaryDatabase);
			}

			return elPrimaryDatabase;
		}

		// -- helper functions ----------------------------->

		// database
		private XmlElement GetDatabaseElement(XmlDocument doc)
		{
			var elStyle = GetStyleElement(doc);
			if (elStyle == null) return null;

			XmlElement elDatabase = null;
			foreach (XmlNode node in elStyle.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "Database")
				{
					elDatabase = (XmlElement) node;
					break;
				}
			}

			// create one if none existed
			if (elDatabase == null)
			{
				elDatabase = doc.CreateElement("Database");
				elStyle.AppendChild(elDatabase);
			}

			return elDatabase;
		}

		// data-exists (for tag initial load)
		private XmlElement GetDataExistsElement(XmlDocument doc)
		{
			var elStyle = GetStyleElement(doc);
			if (elStyle == null) return null;

			XmlElement elDataExists = null;
			foreach (XmlNode node in elStyle.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "DataExists")
				{
					elDataExists = (XmlElement) node;
					break;
				}
			}

			// create one if none existed
			if (elDataExists == null)
			{
				elDataExists = doc.CreateElement("DataExists");
				elStyle.AppendChild(elDataExists);
			}

			return elDataExists;
		}

		// table-collection
		private void RemoveAllTableCollectionElements(XmlDocument doc)
		{
			var elStyle = GetStyleElement(doc);
			if (elStyle == null) return;

			var nodes = new List<XmlNode>();
			foreach (XmlNode node in elStyle.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "TableCollection")
				{
					nodes.Add(node);
				}
			}

			foreach (var node in nodes)
			{
				elStyle.RemoveChild(node);
			}
		}

		private XmlElement GetTableCollectionElement(XmlDocument doc, string name)
		{
			var elStyle = GetStyleElement(doc);
			if (elStyle == null) return null;

			XmlElement elTableCollection = null;
			var temp = "";
			foreach (XmlNode node in elStyle.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "TableCollection")
				{
					elTableCollection = (XmlElement) node;
					// Only an element whose Name attribute equals name exactly matches. With no
					// match, a new element is appended and not reused.
					if (GetXmlValue(elTableCollection, "Name", ref temp) && temp == name)
					{
						break;
					}
					elTableCollection = null;
				}
			}

			// create one if none existed
			if (elTableCollection == null)
			{
				elTableCollection = doc.CreateElement("TableCollection");
				if (SetXmlValue(elTableCollection, "Name", name))
				{
					elStyle.AppendChild(elTableCollection);
				}
				else
				{
					elTableCollection = null;
				}
			}

			return elTableCollection;
		}

		private XmlElement[] GetTableCollectionElements(XmlDocument doc)
		{
			var elStyle = GetStyleElement(doc);
			if (elStyle == null) return null;

			var elements = new List<XmlElement>();

			foreach (XmlNode node in elStyle.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "TableCollection")
				{
					elements.Add((XmlElement) node);
				}
			}

			return elements.ToArray();
		}

		// computer settings
		private void RemoveAllComputerSettingsElements(XmlDocument doc)
		{
			var elStyle = GetStyleElement(doc);
			if (elStyle == null) return;

			var nodes = new List<XmlNode>();
			foreach (XmlNode node in elStyle.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "ComputerSettings")
				{
					nodes.Add(node);
				}
			}

			foreach (var node in nodes)
			{
				elStyle.RemoveChild(node);
			}
		}

		private XmlElement GetComputerSettingsElement(XmlDocument doc, string computerName)
		{
			var elStyle = GetStyleElement(doc);
			if (elStyle == null) return null;

			XmlElement el = null;
			var temp = "";
			foreach (XmlNode node in elStyle.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "ComputerSettings")
				{
					el = (XmlElement) node;
					if (GetXmlValue(el, "ComputerName", ref temp) && temp == computerName)
					{
						break;
					}
					el = null;
				}
			}

			// create one if none existed
			if (el == null)
			{
				el = doc.CreateElement("ComputerSettings");
				if (SetXmlValue(el, "ComputerName", computerName))
				{
					elStyle.AppendChild(el);
				}
				else
				{
					el = null;
				}
			}

			return el;
		}

		private XmlElement[] GetComputerSettingsElements(XmlDocument doc)
		{
			var elStyle = GetStyleElement(doc);
			if (elStyle == null) return null;

			var elements = new List<XmlElement>();

			foreach (XmlNode node in elStyle.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "ComputerSettings")
				{
					elements.Add((XmlElement) node);
				}
			}

			return elements.ToArray();
		}

		// low-level helpers
		private static bool GetXmlValue(XmlElement element, string key, ref string val)
		{
			if (element != null && element.HasAttribute(key))
			{
				val = element.GetAttribute(key);
				return true;
			}
			return false;
		}

		// low-level helpers
		private static bool SetXmlValue(XmlElement element, string key, string val)
		{
			if (element != null)
			{
				element.SetAttribute(key, val);
				return true;
			}
			return false;
		}

		// low-level helpers
		private static bool GetXmlValue(XmlElement element, string key, ref byte[] val)
		{
			if (element != null && element.HasAttribute(key))
			{
				// Convert.FromBase64String throws FormatException on an attribute that is not
				// valid Base64.
				val = Convert.FromBase64String(element.GetAttribute(key));
				return true;
			}
			return false;
		}

		// low-level helpers
		private static bool SetXmlValue(XmlElement element, string key, byte[] val)
		{
			if (element != null && val != null)
			{
				element.SetAttribute(key, Convert.ToBase64String(val));
				return true;
			}
			return false;
		}

		//--- "public" -------------------------------------------------------------
		/// <summary>
		/// Populates instance data with options from the Filename using Xml
		/// </summary>
		/// <returns>true if successful</returns>
		public bool LoadFromXml()
		{
			return LoadFromXml(false, null);
		}

		/// <summary>
		/// LoadFromXml
		/// </summary>
		/// <param name="testForCrashRecovery">If True then
		/// it's assumed the settings state was left behind by an instance of a
		/// Client-Server app the was abnormally terminated and the settings state
		/// will be failsafed.
		/// </param>
		/// <param name="who">Compared with the Who value of table collections
		/// that are in progress when testing for crash recovery
		/// </param>
		public bool LoadFromXml(bool testForCrashRecovery, string who)
		{
			// With no file name set, as after the default constructor, nothing can be read.
			if (_filename.Length == 0) return false;

			var doc = GetXmlDoc(this._filename);

			bool modified;
			var success = Load(doc, testForCrashRecovery, who, out modified);

			// Any upgrade or crash-recovery change found during the load is saved back straight
			// away, and a failure of that save is ignored.
			if (modified)
			{
				string reason;
				SaveToXml(out reason);
			}

			return success;
		}

		/// <summary>
		/// Store the instance data in string format. On success, returns a
		/// string that contains Xml compatible with the ParseStringXml.
		/// </summary>
		public bool SaveToXmlString(out string xml, out string reason)
		{
			// The XML string is built from a new empty document, not from the file, so it holds
			// only the settings this class writes.
			var doc = new XmlDocument();
			if (!SaveToXmlDocument(doc, out reason))
			{
				xml = null;
				return false;
			}

			var sWriter = new StringWriter();
			var writer = new XmlTextWriter(sWriter);
			writer.Formatting = Formatting.Indented;
			doc.WriteTo(writer);
			xml = sWriter.ToString();

			reason = null;
			return true;
		}

		private bool Load(XmlDocument doc, bool testForCrashRecovery, string who, out bool modified)
		{
			modified = false;
			var success = true;

			var style = "";

			// read database
			var el = GetDatabaseElement(doc);
			// A null element comes from an unreadable file or directory, and then no attribute is
			// read. The style stays "", so the driver check below makes the load fail.
			if (el != null)
			{
				// The Driver, Server, User, Password, Database and Owner attributes are required,
				// and the first one missing stops the load. The Password attribute is Base64 and
				// is decoded into a new array.
				success = GetXmlValue(el, "Driver", ref style);
				if (success)
				{
					success = GetXmlValue(el, "Server", ref _server);
				}
				if (success)
				{
					success = GetXmlValue(el, "User", ref _user);
				}
				if (success)
				{
					success = GetXmlValue(el, "Password", ref _password);
				}
				if (success)
				{
					success = GetXmlValue(el, "Database", ref _database);
				}
				if (success)
				{
					success = GetXmlValue(el, "Owner", ref _owner);
				}
				if (success)
				{
					// Port and UncBase are optional; when they are absent the current field values
					// are kept.
					GetXmlValue(el, "Port", ref _port);
					GetXmlValue(el, "UncBase", ref _uncBase);
				}
			}
			if (success)
			{
				_driver = TextToDriver(style);
				// A driver name that is unknown or missing maps to SqlServer, and its text "SQL
				// Server" then fails to match. So the load fails unless the stored text is one of
				// the exact names DriverToText produces. For example, "" gives "SQL Server" != "",
				// which is false.
				success = (style == DriverToText(_driver));
			}

			var when = "";

			// read data-exists
			if (success)
			{
				el = GetDataExistsElement(doc);
				if (el != null)
				{
					// Action and When are both optional; a missing one keeps its current value.
					if (GetXmlValue(el, "Action", ref when))
					{
						_dataExists.ActionText = when;
					}
					if (GetXmlValue(el, "When", ref when))
					{
						_dataExists.WhenText = when;
					}
				}
			}

			// read style
			if (success)
			{
				// Updating is true only for exactly "Y". A missing or other value means false.
				_updating = false;
				el = GetStyleElement(doc);
				if (el != null)
				{
					if (GetXmlValue(el, "Updating", ref when))
					{
						_updating = (when == "Y");
					}
				}
			}

			// read table-collection
			if (success)
			{
				var list = GetTableCollectionElements(doc);
				if (list != null)
				{
					for (var i = 0; i < list.Length; ++i)
					{
						when = "";

						TableCollectionInfo info = null;

						el = list[i];
						TableCollectionInfo existing;
						// A collection with no Name attribute is stored under the key "" because
						// when was cleared first. Entries already in memory are updated in place,
						// not replaced.
						if (GetXmlValue(el, "Name", ref when) &&
							_tableCollectionInfoCollection.TryGetValue(when, out existing))
						{
							info = existing;
						}

						if (info == null)
						{
							info = new TableCollectionInfo {Name = when};
							_tableCollectionInfoCollection.Add(when, info);
						}

						if (GetXmlValue(el, "Name", ref when))
						{
							info.Name = when;
						}

						if (GetXmlValue(el, "Who", ref when))
						{
							info.Who = when;
						}

						if (GetXmlValue(el, "ProcessID", ref when))
						{
							// Convert.ToInt32 throws FormatException on a non-numeric attribute,
							// and that exception leaves Load without being caught.
							info.ProcessID = Convert.ToInt32(when);
						}

						if (GetXmlValue(el, "ProcessName", ref when))
						{
							info.ProcessName = when;
						}

						if (GetXmlValue(el, "Status", ref when))
						{
							info.LoadStatusText = when;
						}

						if (GetXmlValue(el, "When", ref when))
						{
							info.WhenText = when;
						}

						if (GetXmlValue(el, "LayoutVersion", ref when))
						{
							info.LayoutVersion = Convert.ToInt32(when);
						}
						if (GetXmlValue(el, "ApprovedLayoutVersion", ref when))
						{
							info.ApprovedLayoutVersion = Convert.ToInt32(when);
						}

						// Older files have no DataVersion, so it starts equal to LayoutVersion.
						// Setting modified makes LoadFromXml write the upgraded file back at once.
						if (GetXmlValue(el, "DataVersion", ref when))
						{
							info.DataVersion = Convert.ToInt32(when);
						}
						else
						{
							modified = true;
							info.DataVersion = info.LayoutVersion;
						}
						if (GetXmlValue(el, "ApprovedDataVersion", ref when))
						{
							info.ApprovedDataVersion = Convert.ToInt32(when);
						}

						// A collection is reset only when it is InProgress, its Who equals the
						// caller's who, and a positive process id was stored. It is then reset if
						// that process no longer exists (GetProcessById throws) or now has a
						// different name, which covers a reused pid.
						if (testForCrashRecovery)
						{
							var reset = false;

							if (info.LoadStatus == TableCollectionInfo.LoadStatusEnum.InProgress &&
								info.Who == who)
							{
								var pid = info.ProcessID;
								if (pid > 0)
								{
									try
									{
										var process = System.Diagnostics.Process.GetProcessById(pid);
										var pn = string.Empty;

										// Reading ProcessName can throw for a process that has
										// exited or cannot be inspected. The name then stays
										// empty, which counts as a mismatch and triggers a reset.
										try
										{
											pn = process.ProcessName;
										}
										catch
										{
										}

										if (pn != info.ProcessName)
										{
											reset = true;
										}
									}
									catch
									{
										reset = true;
									}
								}
							}

							if (reset)
							{
								info.Reset();
							}
						}
					}
				}
			}

			// read computer-settings
			if (success)
			{
				var list = GetComputerSettingsElements(doc);
				if (list != null)
				{
					foreach (var el2 in list)
					{
						var computerName = string.Empty;
						GetXmlValue(el2, "ComputerName", ref computerName);
						
						ComputerSettings computer;
						// Computer entries are keyed by ComputerName, and a missing attribute
						// gives the key "".
						if (!_computerSettingsCollection.TryGetValue(computerName, out computer))
						{ 
							computer = new ComputerSettings(computerName);
							_computerSettingsCollection.Add(computerName, computer);
						}
						
						int? val;

						when = "";
						val = null;
						// An empty attribute means "not set" and becomes null, which matches how
						// Save writes a null int? as "".
						if (GetXmlValue(el2, "MinPoolSize", ref when) && when.Length > 0)
						{
							val = Convert.ToInt32(when);
						}
						computer.MinPoolSize = val;

						when = "";
						val = null;
						if (GetXmlValue(el2, "MaxPoolSize", ref when) && when.Length > 0)
						{
							val = Convert.ToInt32(when);
						}
						computer.MaxPoolSize = val;

						when = "";
						val = null;
						if (GetXmlValue(el2, "ConnectionLifetime", ref when) && when.Length > 0)
						{
							val = Convert.ToInt32(when);
						}
						computer.ConnectionLifetime = val;

						when = "";
						val = null;
						if (GetXmlValue(el2, "ConnectionTimeout", ref when) && when.Length > 0)
						{
							val = Convert.ToInt32(when);
						}
						computer.ConnectionTimeout = val;

						when = "";
						val = null;
						if (GetXmlValue(el2, "IncrementPoolSize", ref when) && when.Length > 0)
						{
							val = Convert.ToInt32(when);
						}
						computer.IncrementPoolSize = val;

						when = "";
						val = null;
						if (GetXmlValue(el2, "DecrementPoolSize", ref when) && when.Length > 0)
						{
							val = Convert.ToInt32(when);
						}
						computer.DecrementPoolSize = val;
					}
				}
			}

			return success;
		}

		public bool SaveToXml(out string reason)
		{
			if (_filename.Length == 0)
			{
				reason = RS.FILENAME_NOT_SET;
				return false;
			}

			// GetXmlDoc returns null when the directory or file cannot be opened. Every element
			// getter then returns null, and the save fails with the database-element reason.
			var doc = GetXmlDoc(this._filename);

			var success = SaveToXmlDocument(doc, out reason);
			if (success)
			{
				// The document is loaded from the existing file and then overwritten in full, so
				// elements this class does not manage are written back unchanged. FileMode.Create
				// truncates the old content.
				var fs = File.Open(_filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
				doc.Save(fs);
				fs.Close();
			}

			return success;
		}

		private bool SaveToXmlDocument(XmlDocument doc, out string reason)
		{
			reason = null;
			bool success;

			// write database
			var el = GetDatabaseElement(doc);
			if (el == null)
			{
				reason = RS.COULD_NOT_GET_DATABASE_ELEMENT_FROM_XML_FILE(_filename);
				success = false;
			}
			else
			{
				success = SetXmlValue(el, "Driver", DriverToText(_driver));
				if (success)
				{
					success = SetXmlValue(el, "Server", _server);
				}
				if (success)
				{
					success = SetXmlValue(el, "User", _user);
				}
				if (success)
				{
					// SetXmlValue returns false for a null byte array, so saving fails while
					// Password is null. Every step after it is then skipped.
					success = SetXmlValue(el, "Password", _password);
				}
				if (success)
				{
					success = SetXmlValue(el, "Database", _database);
				}
				if (success)
				{
					success = SetXmlValue(el, "Owner", _owner);
				}
				if (success)
				{
					SetXmlValue(el, "Port", _port);
					SetXmlValue(el, "UncBase", _uncBase);
				}
			}

			// write data-exists
			if (success)
			{
				el = GetDataExistsElement(doc);
				if (el != null)
				{
					// An unset Action or When can make the save fail from here on, because it
					// depends on what SetXmlValue does with the value.
					success = SetXmlValue(el, "Action", _dataExists.ActionText);
					if (success)
					{
						success = SetXmlValue(el, "When", _dataExists.WhenText);
					}
				}
			}

			// write style
			if (success)
			{
				el = GetStyleElement(doc);
				if (el != null)
				{
					// This is written as "Y" or "N" to match the single test Load applies.
					success = SetXmlValue(el, "Updating", (_updating ? "Y" : "N"));
				}
			}

			// write table-collection
			if (success)
			{
				// All old TableCollection elements are removed first, so entries no longer held in
				// memory vanish from the file. Each entry is then rebuilt from scratch by the
				// create path in GetTableCollectionElement.
				RemoveAllTableCollectionElements(doc);

				if (_tableCollectionInfoCollection != null)
				{
					foreach (var keyValuePair in _tableCollectionInfoCollection)
					{
						var info = keyValuePair.Value;

						success = (info != null);

						if (success)
						{
							el = GetTableCollectionElement(doc, info.Name);
							success = (el != null);
						}

						var pid = 0;
						var pn = string.Empty;
						// ProcessID and ProcessName are only meaningful while a load is running.
						// Otherwise 0 and "" are written, and crash recovery skips a pid of 0.
						if (success && info.LoadStatus == TableCollectionInfo.LoadStatusEnum.InProgress)
						{
							pid = info.ProcessID;
							pn = info.ProcessName;
						}

						if (success)
						{
							success = SetXmlValue(el, "Who", info.Who);
						}

						if (success)
						{
							success = SetXmlValue(el, "ProcessID", pid.ToString());
						}

						if (success)
						{
							success = SetXmlValue(el, "ProcessName", pn);
						}

						if (success)
						{
							success = SetXmlValue(el, "Status", info.LoadStatusText);
						}

						if (success)
						{
							success = SetXmlValue(el, "When", info.WhenText);
						}

						if (success)
						{
							success = SetXmlValue(el, "LayoutVersion", info.LayoutVersion.ToString());
						}
						// An approved version is written only when it is ahead of the current one.
						// When it is absent, Load leaves the in-memory default in place.
						if (success && info.ApprovedLayoutVersion > info.LayoutVersion)
						{
							success = SetXmlValue(el, "ApprovedLayoutVersion", info.ApprovedLayoutVersion.ToString());
						}

						if (success)
						{
							success = SetXmlValue(el, "DataVersion", info.DataVersion.ToString());
						}
						if (success && info.ApprovedDataVersion > info.DataVersion)
						{
							success = SetXmlValue(el, "ApprovedDataVersion", info.ApprovedDataVersion.ToString());
						}

						if (!success)
						{
							break;
						}
					}
				}
			}

			// write computer-settings
			if (success)
			{
				// The same remove-then-rebuild rule applies here, so the file holds exactly the
				// computers in the collection.
				RemoveAllComputerSettingsElements(doc);

				if (_computerSettingsCollection != null)
				{
					foreach (var keyValuePair in _computerSettingsCollection)
					{
						var comp = keyValuePair.Value;

						success = (comp != null);

						if (success)
						{
							el = GetComputerSettingsElement(doc, comp.ComputerName);
							success = (el != null);
						}

						if (success)
						{
							// A null int? gives "" from ToString, and Load reads "" back as null.
							success = SetXmlValue(el, "MinPoolSize", comp.MinPoolSize.ToString());
						}

						if (success)
						{
							success = SetXmlValue(el, "MaxPoolSize", comp.MaxPoolSize.ToString());
						}

						if (success)
						{
							success = SetXmlValue(el, "IncrementPoolSize", comp.IncrementPoolSize.ToString());
						}

						if (success)
						{
							success = SetXmlValue(el, "DecrementPoolSize", comp.DecrementPoolSize.ToString());
						}

						if (success)
						{
							success = SetXmlValue(el, "ConnectionLifetime", comp.ConnectionLifetime.ToString());
						}

						if (success)
						{
							success = SetXmlValue(el, "ConnectionTimeout", comp.ConnectionTimeout.ToString());
						}

						if (!success)
						{
							break;
						}
					}
				}
			}

			// A failure with no specific reason still reports a generic message. The reason stays
			// null only on success.
			reason = reason ?? "Error writing to Settings xml";
			return success;
		}
	}
}
