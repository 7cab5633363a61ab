/*
 * Loads, edits and saves one database connection profile kept in an XML settings file, and turns
 * it into driver-specific connection strings. The file has a Jalterel root holding a
 * PrimaryDatabase and a RemoteDatabase section. The _remote flag, fixed at construction, picks
 * which section an instance reads and writes, and a file whose Database element sits directly
 * under the root is converted on first access. LoadFromXml and SaveToXml both go through
 * GetXmlDoc, which rereads the file under a shared lock, so a save merges into what the file
 * already holds rather than rebuilding it. The static connection-string helpers need no instance,
 * and UseSwappedOrOriginal keeps .original and .swapped copies of the file and copies one of them
 * over the live config.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace Core.Sys
{
	#region Settings

	/// <summary>
	/// Fields start as empty strings, the Unknown driver, null password arrays and empty
	/// collections. A new instance can be saved only after Password is set, because a null array
	/// makes the required Password attribute fail to write.
	/// </summary>
	[Serializable]
	public class Settings
	{
		#region Constructors and copy constructors

		/// <summary>
		/// Creates the settings object with the settings for the data path, and defaults for the remote db.
		/// </summary>
		/// <param name="dataPath">path where config.xml is expected</param>
		/// <param name="remote">true to read settings from remote database location</param>
		/// <param name="fileName"></param>
		public Settings( string dataPath, bool remote, string fileName = DEFAULT_CONFIG_FILENAME )
		{
			// Trailing backslashes are trimmed before the path is combined, so "C:\data\" and
			// "C:\data" both give DataPath "C:\data" and a file at "C:\data\core\config.xml".
			_dataPath = dataPath.TrimEnd( new[] {'\\'} );
			_filename = GetFilename( _dataPath, fileName );
			_remote = remote;
		}

		/// <summary>
		/// Creates the settings object with the settings frile at the specified full path.
		/// </summary>
		/// <param name="filePath"></param>
		public Settings( string filePath )
		{
			// DataPath becomes the file's directory and the path is used exactly as given; an
			// instance built this way always reads the primary section.
			_dataPath = Path.GetDirectoryName( filePath );
			_filename = filePath;
			_remote = false;
		}
		/// <summary>
		/// Used by SwapPrimaryAndRemote to open the same file as either section; DataPath stays at
		/// its empty default.
		/// </summary>
		private Settings( FileInfo file, bool remote )
		{
			_filename = file.FullName;
			_remote = remote;
		}

		/// <summary>
		/// Creates a blank settings.
		/// </summary>
		/// <param name="remote"></param>
		public Settings( bool remote )
		{
			// With no filename, LoadFromXml and SaveToXml return false at once, so an instance
			// built this way works through LoadFromString and SaveToXmlString instead.
			_remote = remote;
		}
		
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="settings"></param>
		public Settings( Settings settings )
		{
			// Set basic properties.

			_filename = settings._filename;
			// Value types and strings are copied directly; strings are immutable, so sharing them
			// cannot let one copy change the other.
			_remote = settings._remote;
			_driver = settings._driver;
			_server = settings._server;
			_port = settings._port;
			_user = settings._user;
			_database = settings._database;
			_owner = settings._owner;
			_uncBase = settings._uncBase;
			_dataPath = settings._dataPath;
			_impUser = settings._impUser;
			_updating = settings._updating;

			// Copy binary properties.

			CopyBytes( settings._password, out _password );
			// Byte arrays get fresh buffers, so editing the bytes of one object's password leaves
			// the other's unchanged.
			CopyBytes( settings._impPassword, out _impPassword );

			// Handle reference properties by cloning.

			_tableCollectionInfoCollection = null;
			// Collections are rebuilt through their own copy constructors rather than shared, and
			// a null source collection stays null in the copy.
			if ( settings._tableCollectionInfoCollection != null )
			{
				_tableCollectionInfoCollection =
					new TableCollectionInfoCollection( settings._tableCollectionInfoCollection );
			}
			_computerSettingsCollection = null;
			if ( settings._computerSettingsCollection != null )
			{
				_computerSettingsCollection = new ComputerSettingsCollection( settings._computerSettingsCollection );
			}
			// _dataExists is passed to its copy constructor with no null check, so the source's
			// value is expected to be set.
			_dataExists = new DataExistsInfo( settings._dataExists );
		}

		/// <summary>
		/// Gives the caller its own array with the same length and contents, or null when the
		/// source is null.
		/// </summary>
		private static void CopyBytes( byte[] from, out byte[] to )
		{
			if ( from != null )
			{
				to = new byte[ from.Length ];
				from.CopyTo( to, 0 );
			}
			else
			{
				to = null;
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Set only by the constructors; it is empty for the Settings(bool) form, and then file
		/// loads and saves refuse to run.
		/// </summary>
		public string Filename
		{
			get { return _filename; }
		}

		public DriverEnum Driver
		{
			get { return _driver; }
			set { _driver = value; }
		}

		public string Server
		{
			get { return _server; }
			set { _server = value; }
		}

		public string Port
		{
			get { return _port; }
			set { _port = value; }
		}

		public string User
		{
			get { return _user; }
			set { _user = value; }
		}

		/// <summary>
		/// The getter and setter hand over the array reference itself, so a caller that edits the
		/// returned bytes edits this object's stored password. Only the copy constructor copies the
		/// array. The bytes are passed to Encryption.Decrypt when a connection string is built, and
		/// they are stored in XML as Base64.
		/// </summary>
		public byte[] Password
		{
			get { return _password; }
			set { _password = value; }
		}

		public string Database
		{
			get { return _database; }
			set { _database = value; }
		}

		public string Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}

		public string UncBase
		{
			get { return _uncBase; }
			set { _uncBase = value; }
		}

		public string DataPath
		{
			get { return _dataPath; }
			set { _dataPath = value; }
		}

		/// <summary>
		/// Saved as "Y" or "N" on the section element; on load only "Y" gives true.
		/// </summary>
		public bool Updating
		{
			get { return _updating; }
			set { _updating = value; }
		}

		public string ImpUser
		{
			get { return _impUser; }
			set { _impUser = value; }
		}

		public byte[] ImpPassword
		{
			get { return _impPassword; }
			set { _impPassword = value; }
		}

		/// <summary>
		/// Chooses RemoteDatabase over PrimaryDatabase for every XML read and write in this object,
		/// and cannot change after construction.
		/// </summary>
		public bool Remote
		{
			get { return _remote; }
		}

		public DataExistsInfo DataExists
		{
			get { return _dataExists; }
		}

		/// <summary>
		/// Get-only, but it returns the live collection, so entries added or removed through it are
		/// written on the next save.
		/// </summary>
		public TableCollectionInfoCollection TableCollectionInfoCollection
		{
			get { return _tableCollectionInfoCollection; }
		}

		/// <summary>
		/// Keyed by computer name; GetConnectionString looks up the current machine's name and
		/// falls back to the entry with an empty name.
		/// </summary>
		public ComputerSettingsCollection ComputerSettingsCollection
		{
			get { return _computerSettingsCollection; }
		}

		#endregion

		#region Private Members
		/// <summary>
		/// Default name for the file placed in the "core" subfolder of the data path.
		/// </summary>
		private const string DEFAULT_CONFIG_FILENAME = "config.xml";

		/// <summary>
		/// A fixed en-US culture built with user overrides turned off, so formatting through it
		/// does not follow the machine's regional settings.
		/// </summary>
		internal static readonly System.Globalization.CultureInfo
			DataCultureInfo = new System.Globalization.CultureInfo( "en-US", false );

		/// <summary>
		/// Readonly, so the file an instance works with cannot change after construction.
		/// </summary>
		private readonly string _filename = "";

		private DriverEnum _driver = DriverEnum.Unknown;
		private string _server = "";
		private readonly bool _remote;
		private string _port = "";
		private string _user = "";
		private byte[] _password;
		private string _database = "";
		private string _owner = "";
		private string _uncBase = "";
		private string _dataPath = "";
		private bool _updating;
		private string _impUser = "";
		private byte[] _impPassword;

		/// <summary>
		/// Element names form the layout Jalterel &gt; PrimaryDatabase or RemoteDatabase &gt;
		/// Database, DataExists, TableCollection and ComputerSettings; the _key constants are
		/// attribute names on those elements.
		/// </summary>
		private const string _tagPrimaryDatabase = "PrimaryDatabase";
		private const string _tagRemoteDatabase = "RemoteDatabase";
		private const string _tagJalterel = "Jalterel";
		private const string _tagDatabase = "Database";
		private const string _keyDriver = "Driver";
		private const string _keyServer = "Server";
		private const string _keyPort = "Port";
		private const string _keyUser = "User";
		private const string _keyPassword = "Password";
		private const string _keyDatabase = "Database";
		private const string _keyOwner = "Owner";
		private const string _keyUncBase = "UncBase";
		private const string _keyImpUser = "ImpUser";
		private const string _keyImpPassword = "ImpPassword";
		private const string _tagTableCollection = "TableCollection";
		private const string _keyName = "Name";
		private const string _keyWho = "Who";
		private const string _keyProcessID = "ProcessID";
		private const string _keyProcessName = "ProcessName";
		private const string _keyStatus = "Status";
		private const string _keyWhen = "When";
		private const string _keyLayoutVersion = "LayoutVersion";
		private const string _keyApprovedLayoutVersion = "ApprovedLayoutVersion";
		private const string _keyDataVersion = "DataVersion";
		private const string _keyApprovedDataVersion = "ApprovedDataVersion";
		private const string _tagComputerSettings = "ComputerSettings";
		private const string _keyComputerName = "ComputerName";
		private const string _keyMinPoolSize = "MinPoolSize";
		private const string _keyMaxPoolSize = "MaxPoolSize";
		private const string _keyIncrementPoolSize = "IncrementPoolSize";
		private const string _keyDecrementPoolSize = "DecrementPoolSize";
		private const string _keyConnectionLifetime = "ConnectionLifetime";
		private const string _keyConnectionTimeout = "ConnectionTimeout";
		private const string _tagDataExists = "DataExists";
		private const string _keyAction = "Action";
		private const string _keyUpdating = "Updating";

		/// <summary>
		/// Text stored for the Updating flag.
		/// </summary>
		private const string _valueYes = "Y";
		private const string _valueNo = "N";

		/// <summary>
		/// Static and shared by every instance, so file reads in GetXmlDoc and string parsing in
		/// LoadFromString are serialized across all Settings objects in the process.
		/// </summary>
		private static readonly object _syncObj = new object();

		/// <summary>
		/// Keyed by table collection name; Load merges file data into existing entries rather than
		/// replacing the collection.
		/// </summary>
		private TableCollectionInfoCollection
			_tableCollectionInfoCollection = new TableCollectionInfoCollection();

		private ComputerSettingsCollection _computerSettingsCollection = new ComputerSettingsCollection();

		private DataExistsInfo _dataExists = new DataExistsInfo();

		#endregion

		#region Private Methods
		/// <summary>
		/// Inserts a "core" folder, so rootPath "C:\data" gives "C:\data\core\config.xml" on
		/// Windows.
		/// </summary>
		private static string GetFilename( string rootPath, string fileName = DEFAULT_CONFIG_FILENAME )
		{
			return Path.Combine(Path.Combine(rootPath, "core"), fileName);
		}
		#endregion

		#region Internal Statics
		/// <summary>
		/// Maps each driver to the text stored in the Driver attribute; any other value, such as
		/// Unknown, gives an empty string.
		/// </summary>
		public static string DriverToText( DriverEnum driver )
		{
			var driverText = "";

			switch ( driver )
			{
				case DriverEnum.Access:
					driverText = "Access";
					break;
				case DriverEnum.Codebase:
					driverText = "Codebase";
					break;
				case DriverEnum.DB2:
					driverText = "DB2";
					break;
				case DriverEnum.FoxPro:
					driverText = "FoxPro";
					break;
				case DriverEnum.FoxProForCodebase:
					driverText = "FoxPro for Codebase";
					break;
				case DriverEnum.SQLServer:
					driverText = "SQL Server";
					break;
				case DriverEnum.SQLite:
					driverText = "SQLite";
					break;
                case DriverEnum.Oracle:
					driverText = "Oracle";
					break;
			}
			return driverText;
		}

		/// <summary>
		/// Inverse of DriverToText. Unrecognized text, including an empty string, falls back to
		/// SQLServer, and Load catches that by converting back and comparing.
		/// </summary>
		public static DriverEnum TextToDriver( string text )
		{
			DriverEnum driverEnum = DriverEnum.SQLServer;

			switch ( text )
			{
				case "Access":
					driverEnum = DriverEnum.Access;
					break;
				case "Codebase":
					driverEnum = DriverEnum.Codebase;
					break;
				case "DB2":
					driverEnum = DriverEnum.DB2;
					break;
				case "FoxPro":
					driverEnum = DriverEnum.FoxPro;
					break;
				case "FoxPro for Codebase":
					driverEnum = DriverEnum.FoxProForCodebase;
					break;
				case "SQL Server":
					driverEnum = DriverEnum.SQLServer;
					break;
				case "SQLite":
					driverEnum = DriverEnum.SQLite;
					break;
				case "Oracle":
					driverEnum = DriverEnum.Oracle;
					break;
			}
			return driverEnum;
		}

		/// <summary>
		/// Groups drivers by how ComposeDatabaseName addresses them: Files joins a folder and a
		/// name, Container builds a file path with an extension, and DBMS uses the database name,
		/// except for SQLite. Drivers not listed default to DBMS.
		/// </summary>
		public static ServerStyle DriverStyle( DriverEnum driver )
		{
			var ss = ServerStyle.DBMS;

			switch ( driver )
			{
				case DriverEnum.Access:
					ss = ServerStyle.Container;
					break;
				case DriverEnum.Codebase:
					ss = ServerStyle.Files;
					break;
				case DriverEnum.DB2:
					ss = ServerStyle.DBMS;
					break;
				case DriverEnum.FoxPro:
					ss = ServerStyle.Container;
					break;
				case DriverEnum.FoxProForCodebase:
					ss = ServerStyle.Files;
					break;
				case DriverEnum.SQLServer:
					ss = ServerStyle.DBMS;
					break;
				case DriverEnum.SQLite:
					ss = ServerStyle.DBMS;
					break;
                case DriverEnum.Oracle:
					ss = ServerStyle.DBMS;
					break;
			}
			return ss;
		}

		/// <summary>
		/// Compares all seventeen fields, including the filename and the remote flag; two nulls are
		/// equal and a single null is not. Collections and DataExists are compared through their
		/// own static Equal helpers, and byte arrays are compared by content.
		/// </summary>
		public static bool Equal( Settings a, Settings b )
		{
			if ( a == null )
			{
				return b == null;
			}
			else if ( b == null )
			{
				return false;
			}

			if ( !ComputerSettingsCollection.Equal( a._computerSettingsCollection, b._computerSettingsCollection ) ) return false;
			if ( !DataExistsInfo.Equal( a._dataExists, b._dataExists ) ) return false;
			if ( a._dataPath != b._dataPath ) return false;
			if ( a._database != b._database ) return false;
			if ( a._driver != b._driver ) return false;
			if ( !ByteArraysAreEqual( a._impPassword, b._impPassword ) ) return false;
			if ( a._impUser != b._impUser ) return false;
			if ( a._owner != b._owner ) return false;
			if ( !ByteArraysAreEqual( a._password, b._password ) ) return false;
			if ( a._port != b._port ) return false;
			if ( a._server != b._server ) return false;
			if ( !TableCollectionInfoCollection.Equal( a._tableCollectionInfoCollection,
			                                           b._tableCollectionInfoCollection ) ) return false;
			if ( a._uncBase != b._uncBase ) return false;
			if ( a._updating != b._updating ) return false;
			if ( a._user != b._user ) return false;
			if ( a._filename != b._filename ) return false;
			if ( a._remote != b._remote ) return false;

			return true;
		}

		/// <summary>
		/// Both null is equal and exactly one null is not; otherwise the lengths must match and
		/// then each byte is checked in turn. For example, {1,2} against {1,3} stops at index 1 and
		/// returns false.
		/// </summary>
		private static bool ByteArraysAreEqual( byte[] a, byte[] b )
		{
			if ( a == null || b == null )
			{
				return ( a == b );
			}
			if ( a.Length != b.Length )
			{
				return false;
			}
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( a[ i ] != b[ i ] )
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Keeps two snapshots beside the live config, "config.xml.original" and
		/// "config.xml.swapped", and copies the one chosen by swapped over "config.xml". For
		/// example, a first call with swapped true snapshots the current file as .original, builds
		/// .swapped with the two sections exchanged, and installs .swapped; a later call with false
		/// puts the .original contents back. Any failure returns false with reason set.
		/// </summary>
		public static bool UseSwappedOrOriginal( string dataPath, bool swapped, out string reason )
		{
			// Get the path to the config.xml for this db.

			string filename = GetFilename( dataPath.TrimEnd( new[] { '\\' } ), DEFAULT_CONFIG_FILENAME );

			// The suffixes are appended to the full path, giving "...\core\config.xml.original"
			// and "...\core\config.xml.swapped".
			var originalConfigFI = new FileInfo( filename + ".original" );
			var swappedConfigFI = new FileInfo( filename + ".swapped" );
			string swappedConfigPath = swappedConfigFI.FullName;

			try
			{
				// Each snapshot is taken only when it is missing, so once made it keeps the
				// contents from that first call, even if config.xml is edited later.
				if ( !File.Exists( originalConfigFI.FullName ) )
				{
					// Make a copy of the current file, now, before we modify it.

					File.Copy( filename, originalConfigFI.FullName, true );
				}
				// The .swapped copy starts as a plain copy of the live file and is then edited in
				// place.
				if ( !File.Exists( swappedConfigPath ) )
				{
					// Make a copy of the current file, now, before we modify it.

					File.Copy( filename, swappedConfigPath, true );
					// When the swap fails, the half-made copy is deleted so the next call starts
					// over instead of installing it; reason comes from SwapPrimaryAndRemote.
					if ( !SwapPrimaryAndRemote( swappedConfigFI, out reason ) )
					{
						File.Delete( swappedConfigPath );
						return false;
					}
				}
				// Overwrite is allowed, so the live config is replaced on every call, even when it
				// already holds the chosen contents.
				File.Copy( swapped ? swappedConfigFI.FullName : originalConfigFI.FullName, filename, true );
			}
			catch ( Exception e )
			{
				reason = e.Message;
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Exchanges the PrimaryDatabase and RemoteDatabase sections of the given file by loading
		/// three Settings objects on it and saving two of them back. Any exception becomes false,
		/// with its message as reason.
		/// </summary>
		private static bool SwapPrimaryAndRemote( FileInfo file, out string reason )
		{
			try
			{
				// Load the primary and remote settings

				var primarySettings = new Settings( file, false );
				// Each load must succeed, so the file needs both sections with all required
				// attributes; a file without a complete RemoteDatabase section fails at the second
				// load.
				if ( !primarySettings.LoadFromXml() )
				{
					reason = "Could not load primary database settings";
					return false;
				}
				var remoteSettings = new Settings( file, true );
				if ( !remoteSettings.LoadFromXml() )
				{
					reason = "Could not load remote database settings";
					return false;
				}

				// Load another copy of primary because we don't want to change the build data:

				var primaryAdd = new Settings( file, false );
				// A third, untouched primary copy is needed because primarySettings receives the
				// remote values first; copying from primarySettings afterwards would give
				// remoteSettings its own values back.
				if ( !primaryAdd.LoadFromXml() )
				{
					reason = "Could not load original primary database settings";
					return false;
				}

				// Swap the keys and values

				primarySettings._driver = remoteSettings._driver;
				// Arrays and collections move by reference here; these objects exist only to be
				// saved, so the shared references are not edited afterwards.
				primarySettings._server = remoteSettings._server;
				primarySettings._port = remoteSettings._port;
				primarySettings._user = remoteSettings._user;
				primarySettings._password = remoteSettings._password;
				primarySettings._database = remoteSettings._database;
				primarySettings._owner = remoteSettings._owner;
				primarySettings._uncBase = remoteSettings._uncBase;
				primarySettings._impUser = remoteSettings._impUser;
				primarySettings._impPassword = remoteSettings._impPassword;
				primarySettings._tableCollectionInfoCollection = remoteSettings._tableCollectionInfoCollection;
				primarySettings._computerSettingsCollection = remoteSettings._computerSettingsCollection;
				primarySettings._dataExists = remoteSettings._dataExists;
				primarySettings._updating = remoteSettings._updating;

				remoteSettings._driver = primaryAdd._driver;
				remoteSettings._server = primaryAdd._server;
				remoteSettings._port = primaryAdd._port;
				remoteSettings._user = primaryAdd._user;
				remoteSettings._password = primaryAdd._password;
				remoteSettings._database = primaryAdd._database;
				remoteSettings._owner = primaryAdd._owner;
				remoteSettings._uncBase = primaryAdd._uncBase;
				remoteSettings._impUser = primaryAdd._impUser;
				remoteSettings._impPassword = primaryAdd._impPassword;
				remoteSettings._tableCollectionInfoCollection = primaryAdd._tableCollectionInfoCollection;
				remoteSettings._computerSettingsCollection = primaryAdd._computerSettingsCollection;
				remoteSettings._dataExists = primaryAdd._dataExists;
				remoteSettings._updating = primaryAdd._updating;

				// Write back the settings

				if ( !primarySettings.SaveToXml( out reason ) )
				{
					return false;
				}

				// Each save rereads the file through GetXmlDoc, so the remote save starts from the
				// file the primary save just wrote and keeps its changes. Each object rewrites
				// only the section that matches its _remote flag.
				if ( !remoteSettings.SaveToXml( out reason ) )
				{
					return false;
				}
			}
			catch ( Exception e )
			{
				reason = e.Message;
				return false;
			}
			reason = null;
			return true;
		}

		#endregion
		#region Public Methods
		/// <summary>
		/// Get-or-create: an unknown name gets a new entry with LayoutVersion and DataVersion both
		/// set to defaultAppLayoutVersion (3 gives 3 and 3). The entry is added to the collection,
		/// so the next save writes it.
		/// </summary>
		public TableCollectionInfo GetTableCollectionInfo( string name, int defaultAppLayoutVersion )
		{
			TableCollectionInfo tci;

			if ( !_tableCollectionInfoCollection.TryGetValue( name, out tci ) )
			{
				tci = new TableCollectionInfo
				      	{
				      		Name = name,
				      		LayoutVersion = defaultAppLayoutVersion,
				      		DataVersion = defaultAppLayoutVersion
				      	};
				_tableCollectionInfoCollection.Add( tci.Name, tci );
			}
			return tci;
		}

		/// <summary>
		/// Returns whether the entry existed. A save purges and rewrites every TableCollection
		/// element, so the removed entry's element is gone from the file after the next save.
		/// </summary>
		public bool RemoveTableCollectionInfo( string name )
		{
			if ( _tableCollectionInfoCollection.ContainsKey( name ) )
			{
				_tableCollectionInfoCollection.Remove( name );
				return true;
			}
			return false;
		}

		public string GetConnectionString( bool usePooling, Encryption encryptor, bool includeAdvancedPoolingFeatures = true )
		{
			ComputerSettings cs = null;
			// Per-machine pool settings come from the entry named for Environment.MachineName,
			// then the entry with an empty name, and otherwise none are used.
			if ( this.ComputerSettingsCollection != null )
			{
                if ( !this.ComputerSettingsCollection.TryGetValue( Environment.MachineName, out cs ) )
				{
					this.ComputerSettingsCollection.TryGetValue( "", out cs );
				}
			}
			// The password is decrypted by the given Encryption, and the database part is always
			// appended, even for an empty Database. Example: SQL Server, server "S1", no user,
			// Database "Main" and pooling on give "Server=S1;Pooling=true;Integrated
			// Security=sspi;DATABASE=Main;".
			return MakeConnectionString( Driver, Server, User, encryptor.Decrypt( Password ), usePooling, cs, includeAdvancedPoolingFeatures ) +
			       GetConnectionStringDatabase( Driver, Server, Database );
		}

		/// <summary>
		/// Only Files-style drivers lose a trailing directory separator, so "tables\" becomes
		/// "tables". The DB2, SQL Server and Oracle calls from GetConnectionStringDatabase get the
		/// name back unchanged.
		/// </summary>
		public static string GetDatabaseName( DriverEnum driver, string databaseName )
		{
			ServerStyle ss = DriverStyle( driver );
			if ( ss == ServerStyle.Files )
			{
				return databaseName.TrimEnd( Path.DirectorySeparatorChar );
			}
			return databaseName;
		}

		/// <summary>
		/// Uses the server value as a folder and joins it with the database name plus the driver's
		/// extension, so "C:\db" and "main" for Access give "C:\db\main.mdb". A null or empty
		/// database name returns the server value alone.
		/// </summary>
		[NotNull]
		private static string GetContainerFilename( DriverEnum driver, string serverName, string databaseName )
		{
			var mdbQlf = serverName;
			var filename = databaseName;

			if ( String.IsNullOrEmpty( filename ) )
			{
				return mdbQlf;
			}
			return Path.Combine( mdbQlf, filename + GetDatabaseExtension( driver ) );
		}

		/// <summary>
		/// Only Access, FoxPro and SQLite have a file extension; every other driver gets an empty
		/// string.
		/// </summary>
		public static string GetDatabaseExtension( DriverEnum driver )
		{
			var mdbQlf = "";

			switch ( driver )
			{
				case DriverEnum.Access:
					mdbQlf = ".mdb";
					break;
				case DriverEnum.FoxPro:
					mdbQlf = ".dbc";
					break;
				case DriverEnum.SQLite:
					mdbQlf = ".db3";
					break;
			}
			return mdbQlf;
		}

		/// <summary>
		/// Adds the database part only when databaseName is non-empty, whereas GetConnectionString
		/// always adds it.
		/// </summary>
		public static string MakeConnectionString( DriverEnum driver, string serverName, string databaseName, string user,
		                                           string unencryptedPassword, bool usePooling, ComputerSettings computerSettings,
												   bool includeAdvancedPoolingFeatures = true)
		{
			string qlf = MakeConnectionString( driver, serverName, user, unencryptedPassword, usePooling, computerSettings, includeAdvancedPoolingFeatures );
			if ( !String.IsNullOrEmpty( databaseName ) )
			{
				qlf += GetConnectionStringDatabase( driver, serverName, databaseName );
			}
			return qlf;
		}

		/// <summary>
		/// Builds the driver, pooling and credential part of the string;
		/// GetConnectionStringDatabase adds the database or file location separately. A driver not
		/// listed gives an empty string.
		/// </summary>
		public static string MakeConnectionString( DriverEnum driver, string serverName, string user, string unencryptedPassword,
		                                           bool usePooling, ComputerSettings computerSettings, bool includeAdvancedPoolingFeatures = true )
		{
			var cnStr = "";

			switch ( driver )
			{
				case DriverEnum.Access:
					cnStr = "Driver={Microsoft Access Driver (*.mdb)};";
					break;
				case DriverEnum.FoxPro:
					cnStr = "Driver={Microsoft Visual FoxPro Driver};SourceType=DBC;";
					break;
				case DriverEnum.FoxProForCodebase:
					cnStr = "Driver={Microsoft Visual FoxPro Driver};SourceType=DBF;";
					break;
				case DriverEnum.Codebase:
					cnStr = "Driver={CodeBaseDB2Stand};UID=;";
					break;
				case DriverEnum.DB2:
					// DB2 gets credentials only when a user is given; with no user, neither User
					// ID nor Password is written.
					cnStr = string.Empty + "Pooling=" + ( usePooling ? "true" : "false" ) + ";";
					if ( !String.IsNullOrEmpty( user ) )
					{
						cnStr += "User ID=" + user + ";Password=" + unencryptedPassword + ";";
					}
					break;
				case DriverEnum.Oracle:
					{
						// Oracle example: pooling on, MinPoolSize 5, MaxPoolSize 20, user "u" and
						// password "p" give "Pooling=true;Min Pool Size=5;Max Pool Size=20;User
						// ID=u;Password=p;".
						cnStr = usePooling ? "Pooling=true;" : "Pooling=false;";
						if ( computerSettings != null )
						{
							// The pool size settings only apply when pooling is used.

							if ( usePooling )
							{
								if ( computerSettings.MinPoolSize != null )
								{
									cnStr += "Min Pool Size=" + computerSettings.MinPoolSize.Value + ";";
								}

								if ( computerSettings.MaxPoolSize != null )
								{
									cnStr += "Max Pool Size=" + computerSettings.MaxPoolSize.Value + ";";
								}

								// Increment, decrement and timeout values are added only when
								// includeAdvancedPoolingFeatures is true, while Connection
								// Lifetime below is added whenever pooling is on and a lifetime is
								// set.
								if ( includeAdvancedPoolingFeatures )
								{
									if ( computerSettings.IncrementPoolSize != null )
									{
										cnStr += "Incr Pool Size=" + computerSettings.IncrementPoolSize.Value + ";";
									}
									if ( computerSettings.DecrementPoolSize != null )
									{
										cnStr += "Decr Pool Size=" + computerSettings.DecrementPoolSize.Value + ";";
									}

									if ( computerSettings.ConnectionTimeout != null )
									{
										cnStr += "Connection Timeout=" + computerSettings.ConnectionTimeout.Value + ";";
									}

								}

								// The "Connection Lifetime" is the amount of time the object will be allowed to live.

								if ( computerSettings.ConnectionLifetime != null )
								{
									cnStr += "Connection Lifetime=" + computerSettings.ConnectionLifetime.Value + ";";
								}
							}
						}
						// An empty user switches to Integrated Security instead of sending a
						// password.
						if ( String.IsNullOrEmpty( user ) )
						{
							cnStr += "Integrated Security=yes;";
						}
						else
						{
							cnStr += "User ID=" + user + ";Password=" + unencryptedPassword + ";";
						}
					}
					break;
				case DriverEnum.SQLServer:
					// Example: server "S1", no user and pooling off give
					// "Server=S1;Pooling=false;Integrated Security=sspi;".
					cnStr = "Server=" + serverName + ";Pooling=" + ( usePooling ? "true" : "false" ) + ";";
					if ( String.IsNullOrEmpty( user ) )
					{
						cnStr += "Integrated Security=sspi;";
					}
					else
					{
						cnStr += "User ID=" + user + ";Password=" + unencryptedPassword + ";";
					}
					break;
				case DriverEnum.SQLite:
					// SQLite always gets a pool ceiling of 100, whatever ComputerSettings holds,
					// and gets a Password entry only when the password is non-empty.
					cnStr = "Version=3;Pooling=" + ( usePooling ? "true" : "false" ) + ";Max Pool Size=100;";
					if ( !string.IsNullOrEmpty( unencryptedPassword ) )
					{
						cnStr += PASSWORD_TAG + unencryptedPassword + ";";
					}
					break;
			}
			return cnStr;
		}

		/// <summary>
		/// Builds the full location of a database. Files drivers join server and name with a
		/// backslash, so "C:\cb" and "tables" give "C:\cb\tables". Container drivers and SQLite get
		/// a file path with an extension, and other DBMS drivers get the name unchanged.
		/// </summary>
		public static string ComposeDatabaseName( DriverEnum driver, string serverName, string databaseName )
		{
			ServerStyle ss = DriverStyle( driver );

			switch ( ss )
			{
				case ServerStyle.Files:
					var codebase = serverName;
					var files = databaseName;

					if ( String.IsNullOrEmpty( files ) )
					{
						return codebase;
					}
					return codebase + "\\" + files;
				case ServerStyle.Container:
					return GetContainerFilename( driver, serverName, databaseName );
				case ServerStyle.DBMS:
					if ( driver == DriverEnum.SQLite )
					{
						return GetContainerFilename( driver, serverName, databaseName );
					}
					return databaseName;
			}
			return null;
		}

		/// <summary>
		/// Key prefix used for the SQLite password entry.
		/// </summary>
		public const string PASSWORD_TAG = "Password=";

		/// <summary>
		/// Returns the location part of a connection string: "DBQ=" for Access, "SourceDb=" for
		/// both FoxPro forms, "DATABASE=" for DB2 and SQL Server, and "Data Source=" for SQLite and
		/// Oracle. Codebase gets an empty string, and a driver not listed gets null.
		/// </summary>
		public static string GetConnectionStringDatabase( DriverEnum driver, string serverName, string databaseName )
		{
			string cnStr = null;

			switch ( driver )
			{
				case DriverEnum.Access:
					cnStr = "DBQ=" + ComposeDatabaseName( driver, serverName, databaseName ) + ";";
					break;
				case DriverEnum.FoxPro:
					cnStr = "SourceDb=" + ComposeDatabaseName( driver, serverName, databaseName ) + ";";
					break;
				case DriverEnum.FoxProForCodebase:
					cnStr = "SourceDb=" + ComposeDatabaseName( driver, serverName, databaseName ) + ";";
					break;
				case DriverEnum.Codebase:
					cnStr = "";
					break;
				case DriverEnum.DB2:
					cnStr = "DATABASE=" + GetDatabaseName( driver, databaseName ) + ";";
					break;
				case DriverEnum.SQLServer:
					cnStr = "DATABASE=" + GetDatabaseName( driver, databaseName ) + ";";
					break;
				case DriverEnum.SQLite:
					cnStr = "Data Source=" + ComposeDatabaseName( driver, serverName, databaseName ) + ";";
					break;
				case DriverEnum.Oracle:
					cnStr = "Data Source=" + GetDatabaseName( driver, databaseName ) + ";";
					break;
			}
			return cnStr;
		}

		#endregion
		#region XML Source Management

		/// <summary>
		/// Returns the parsed document for the file, an empty document when the file does not
		/// exist, or null when the folder cannot be created or the file cannot be opened. Callers
		/// see null as failure through GetDatabaseElement.
		/// </summary>
		private static XmlDocument GetXmlDoc( string filename )
		{
			XmlDocument doc;
			lock ( _syncObj )
			{
				var fileInfo = new FileInfo( filename );
				DirectoryInfo dirInfo = fileInfo.Directory;
				FileStream file = null;

				//  See if the directory must be created, and could not be
				try
				{
					// Creating the folder here lets a save into a new data path work, because
					// SaveToXml opens the file with FileMode.Create, which needs the folder to
					// exist.
					if ( ( dirInfo != null ) && ( !dirInfo.Exists ) )
					{
						dirInfo.Create();
					}
					if ( fileInfo.Exists )
					{
						// ReadWrite sharing lets the file be read while another handle has it open
						// for writing.
						file = fileInfo.Open( FileMode.Open, FileAccess.Read, FileShare.ReadWrite );
					}
				}
				catch
				{
					return null;
				}

				// With no resolver, external DTDs and entities named in the file are not fetched
				// during loading.
				doc = new XmlDocument { XmlResolver = null };
				if ( file != null )
				{
					// A parse failure is not reported; the caller gets the document object anyway.
					try
					{
						doc.Load( file );
					}
					catch ( XmlException )
					{
					}
				}
				if ( file != null )
				{
					file.Close();
				}
			}
			return doc;
		}

		/// <summary>
		/// Converts the older layout, in which the Database element sat directly under Jalterel, by
		/// moving every child of Jalterel into a new PrimaryDatabase element. It returns false only
		/// when there is no document.
		/// </summary>
		private static bool ConvertDoc( XmlDocument doc )
		{
			// GetJalterelElement returns null only for a null document, which is the only way this
			// conversion fails.
			XmlElement parentElement = GetJalterelElement( doc );
			if ( parentElement == null )
			{
				return false;
			}

			// Add new Database child element

			XmlElement pd = doc.CreateElement( _tagPrimaryDatabase );

			// Move all of the keys from the parent to this child

			var childNodes = new List<XmlNode>();

			// Children are copied to a list first because AppendChild moves each node out of
			// parentElement, which would change ChildNodes while it is being enumerated.
			foreach ( XmlNode node in parentElement.ChildNodes )
			{
				childNodes.Add( node );
			}
			foreach ( XmlNode childNode in childNodes )
			{
				pd.AppendChild( childNode );
			}
			// Afterwards the root holds only the new PrimaryDatabase element, with the old
			// Database element inside it.
			parentElement.AppendChild( pd );

			return true;
		}

		/// <summary>
		/// Finds the top-level Jalterel element, or creates it and appends it to the document when
		/// it is absent. Returns null only for a null document.
		/// </summary>
		private static XmlElement GetJalterelElement( XmlDocument doc )
		{
			if ( doc == null )
			{
				return null;
			}
			XmlElement parentElement = null;
			foreach ( XmlNode parentNode in doc.ChildNodes )
			{
				if ( ( parentNode.NodeType == XmlNodeType.Element )
				     && ( parentNode.Name == _tagJalterel ) )
				{
					parentElement = (XmlElement) parentNode;
					break;
				}
			}
			if ( parentElement == null )
			{
				parentElement = doc.CreateElement( _tagJalterel );
				doc.AppendChild( parentElement );
			}

			return parentElement;
		}

		/// <summary>
		/// Finds or creates this instance's section under the root. Child elements are scanned in
		/// order: the section tag is returned, a bare Database element converts the old layout and
		/// restarts the search, and any other element is passed over. After conversion the second
		/// pass finds PrimaryDatabase, or creates RemoteDatabase for a remote instance.
		/// </summary>
		private XmlElement GetStyleElement( XmlDocument doc )
		{
			string tagElementType = _remote ? _tagRemoteDatabase : _tagPrimaryDatabase;
			XmlElement parentElement = GetJalterelElement( doc );
			if ( parentElement == null )
			{
				return null;
			}

			XmlElement childElement = null;
			foreach ( XmlNode childNode in parentElement.ChildNodes )
			{
				if ( childNode.NodeType == XmlNodeType.Element )
				{
					// happy case a Database element withinside of a PrimaryDatabase element or
					// RemoteDatabase element.

					if ( childNode.Name == tagElementType )
					{
						childElement = (XmlElement) childNode;
						break;
					}

					// conversion case: find the Database element within a Jalterel element parent

					if ( childNode.Name == _tagDatabase )
					{
						// move the Database element into a new PrimaryDatabase tag under the Jalterel element parent

						if ( !ConvertDoc( doc ) )
						{
							return null;
						}

						// now we expect the code branch we're taking should be satisfied next time through

						return GetStyleElement( doc );
					}
				}
			}

			// A missing section is created only in memory and reaches the file only if the
			// document is saved later.
			if ( childElement == null )
			{
				childElement = doc.CreateElement( tagElementType );
				parentElement.AppendChild( childElement );
			}

			return childElement;
		}

		/// <summary>
		/// Finds or creates the Database element inside the section; like the other getters, it
		/// changes the document even during a load.
		/// </summary>
		private XmlElement GetDatabaseElement( XmlDocument doc )
		{
			XmlElement parentElement = GetStyleElement( doc );
			if ( parentElement == null )
			{
				return null;
			}

			XmlElement childElement = null;
			foreach ( XmlNode childNode in parentElement.ChildNodes )
			{
				if ( ( childNode.NodeType == XmlNodeType.Element )
				     && ( childNode.Name == _tagDatabase ) )
				{
					childElement = (XmlElement) childNode;
					break;
				}
			}
			if ( childElement == null )
			{
				childElement = doc.CreateElement( _tagDatabase );
				parentElement.AppendChild( childElement );
			}

			return childElement;
		}

		/// <summary>
		/// Finds or creates the DataExists element inside the section, in the same way.
		/// </summary>
		private XmlElement GetDataExistsElement( XmlDocument doc )
		{
			XmlElement parentElement = GetStyleElement( doc );
			if ( parentElement == null )
			{
				return null;
			}

			XmlElement childElement = null;
			foreach ( XmlNode childNode in parentElement.ChildNodes )
			{
				if ( ( childNode.NodeType == XmlNodeType.Element )
				     && ( childNode.Name == _tagDataExists ) )
				{
					childElement = (XmlElement) childNode;
					break;
				}
			}
			if ( childElement == null )
			{
				childElement = doc.CreateElement( _tagDataExists );
				parentElement.AppendChild( childElement );
			}

			return childElement;
		}

		/// <summary>
		/// Removes every TableCollection element of this section so a save can rewrite the list
		/// from the in-memory collection; the other section's elements are left as they are.
		/// </summary>
		private void RemoveAllTableCollectionElements( XmlDocument doc )
		{
			XmlElement parentElement = GetStyleElement( doc );
			if ( parentElement == null )
			{
				return;
			}
			var childNodes = new List< XmlNode >();
			foreach ( XmlNode childNode in parentElement.ChildNodes )
			{
				if ( ( childNode.NodeType == XmlNodeType.Element )
				     && ( childNode.Name == _tagTableCollection ) )
				{
					childNodes.Add( childNode );
				}
			}
			// Removal comes after the scan because removing nodes during enumeration would change
			// ChildNodes and skip some of them.
			foreach ( XmlNode node in childNodes )
			{
				parentElement.RemoveChild(node);
			}
		}

		/// <summary>
		/// Returns the TableCollection element whose Name attribute equals name, or appends a new
		/// one carrying that Name. An element without a Name attribute never matches.
		/// </summary>
		private XmlElement GetTableCollectionElement( XmlDocument doc, string name )
		{
			XmlElement parentElement = GetStyleElement( doc );
			if ( parentElement == null )
			{
				return null;
			}

			XmlElement childElement = null;
			// scratch is compared only when GetXmlValue found the attribute, so a leftover value
			// from an earlier element is never compared.
			string scratch = "";
			foreach ( XmlNode childNode in parentElement.ChildNodes )
			{
				if ( ( childNode.NodeType == XmlNodeType.Element )
				     && ( childNode.Name == _tagTableCollection ) )
				{
					childElement = (XmlElement) childNode;
					// find the existing element with name attribute like name argument

					if ( GetXmlValue( childElement, _keyName, ref scratch ) && ( scratch == name ) )
					{
						break;
					}
					childElement = null;
				}
			}
			if ( childElement == null )
			{
				// element with specified name attribute must be created

				childElement = doc.CreateElement( _tagTableCollection );
				if ( SetXmlValue( childElement, _keyName, name ) )
				{
					parentElement.AppendChild( childElement );
				}
				else
				{
					childElement = null;
				}
			}

			return childElement;
		}

		/// <summary>
		/// An array of the section's TableCollection elements in document order, or null when there
		/// is no section.
		/// </summary>
		private XmlElement[] GetTableCollectionElements( XmlDocument doc )
		{
			XmlElement parentElement = GetStyleElement( doc );
			if ( parentElement == null )
			{
				return null;
			}

			var childNodes = new List< XmlElement >();
			foreach ( XmlNode childNode in parentElement.ChildNodes )
			{
				if ( ( childNode.NodeType == XmlNodeType.Element )
				     && ( childNode.Name == _tagTableCollection ) )
				{
					childNodes.Add( (XmlElement) childNode );
				}
			}

			return childNodes.ToArray();
		}

		/// <summary>
		/// The same purge as for TableCollection, applied to ComputerSettings elements.
		/// </summary>
		private void RemoveAllComputerSettingsElements( XmlDocument doc )
		{
			XmlElement parentElement = GetStyleElement( doc );
			if ( parentElement == null )
			{
				return;
			}
			var childNodes = new List< XmlNode >();
			foreach ( XmlNode childNode in parentElement.ChildNodes )
			{
				if ( ( childNode.NodeType == XmlNodeType.Element )
				     && ( childNode.Name == _tagComputerSettings ) )
				{
					childNodes.Add( childNode );
				}
			}
			foreach ( XmlNode node in childNodes )
			{
				parentElement.RemoveChild( node );
			}
		}

		/// <summary>
		/// Finds or creates an element by its ComputerName attribute, in the same way as
		/// GetTableCollectionElement.
		/// </summary>
		private XmlElement GetComputerSettingsElement( XmlDocument doc, string computerName )
		{
			XmlElement parentElement = GetStyleElement( doc );
			if ( parentElement == null )
			{
				return null;
			}

			XmlElement childElement = null;
			string scratch = "";
			foreach ( XmlNode childNode in parentElement.ChildNodes )
			{
				if ( ( childNode.NodeType == XmlNodeType.Element )
				     && ( childNode.Name == _tagComputerSettings ) )
				{
					childElement = (XmlElement) childNode;
					// find the existing element with name attribute like name argument

					if ( GetXmlValue( childElement, _keyComputerName, ref scratch ) && ( scratch == computerName ) )
					{
						break;
					}
					childElement = null;
				}
			}
			if ( childElement == null )
			{
				// element with specified name attribute must be created

				childElement = doc.CreateElement( _tagComputerSettings );
				if ( SetXmlValue( childElement, _keyComputerName, computerName ) )
				{
					parentElement.AppendChild( childElement );
				}
				else
				{
					childElement = null;
				}
			}

			return childElement;
		}

		/// <summary>
		/// An array of the section's ComputerSettings elements in document order, or null when
		/// there is no section.
		/// </summary>
		private XmlElement[] GetComputerSettingsElements( XmlDocument doc )
		{
			XmlElement parentElement = GetStyleElement( doc );
			if ( parentElement == null )
			{
				return null;
			}

			var childNodes = new List< XmlElement >();
			foreach ( XmlNode childNode in parentElement.ChildNodes )
			{
				if ( ( childNode.NodeType == XmlNodeType.Element )
				     && ( childNode.Name == _tagComputerSettings ) )
				{
					childNodes.Add( (XmlElement) childNode );
				}
			}

			return childNodes.ToArray();
		}

		/// <summary>
		/// Leaves val untouched when the attribute is absent, so callers keep their default or
		/// earlier value; the result says whether the attribute existed.
		/// </summary>
		private static bool GetXmlValue( XmlElement element, string key, ref string val )
		{
			if ( ( element != null ) && ( element.HasAttribute( key ) ) )
			{
				val = element.GetAttribute( key );
				return true;
			}
			return false;
		}

		/// <summary>
		/// A missing attribute, or an empty one written for a null value, gives null; other text
		/// goes through Convert.ToInt32.
		/// </summary>
		private static int? GetXmlNullableInt( XmlElement element, string key )
		{
			string text = null;
			if ( GetXmlValue( element, key, ref text ) && text.Length != 0 )
			{
				// Non-numeric text such as "abc" makes Convert.ToInt32 throw a FormatException,
				// and Load does not catch it.
				return Convert.ToInt32( text );
			}
			return null;
		}

		/// <summary>
		/// Always writes when the element exists, so the result is false only for a null element.
		/// </summary>
		private static bool SetXmlValue( XmlElement element, string key, string val )
		{
			if ( element != null )
			{
				element.SetAttribute( key, val );
				return true;
			}
			return false;
		}

		private static bool GetXmlValue( XmlElement element, string key, ref byte[] val )
		{
			if ( ( element != null ) && ( element.HasAttribute( key ) ) )
			{
				// The attribute holds Base64 text; text that is not valid Base64 throws a
				// FormatException out of Load.
				val = Convert.FromBase64String( element.GetAttribute( key ) );
				return true;
			}
			return false;
		}

		private static bool SetXmlValue( XmlElement element, string key, byte[] val )
		{
			// A null array writes nothing and returns false. For the required Password that fails
			// the save; for ImpPassword the result is ignored.
			if ( ( element != null ) && ( val != null ) )
			{
				element.SetAttribute( key, Convert.ToBase64String( val ) );
				return true;
			}
			return false;
		}

		#endregion
		#region XML File, String Management

		// loads the values from the xml source in the settings object.
		public bool LoadFromXml()
		{
			// A plain load with no crash-recovery test and no owner name.
			return LoadFromXml( false, null );
		}

		/// <summary>
		/// Reads this instance's section of the file into the fields. With testForCrashRecovery,
		/// in-progress table collections owned by who whose recorded process is gone are reset.
		/// Returns false when no filename is set or required values are missing.
		/// </summary>
		public bool LoadFromXml( bool testForCrashRecovery, string who )
		{
			if ( ( _filename.Length == 0 ) )
			{
				return false;
			}
			XmlDocument doc = GetXmlDoc( _filename );
			bool modified;
			// Load can fill some fields even when it returns false, because the required
			// attributes are read one by one and reading stops at the first missing one.
			bool result = Load( doc, testForCrashRecovery, who, out modified );

			// Save down crash recovery if necessary.

			if ( modified )
			{
				// modified is set when a table collection lacked DataVersion, and the file is
				// rewritten so the derived value is stored. The save result is ignored, so the
				// load result stands either way.
				string reason;
				SaveToXml( out reason );
			}
			return result;
		}

		public bool LoadFromString( string xml )
		{
			// An empty string is refused. Below, modified is discarded because there is no file to
			// update.
			if ( xml.Length == 0 )
			{
				return false;
			}
			var doc = new XmlDocument { XmlResolver = null };
			bool modified;
			try
			{
				// Parsing uses the same static lock as file reads.
				lock ( _syncObj )
				{
					doc.LoadXml( xml );
				}
			}
			catch ( XmlException )
			{
				return false;
			}
			return Load( doc, false, null, out modified );
		}

		public bool SaveToXmlString( out string xml, out string reason )
		{
			// Starts from an empty document, so the output holds only this instance's section
			// under a new Jalterel root.
			var doc = new XmlDocument();
			if ( !SaveToXmlDocument( doc, out reason ) )
			{
				xml = null;
				return false;
			}

			TextWriter stringBuilder = new StringWriter();
			// Indented formatting puts each element on its own line in the returned text.
			var writer = new XmlTextWriter( stringBuilder ) { Formatting = Formatting.Indented };
			doc.WriteTo( writer );
			xml = stringBuilder.ToString();

			reason = null;
			return true;
		}

		/// <summary>
		/// Fills the fields in stages, each running only after every earlier stage succeeded:
		/// connection attributes, the driver check, DataExists, the Updating flag, table
		/// collections, then computer settings. modified reports values that were derived and
		/// should be saved back.
		/// </summary>
		private bool Load( XmlDocument doc, bool testForCrashRecovery, string who, out bool modified )
		{
			modified = false;

			bool wasAble = true;
			var driverText = "";
			// The result is null only when the document is null.
			XmlElement element = GetDatabaseElement( doc );

			if ( element != null )
			{
				// Driver, Server, User, Password, Database and Owner are required. The && chain
				// stops at the first missing one, but values read before it are already stored.
				wasAble = wasAble && GetXmlValue( element, _keyDriver, ref driverText );
				wasAble = wasAble && GetXmlValue( element, _keyServer, ref _server );
				wasAble = wasAble && GetXmlValue( element, _keyUser, ref _user );
				wasAble = wasAble && GetXmlValue( element, _keyPassword, ref _password );
				wasAble = wasAble && GetXmlValue( element, _keyDatabase, ref _database );
				wasAble = wasAble && GetXmlValue( element, _keyOwner, ref _owner );
				// Port, UncBase, ImpUser and ImpPassword are optional and are read only once all
				// required attributes exist.
				if ( wasAble )
				{
					GetXmlValue( element, _keyPort, ref _port );
					GetXmlValue( element, _keyUncBase, ref _uncBase );
					GetXmlValue( element, _keyImpUser, ref _impUser );
					GetXmlValue( element, _keyImpPassword, ref _impPassword );
				}
			}

			// With a null document, wasAble is still true and driverText is empty. An empty string
			// maps to SQLServer, whose text "SQL Server" differs, so the load fails at the check
			// below.
			if ( wasAble )
			{
				_driver = TextToDriver( driverText );
				// Round-trip check: "Oracle" maps back to "Oracle" and passes, while "MySQL" maps
				// to SQLServer, gives "SQL Server" and fails.
				wasAble = driverText == DriverToText( _driver );
			}

			var scratchText = "";
			if ( wasAble )
			{
				// GetDataExistsElement creates the element when it is missing, so this stage reads
				// only attributes that exist and never fails.
				element = GetDataExistsElement( doc );

				// We removing validation errors, so we will always have this element.

				if ( element != null )
				{
					if ( GetXmlValue( element, _keyAction, ref scratchText ) )
					{
						_dataExists.ActionText = scratchText;
					}
					if ( GetXmlValue( element, _keyWhen, ref scratchText ) )
					{
						_dataExists.WhenText = scratchText;
					}
				}
			}

			if ( wasAble )
			{
				// default to not updating
				_updating = false;

				element = GetStyleElement( doc );
				// We removing validation errors, so we will always have this element.

				if ( element != null && GetXmlValue( element, _keyUpdating, ref scratchText ) )
				{
					// Any text other than "Y", such as "y" or "N", gives false.
					_updating = scratchText == _valueYes;
				}
			}
			if ( wasAble )
			{
				XmlElement[] elements = GetTableCollectionElements( doc );
				if ( elements != null )
				{
					string scratch = "";
					foreach ( XmlElement element0 in elements )
					{
						scratch = "";

						TableCollectionInfo tableColletionInfo = null;
						TableCollectionInfo tableCollectionInfo;
						// The element's Name picks the in-memory entry to update. A missing Name
						// leaves scratch empty, so the entry keyed by the empty string is used or
						// created.
						if ( GetXmlValue( element0, _keyName, ref scratch ) && _tableCollectionInfoCollection.TryGetValue( scratch, out tableCollectionInfo ) )
						{
							tableColletionInfo = tableCollectionInfo;
						}

						if ( tableColletionInfo == null )
						{
							tableColletionInfo = new TableCollectionInfo { Name = scratch };
							_tableCollectionInfoCollection.Add( scratch, tableColletionInfo );
						}

						// scratch is reused for every attribute below and is not cleared between
						// them, so each assignment is guarded by its own GetXmlValue result.
						if ( GetXmlValue( element0, _keyName, ref scratch ) )
						{
							tableColletionInfo.Name = scratch;
						}
						if ( GetXmlValue( element0, _keyWho, ref scratch ) )
						{
							tableColletionInfo.Who = scratch;
						}
						if ( GetXmlValue( element0, _keyProcessID, ref scratch ) )
						{
							tableColletionInfo.ProcessID = Convert.ToInt32( scratch );
						}
						if ( GetXmlValue( element0, _keyProcessName, ref scratch ) )
						{
							tableColletionInfo.ProcessName = scratch;
						}
						if ( GetXmlValue( element0, _keyStatus, ref scratch ) )
						{
							tableColletionInfo.LoadStatusText = scratch;
						}
						if ( GetXmlValue( element0, _keyWhen, ref scratch ) )
						{
							tableColletionInfo.WhenText = scratch;
						}

						if ( GetXmlValue( element0, _keyLayoutVersion, ref scratch ) )
						{
							tableColletionInfo.LayoutVersion = Convert.ToInt32( scratch );
						}

						if ( GetXmlValue( element0, _keyApprovedLayoutVersion, ref scratch ) )
						{
							tableColletionInfo.ApprovedLayoutVersion = Convert.ToInt32( scratch );
						}
						// Example: LayoutVersion 7 with no DataVersion gives DataVersion 7 and
						// modified true, so LoadFromXml writes the file back with DataVersion="7".
						if ( GetXmlValue( element0, _keyDataVersion, ref scratch ) )
						{
							tableColletionInfo.DataVersion = Convert.ToInt32( scratch );
						}
						else
						{
							// We are going to mark this as eligible for migration from the older migration system.

							modified = true;
							tableColletionInfo.DataVersion = tableColletionInfo.LayoutVersion;
						}
						if ( GetXmlValue( element0, _keyApprovedDataVersion, ref scratch ) )
						{
							tableColletionInfo.ApprovedDataVersion = Convert.ToInt32( scratch );
						}

						// Only entries that are in progress, belong to the same who and recorded a
						// positive process ID are checked.
						if ( testForCrashRecovery )
						{
							bool doReset = false;
							if ( tableColletionInfo.LoadStatus == TableCollectionInfo.LoadStatusEnum.InProgress && tableColletionInfo.Who == who )
							{
								int processID = tableColletionInfo.ProcessID;
								if ( processID > 0 )
								{
									try
									{
										// GetProcessById throws when no process with that ID is
										// running, and the catch below then resets the entry. A
										// running process whose name differs from the recorded one
										// also leads to a reset. If the name cannot be read it
										// stays empty, which counts as different unless the
										// recorded name is empty.
										Process process = Process.GetProcessById(processID);
										string processName0 = string.Empty;
										try
										{
											processName0 = process.ProcessName;
										}
										catch { }
										if (processName0 != tableColletionInfo.ProcessName)
										{
											doReset = true;
										}
									}
									catch
									{
										doReset = true;
									}
								}
							}
							if ( doReset )
							{
								tableColletionInfo.Reset();
							}
						}
					}
				}
			}

			if ( wasAble )
			{
				// Each ComputerSettings element merges into the entry for its ComputerName. An
				// element without that attribute fills the entry keyed by the empty string, which
				// GetConnectionString uses for machines that have no entry of their own.
				XmlElement[] elements = GetComputerSettingsElements( doc );
				if ( elements != null )
				{
					foreach ( XmlElement element0 in elements )
					{
						string computerName = string.Empty;
						GetXmlValue( element0, _keyComputerName, ref computerName );
						ComputerSettings computerSettings;
						if ( !_computerSettingsCollection.TryGetValue( computerName, out computerSettings ) )
						{
							computerSettings = new ComputerSettings( computerName );
							_computerSettingsCollection.Add( computerName, computerSettings );
						}

						// Each pool value is set even when its attribute is missing from the XML, so
						// a missing attribute clears the setting instead of keeping the previous value.
						computerSettings.MinPoolSize = GetXmlNullableInt( element0, _keyMinPoolSize );
						computerSettings.MaxPoolSize = GetXmlNullableInt( element0, _keyMaxPoolSize );
						computerSettings.ConnectionLifetime = GetXmlNullableInt( element0, _keyConnectionLifetime );
						computerSettings.ConnectionTimeout = GetXmlNullableInt( element0, _keyConnectionTimeout );
						computerSettings.IncrementPoolSize = GetXmlNullableInt( element0, _keyIncrementPoolSize );
						computerSettings.DecrementPoolSize = GetXmlNullableInt( element0, _keyDecrementPoolSize );
					}
				}
			}

			// The later stages never set wasAble to false, so the result reflects only the
			// required attributes and the driver check.
			return wasAble;
		}

		/// <summary>
		/// Merges this instance's values into the file's current contents and writes the whole
		/// document back, leaving the other section as it was. When the values cannot be placed, it
		/// returns false with a reason and does not write the file.
		/// </summary>
		public bool SaveToXml( out string reason )
		{
			if ( _filename.Length == 0 )
			{
				reason = SysRS.FILENAME_NOT_SET;
				return false;
			}
			// A null document, from a folder or file that cannot be reached, makes
			// SaveToXmlDocument fail with the database element message.
			XmlDocument doc = GetXmlDoc( _filename );

			bool wasAble = SaveToXmlDocument( doc, out reason );
			if ( wasAble )
			{
				// FileMode.Create truncates the file before the document is written, so the file
				// then holds exactly what the document holds.
				var file = File.Open(_filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
				doc.Save( file );
				file.Close();
			}
			return wasAble;
		}

		/// <summary>
		/// Writes the fields into doc in the same stage order as Load, each stage running only
		/// after the previous one succeeded. On failure, doc may already hold part of the changes.
		/// </summary>
		private bool SaveToXmlDocument( XmlDocument doc, out string reason )
		{
			reason = null;

			bool wasAble;
			XmlElement element = GetDatabaseElement( doc );
			if ( element == null )
			{
				reason = SysRS.COULD_NOT_GET_DATABASE_ELEMENT_FROM_XML_FILE(_filename);
				wasAble = false;
			}
			else
			{
				// The six attributes that Load requires must all be written for the save to count;
				// a null Password array fails here.
				wasAble = SetXmlValue( element, _keyDriver, DriverToText( _driver ) );
				wasAble = wasAble && SetXmlValue( element, _keyServer, _server );
				wasAble = wasAble && SetXmlValue( element, _keyUser, _user );
				wasAble = wasAble && SetXmlValue( element, _keyPassword, _password );
				wasAble = wasAble && SetXmlValue( element, _keyDatabase, _database );
				wasAble = wasAble && SetXmlValue( element, _keyOwner, _owner );
				// Optional attributes are written but their results are ignored, so a null
				// ImpPassword leaves any earlier ImpPassword attribute in place.
				if ( wasAble )
				{
					SetXmlValue( element, _keyPort, _port );
					SetXmlValue( element, _keyUncBase, _uncBase );
					SetXmlValue( element, _keyImpUser, _impUser );
					SetXmlValue( element, _keyImpPassword, _impPassword );
				}
			}
			if ( wasAble )
			{
				element = GetDataExistsElement( doc );

				// We removed validation errors, so we will always have this element.

				if ( element != null )
				{
					// Both writes go to an element already known to exist, so this stage does not
					// fail on its own.
					wasAble = SetXmlValue( element, _keyAction, _dataExists.ActionText );
					if ( wasAble )
					{
						wasAble = SetXmlValue( element, _keyWhen, _dataExists.WhenText );
					}
				}
			}
			if ( wasAble )
			{
				element = GetStyleElement( doc );

				// We removed validation errors, so we will always have this element.

				if ( element != null )
				{
					// Stored as "Y" or "N".
					wasAble = SetXmlValue( element, _keyUpdating, _updating ? _valueYes : _valueNo );
				}
			}
			if ( wasAble )
			{
				// purge the TableCollection elements.

				RemoveAllTableCollectionElements( doc );

				// write them back for this application.

				if ( _tableCollectionInfoCollection != null )
				{
					// Entries are written after the purge, so the section lists only the
					// collection's current entries. A null entry stops the loop and fails the
					// save.
					foreach ( KeyValuePair<string, TableCollectionInfo> kvp in _tableCollectionInfoCollection )
					{
						TableCollectionInfo tableCollectionInfo = kvp.Value;
						wasAble = ( tableCollectionInfo != null );
						if ( wasAble )
						{
							element = GetTableCollectionElement( doc, tableCollectionInfo.Name );
							wasAble = ( element != null );
						}
						// ProcessID and ProcessName are kept only for entries in progress; every
						// other entry is saved with 0 and an empty name.
						var processID = 0;
						string processName = string.Empty;
						if ( wasAble )
						{
							if ( tableCollectionInfo.LoadStatus == TableCollectionInfo.LoadStatusEnum.InProgress )
							{
								processID = tableCollectionInfo.ProcessID;
								processName = tableCollectionInfo.ProcessName;
							}
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyWho, tableCollectionInfo.Who );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyProcessID, processID.ToString() );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyProcessName, processName );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyStatus, tableCollectionInfo.LoadStatusText );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyWhen, tableCollectionInfo.WhenText );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyLayoutVersion, tableCollectionInfo.LayoutVersion.ToString() );
						}
						// An approved version is written only when it is ahead of the current one.
						// LayoutVersion 5 with ApprovedLayoutVersion 6 writes 6, while an approved
						// 5 is left out of the newly created element.
						if ( wasAble && tableCollectionInfo.ApprovedLayoutVersion > tableCollectionInfo.LayoutVersion )
						{
							wasAble = SetXmlValue( element, _keyApprovedLayoutVersion, tableCollectionInfo.ApprovedLayoutVersion.ToString() );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyDataVersion, tableCollectionInfo.DataVersion.ToString() );
						}
						if ( wasAble && tableCollectionInfo.ApprovedDataVersion > tableCollectionInfo.DataVersion )
						{
							wasAble = SetXmlValue( element, _keyApprovedDataVersion, tableCollectionInfo.ApprovedDataVersion.ToString() );
						}

						if ( !wasAble )
						{
							break;
						}
					}
				}
			}

			if ( wasAble )
			{
				// purge the ComputerSettings elements.

				RemoveAllComputerSettingsElements( doc );

				// write them back for this application.

				if ( _computerSettingsCollection != null )
				{
					// Computer settings are purged and rewritten from the in-memory collection in
					// the same way, and a null entry stops the loop and fails the save.
					foreach ( KeyValuePair< string, ComputerSettings > kvp in _computerSettingsCollection )
					{
						ComputerSettings computerSettings = kvp.Value;
						wasAble = ( computerSettings != null );
						if ( wasAble )
						{
							element = GetComputerSettingsElement( doc, computerSettings.ComputerName );
							wasAble = ( element != null );
						}
						if ( wasAble )
						{
							// A null MinPoolSize writes an empty attribute, because ToString on an
							// empty int? gives an empty string, and GetXmlNullableInt reads it
							// back as null.
							wasAble = SetXmlValue( element, _keyMinPoolSize, computerSettings.MinPoolSize.ToString() );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyMaxPoolSize, computerSettings.MaxPoolSize.ToString() );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyIncrementPoolSize, computerSettings.IncrementPoolSize.ToString() );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyDecrementPoolSize, computerSettings.DecrementPoolSize.ToString() );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyConnectionLifetime, computerSettings.ConnectionLifetime.ToString() );
						}
						if ( wasAble )
						{
							wasAble = SetXmlValue( element, _keyConnectionTimeout, computerSettings.ConnectionTimeout.ToString() );
						}

						if ( !wasAble )
						{
							break;
						}
					}
				}
			}
            
            // A failure that set no message of its own, such as a null Password or a null
            // collection entry, gets this generic text.
            reason = reason ?? "Error writing to Settings xml";
			
			return wasAble;
		}
		#endregion
	}

    #endregion
}
