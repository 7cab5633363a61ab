#region Imports

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

using Core.Sys;
using Core.Sys.NoRes;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings.Data;
using RS = Core.Data.Res.RS;

#endregion

namespace Core.Db.Database
{
	public partial class TableManagerCollection
	{
		private readonly TableManager[] _tableManagers;

		public TableManagerCollection( TableManager[] tableManagers )
		{
			_tableManagers = tableManagers;
		}

		public IEnumerable<ITableManager> TableManagers
		{
			get
			{
				return _tableManagers;
			}
		}

		/// <summary>
		/// Gives an array of all tables contained in all table managers
		/// </summary>
		/// <param name="reverse">if true the tables are given in the reverse order as they appear in the table managers</param>
		/// <returns>all tables in the collection in one array</returns>
		public Table[] GetAllTables( bool reverse )
		{
			var tables = new List<Table>();
			foreach ( var tableManager in _tableManagers )
			{
				// A manager with a null table array adds nothing.
				tables.AddRange( tableManager.FilteredTableArray ?? new Table[0] );
			}
			if ( reverse )
			{
				// Reversing the joined list reverses both the manager order and the table order
				// within each manager, so [A1, A2] and [B1] give B1, A2, A1.
				tables.Reverse();
			}
			return tables.ToArray();
		}

		/// <summary>
		/// True if the object is connected to a db
		/// </summary>
		public bool Connected { get; private set; }

		// Public for the Database Wizard (155), which reads and saves the load settings through it.
		public Settings Settings { private set; get; }

		/// <summary>
		/// Connects every table manager in the collection to its database
		/// </summary>
		/// <param name="settings">the settings used to connect</param>
		/// <param name="reason">if the test fails, this is the position where the reason is stored</param>
		/// <param name="additionalInfo">if the test fails, this is a consolodation of the reason, additional info</param>
		/// <param name="warnings">a place to store warnings</param>
		/// <param name="usePooling">Whether or not to add pooling=True to the connection string</param>
		/// <param name="checkRegistry">Whether or not to check the registry for the server information - only applies if settings.AutoLoad is false, otherwise the registry is always checked</param>
		/// <param name="allowOnlineLayoutUpdates">Whether or not to allow online layout updates when there are differences.</param>
		/// <returns>true if settings are loaded and a connection is made to the database</returns>
		public bool Connect( Settings settings, out TableManager.ConnectFailureEnum reason, ref string additionalInfo, [CanBeNull] List<string> warnings, bool usePooling, bool checkRegistry, bool allowOnlineLayoutUpdates = true )
		{
			// This starts true and only a failing manager clears it, so an empty collection
			// reports connected.
			Connected = true;
			Settings = settings;

			// Try connecting to each database in the descriptor
			reason = TableManager.ConnectFailureEnum.NoError;
			// Null input counts as empty, and any text passed in starts the accumulated info.
			var sAdditionalInfo = additionalInfo ?? string.Empty;
			for(int i = 0; i < _tableManagers.Length; i = checked(i + 1))
			{
				TableManager.ConnectFailureEnum tableManagerReason;
				// Only the first manager gets true for that flag. The out argument overwrites the
				// caller's text, which was already copied into sAdditionalInfo.
				if ( ! _tableManagers[i].Connect( settings, i == 0, usePooling, checkRegistry, allowOnlineLayoutUpdates, out tableManagerReason, out additionalInfo, warnings ) )
				{
					// Mark the connection as failed
					Connected = false;

					// Keep track of the most severe reason
					reason = MostSevereReason( reason, tableManagerReason );

					// Accumulate the additional info
					if ( sAdditionalInfo.Length > 0 )
					{
						sAdditionalInfo += "\n\n";
					}
					sAdditionalInfo += additionalInfo;

					// Do not continue if the reason was not to scripting - if we have a layout update pending we also need to continue
					if ( tableManagerReason != TableManager.ConnectFailureEnum.LayoutScripted && tableManagerReason != TableManager.ConnectFailureEnum.LayoutUpdatePending )
					{
						// Later managers are not tried, and Connected stays false.
						break;
					}
				}
			}

			// Send back total additional info and return if we connected to the db with no errors
			additionalInfo = sAdditionalInfo;
			return Connected;
		}

		/// <summary>
		/// Determine the most severe reason to not connect to the Db
		/// </summary>
		private static TableManager.ConnectFailureEnum MostSevereReason( TableManager.ConnectFailureEnum reason1, TableManager.ConnectFailureEnum reason2 )
		{
			// The array runs from most to least severe, and the first match wins, so
			// LayoutScripted with ServerNotConnected gives ServerNotConnected.
			foreach (var mostToLeast in new[]
				{
					TableManager.ConnectFailureEnum.SettingsNotLoaded,
					TableManager.ConnectFailureEnum.ServerNotConnected,
					TableManager.ConnectFailureEnum.DatabaseDoesntExist,
					TableManager.ConnectFailureEnum.LayoutNotUpdated,
					TableManager.ConnectFailureEnum.LayoutUpdatePending,
					TableManager.ConnectFailureEnum.LayoutScripted,
				} )
			{
				if ( reason1 == mostToLeast || reason2 == mostToLeast )
				{
					return mostToLeast;
				}
			}
			// If neither reason is listed, such as NoError with an unlisted value, the newer
			// reason is kept.
			return reason2;
		}

		public bool CreateAllTables( [NotNull] List<TableResult> failed, [NotNull] List<Table> diffLayout, [CanBeNull] IDynamicProgress prog, bool stopOnFirstCreateFailure, bool stopOnFirstLayoutDifference )
		{
			// Only failed is cleared, so entries already in diffLayout trigger
			// stopOnFirstLayoutDifference after the first table.
			failed.Clear();
			var tables = GetAllTables( false );
			ProgressHelpers.Begin( prog, RS.CREATING_TABLES, tables.Length );
			try
			{
				Table.BeginForeach();
				for ( int i = 0; i < tables.Length; ++i )
				{
					var table = tables[i];
					ProgressHelpers.CurrentItem( prog, table.GetName( NameStyleEnum.Database ) );
					// create the table and group the result into the appropriate TableResult list
					TableManager.CreateOneTable( table, failed, diffLayout );
					// Progress counts finished tables and reaches tables.Length.
					ProgressHelpers.SetValue( prog, i + 1 );
					if ( ( failed.Count > 0 && stopOnFirstCreateFailure ) || ( diffLayout.Count > 0 && stopOnFirstLayoutDifference ) )
					{
						return false;
					}
				}
			}
			finally
			{
				Table.EndForeach();
				ProgressHelpers.End( prog );
			}
			// Layout differences alone still return true.
			return failed.Count == 0;
		}
	}

	[ Serializable ]
	public class TableResult
	{
		public readonly Table Table;
		public readonly string Result;

		public TableResult(Table table, string result)
		{
			Table = table;
			Result = result;
		}
	}

}
