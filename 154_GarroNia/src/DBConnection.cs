using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace GarroNia
{
	/// <summary>
	/// One SQL Server database of an installed product. The product is the install's key under
	/// HKEY_LOCAL_MACHINE (for example Software\Fendanex\Jalterel28): its Location and Software
	/// values give the data and program folders, and its trailing number the major version. The
	/// server and database come from DBConn. Connection is handed out closed; callers open and
	/// close it around their own work.
	/// </summary>
	public class DBConnection : IDisposable
	{
		private readonly string _connectionString;
		private readonly int _major;
		private int _minor;

		/// <summary>
		/// No product and no database: IsValid is false and Connection has no connection string.
		/// </summary>
		public DBConnection() : this( null )
		{
		}

		/// <summary>
		/// The product's folders only, with no database (the connection dialog was cancelled).
		/// </summary>
		public DBConnection( string product ) : this( product, null, null, null, null, false )
		{
		}

		/// <summary>
		/// A blank user connects with Windows authentication, as the osql calls in SupportTools do
		/// (-E). The server is tried once here, so IsValid tells whether it answered.
		/// </summary>
		public DBConnection( string product, string server, string database, string user, string password, bool shared )
		{
			IsShared = shared;
			Location = string.Empty;
			Software = string.Empty;

			if ( !string.IsNullOrEmpty( product ) )
			{
				using ( RegistryKey key = Registry.LocalMachine.OpenSubKey( product, false ) )
				{
					if ( key != null )
					{
						string location = key.GetValue( "Location" ) as string;
						HasReg = location != null;
						Location = location ?? string.Empty;
						Software = key.GetValue( "Software" ) as string ?? string.Empty;
					}
				}

				// "Software\Fendanex\Jalterel28" and "Software\Fendanex\Jalterel.800.28" both give 28.
				string name = product.Substring( product.LastIndexOf( '\\' ) + 1 );
				int start = name.Length;
				while ( start > 0 && char.IsDigit( name[start - 1] ) )
					start--;
				if ( start < name.Length )
					int.TryParse( name.Substring( start ), out _major );
			}

			if ( !string.IsNullOrEmpty( server ) )
			{
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
				builder.DataSource = server;
				builder.InitialCatalog = database ?? string.Empty;
				builder.Pooling = false;
				builder.ConnectTimeout = 5;
				if ( string.IsNullOrEmpty( user ) )
				{
					builder.IntegratedSecurity = true;
				}
				else
				{
					builder.UserID = user;
					builder.Password = password ?? string.Empty;
				}
				_connectionString = builder.ConnectionString;

				// MSDE is the default instance ("(local)"); SQL Express runs as the named FENDANEX
				// instance ("(local)\FENDANEX").
				IsMSDE = server.IndexOf( '\\' ) < 0;
			}

			ReInit();
		}

		public SqlConnection Connection { get; private set; }

		/// <summary>
		/// True when the server answered at the last ReInit.
		/// </summary>
		public bool IsValid { get; private set; }

		/// <summary>
		/// The connection is to the shared database rather than the product's own.
		/// </summary>
		public bool IsShared { get; private set; }

		public bool IsMSDE { get; private set; }

		/// <summary>
		/// The product's install key was found with its Location value.
		/// </summary>
		public bool HasReg { get; private set; }

		/// <summary>
		/// The product's data folder; empty when not known.
		/// </summary>
		public string Location { get; private set; }

		/// <summary>
		/// The product's program folder; empty when not known.
		/// </summary>
		public string Software { get; private set; }

		public bool Is25
		{
			get { return _major == 25; }
		}

		public bool Is28
		{
			get { return _major == 28; }
		}

		public bool Is253OrAbove
		{
			get { return _major > 25 || ( _major == 25 && _minor >= 3 ); }
		}

		/// <summary>
		/// Builds a new connection from the same settings and tries it, e.g. after the SQL service
		/// was restarted. The minor version is read from global_data's VersionControl row; a
		/// database without it keeps minor 0.
		/// </summary>
		public void ReInit()
		{
			if ( Connection != null )
				Connection.Dispose();

			Connection = new SqlConnection( _connectionString ?? string.Empty );
			IsValid = false;
			if ( _connectionString == null )
				return;

			try
			{
				Connection.Open();
				IsValid = true;

				using ( SqlCommand cmd = new SqlCommand( "select [description] from global_data where [type] = 'VersionControl' and [code] = ''", Connection ) )
				{
					object minor = cmd.ExecuteScalar();
					if ( minor != null )
						int.TryParse( minor.ToString().Trim(), out _minor );
				}
			}
			catch ( Exception )
			{
			}
			finally
			{
				Connection.Close();
			}
		}

		/// <summary>
		/// The user tables of the database, by name; null when they cannot be read.
		/// </summary>
		public string[] GetAllTables()
		{
			try
			{
				Connection.Open();
				List<string> names = new List<string>();
				using ( SqlCommand cmd = new SqlCommand( "select [name] from sysobjects where [type] = 'U' order by [name]", Connection ) )
				using ( SqlDataReader reader = cmd.ExecuteReader() )
				{
					while ( reader.Read() )
						names.Add( reader.GetString( 0 ) );
				}
				return names.ToArray();
			}
			catch ( Exception )
			{
				return null;
			}
			finally
			{
				Connection.Close();
			}
		}

		public void Dispose()
		{
			if ( Connection != null )
				Connection.Dispose();
		}
	}
}
