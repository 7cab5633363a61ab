/*
 * Declares the serializable Database's fields: server, name, derived full name and connection
 * string, owner, file extensions, UNC and blob bases, provider and impersonation flag. Only
 * _connectionString can change after construction.
 */
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using System;
using System.Data.Common;

namespace Core.Db.Database
{
	[Serializable]
	public partial class Database : IDatabase
	{
		#region CONSTANTS

		/// <summary>
		/// Registry key under LocalMachine that GetPreviousRemoteDatabaseName and
		/// GetRemoteDatabaseName read.
		/// </summary>
		private const string REGISTRY_SERVER = @"Software\SolveLio\Claims Systems\AdminDownload";

		#endregion CONSTANTS

		#region Attributes

		private readonly Server _server;
		[NotNull]
		private readonly string _name;              // e.g. "ixrerio_shared"
		private readonly string _fullname;
		private string _connectionString;           // e.g. "Driver={IBM DB2 ODBC DRIVER};...;DATABASE=IXRERIO;", "Driver={Microsoft Access Driver (*.mdb)};DBQ=C:\Examples\East.accde;" 
		private readonly string _defaultOwner;
		private readonly string[] _databaseExtensions;
		private readonly string _uncBase;			// unc path to server
		private readonly string _blobStorageBase;
		private readonly string _provider = "";
		private readonly bool _impersonateUser;

		#endregion Attributes
	}
}
