/*
 * Imports cloud-synced table data into the local tables, and sorts sync objects so instance tables
 * come before base instance tables. On first use of any of the four lazy properties, one pass over
 * the Ixrerio, core and shared table sets fills all four name-keyed collections; profile and type
 * tables are stored as an offset index and fetched again from their set at lookup time. An import
 * loads the zipped bytes, finds the table by its uppercased name, sets xid, user, type and
 * filter-level filters to match the sync situation, then imports from memory or through a
 * temporary folder, depending on size. The class also records and reverts a profile change, and
 * saves a user record before switching the state to that user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Sys.Zip;
using Shared.Data;
using Shared.Interfaces;
using Ixrerio.Busi;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Xm8Operations
{
	/// <summary>
	/// Subclasses supply only ClearUserProfileData; everything else works through the shared
	/// IXm8State.
	/// </summary>
	public abstract class BaseXm8SyncTableOperations : IXm8SyncTableOperations
	{
		public IXm8State Xm8State { get { return _xm8State; } }

		protected readonly IXm8State _xm8State;

		private const string InstanceTable = "INSTANCE_DATA";
		/// <summary>
		/// Compared with the zipped byte count, not the unzipped size: 3,000,000 bytes import from
		/// memory, 6,000,000 bytes go through a temporary folder.
		/// </summary>
		private const int SyncInMemoryLimit = 5000000; //5MB
		private const int Xm8Offset = 0;
		/// <summary>
		/// The decoding in GetProfileTypeTable needs the Ixrerio and core sets to hold at most 100
		/// tables each. For example, the core table at position 3 is stored as 103 and decoded back
		/// to core index 3.
		/// </summary>
		private const int CoreOffset = 100;
		private const int SharedOffset = 200;

		/// <summary>
		/// Saved by ChangeProfile even when the change fails; used only by RevertProfile.
		/// </summary>
		private string _oldProfileCode;
		private SysDictionary<string> _instanceTables;
		private SysDictionary<string> _baseInstanceTables;
		private Dictionary<string, ITable> _tables;
		private Dictionary<string, int> _profileAndTypeTables;

		/// <summary>
		/// True only after a successful ChangeProfile; RevertProfile clears it, so a second revert
		/// does nothing.
		/// </summary>
		private bool _profileChanged;

		protected BaseXm8SyncTableOperations(IXm8State xm8State)
		{
			_xm8State = xm8State;
		}

		/// <summary>
		/// Reading any of the four lazy properties builds all four collections in one pass.
		/// </summary>
		private SysDictionary<string> InstanceTables
		{
			get
			{
				if (_instanceTables == null)
				{
					BuildCollectionOfTableTypes();
				}

				return _instanceTables;
			}
		}

		private SysDictionary<string> BaseInstanceTables
		{
			get
			{
				if (_baseInstanceTables == null)
				{
					BuildCollectionOfTableTypes();
				}

				return _baseInstanceTables;
			}
		}

		/// <summary>
		/// Holds every table except profile and type tables, which are kept as indexes in
		/// ProfileAndTypeTables.
		/// </summary>
		private Dictionary<string, ITable> Tables
		{
			get
			{
				if (_tables == null)
				{
					BuildCollectionOfTableTypes();
				}

				return _tables;
			}
		}

		protected Dictionary<string, int> ProfileAndTypeTables
		{
			get
			{
				if (_profileAndTypeTables == null)
				{
					BuildCollectionOfTableTypes();
				}

				return _profileAndTypeTables;
			}
		}

		/// <summary>
		/// Returns false only when both names are empty. When TableName alone is empty, the lookup
		/// in ImportSyncTable finds nothing and also returns false.
		/// </summary>
		public bool ImportSyncedObject(CloudSyncObject syncObject, byte[] dataBytes)
		{
			if (string.IsNullOrEmpty(syncObject.DataTypeName) && string.IsNullOrEmpty(syncObject.TableName))
			{
				return false;
			}

			return ImportSyncTable(dataBytes, syncObject.TableName, syncObject.DataTypeName, syncObject.SyncSituation);
		}

		private bool ImportSyncTable(byte[] tableBytes, string tableName, string dataType, int syncSituation)
		{
			string reason = null;
			var success = false;
			var xZip = new XactZip();
			ITable table = null;

			try
			{
				if (!xZip.Load(tableBytes, ref reason))
				{
					return false;
				}

				// Plain tables are tried first; profile and type tables are then resolved from
				// their stored index.
				if (!Tables.TryGetValue(tableName.ToUpper(), out table) && !GetProfileTypeTable(tableName, out table))
				{
					return false;
				}

				table = GetTableForImport(table, (CloudSyncData.SituationTypes)syncSituation, dataType);

				var options = new ImportOptions(false, false, false, false, true, true);
				var preWrite = table.GetPreWriteFunctionForUpdate();

				// Both paths receive the same prepared table, options and pre-write function; only
				// the source of the unzipped entries differs.
				success = (tableBytes.Length <= SyncInMemoryLimit)
					? ImportSyncTableFromMemory(xZip, table, options, preWrite, out reason)
					: ImportSyncTableFromDisk(xZip, table, options, preWrite, out reason);
			}
			catch (Exception e)
			{
				// success stays false, so the finally block also logs the failure, with whatever
				// reason was set.
				LogFailure(tableName, dataType, " due to an exception", e.Message);
			}
			finally
			{
				// Runs on every path, including the early returns, so the loaded zip is always
				// closed.
				xZip.Close();

				if (!success)
				{
					LogFailure(tableName, dataType, "", reason);
				}
			}

			return success;
		}

		/// <summary>
		/// Any of the three results may be null, and one table can implement several of these
		/// interfaces.
		/// </summary>
		private void CastTable(ITable table, out IXidTable xidTable, out IUserTable userTable, out ITypeTable typeTable)
		{
			xidTable = table as IXidTable;
			userTable = table as IUserTable;
			typeTable = table as ITypeTable;
		}

		private ITable GetTableForImport(ITable table, CloudSyncData.SituationTypes situation, string dataType)
		{
			var selectGuestSync = situation == CloudSyncData.SituationTypes.GUEST_JOB_SELECTED || situation == CloudSyncData.SituationTypes.GUEST_JOB_UPDATED;
			var selectUserSync = situation == CloudSyncData.SituationTypes.USER_JOB_SELECTED || situation == CloudSyncData.SituationTypes.USER_JOB_UPDATED || selectGuestSync;
			var rootSync = situation == CloudSyncData.SituationTypes.ROOT_JOB_SELECTED || situation == CloudSyncData.SituationTypes.ROOT_JOB_UPDATED;

			ITable tableToImportSpecificData = table;
			IXidTable xidTable;
			IUserTable userTable;
			ITypeTable typeTable;

			CastTable(tableToImportSpecificData, out xidTable, out userTable, out typeTable);

			// Only tables with at least one of these filters are replaced. The filters below are
			// then set on the object that ConstructCopy returns, and the casts are refreshed to
			// match it.
			if (xidTable != null || userTable != null || typeTable != null)
			{
				tableToImportSpecificData = tableToImportSpecificData.ConstructCopy();
				CastTable(tableToImportSpecificData, out xidTable, out userTable, out typeTable);
			}

			// Xid filtering applies to tables that are not user tables, and to user tables during
			// guest sync.
			if (xidTable != null && (userTable == null || selectGuestSync))
			{
				var isXidXorInstance = xidTable.XidXorInstance;
				List<long> xids = null;

				// Guest situations also count as user sync. For example, USER_JOB_UPDATED with
				// UserXid 42 filters to xid 42.
				if (selectUserSync)
				{
					if (isXidXorInstance)
					{
						tableToImportSpecificData = (tableToImportSpecificData as IInstanceTable)?.ConstructICopy(0);
						CastTable(tableToImportSpecificData, out xidTable, out userTable, out typeTable);
					}

					xids = new List<long> { _xm8State.UserXid };
				}
				else if (rootSync || isXidXorInstance)
				{
					// A null xid list turns xid filtering off, which happens in non-root, non-user
					// situations for tables that are not XidXorInstance.
					xids = new List<long> { 0 };
				}

				if (xidTable != null)
				{
					xidTable.FilterToXidDuringImport = xids != null;
					xidTable.SetXids(xids);
				}
			}

			// Root sync filters to the empty user code, user sync to the current user, and any
			// other situation turns user filtering off.
			if (userTable != null && !selectGuestSync)
			{
				List<string> users = null;

				if (selectUserSync)
				{
					users = new List<string>{ _xm8State.UserCode };
				}
				else if (rootSync)
				{
					users = new List<string> { "" };
				}

				userTable.FilterToUserDuringImport = users != null;
				userTable.SetUsers(users);
			}

			if (typeTable != null)
			{
				List<string> types = null;

				// Without a data type, type filtering is turned off and all types are imported.
				if (!string.IsNullOrEmpty(dataType))
				{
					types = new List<string> { dataType };
				}

				typeTable.FilterToTypeDuringImport = types != null;
				typeTable.SetTypes(types);
			}

			if (tableToImportSpecificData is IConfig || tableToImportSpecificData is IInstalledProfile)
			{
				tableToImportSpecificData.FilterLevel = FilterLevelEnum.ALL; // import everything under all conditions
			}
			else
			{
				tableToImportSpecificData.FilterLevel = FilterLevelEnum.ROOT_OPTIONAL_INSTANCE_TYPE_OR_PROFILE_OR_USER_ROOT_XID_INSTANCE | FilterLevelEnum.OPTIONAL_ROOT_USER_XID_INSTANCE; 
			}

			return tableToImportSpecificData;
		}

		private static void LogFailure(string tableName, string dataType, string exception, string error)
		{
			Log.WriteLog(LogLevel.ERROR, string.Format("Import of table '{0}' and data type '{1}' failed{2}. {3}", tableName, dataType, exception, error));
		}

		private static bool ImportSyncTableFromMemory([NotNull]XactZip xZip, [NotNull]ITable table, ImportOptions options, PreWriteDataRow preWrite, out string reason)
		{
			return table.Import(new XactZipDirectory(xZip), options, preWrite, out var rez, null, out reason);
		}

		private bool ImportSyncTableFromDisk([NotNull]XactZip xZip, [NotNull]ITable table, ImportOptions options, PreWriteDataRow preWrite, out string reason)
		{
			// A fresh GUID subfolder keeps each import's unzipped files apart from other imports.
			var tempDir = Path.Combine(Paths.GetTempPath(_xm8State.Instance), Guid.NewGuid().ToString());

			try
			{
				// Import runs only when Unzip succeeds, so a failed unzip returns Unzip's reason.
				return
					xZip.Unzip(tempDir, out reason) &&
					table.Import(new RealDirectory(tempDir), options, preWrite, out var rez, null, out reason);
			}
			finally
			{
				// Deletes the folder even when unzip, import or a thrown exception ends the
				// attempt.
				SysFile.SafeDeleteDirectory(tempDir, true);
			}
		}

		/// <summary>
		/// Fills all four collections; the lazy property getters call it when their field is null.
		/// </summary>
		private void BuildCollectionOfTableTypes()
		{
			_instanceTables = new SysDictionary<string>();
			_baseInstanceTables = new SysDictionary<string>();
			_tables = new Dictionary<string, ITable>();
			_profileAndTypeTables = new Dictionary<string, int>();

			// Ixrerio tables get indexes from 0, core from 100 and shared from 200, matching what
			// GetProfileTypeTable decodes.
			AddTablesToCollection(_xm8State.Xm8Tables.GetAllTables(), Xm8Offset);
			AddTablesToCollection(_xm8State.CoreTables.GetAllTables(), CoreOffset);
			AddTablesToCollection(_xm8State.CoreTables.Shared.GetAllTables(), SharedOffset);

			//remove instance_data so that only SharedTables.Instance_data contributes
			_instanceTables.Remove(InstanceTable);
		}

		/// <summary>
		/// Dictionary.Add throws if a short name repeats across the three sets in _tables or
		/// _profileAndTypeTables.
		/// </summary>
		private void AddTablesToCollection(ITable[] tables, int offset)
		{
			for (int i = 0, count = tables.Length; i < count; i++)
			{
				var table = tables[i];

				// Only IBaseInstanceTable tables that are not also IInstanceTable count as base;
				// every other table goes into InstanceTables.
				var isBaseInstance = table is IBaseInstanceTable && !(table is IInstanceTable);
				var name = table.GetName(NameStyleEnum.SHORT).ToUpper();

				if (isBaseInstance)
				{
					BaseInstanceTables.Add(name);
				}
				else
				{
					InstanceTables.Add(name);
				}

				if (table is ITypeDbTable || table is IProfileDbTable)
				{
					// Stores the index, not the table. For example, the shared table at position 5
					// is stored as 205.
					_profileAndTypeTables.Add(name, offset + i);
				}
				else
				{
					_tables.Add(name, table);
				}
			}
		}

		private bool GetProfileTypeTable(string tableName, out ITable table)
		{
			var name = tableName.ToUpper();
			if (!_profileAndTypeTables.TryGetValue(name, out var index))
			{
				table = null;
				return false;
			}

			if (index >= SharedOffset)
			{
				// Reads GetAllTables again, so it relies on each set keeping the same order it had
				// when the index was built.
				table = _xm8State.CoreTables.Shared.GetAllTables()[index - SharedOffset];
			}
			else if (index >= CoreOffset)
			{
				table = _xm8State.CoreTables.GetAllTables()[index - CoreOffset];
			}
			else
			{
				table = _xm8State.Xm8Tables.GetAllTables()[index];
			}

			return table != null;
		}

		/// <summary>
		/// Builds dictionaries keyed by each table's short name as returned, so a table matches
		/// only when its short name equals the lowercased display name. ToDictionary throws on a
		/// repeated short name, and null is returned when no set has a match.
		/// </summary>
		private ITable SetTypesAndGetTable(SmartObject smartObject, List<string> types)
		{
			var tableTypes = new List<Dictionary<string, ITable>>();
			tableTypes.Add(_xm8State.CoreTables.GetAllTables().ToDictionary(source => source.GetName(NameStyleEnum.SHORT), source => source));
			tableTypes.Add(_xm8State.CoreTables.Shared.GetAllTables().ToDictionary(source => source.GetName(NameStyleEnum.SHORT), source => source));
			tableTypes.Add(_xm8State.Xm8Tables.GetAllTables().ToDictionary(source => source.GetName(NameStyleEnum.SHORT), source => source));

			// Only the first set, searched as core, shared, then Ixrerio, that has the lowercased
			// display name is used. These cached tables are filtered in place, not copied.
			var objectName = smartObject.GetDisplayName().ToLower();
			foreach (var tables in tableTypes.Where(tables => tables.ContainsKey(objectName)))
			{
				var table = tables[objectName];
				table.FilterLevel = FilterLevelEnum.ROOT_OR_USER_ROOT_INSTANCE | FilterLevelEnum.OPTIONAL_USER_TYPE_OR_USER_ROOT_TYPE;

				var typeTable = tables[objectName] as ITypeTable;
				typeTable?.SetTypes(types.ToArray());

				return table;
			}

			return null;
		}

		/// <summary>
		/// Tries an update by code first and adds the record only if the update fails. newUser is
		/// set only when the add succeeds; otherwise it keeps its value.
		/// </summary>
		private static bool UpdateOrAddUserRecToTable(UserRecord userRec, ref bool newUser, IUser userTbl)
		{
			if (!userTbl.Update(userRec.Code, userRec))
			{
				if (!userTbl.Add(userRec))
				{
					return false;
				}

				newUser = true;
			}
			return true;
		}

		/// <summary>
		/// Nothing is reset unless SetUserAndProfile succeeds. After ResetAll, a new user gets a
		/// JOBS entry with an empty ProjFilterDoc, keyed by the state's current UserCode, and the
		/// preferences take the record's code.
		/// </summary>
		private bool ResetXm8StateAccordingToUserRec(UserRecord userRec, IPreferences preferences, bool newUser, string profileCode)
		{
			string errorMessage;

			if (_xm8State.SetUserAndProfile(userRec.Code, profileCode, out errorMessage))
			{
				_xm8State.ResetAll();
				if (newUser)
				{
					_xm8State.CoreTables.UserData.AddOrUpdate(null, _xm8State.UserCode, UserDataType.JOBS, "local", string.Empty, new ProjFilterDoc());
				}

				preferences.UserCode = userRec.Code;

				return true;
			}

			return false;
		}

		/// <summary>
		/// On failure _profileChanged becomes false, so a later RevertProfile does nothing.
		/// </summary>
		public bool ChangeProfile(string profileCode)
		{
			_oldProfileCode = _xm8State.ProfileCode;

			_profileChanged = _xm8State.ChangeProfile(profileCode, out var errorMessage);
			return _profileChanged;
		}

		public void RevertProfile()
		{
			if (!_profileChanged)
			{
				return;
			}

			_profileChanged = false;
			// The result of switching back is ignored; the flag is already cleared.
			_xm8State.ChangeProfile(_oldProfileCode, out var errorMessage);
		}

		public bool IsCurrentProfile(string profile)
		{
			return profile == _xm8State.ProfileCode;
		}

		public abstract void ClearUserProfileData();

		/// <summary>
		/// Returns false when the record is null or cannot be written. If the record is written but
		/// the state switch fails, the method still returns false and the record stays in the
		/// table.
		/// </summary>
		public bool SaveUserRecord(UserRecord userRec, IPreferences preferences, string profileCode)
		{
			if (userRec == null)
			{
				return false;
			}

			var newUser = false;
			var userTbl = _xm8State.CoreTables.User;

			if (!UpdateOrAddUserRecToTable(userRec, ref newUser, userTbl))
			{
				return false;
			}

			return ResetXm8StateAccordingToUserRec(userRec, preferences, newUser, profileCode);
		}

		/// <summary>
		/// Skips objects with an empty table name and matches names by uppercasing them. Objects
		/// already in filtered are not added again.
		/// </summary>
		private static void AddFilteredSyncObjects(List<CloudSyncObject> syncObjects, SysDictionary<string> filter, ref List<CloudSyncObject> filtered)
		{
			foreach (var cloudSyncObject in syncObjects
				.Select(sync => new { sync, name = sync.TableName })
				.Where(a => !string.IsNullOrEmpty(a.name))
				.Where(a => filter.Contains(a.name.ToUpper()))
				.Select(a => a.sync))
			{
				if (!filtered.Contains(cloudSyncObject))
				{
					filtered.Add(cloudSyncObject);
				}
			}
		}

		/// <summary>
		/// INSTANCE_DATA objects come first, then objects whose tables are in InstanceTables; base
		/// instance objects are returned separately, and any object in neither set is dropped. For
		/// example, 2 INSTANCE_DATA, 6 instance and 2 base objects give 8 returned and 2 in
		/// baseInstanceObjects.
		/// </summary>
		public List<CloudSyncObject> SortProfilesSyncObjects(List<CloudSyncObject> syncObjects, out List<CloudSyncObject> baseInstanceObjects)
		{
			baseInstanceObjects = new List<CloudSyncObject>();

			if (syncObjects == null)
			{
				return new List<CloudSyncObject>();
			}

			var instanceFirst = new List<CloudSyncObject>();

			var contInIndFirst = syncObjects;
			var flt = new SysDictionary<string>();
			flt.Add(InstanceTable);
			AddFilteredSyncObjects(contInIndFirst, flt, ref instanceFirst);

			// if all the instances are separated, we are done
			if (syncObjects.Count == instanceFirst.Count)
			{
				return instanceFirst;
			}

			//go get the set tag instances
			AddFilteredSyncObjects(syncObjects, InstanceTables, ref instanceFirst);

			// if all the instances are separated, we are done
			if (syncObjects.Count == instanceFirst.Count)
			{
				return instanceFirst;
			}

			//go get the base instances
			AddFilteredSyncObjects(syncObjects, BaseInstanceTables, ref baseInstanceObjects);

			return instanceFirst;
		}
	}
}
