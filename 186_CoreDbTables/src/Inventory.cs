/*
 * Maps rows of the inventory table to InventoryRecord and InventorySelectionItem objects and back.
 * A static TableLayout, built on first use, fixes fifteen columns and three indexes. Each read,
 * write and delete starts from GetBaseWhereConditions, which can widen the inherited filter to
 * instanceless rows stored under BaseInstance. Reads pass rows through FillItemFromRow, and
 * inserts and updates build a full ColumnValue array through GetColumnValuesFromRecord.
 * NeedsToRunForProfiles compares stored intended and completed profile lists against the requested
 * profiles, and UpdateLayout migrates older tables by adding the instanceless column and its
 * index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Db.Tables
{
	[Serializable]
	public class Inventory : CoreInstanceTable, IInventory
	{
		/// <summary>
		/// These constants are both the array positions in CreateTableLayout and the column
		/// identifiers passed to every WhereCondition, ColumnValue and row getter, so each value
		/// must match its slot in the columns array.
		/// </summary>
		private const int colInstance = 0;
		private const int colTarget = 1;
		private const int colWorkstation = 2;
		private const int colID = 3;
		private const int colProduct = 4;
		private const int colDesc = 5;
		private const int colVersion = 6;
		private const int colSize = 7;
		private const int colInfo = 8;
		private const int colStatus = 9;
		private const int colIntended = 10;
		private const int colCompleted = 11;
		private const int colType = 12;
		private const int colIniFile = 13;
		private const int colInstanceLess = 14;

		/// <summary>
		/// Maximum column lengths; dbLengthProfiles is 4 * 128 = 512 characters for a
		/// comma-delimited profile list, and the ini_file blob is declared with 2 * 2048 = 4096.
		/// </summary>
		internal const int dbLengthWorkstation = 32;
		internal const int dbLengthProduct = 32;
		internal const int dbLengthDesc = 80;
		internal const int dbLengthProfiles = 4 * 128;
		internal const int dbLengthInfo = 1024;
        internal const int dbLengthIniFile = 2048;

		/// <summary>
		/// Shared by all instances; every constructor calls GetLayout first, so UpdateLayout can
		/// read _layout.Indexes without a null check.
		/// </summary>
		private static TableLayout _layout;

		[NotNull]
		public static TableLayout GetLayout()
		{
			return _layout ?? (_layout = CreateTableLayout());
		}

		[NotNull]
		private static TableLayout CreateTableLayout()
		{
			Column[] columns = new Column[15];
			columns[colInstance] = new Column("instance", Column.DataTypeEnum.Long, false, 0, 0);
			columns[colTarget] = new Column("target", Column.DataTypeEnum.Long, false, 0, 0);
			columns[colWorkstation] = new Column("workstation", Column.DataTypeEnum.String, false, dbLengthWorkstation, 0);
			columns[colID] = new Column("id", Column.DataTypeEnum.Long, false, 0, 0);
			columns[colProduct] = new Column("product", Column.DataTypeEnum.String, true, dbLengthProduct, 0);
			columns[colDesc] = new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0);
			columns[colVersion] = new Column("version", Column.DataTypeEnum.Long, false, 0, 0);
			columns[colSize] = new Column("size", Column.DataTypeEnum.Long, false, 0, 0);
			columns[colInfo] = new Column("info", Column.DataTypeEnum.String, true, dbLengthInfo, 0);
			columns[colStatus] = new Column("status", Column.DataTypeEnum.Long, false, 0, 0);
			columns[colIntended] = new Column("intended_profiles", Column.DataTypeEnum.String, true, dbLengthProfiles, 0);
			columns[colCompleted] = new Column("completed_profiles", Column.DataTypeEnum.String, true, dbLengthProfiles, 0);
			columns[colType] = new Column("type", Column.DataTypeEnum.Long, true, 0, 0);
			columns[colIniFile] = new Column("ini_file", Column.DataTypeEnum.Blob, true, 2 * dbLengthIniFile, 0);
			columns[colInstanceLess] = new Column("instanceless", Column.DataTypeEnum.Boolean, false, 0, 0, false, true, "N");

			Column[] columnsI0 = new[] { columns[colInstance], columns[colTarget], columns[colWorkstation], columns[colID] };
			// i1 sits at position 1 of the indexes array because UpdateLayout recreates it as
			// _layout.Indexes[1] after adding the instanceless column it contains.
			Column[] columnsI1 = new[] { columns[colInstance], columns[colID], columns[colInstanceLess] };
			Column[] columnsI2 = new[] { columns[colInstance], columns[colTarget], columns[colVersion] };

			Index[] indexes = new []
				{
					new Index("i0", columnsI0, true, true),
					new Index("i1", columnsI1, false, false),
					new Index("i2", columnsI2, false, false),
				};

			return new TableLayout("inventory", columns, indexes);
		}

		public Inventory([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables)
		{
			// Without a CoreTables object the base instance falls back to 0.
			BaseInstance = coreTables == null ? 0 : coreTables.BaseInstance;
		}

		public Inventory([NotNull] Inventory table)
			: base(table)
		{
			BaseInstance = table.BaseInstance;
		}

		public override ITable ConstructCopy()
		{
			return new Inventory(this);
		}

		public override int InstanceColumn
		{
			get { return colInstance; }
		}

		public int BaseInstance { get; set; }

		/// <summary>
		/// When the current Instance differs from BaseInstance, rows flagged instanceless under the
		/// base instance are OR-ed in. For example, Instance 5 and BaseInstance 0 give: filter OR
		/// (instanceless = 'Y' AND instance = 0). When the two are equal, only the filter applies.
		/// </summary>
		private WhereConditions GetBaseWhereConditions()
		{
			WhereConditions where = GetFilterConditions(FilterLevel);
			if (Instance != BaseInstance)
			{
				WhereConditions where2 = new WhereConditions(new WhereCondition(colInstanceLess, "Y"));
				where2.And(new WhereCondition(colInstance, BaseInstance));
				where.Or(where2);
			}
			return where;
		}

		private WhereConditions GetWhereConditions(int id)
		{
			WhereConditions where = GetBaseWhereConditions();
			// An id of -1 drops the id restriction, so the condition matches every id the base
			// conditions allow.
			if (id != -1)
				where.And(new WhereCondition(colID, id));
			return where;
		}

		private void FillRecordFromRow([NotNull] InventoryRecord rec, [NotNull] DataRow row)
		{
			FillItemFromRow(rec, row);
		}

		[NotNull]
		private static int[] GetRecordColumns()
		{
			return GetSelectionItemColumns();
		}

		/// <summary>
		/// Returns false with null records only when the query fails or yields no row collection;
		/// no matching rows gives true with an empty array, and null rows are skipped.
		/// </summary>
		private bool GetRecords(WhereConditions where, out InventoryRecord[] records)
		{
			DataRowCollection rows;
			if (!GetDataRows(GetRecordColumns(), where, null, out rows) || rows == null)
			{
				records = null;
				return false;
			}

			List<InventoryRecord> recs = new List<InventoryRecord>();
			foreach (DataRow row in rows)
			{
				if (row == null)
					continue;

				InventoryRecord rec = new InventoryRecord();
				FillRecordFromRow(rec, row);
				recs.Add(rec);
			}
			records = recs.ToArray();

			return true;
		}

		public bool Exists(int id)
		{
			// Counts matching rows on the target column; any count above zero means the id exists.
			return Count(GetWhereConditions(id), colTarget) > 0;
		}

		[NotNull]
		private ColumnValue[] GetColumnValuesFromRecord([NotNull] InventoryRecord record)
		{
			string iniString = record.IniString;
			// A null ini string stays null, so the blob column is written as null rather than
			// empty.
			byte[] ini = iniString == null ? null : SysConvert.StringToByteArray(iniString);
			// Instanceless records keep their own Instance, while all others are stored under this
			// table's current Instance. The workstation column is always written as an empty
			// string, the description is cut to its column length, and both profile lists are
			// stored as comma-delimited text.
			return new[]
				{
					new ColumnValue(colInstance, record.InstanceLess ? record.Instance : Instance),
					new ColumnValue(colTarget, record.Target),
					new ColumnValue(colWorkstation, string.Empty),
					new ColumnValue(colID, record.ID),
					new ColumnValue(colProduct, record.Product),
					new ColumnValue(colDesc, TruncateIfNeeded(record.Description, colDesc)),
					new ColumnValue(colVersion, record.Version),
					new ColumnValue(colSize, record.Size),
					new ColumnValue(colInfo, record.Info),
					new ColumnValue(colStatus, record.Status),
					new ColumnValue(colIntended, record.IntendedProfiles.GetCommaDelimitedList()),
					new ColumnValue(colCompleted, record.CompletedProfiles.GetCommaDelimitedList()),
					new ColumnValue(colType, record.Type),
					new ColumnValue(colIniFile, ini),
					new ColumnValue(colInstanceLess, record.InstanceLess)
				};
		}

		public bool Add([NotNull] InventoryRecord record)
		{
			// ID 0 is rejected before any insert.
			if (record.ID == 0)
				return false;

			return Insert(GetColumnValuesFromRecord(record));
		}

		public bool Get(int id, out InventoryRecord record)
		{
			InventoryRecord[] recs;
			// Several rows can share an id (for example one per target); only the first returned
			// row is used, and no ordering is requested.
			if (GetRecords(GetWhereConditions(id), out recs) && recs.Length > 0)
			{
				record = recs[0];
				return true;
			}

			record = null;
			return false;
		}

		public bool Update(int id, [NotNull] InventoryRecord record)
		{
			if (record.ID == 0)
				return false;

			// Reports success only when exactly one row was updated, so zero or several matches
			// return false.
			return Update(GetColumnValuesFromRecord(record), GetWhereConditions(id)) == 1;
		}

		public bool Delete(int id)
		{
			// As with Update, true only when exactly one row is deleted.
			return Delete(GetWhereConditions(id)) == 1;
		}

		public bool NeedsToRunForProfiles(int id, [NotNull] List<string> profiles, List<string> profilesToForceToUpdate)
		{
			InventoryRecord[] recs;
			// A failed query is treated the same as no history, so the item is considered to need
			// running.
			if (!GetRecords(id, out recs))
				return true;

			return NeedsToRunForProfiles(recs, profiles, profilesToForceToUpdate);
		}

		/// <summary>
		/// Walks the records in order, removing requested profiles that need nothing more. For
		/// example, with profiles {A, B} and one InstallCompleted record whose intended list is
		/// AllProfiles and completed list is {A}, A is finished but B is not, so the result is
		/// true. Any record that is not InstallCompleted returns true at once unless earlier
		/// records already cleared every profile.
		/// </summary>
		public bool NeedsToRunForProfiles(InventoryRecord[] recs, [NotNull] List<string> profiles, List<string> profilesToForceToUpdate)
		{
			if (recs == null || recs.Length == 0)
				return true; // has not been run for any profile yet

			// A copy, so removing finished profiles never changes the caller's list.
			List<string> requiredProfiles = new List<string>(profiles);
			foreach (InventoryRecord rec in recs)
			{
				if (rec.Status == InventoryStatusEnum.InstallCompleted)
				{
					if (rec.IntendedProfiles.Contains(InventorySelectionItem.AllProfiles) &&
						rec.CompletedProfiles.Contains(InventorySelectionItem.AllProfiles))
						return false; // it ran for all profiles - no need to run again

					List<string> finishedProfiles = new List<string>();
					foreach (string necessaryProfile in requiredProfiles)
					{
						// A requested AllProfiles entry is dropped without any check.
						if (necessaryProfile == InventorySelectionItem.AllProfiles)
						{
							finishedProfiles.Add(necessaryProfile);
							continue;
						}

						// true if target is explicitly specified as not needed for this profile
						bool notNeeded = rec.IntendedProfiles.Contains(InventorySelectionItem.ExcludedProfile(necessaryProfile));

						// true if target is intended for this profile or for all profiles
						bool needed = !notNeeded && (rec.IntendedProfiles.Contains(InventorySelectionItem.AllProfiles) || rec.IntendedProfiles.Contains(necessaryProfile));

						if (!needed)
						{
							finishedProfiles.Add(necessaryProfile); // no need to run for this profile
							continue;
						}

						// already completed for this profile - done unless it has to be forced to update
						if (rec.CompletedProfiles.Contains(necessaryProfile))
						{
							// A forced profile stays required even though it is already completed.
							if (profilesToForceToUpdate == null || !profilesToForceToUpdate.Contains(necessaryProfile))
								finishedProfiles.Add(necessaryProfile);
						}
					}

					// Removal happens after the loop because removing from requiredProfiles while
					// enumerating it would throw.
					foreach (string finished in finishedProfiles)
						requiredProfiles.Remove(finished);

					if (requiredProfiles.Count == 0)
						break;
					continue;
				}

				// Reached only for a record whose status is not InstallCompleted.
				return true;
			}

			return requiredProfiles.Count != 0;
		}

		[NotNull]
		private WhereConditions GetProgramConditions()
		{
			// Program updates are rows with the Program target whose type is one of the two
			// Windows-component object types.
			List<int> allTypes = new List<int> { (int)SmartObjectTypeEnum.AddWinComponent, (int)SmartObjectTypeEnum.RemoveWinComponent };
			WhereConditions where = GetBaseWhereConditions();
			where.And(new WhereCondition(colTarget, (int)InventoryTargetEnum.Program));
			where.And(new WhereCondition(colType, WhereCondition.CompareTypeEnum.InList, allTypes.ToArray()));
			return where;
		}

		/// <summary>
		/// nextVersion is the version of the single top row with a version above currentVersion
		/// under the given ordering; it stays -1 and the method returns false when no such row
		/// exists or the query fails.
		/// </summary>
		public bool HasProgramUpdate(int currentVersion, out int nextVersion)
		{
			nextVersion = -1;

			int[] columns = new[] { colVersion };
			WhereConditions where = GetProgramConditions();
			where.And(new WhereCondition(colVersion, WhereCondition.CompareTypeEnum.GreaterThan, currentVersion));
			OrderBy[] orderBy = new[] { new OrderBy(colVersion, false) };
			DataRowCollection rows;
			if (GetTopXDataRows(1, columns, where, orderBy, out rows))
			{
				if (rows != null && rows.Count > 0)
				{
					DataRow row = rows[0];
					if (row != null)
					{
						nextVersion = GetColumnAsInteger(colVersion, row);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the distinct IDs of program rows at exactly the given version; a failed query
		/// yields an empty list, not null.
		/// </summary>
		public List<int> GetProgramUpdateIDs(int version)
		{
			List<int> idList = new List<int>();

			int[] columns = new[] { colID };
			WhereConditions where = GetProgramConditions();
			where.And(new WhereCondition(colVersion, WhereCondition.CompareTypeEnum.Equal, version));
			DataRowCollection rows;
			if (GetDataRowsDistinct(columns, where, null, out rows))
			{
				foreach (DataRow row in rows)
				{
					if (row != null)
						idList.Add(GetColumnAsInteger(colID, row));
				}
			}

			return idList;
		}

		/// <summary>
		/// With any value other than Any, oldStatus acts as a compare-and-set guard, so rows
		/// already moved to another status are left alone. Success means at least one row changed,
		/// and an id of -1 targets every visible row.
		/// </summary>
		public bool UpdateStatus(int id, InventoryStatusEnum oldStatus, InventoryStatusEnum newStatus)
		{
			ColumnValue[] values = new[] { new ColumnValue(colStatus, newStatus) };
			WhereConditions where = GetWhereConditions(id);
			if (oldStatus != InventoryStatusEnum.Any)
				where.And(new WhereCondition(colStatus, oldStatus));
			return Update(values, where) > 0;
		}

		/// <summary>
		/// Deletes every row of the given type except those with exceptForThisID. Any non-negative
		/// delete count, including zero, counts as success.
		/// </summary>
		public bool RemoveIDsOfType(SmartObjectTypeEnum type, int exceptForThisID)
		{
			WhereConditions where = GetBaseWhereConditions();
			where.And(new WhereConditions(new WhereCondition(colType, (int)type)));
			where.And(new WhereConditions(new WhereCondition(colID, WhereCondition.CompareTypeEnum.NotEqual, exceptForThisID)));

			return Delete(where) >= 0;
		}

		/// <summary>
		/// Returns false both on query failure and when no VerifiedToInstall rows exist; in the
		/// latter case records is an empty array.
		/// </summary>
		public bool GetPendingUpdates(out InventoryRecord[] records)
		{
			WhereConditions where = GetBaseWhereConditions();
			where.And(new WhereConditions(new WhereCondition(colStatus, (int)InventoryStatusEnum.VerifiedToInstall)));

			return GetRecords(where, out records) && records.Length > 0;
		}

		public bool GetRecords(int id, out InventoryRecord[] records)
		{
			return GetRecords(GetWhereConditions(id), out records);
		}

		/// <summary>
		/// The workstation column is not read. A null ini blob leaves the item's IniString as it
		/// was, and both profile lists are parsed back from their comma-delimited text.
		/// </summary>
		private void FillItemFromRow([NotNull] InventorySelectionItem item, [NotNull] DataRow row)
		{
			item.Instance = GetColumnAsInteger(colInstance, row);
			item.Target = (InventoryTargetEnum)GetColumnAsInteger(colTarget, row);
			item.ID = GetColumnAsInteger(colID, row);
			item.Product = GetColumnAsString(colProduct, row);
			item.Description = GetColumnAsString(colDesc, row);
			item.Version = GetColumnAsInteger(colVersion, row);
			item.Size = GetColumnAsInteger(colSize, row);
			item.Info = GetColumnAsString(colInfo, row);
			item.Status = (InventoryStatusEnum)GetColumnAsInteger(colStatus, row);
			item.Type = (SmartObjectTypeEnum)GetColumnAsInteger(colType, row);
			item.InstanceLess = GetColumnAsBoolean(colInstanceLess, row);
			byte[] iniBytes = GetColumnAsBlob(colIniFile, row);
			if (iniBytes != null)
				item.IniString = SysConvert.ByteArrayToString(iniBytes);
			item.IntendedProfiles.FillFromCommaDelimitedList(GetColumnAsString(colIntended, row));
			item.CompletedProfiles.FillFromCommaDelimitedList(GetColumnAsString(colCompleted, row));
		}

		/// <summary>
		/// Must list every column FillItemFromRow reads; workstation is left out because it is
		/// never read back.
		/// </summary>
		[NotNull]
		private static int[] GetSelectionItemColumns()
		{
			return new[]
				{
					colInstance,
					colTarget,
					colID,
					colProduct, 
					colDesc,
					colVersion,
					colSize,
					colInfo,
					colStatus,
					colIntended,
					colCompleted,
					colType,
					colIniFile,
					colInstanceLess
				};
		}

		/// <summary>
		/// Returns null when the query fails and an empty list when nothing matches.
		/// </summary>
		public List<InventorySelectionItem> GetSelectionItems(int id)
		{
			DataRowCollection rows;
			if (!GetDataRows(GetSelectionItemColumns(), GetWhereConditions(id), null, out rows))
				return null;

			List<InventorySelectionItem> items = new List<InventorySelectionItem>();
			foreach (DataRow row in rows)
			{
				if (row == null)
					continue;

				InventorySelectionItem item = new InventorySelectionItem();
				FillItemFromRow(item, row);
				items.Add(item);
			}

			return items;
		}

		/// <summary>
		/// The case label reuses colIntended, whose value is 10, so the migration runs only for
		/// layoutVersion 10. The column is added before index i1 is created because that index
		/// includes it. With updateLayout false, nothing is done and true is returned.
		/// </summary>
		public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
		{
			reason = null;
			switch(layoutVersion)
			{
				// added new Column instanceless
				case colIntended:
					if (updateLayout)
					{
						if (!AddNewColumns(new[] { colInstanceLess }, out reason))
							return false;

						if (!CreateIndexes(new[] { _layout.Indexes[1] }, true, out reason))
							return false;
					}
					break;

				default:
					break;
			}
			return true;
		}
	}
}
