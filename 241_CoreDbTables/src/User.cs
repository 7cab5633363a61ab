/*
 * Maps user accounts onto the "users" table: fixed column positions, a layout built once, and
 * conversion between data rows, UserRecord objects and column-value arrays. Reads go through
 * GetRecordColumns and FillRecordFromRow, which also decompresses the stored doc. Writes go
 * through GetColumnValuesFromRecord, which compresses it, and add, update and delete call the
 * static extension hooks around each change. UpdateLayout drives versioned schema and data steps:
 * adding columns and indexes, converting docs in parallel pages, fixing instance types,
 * upper-casing codes and rewriting license flags. The xid and license repairs log their work to
 * tab-separated text files.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.Zip;
using Core.Data;
using Core.Data.Res;
using Jalterel.Core.Project;

namespace Core.Db.Tables
{
	/// <summary>
	/// Table: User
	/// </summary>
	[Serializable]
	public class User : CoreInstanceUserTable, IUser
	{
		/// <summary>
		/// Cached layout shared by every User table; it is filled on the first GetLayout call.
		/// </summary>
		private static TableLayout _layout = null;

		/// <summary>
		/// Column positions. Each value must equal the position of the matching entry in the
		/// CreateTableLayout array. Position 15 is last_updated, which has no constant, so
		/// LastCultureColumn jumps to 16.
		/// </summary>
		private const int InstanceColumnIndex = 0;
		private const int CodeColumn = 1;
		private const int Name1Column = 2;
		private const int IsAdminColumn = 3;
		private const int CrcColumn = 4;
		private const int DocColumn = 5;
		private const int LastLoginColumn = 6;
		private const int InstanceTypeColumn = 7;
		private const int EmailColumn = 8;
		private const int AltLoginColumn = 9;
		private const int XidLoginColumn = 10;
		private const int XidColumn = 11;
		private const int DesktopLicenseColumn = 12;
		private const int MobileLicenseColumn = 13;
		private const int OnlineLicenseColumn = 14;
		private const int LastCultureColumn = 16;
		private const int AddedColumn = 17;
		private const int AddedByXidColumn = 18;
		private const int AddedByXidLoginColumn = 19;
		private const int LicenseTypeColumn = 20;
		private const int ContentsLicenseColumn = 21;

		/// <summary>
		/// Passed as the instance to the static GetWhereConditions to drop the instance test, so
		/// rows of every profile match.
		/// </summary>
		private const int ALL_PROFILES = -1;
		
		/// <summary>
		/// The layout that is unique to this table
		/// </summary>
		[NotNull]
		public static TableLayout GetLayout()
		{
			// Built once on the first call and reused afterwards, so the constructor and the
			// version steps in UpdateLayout see the same Column objects.
			return _layout ?? (_layout = CreateTableLayout());
		}

		/// <summary>
		/// Array order defines the column positions used by the constants above and by the index
		/// definitions below; inserting a column anywhere but at the end shifts every later
		/// position.
		/// </summary>
		[NotNull]
		private static TableLayout CreateTableLayout()
		{
			Column[] columns =
			{
				new Column("instance",			Column.DataTypeEnum.Integer,	false,		0,	0,	false),
				new Column("code",				Column.DataTypeEnum.String,		false,		256,0,	false,	true,	null,	StringCaseEnum.CaseInsensitive,	false),
				new Column("description",		Column.DataTypeEnum.String,		true, 		256,0,	false),
				new Column("is_admin",			Column.DataTypeEnum.Boolean,	true,		0,	0,	false),
				new Column("crc",				Column.DataTypeEnum.Integer,	true,		0,	0,	false),
				Column.XactDocColumn("doc", true, 4096),
				new Column("last_login",		Column.DataTypeEnum.DateTime,	true,		0,	0,	false),
				new Column("instance_type",		Column.DataTypeEnum.Integer,	true,		0,	0,	false),
				new Column("email",				Column.DataTypeEnum.String,		true,		256,0,	false,	true,	null,	StringCaseEnum.CaseInsensitive,	false),
				new Column("alt_login",			Column.DataTypeEnum.String,		true,		256,0,	false,	true,	null,	StringCaseEnum.CaseInsensitive,	false),
				new Column("xid_login",			Column.DataTypeEnum.String,		true,		256,0,	false,	true,	null,	StringCaseEnum.CaseInsensitive,	false),
				new Column("xid",				Column.DataTypeEnum.Long,		true,		0,	0,	false),
				new Column("desktop_license",	Column.DataTypeEnum.Boolean,	true,		0,	0,	false,	true,	"Y"),
				new Column("mobile_license",	Column.DataTypeEnum.Boolean,	true,		0,	0,	false,	true,	"Y"),
				new Column("online_license",	Column.DataTypeEnum.Boolean,	true,		0,	0,	false,	true,	"Y"),
				Column.LastUpdatedColumn("last_updated"),
				new Column("last_culture",		Column.DataTypeEnum.String,		true,		16,	0,	false),
				new Column("added",				Column.DataTypeEnum.DateTime,	true,		0,	0,	false),
				new Column("added_by_xid",		Column.DataTypeEnum.Long,		true,		0,	0,	false),
				new Column("added_by_xid_login",	Column.DataTypeEnum.String,	true,		256,0,	false,	true,	null,	StringCaseEnum.CaseInsensitive,	false),
				new Column("license_type",		Column.DataTypeEnum.Integer,	true,		0,	0,	false,	true,	"0"),
				new Column("contents_license",	Column.DataTypeEnum.Boolean,	true,		0,	0,	false,	true,	"N"),
			};
			
			// Indexes refer to columns by position. i0 is instance plus code, i1 to i4 pair
			// instance_type with email, alt_login, xid_login and xid, and i5 pairs instance with
			// xid. UpdateLayout creates i1 to i4 during version steps, and
			// MakeXidsUniquePerInstance creates i5 only after zero and duplicate xids have been
			// repaired.
			Index[] indexes =
			{
				new Index("i0", new[] { columns[0], columns[1] }, true, true),
				new Index("i1", new[] { columns[7], columns[8] }, false, false),
				new Index("i2", new[] { columns[7], columns[9] }, false, false),
				new Index("i3", new[] { columns[7], columns[10] }, false, false),
				new Index("i4", new[] { columns[7], columns[11] }, false, false),
				new Index("i5", new[] { columns[0], columns[11] }, true, false)
			};
			
			return new TableLayout("users", columns, indexes);
		}
		
		/// <summary>
		/// Every table built this way shares the single cached layout.
		/// </summary>
		public User([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables)
		{
		}
		
		/// <summary>
		/// Copy constructor used by ConstructCopy.
		/// </summary>
		public User([NotNull] User table)
			: base(table)
		{
		}
		
		public override ITable ConstructCopy()
		{
			return new User(this);
		}
		
		/// <summary>
		/// Both overrides report positions 0 and 1, the same values as InstanceColumnIndex and
		/// CodeColumn.
		/// </summary>
		public override int InstanceColumn
		{
			get { return 0; }
		}
		
		public override int UserColumn
		{
			get { return 1; }
		}

		#region Extensions
		
		/// <summary>
		/// Read by the AfterAdd, BeforeChange, AfterUpdate and AfterDelete helpers; when it is null
		/// they skip the hook calls and the extra read of the old record.
		/// </summary>
		public static IUserExtensions Extensions
		{
			get { return _extensions; }
		}
		
		// The user extensions object.
		private static IUserExtensions _extensions = null;
		#endregion


		/// <summary>
		/// Starts from the base class filter conditions for the current FilterLevel. A null code
		/// matches every user the filter lets through, which GetRecs and GetFirstFavorAdmin rely
		/// on.
		/// </summary>
		internal WhereConditions GetWhereConditions(string code)
		{
			WhereConditions where = GetFilterConditions(FilterLevel);
			if (code != null)
				where.And(new WhereCondition(CodeColumn, code));
			return where;
		}
		
		/// <summary>
		/// Unlike the code overload, this adds no filter conditions and matches strictly on xid and
		/// instance.
		/// </summary>
		internal WhereConditions GetWhereConditions(long xid, int instance)
		{
			WhereConditions where = new WhereConditions(new WhereCondition(XidColumn, xid));
			where.And(new WhereCondition(InstanceColumn, instance));
			return where;
		}
		
		/// <summary>
		/// Builds from empty conditions. ALL_PROFILES drops the instance test and a null code drops
		/// the code test, so (ALL_PROFILES, null) matches every row.
		/// </summary>
		internal static WhereConditions GetWhereConditions(int instance, string code = null)
		{
			WhereConditions where = new WhereConditions();
			if (instance != ALL_PROFILES)
				where.And(new WhereCondition(InstanceColumnIndex, instance));
			if (code != null)
				where.And(new WhereCondition(CodeColumn, code));
			return where;
		}
		
		/// <summary>
		/// These are the columns FillBasicItemFromRow reads. GetSelectionItemColumns and
		/// GetRecordColumns extend this list, so a row fetched with a shorter list must not be
		/// passed to a longer fill method.
		/// </summary>
		[NotNull]
		public static int[] GetBasicItemColumns()
		{
			return new[]
			{
				InstanceColumnIndex,
				CodeColumn,
				Name1Column,
				EmailColumn,
				AltLoginColumn,
				XidLoginColumn,
				XidColumn,
			};
		}
		
		/// <summary>
		/// Adds the columns FillItemFromRow needs on top of the basic list.
		/// </summary>
		[NotNull]
		protected override int[] GetSelectionItemColumns()
		{
			List<int> columns = new List<int>(GetBasicItemColumns()) {
				IsAdminColumn,
				LicenseTypeColumn,
				OnlineLicenseColumn,
				DesktopLicenseColumn,
				MobileLicenseColumn,
				ContentsLicenseColumn,
				LastLoginColumn,
				LastCultureColumn,
				AddedColumn,
				AddedByXidColumn,
				AddedByXidLoginColumn,
			};

			return columns.ToArray();
		}

		/// <summary>
		/// Reads only the basic columns, so the row must come from a query that included
		/// GetBasicItemColumns.
		/// </summary>
		public void FillBasicItemFromRow([NotNull] UserBasicItem item, [NotNull] DataRow row)
		{
			item.Instance = GetColumnAsInteger(InstanceColumn, row);
			item.Code = GetColumnAsString(CodeColumn, row);
			item.Name = GetColumnAsString(Name1Column, row);
			item.Email = GetColumnAsString(EmailColumn, row);
			item.AlternateLogin = GetColumnAsString(AltLoginColumn, row);
			item.XidLogin = GetColumnAsString(XidLoginColumn, row);
			item.Xid = GetColumnAsLong(XidColumn, row);
		}

		/// <summary>
		/// Fills the basic fields first, then the flags and dates; the license type integer is cast
		/// straight to LicenseTypeEnum without a range check.
		/// </summary>
		public void FillItemFromRow([NotNull] UserSelectionItem item, [NotNull] DataRow row)
		{
			FillBasicItemFromRow(item,row);
			item.IsAdmin = GetColumnAsBoolean(IsAdminColumn, row);
			item.LicenseType = (LicenseTypeEnum) GetColumnAsInteger(LicenseTypeColumn, row);
			item.OnlineLicense = GetColumnAsBoolean(OnlineLicenseColumn, row);
			item.DesktopLicense = GetColumnAsBoolean(DesktopLicenseColumn, row);
			item.MobileLicense = GetColumnAsBoolean(MobileLicenseColumn, row);
			item.ContentsLicense = GetColumnAsBoolean(ContentsLicenseColumn, row);
			item.LastLogin = GetColumnAsXDateTime(LastLoginColumn, row);
			item.LastCulture = GetColumnAsString(LastCultureColumn, row);
			item.Added = GetColumnAsXDateTime(AddedColumn, row);
			item.AddedByXid = GetColumnAsLong(AddedByXidColumn, row);
			item.AddedByXidLogin = GetColumnAsString(AddedByXidLoginColumn, row);
		}
		
		/// <summary>
		/// Full column list for FillRecordFromRow, adding crc, doc and instance_type to the
		/// selection columns.
		/// </summary>
		[NotNull]
		private int[] GetRecordColumns()
		{
			List<int> columns = new List<int>(GetSelectionItemColumns()) {
				CrcColumn,
				DocColumn,
				InstanceTypeColumn,
			};
			return columns.ToArray();
		}

		/// <summary>
		/// Reads the selection fields, then decompresses the doc column into a new UserDoc. It
		/// returns false only when decompression fails, and a null doc column leaves record.UserDoc
		/// null. UsePreConvertCRC is switched on just for the load and is reset in the finally
		/// block, even when decompression throws.
		/// </summary>
		private bool FillRecordFromRow([NotNull] UserRecord record, [NotNull] DataRow row)	// returns false on error
		{
			FillItemFromRow(record, row);

			UserDoc doc = new UserDoc {UsePreConvertCRC = true};
			try
			{
				bool docIsNull;
				if (!GetDecompressedDocFromRow(DocColumn, row, doc, out docIsNull))
					return false;
				
				record.UserDoc = docIsNull ? null : doc;
				record.InstanceType = (InstanceType)GetColumnAsInteger(InstanceTypeColumn, row);
				// The stored CRC is handed to the record only after its doc is attached.
				record.TestCRC(GetColumnAsInteger(CrcColumn, row));
				return true;
			}
			finally
			{
				doc.UsePreConvertCRC = false;
			}
		}
		
		/// <summary>
		/// Rows that fail to load are skipped and counted, so recs still holds every good row while
		/// the result reports false. Callers that ignore the result can therefore work on a partial
		/// list.
		/// </summary>
		private bool DataRowsToRecs(DataRowCollection rows, [CanBeNull] out List<UserRecord> recs)	// returns false on error
		{
			int problems = 0;
			recs = new List<UserRecord>();
			foreach (DataRow row in rows)
			{
				if (row == null)
					continue;
				var item = new UserRecord();
				if (!FillRecordFromRow(item, row))
				{
					++problems;
					continue;
				}
				recs.Add(item);
			}
			return problems == 0;
		}

		/// <summary>
		/// Returns false with null recs when the query fails; otherwise the same partial-success
		/// rule as DataRowsToRecs applies.
		/// </summary>
		public bool GetRecs(
			[CanBeNull] WhereConditions	where,
			[CanBeNull] out List<UserRecord>	recs)
		{
			DataRowCollection rows;
			if (!GetDataRows(GetRecordColumns(), where, null, out rows))
			{
				recs = null;
				return false;
			}
			return DataRowsToRecs(rows, out recs);
		}
		
		/// <summary>
		/// Fails for an empty code or for a doc that cannot be compressed, and Add and Update turn
		/// either case into a false result without writing. The license columns are taken from the
		/// doc, not from the record. Null LastLogin or Added values are written as new XWDateTime()
		/// values.
		/// </summary>
		private bool GetColumnValuesFromRecord([NotNull] UserRecord record, [CanBeNull] out ColumnValue[] columnValues)	// returns false on error
		{
			columnValues = null;
			if (string.IsNullOrEmpty(record.Code))
				return false;		// handled

			UserDoc doc = record.UserDoc;
			
			byte[] compressedDoc;
			if (!CompressDoc(doc, DocColumn, out compressedDoc))
				return false;		// handled

			columnValues = new ColumnValue[]
			{
				new ColumnValue(InstanceColumn, 				record.Instance),
				new ColumnValue(CodeColumn, 					record.Code),
				new ColumnValue(Name1Column, 					record.Name),
				new ColumnValue(IsAdminColumn, 					record.IsAdmin),
				new ColumnValue(CrcColumn, 						record.CRC),
				new ColumnValue(DocColumn, 						compressedDoc),
				new ColumnValue(LastLoginColumn, 				record.LastLogin ?? new XWDateTime()),
				new ColumnValue(LastCultureColumn, 				record.LastCulture),
				new ColumnValue(InstanceTypeColumn, 			(int)record.InstanceType),
				new ColumnValue(EmailColumn, 					record.Email),
				new ColumnValue(AltLoginColumn, 				record.AlternateLogin),
				new ColumnValue(XidLoginColumn,					record.XidLogin),
				new ColumnValue(XidColumn,						record.Xid),
				new ColumnValue(LicenseTypeColumn,				(int)doc.LicenseType),
				new ColumnValue(DesktopLicenseColumn,			doc.DesktopLicense),
				new ColumnValue(MobileLicenseColumn,			doc.MobileLicense),
				new ColumnValue(OnlineLicenseColumn,			doc.OnlineLicense),
				new ColumnValue(ContentsLicenseColumn,			doc.ContentsLicense),
				new ColumnValue(AddedColumn,					record.Added ?? new XWDateTime()),
				new ColumnValue(AddedByXidColumn,				record.AddedByXid),
				new ColumnValue(AddedByXidLoginColumn,			record.AddedByXidLogin),
			};
			return true;
		}
		
		/// <summary>
		/// Counts with a limit of 1, so the count stops at the first match under the current
		/// filter.
		/// </summary>
		public bool Exists([CanBeNull] string code)
		{
			return Count(GetWhereConditions(code), 1) > 0;
		}

		/// <summary>
		/// Gets a user from the database, with lock
		/// </summary>
		public bool Get([NotNull] string code, out UserRecord record)
		{
			// A null code is replaced by the first admin user, or by the first user of any kind
			// when there is no admin. Only the first matching row is loaded, and a row that fails
			// to load gives false.
			DataRowCollection rows;

			string favoredProfile;
			if (code == null && GetFirstFavorAdmin(out favoredProfile))
				code = favoredProfile;

			if (!GetTopXDataRows(1, GetRecordColumns(), GetWhereConditions(code), null, out rows))
			{
				record = null;
				return false;
			}
			List<UserRecord> recs;
			if (DataRowsToRecs(rows, out recs) && recs != null && recs.Count > 0)
			{
				record = recs[0];
				return true;
			}
			record = null;
			return false;
		}
		
		/// <summary>
		/// Gets a user from the database, without lock
		/// </summary>
		public bool Get(long xid, int instance, out UserRecord record)
		{
			// Same single-row read as the code overload, keyed on xid and instance;
			// BeforeChange(xid, instance) uses it to capture the old row.
			DataRowCollection rows;
			if (!GetTopXDataRows(1, GetRecordColumns(), GetWhereConditions(xid, instance), null, out rows))
			{
				record = null;
				return false;
			}
			List<UserRecord> recs;
			if (DataRowsToRecs(rows, out recs) && recs != null && recs.Count > 0)
			{
				record = recs[0];
				return true;
			}
			record = null;
			return false;
		}

		/// <summary>
		/// Runs two queries that fetch only the code column: first under the filter with is_admin
		/// true, then under the filter alone. With user A (not admin) and user B (admin), B is
		/// returned; with only A, A is returned; an empty table gives false and a null code.
		/// </summary>
		private bool GetFirstFavorAdmin(out string code)
		{
			int[] idColumnOnly = {CodeColumn};
			WhereConditions where = GetWhereConditions(null);
			where.And(new WhereCondition(IsAdminColumn, true));
			DataRowCollection rows;
			if (GetTopXDataRows(1, idColumnOnly, where, null, out rows) && rows != null && rows.Count != 0)
			{
				code = GetColumnAsString(CodeColumn, rows[0]);
				return true;
			}

			where = GetWhereConditions(null);
			if (!GetTopXDataRows(1, idColumnOnly, where, null, out rows) || rows == null || rows.Count == 0)
			{
				code = null;
				return false;
			}
			code = GetColumnAsString(CodeColumn, rows[0]);
			return true;
		}
		
		/// <summary>
		/// Matches instance and code without filter conditions. When more than one row matches, the
		/// xid of the first row returned is used, and failure or no match returns false with xid 0.
		/// </summary>
		public bool LookupXid(int instance, string code, out long xid)
		{
			xid = 0;
			
			int[] idColumnOnly = {XidColumn};
			WhereConditions where = new WhereConditions(new WhereCondition(InstanceColumn, instance));
			where.And(new WhereCondition(CodeColumn, code));
			
			DataRowCollection rows;
			if (!GetDataRows(idColumnOnly, where, null, out rows) || rows == null || rows.Count == 0)
				return false;

			xid = GetColumnAsLong(XidColumn, rows[0]);
			return true;
		}
		
		/// <summary>
		/// Returns, per instance, how many users have the given boolean column set to true, so
		/// instances with no such user are absent from the dictionary. When
		/// AddListToWhereConditionsCheckEmpty reports true, an empty dictionary is returned as
		/// success and no query runs.
		/// </summary>
		private bool GetBooleanColumnCounts(List<int> instances, int boolColumn, out Dictionary<int, int> instanceCounts)
		{
			instanceCounts = null;

			int[] idColumns = { InstanceColumn, boolColumn };
			WhereConditions where = new WhereConditions(new WhereCondition(boolColumn, true));
			if (AddListToWhereConditionsCheckEmpty(ref where, InstanceColumn, instances))
			{
				instanceCounts = new Dictionary<int, int>();
				return true;
			}
			
			AggregateColumn counterColumn = new AggregateColumn(boolColumn, AggregateFunctionEnum.Count);

			DataRowCollection rows;
			if (!GetAggregateDataRows(idColumns, counterColumn, where, null, out rows))
				return false;

			instanceCounts = new Dictionary<int, int>();
			foreach (DataRow row in rows)
			{
				int inst = GetColumnAsInteger(InstanceColumn, row);
				// The count comes back under the aggregate column's alias, not under a column
				// position.
				instanceCounts[inst] = IDbUtils.ObjectToInteger(row[counterColumn.Alias]);
			}
			return true;
		}

		public bool GetRecs([CanBeNull] out List<UserRecord> recs)
		{
			return GetRecs(GetWhereConditions(null), out recs);
		}

		/// <summary>
		/// Inserts first; the after-add hook runs only when the insert succeeds.
		/// </summary>
		public bool Add([NotNull] UserRecord record)
		{
			ColumnValue[] columnValues;
			if (!GetColumnValuesFromRecord(record, out columnValues) || columnValues == null)
				return false;	// handled

			if (Insert(columnValues))
			{
				AfterAdd(record);
			    return true;
            }
		    return false;
		}

		/// <summary>
		/// The row is chosen by xid and this table's own Instance, not by the record's instance.
		/// The old record is read before the write so the hook can compare old and new values, and
		/// the hook runs only when at least one row changed.
		/// </summary>
		public bool Update(long xid, [NotNull] UserRecord record)
		{
			ColumnValue[] columnValues;
			if (!GetColumnValuesFromRecord(record, out columnValues) || columnValues == null)
				return false;	// handled
			
			UserRecord oldRecord = BeforeChange(xid, Instance);
			int rowsUpdated = Update(columnValues, GetWhereConditions(xid, Instance));
			if (rowsUpdated > 0)
				AfterUpdate(oldRecord, record);
            return rowsUpdated > 0;
		}

		/// <summary>
		/// The old record is looked up by code under the filter conditions, while the write matches
		/// instance and code directly. Both must point at the same row for the hook to see the
		/// right old value.
		/// </summary>
		public bool Update(int instance, string code, [NotNull] UserRecord record)
		{
			ColumnValue[] columnValues;
			if (!GetColumnValuesFromRecord(record, out columnValues) || columnValues == null)
				return false;	// handled
			
			UserRecord oldRecord = BeforeChange(code);
			int rowsUpdated = Update(columnValues, GetWhereConditions(instance, code));
			if (rowsUpdated > 0)
				AfterUpdate(oldRecord, record);
			return rowsUpdated > 0;
		}
		
		public bool Update([NotNull] string code, [NotNull] UserRecord record)
		{
			return Update(Instance, code, record);
		}

		/// <summary>
		/// A result of zero rows still counts as success and still fires the after-delete hook,
		/// possibly with a null old record. Only a negative result counts as failure.
		/// </summary>
		public bool Delete(string code)
		{
			UserRecord oldRecord = BeforeChange(code);
			int rowsDeleted = Delete(GetWhereConditions(code));
			if (rowsDeleted >= 0)
				AfterDelete(oldRecord);
            return rowsDeleted >= 0;
		}

		#region Extensions
		private static void AfterAdd(UserRecord rec)
		{
			if (Extensions != null)
				Extensions.OnAfterAdd(rec);
		}

		/// <summary>
		/// Returns null without reading when no extension is registered, which avoids the extra
		/// query.
		/// </summary>
		private UserRecord BeforeChange(long xid, int instance)
		{
			if (Extensions == null)
			    return null;
			
			UserRecord oldRec;
			if (Get(xid, instance, out oldRec))
				return oldRec;
		    return null;
		}

		private UserRecord BeforeChange(string code)
		{
			if (Extensions == null)
			    return null;
			
			UserRecord oldRec;
			if (Get(code, out oldRec))
				return oldRec;
		    return null;
		}

		private void AfterUpdate(UserRecord oldRec, UserRecord newRec)
		{
			if (Extensions != null)
				Extensions.OnAfterUpdate(oldRec, newRec);
		}
		
		private void AfterDelete(UserRecord oldRecord)
		{
			if (Extensions != null)
				Extensions.OnAfterDelete(oldRecord);
		}
		
		/// <summary>
		/// The returned delegate rewrites the doc, crc and instance_type of each row before it is
		/// written.
		/// </summary>
		public override PreWriteDataRow GetPreWriteFunctionForUpdate()	// override to change how docs are saved into the database
		{
			return PreWriteChangeCRC;
		}
		
		/// <summary>
		/// Runs the filter column check first and returns its result if that is not Okay. If the
		/// row cannot be loaded, or its doc cannot be compressed, the result is still Okay and the
		/// row is written without the rewrite. Otherwise the doc is recompressed, and the record's
		/// CRC and the current CoreTables instance type replace the stored values.
		/// </summary>
		private PreWriteResultEnum PreWriteChangeCRC(DataRow row, out string reason)
		{
			PreWriteResultEnum result = PreWriteChangeFilterColumns(row, out reason);
			if (result != PreWriteResultEnum.Okay)
				return result;

			UserRecord userRec = new UserRecord();
			if (!FillRecordFromRow(userRec, row))
				return result;

			UserDoc doc = userRec.UserDoc;

			byte[] compressedDoc;
			if (!CompressDoc(doc, DocColumn, out compressedDoc))
				return result;

			SetColumnValue(row, DocColumn, compressedDoc);
			SetColumnValue(row, CrcColumn, userRec.CRC);
			SetColumnValue(row, InstanceTypeColumn, CoreTables.InstanceType);

			return PreWriteResultEnum.Okay;
		}
		#endregion
		
		/// <summary>
		/// For each APPLIED layout,update the table
		/// Return false if there was an error;
		/// A special Configuration needs to be provided of the table is being altered
		/// </summary>
		public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)	// returns false on error
		{
			// reason stays null unless a step fails.
			reason = null;		// assume no error
			
			// Each version case acts in only one pass. The structural cases (16, 18, 29, 47, 51,
			// 54) work when updateLayout is true, and the data cases (20, 30, 32, 56) work when it
			// is false. A non-null descriptionsOnly list only collects text describing the step
			// and makes no change. Versions without a case do nothing and return true.
			switch (layoutVersion)
			{
                case 16:
			    {
			        if (!updateLayout)
			            break;

			        int[] columns = { InstanceTypeColumn, EmailColumn, AltLoginColumn, XidLoginColumn };
			        // Index positions 1 to 3 are i1 to i3, on instance_type with email, alt_login
			        // and xid_login.
			        int[] indexes = { 1, 2, 3 };
                    if (descriptionsOnly != null)
                    {
                        descriptionsOnly.Add(AddNewColumnsDescription(columns));
                        descriptionsOnly.Add(CreateIndexesDescription(indexes, false));
                        break;
                    }
                    
                    if (!AddNewColumns(columns, out reason))
                        return false;

			        if (!CreateIndexes(indexes, false, ref reason))
                        return false;

			        break;
			    }

                case 18:
				{
					if (!updateLayout)
						break;

					int[] columns = { XidColumn };
					if (descriptionsOnly != null)
					{
						descriptionsOnly.Add(AddNewColumnsDescription(columns));
						break;
					}
                    
					if (!AddNewColumns(columns, out reason))
						return false;

					// _layout.Indexes[4] is i4, on instance_type and xid, created once the xid
					// column exists.
					if (!CreateIndex(_layout.Indexes[4]))
					{
						reason = RS.COULD_NOT_CREATE_INDEX;
						return false;
					}
						
					break;
				}

				case 20:
				{
					if (updateLayout)
						break;
					
					if (descriptionsOnly != null)
					{
						descriptionsOnly.Add("Force CODE column to be uppercase in USERS table" );
						break;
					}

					// Changed case of name so it was never saved as upper case, even when requested

					Column column = _layout.Columns[CodeColumn];
					// The code column's case is switched to Upper only for the rewrite. The
					// finally block restores it even when the rewrite fails, so later writes keep
					// the shared layout's own setting.
					StringCaseEnum origCase = column.StringCase;
					column.SetStringCase(StringCaseEnum.Upper);
					try
					{
						if (!SetXidsFixCRCsAndUpperCode(out reason))
							return false;
					}
					finally
					{
						column.SetStringCase(origCase);
					}
					break;
				}

				case 29:	// 28->29 Add columns DESKTOP_LICENSE, MOBILE_LICENSE, ONLINE_LICENSE and default them to yes
				{
					if (!updateLayout)
						break;

					int[] columns = {DesktopLicenseColumn, MobileLicenseColumn, OnlineLicenseColumn};
					if (descriptionsOnly != null)
					{
						descriptionsOnly.Add(AddNewColumnsDescription(columns));
						break;
					}

					if (!AddNewColumns(columns, out reason))
						return false;

					break;
				}
				case 30:	// 29->30
				{
					if (updateLayout)
						break;
					
					if (descriptionsOnly != null)
					{
						descriptionsOnly.Add("Remove encrypted passwords from all UserDocs in USERS table" );
						break;
					}

					if (!ConvertUserDocs(out reason))
						return false;

					break;
				}
					
				case 32:	// 31->32 INSTANCE_TYPE
				{
					if (updateLayout)
						break;
					
					if (descriptionsOnly != null)
					{
						descriptionsOnly.Add("Fix InstanceType in USERS table (Desktop only)" );
						break;
					}

					if (!FixDesktopInstanceTypes(out reason))
						return false;

					break;
				}
					
				case 47:	// 48->49 USERS.LAST_CULTURE
				{
					if (!updateLayout)
						break;

					int[] columns = {LastCultureColumn};
					if (descriptionsOnly != null)
					{
						descriptionsOnly.Add(AddNewColumnsDescription(columns));
						break;
					}

					if (!AddNewColumns(columns, out reason))
						return false;

					break;
				}

				case 51:	// 50->51 
				{
					if (!updateLayout)
						break;

					int[] columns = {AddedColumn, AddedByXidColumn, AddedByXidLoginColumn};
					if (descriptionsOnly != null)
					{
						descriptionsOnly.Add(AddNewColumnsDescription(columns));
						break;
					}

					if (!AddNewColumns(columns, out reason))
						return false;

					break;
				}

				// 53->54 
				case 54:
				{
					if (!updateLayout)
						break;

					int[] columns = { LicenseTypeColumn, ContentsLicenseColumn};
					if (descriptionsOnly != null)
					{
						descriptionsOnly.Add(AddNewColumnsDescription(columns));
						break;
					}

					if (!AddNewColumns(columns, out reason))
						return false;

					break;
				}

				case 56:
				{
					if (updateLayout)
						break;
					
					if (descriptionsOnly != null)
					{
						descriptionsOnly.Add("Convert existing licenses to new format (users)" );
						break;
					}

					if (!FixLicenses(false, out reason))
						return false;

					break;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Exports the whole table as XML into a "users" folder under Database.UncBase, creating
		/// the folder if needed. It returns false with the export's reason on failure.
		/// </summary>
		private bool BackupTable([CanBeNull] out string reason)
		{
			string unc = Path.Combine(Database.UncBase, "users");
			if (!Directory.Exists(unc))
				Directory.CreateDirectory(unc);

			List<string> errors = new List<string>();
			ExportOptions options = new ExportOptions(true, false, false, null, false);
			reason = null;
			if (!Export(unc, false, ExportStyleEnum.Xml, options, ref errors, ref reason))
				return false;
			reason = null;
			return true;
		}

		/// <summary>
		/// Non-desktop builds back up the table first and refuse to convert if that fails. Rows are
		/// split into pages of 100, and up to 8 pages run on thread-pool threads at a time.
		/// Failures from any page are joined into reason while the method still returns true, so
		/// callers see them only through reason.
		/// </summary>
		private bool ConvertUserDocs([CanBeNull] out string reason)
		{
			if (BuildType.Online != BuildOnlineEnum.Desktop)
			{
				if (!BackupTable(out reason))
					return false;
			}

			int count = Count(null, -1);
			// Ceiling division: 250 rows give 2 full pages plus 1 partial page, so 3 pages.
			int numPages = count / 100 + (count % 100 == 0 ? 0 : 1);

			List<ConvertInstanceUserDocParams> threadParams = new List<ConvertInstanceUserDocParams>(8);
			List<ManualResetEvent> resetEvents = new List<ManualResetEvent>(8);
			List<string> reasons = new List<string>();
			List<string> converted = new List<string>();
			for (int page = 0; page < numPages; ++page)
			{
				// Keeps at most 8 pages in flight by waiting for one to finish before queueing
				// another.
				if (resetEvents.Count == 8)
					WaitForOne(reasons, threadParams, resetEvents, converted);

				ConvertInstanceUserDocParams param = new ConvertInstanceUserDocParams
				{
					Page = page,
					PageSize = 100,
					ResetEvent = new ManualResetEvent(false),
					Converted = new List<string>()
				};
				threadParams.Add(param);

				resetEvents.Add(param.ResetEvent);
				ThreadPool.QueueUserWorkItem(ConvertInstanceUserDocs, param);
			}

			// Drains the remaining pages so every result is collected before the log files are
			// written.
			while (resetEvents.Count > 0)
				WaitForOne(reasons, threadParams, resetEvents, converted);
			
			if (BuildType.Online != BuildOnlineEnum.Desktop)
			{
				// On non-desktop builds, the list of converted "instance|code" keys and the list
				// of failure reasons are written next to the backup.
				File.WriteAllLines(Path.Combine(Database.UncBase, "users", "converted.txt"), converted);
				File.WriteAllLines(Path.Combine(Database.UncBase, "users", "reasons.txt"), reasons);
			}
			
			if (reasons.Count > 0)
			{
				reason = string.Join("\n", reasons.ToArray());
				return true;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Per-page work item shared between the queuing thread and the worker. The worker fills
		/// Result, Reasons and Converted and then sets ResetEvent, so the queuing thread reads them
		/// only after the event fires.
		/// </summary>
		private class ConvertInstanceUserDocParams
		{
			internal int Page;
			internal int PageSize;
			internal ManualResetEvent ResetEvent;
			internal List<string> Reasons;
			internal bool Result;
			internal List<string> Converted;

			/// <summary>
			/// A null reasons list is stored as an empty list.
			/// </summary>
			internal void SetResult(bool result, List<string> reasons)
			{
				Result = result;
				Reasons = reasons ?? new List<string>();
			}
		}

		/// <summary>
		/// WaitAny returns the index of a signalled event. threadParams and resetEvents are added
		/// to and removed from together, so the same index finds that page's parameters. Removing
		/// both entries keeps the two lists aligned for the next wait.
		/// </summary>
		private static void WaitForOne(List<string> reasons, List<ConvertInstanceUserDocParams> threadParams, List<ManualResetEvent> resetEvents, List<string> converted)
		{
			int index = WaitHandle.WaitAny(resetEvents.ToArray());
			ConvertInstanceUserDocParams param = threadParams[index];
			if (!param.Result)
				lock(reasons) reasons.AddRange(param.Reasons);
			lock (converted) converted.AddRange(param.Converted);
			resetEvents.RemoveAt(index);
			threadParams.RemoveAt(index);
		}

		/// <summary>
		/// Loads one page of rows ordered by instance then code, rewrites each row with its code
		/// upper-cased, and records each key it updated in param.Converted. The finally block
		/// always sets the event, so the waiting loop cannot block on a page that returned early or
		/// threw.
		/// </summary>
		private void ConvertInstanceUserDocs(object obj)
		{
			ConvertInstanceUserDocParams param = obj as ConvertInstanceUserDocParams;
			if (param == null)
				return;
			
			try
			{
				if (Thread.CurrentThread.Name == null)
					Thread.CurrentThread.Name = "ConvertInstancePasswords_" + param.Page;

				OrderBy[] orderBy =
				{
					new OrderBy(InstanceColumn, false),
					new OrderBy(CodeColumn, false)
				};

				DataRowCollection rows;
				// The start value is page * size + 1: page 2 with a size of 100 asks for rows from
				// 201.
				if (!GetDataRows(GetRecordColumns(), null, orderBy, param.Page * param.PageSize + 1, param.PageSize, out rows)
					|| rows == null)
				{
					param.SetResult(false, new List<string> { RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), "<all>") });
					return;
				}

				List<string> reasons = new List<string>();
				foreach (DataRow row in rows)
				{
					if (row == null)
						continue;

					int instance = GetColumnAsInteger(InstanceColumn, row);
					string code = GetColumnAsString(CodeColumn, row);
					
					// The update matches on the code as read, so the row is found before its code
					// is changed to upper case.
					WhereConditions where = new WhereConditions(new WhereCondition(InstanceColumn, instance));
					where.And(new WhereCondition(CodeColumn, code));

					string itemDescription = string.Format("{0}|{1}", instance, code);

					UserRecord userRec = new UserRecord();
					if (!FillRecordFromRow(userRec, row))
					{
						reasons.Add(RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), itemDescription));
						continue;
					}
					
					userRec.Instance = instance;
					userRec.Code = code.ToUpper();

					ColumnValue[] columnValues;
					if (!GetColumnValuesFromRecord(userRec, out columnValues) || columnValues == null)
					{
						reasons.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.UI), itemDescription));
						continue;
					}

					// Exactly one row must be updated; zero or several rows counts as a failure
					// for this user.
					if (Update(columnValues, where) != 1)
					{
						reasons.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.UI), itemDescription));
						continue;
					}
					param.Converted.Add(itemDescription);
				}

				if (reasons.Count > 0)
					param.SetResult(false, reasons);
				else
					param.SetResult(true, null);
			}
			finally
			{
				param.ResetEvent.Set();
			}
		}
		
		#region Fixes for DE13465
		
		/// <summary>
		/// Loads the selection fields from the row first so the report line can show them.
		/// </summary>
		private void AddOperation(List<string> operations, DataRow row, string operation, string desc)
		{
			UserSelectionItem item = new UserSelectionItem();
			FillItemFromRow(item, row);
			AddOperation(operations, item, operation, desc);
		}
		
		private static void AddOperation(List<string> operations, UserSelectionItem item, string operation, string desc)
		{
			// {9} is the tab separator, giving nine tab-separated fields per report line. The
			// first field is the running line number.
			operations.Add(string.Format(
				"{0}{9}{1}{9}{2}{9}{3}{9}{4}{9}{5}{9}{6}{9}{7}{9}{8}",
				operations.Count.ToString(),
				item.Instance.ToString(),
				item.Code,
				item.Xid.ToString(),
				item.XidLogin,
				item.Email,
				item.LastLogin,
				operation,
				desc,
				'\t'
			));
		}
		
		/// <summary>
		/// Logs the operation before writing, so a failed update still appears in the report. The
		/// row is matched on the record's instance and code, and exactly one row must change.
		/// </summary>
		private bool UpdateUser(UserRecord rec, List<string> operations, string desc, out string reason)
		{
			AddOperation(operations, rec, "Updating", desc);
			
			ColumnValue[] columnValues;
			if (!GetColumnValuesFromRecord(rec, out columnValues) || columnValues == null)
			{
				reason = string.Format("Could not get column values from user record '{0}'", string.Format("{0}|{1}", rec.Instance, rec.Code));
				return false;
			}
			
			WhereConditions where = GetWhereConditions(rec.Instance, null);
			where.And(new WhereCondition(CodeColumn, rec.Code));
			if (Update(columnValues, where) != 1)
			{
				reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.UI), string.Format("{0}|{1}", rec.Instance, rec.Code));
				return false;
			}
			
			reason = null;
			return true;
		}
		
		/// <summary>
		/// Builds the item from the row so it can be logged and matched like the item overload.
		/// </summary>
		private bool DeleteUser(List<string> operations, DataRow row, string desc, [NotNull] List<string> deletedUsers, [CanBeNull] out string reason)
		{
			UserSelectionItem item = new UserSelectionItem();
			FillItemFromRow(item, row);

			return DeleteUser(operations, item, desc, deletedUsers, out reason);
		}

		/// <summary>
		/// Deletes by instance and code. Zero deleted rows is still success and the code is still
		/// added to deletedUsers; only a negative result fails.
		/// </summary>
		private bool DeleteUser(List<string> operations, UserSelectionItem item, string desc, [NotNull] List<string> deletedUsers, [CanBeNull] out string reason)
		{
			AddOperation(operations, item, "Deleting", desc);
			
			WhereConditions where = GetWhereConditions(item.Instance, null);
			where.And(new WhereCondition(CodeColumn, item.Code));
			if (Delete(where) < 0)
			{
				reason = RS.COULD_NOT_DELETE_TYPES_CODES(GetName(NameStyleEnum.UI), item.Code);
				return false;
			}
			deletedUsers.Add(item.Code);
			
			reason = null;
			return true;
		}
		
		/// <summary>
		/// Collects the distinct instance values across the whole table, with no filter conditions.
		/// </summary>
		private bool GetUniqueInstances([CanBeNull] out List<int> instances, [CanBeNull] out string reason)
		{
			instances = new List<int>();

			DataRowCollection rows;
			if (!GetDataRowsDistinct(new[] { InstanceColumn }, null, null, out rows) || rows == null)
			{
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), "<ALL>");
				return false;
			}

			foreach (DataRow row in rows)
			{
				instances.Add(GetColumnAsInteger(InstanceColumn, row));
			}
			
			reason = null;
			return true;
		}
		
		/// <summary>
		/// Gives fixed negative xids to system users with one of the listed codes; a system user
		/// with code "ADMIN" gets -2. Non-system users and all other codes get 0, which means no
		/// fake xid. The match is exact and case-sensitive.
		/// </summary>
		private static long GetFakeXidForInstalledDesktopUser(UserRecord rec)
		{
			if (!rec.UserDoc.IsSystem)
			    return 0;
			
			switch (rec.Code)
			{
				case "SUPER":
					return -1;
				case "ADMIN":
					return -2;
				case "MANAGER":
					return -3;
				case "MGMT":
					return -4;
				case "CMGT":
					return -5;
				case "CONT":
					return -6;
				case "DEFAULT":
					return -7;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Tries four lookups in turn and stops at the first that succeeds: the xid login, then the
		/// email as login, then the email, then the xid login as email. The second and fourth
		/// lookups are skipped when email and xid login are equal. changed is reset between the
		/// login-based and email-based tries, so only the successful lookup decides whether the
		/// record needs writing.
		/// </summary>
		private bool TryGetXidInfo(UserRecord rec, ref bool changed, out string howFound)
		{
			// first look on the USER_XID_LOGIN value
			if (GetXidLoginInfo(rec.XidLogin, rec, ref changed))
			{
				howFound = "XidLogin found on XID";
				return true;
			}

			// then look on the USER_EMAIL value
			if (rec.Email != rec.XidLogin && GetXidLoginInfo(rec.Email, rec, ref changed))
			{
				howFound = "Email found on XID as XidLogin";
				return true;
			}

			changed = false;

			// then look on the USER_EMAIL value
			if (GetXidFromEmail(rec.Email, rec, ref changed))
			{
				howFound = "Email found on XID";
				return true;
			}

			// then look on the USER_XID_LOGIN value
			if (rec.Email != rec.XidLogin && GetXidFromEmail(rec.XidLogin, rec, ref changed))
			{
				howFound = "XidLogin found on XID as Email";
				return true;
			}

			howFound = null;
			return false;
		}
		
		/// <summary>
		/// Repairs one xid-0 user in this order: the lookups, then creating an xid from the xid
		/// login, then from the email, then on desktop a fake xid for system users, and finally
		/// deletion. When a lookup finds the xid without changing anything, the row is left
		/// untouched.
		/// </summary>
		private bool FixZeroRow(List<string> operations, [NotNull] UserRecord rec, [NotNull] List<string> deletedUsers, [CanBeNull] out string reason)
		{
			bool changed = false;
			
			string howFound;
			if (TryGetXidInfo(rec, ref changed, out howFound))
			{
				reason = null;
				
				if (!changed)
					return true;

				return UpdateUser(rec, operations, howFound, out reason);
			}
			
			if (CreateXidFromEmail(rec.XidLogin, rec))
			{
				return UpdateUser(rec, operations, "XID created from XidLogin", out reason);
			}
			
			if (CreateXidFromEmail(rec.Email, rec))
			{
				return UpdateUser(rec, operations, "XID created from Email", out reason);
			}
			
			if (BuildType.Online == BuildOnlineEnum.Desktop)
			{
				long fakeXid = GetFakeXidForInstalledDesktopUser(rec);
				if (fakeXid != 0)
				{
					rec.Xid = fakeXid;

					return UpdateUser(rec, operations, "System User", out reason);
				}
			}
			
			return DeleteUser(operations, rec, "XID = 0", deletedUsers, out reason);
		}
		
		/// <summary>
		/// First loads the records with xid 0 in the instance and repairs each one; any failure
		/// stops the whole instance. Rows still at xid 0 afterwards, which include those whose
		/// records could not be loaded, are then deleted.
		/// </summary>
		private bool FixZeroRows(List<string> operations, int instance, [NotNull] List<string> deletedUsers, [CanBeNull] out string reason)
		{
			WhereConditions where = GetWhereConditions(instance, null);
			where.And(new WhereCondition(XidColumn, 0));
			
			List<UserRecord> recs;
			// The result is ignored because recs holds every row that loaded, even when some rows
			// did not.
			GetRecs(where, out recs);
			if (recs != null)
			{
				foreach (UserRecord rec in recs)
				{
					if (!FixZeroRow(operations, rec, deletedUsers, out reason))
						return false;
				}
			}
			
			DataRowCollection rows;
			// Re-reads the rows rather than reusing recs, because repaired rows no longer have xid
			// 0 and deleted ones are gone.
			if (!GetDataRows(GetSelectionItemColumns(), where, null, out rows) || rows == null)
			{
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), string.Format("{0}|{1}", instance, "xid=0"));
				return false;
			}

			foreach (DataRow row in rows)
			{
				// Can't fix
				
				if (!DeleteUser(operations, row, "Could not load record", deletedUsers, out reason))
					return false;
			}
			
			reason = null;
			return true;
		}
		
		/// <summary>
		/// Keeps the row with the latest last login. Because the comparison is strict, a tie keeps
		/// the earlier row: last logins at times 5, 9 and 9 keep the first row with 9. On desktop,
		/// the other rows that are system users get a fake xid with xid login and email cleared
		/// instead of being deleted. Every other extra row is deleted, and any failed write stops
		/// the loop and returns false.
		/// </summary>
		private bool EliminateDuplicates(List<string> operations, List<DataRow> rows, [NotNull] List<string> deletedUsers, out string reason)
		{
			DataRow toKeep = null;
			XWDateTime lastLoginMax = null;

			foreach (DataRow row in rows)
			{
				XWDateTime lastLogin = GetColumnAsXDateTime(LastLoginColumn, row);
				if (lastLoginMax == null || lastLogin > lastLoginMax)
				{
					lastLoginMax = lastLogin;
					toKeep = row;
				}
			}
			
			foreach (DataRow row in rows)
			{
				if (row == toKeep)
				{
					AddOperation(operations, row, "Keeping", "Duplicate");
					continue;
				}
				
				if (BuildType.Online == BuildOnlineEnum.Desktop)
				{
					UserRecord rec = new UserRecord();
					if (FillRecordFromRow(rec, row))
					{
						long fakeXid = GetFakeXidForInstalledDesktopUser(rec);
						if (fakeXid != 0)
						{
							rec.Xid = fakeXid;
							rec.XidLogin = string.Empty;
							rec.Email = string.Empty;

							if (!UpdateUser(rec, operations, "Duplicate - System User", out reason))
								return false;
							
							continue;
						}
					}
				}
				
				// Delete other users
				
				if (!DeleteUser(operations, row, "Duplicate", deletedUsers, out reason))
					return false;
			}
			
			reason = null;
			return true;
		}
		
		private bool FixDuplicateRows(List<string> operations, int instance, [NotNull] List<string> deletedUsers, [CanBeNull] out string reason)
		{
			// Desktop builds need the doc column to recognise system users in EliminateDuplicates,
			// so they read the full record columns; other builds only need the selection columns.
			int[] columns = BuildType.Online == BuildOnlineEnum.Desktop ? GetRecordColumns() : GetSelectionItemColumns();
			
			WhereConditions where = GetWhereConditions(instance, null);

			DataRowCollection rows;
			if (!GetDataRows(columns, where, null, out rows) || rows == null)
			{
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), string.Format("{0}|{1}", instance, "<ALL>"));
				return false;
			}

			// Groups rows by xid; only groups of two or more rows count as duplicates.
			Dictionary<long, List<DataRow>> socials = new Dictionary<long, List<DataRow>>();
			
			foreach (DataRow row in rows)
			{
				long xid = GetColumnAsLong(XidColumn, row);
				
				List<DataRow> users;
				if (!socials.TryGetValue(xid, out users))
				{
					users = new List<DataRow>();
					socials.Add(xid, users);
				}
				
				users.Add(row);
			}
			
			foreach (KeyValuePair<long, List<DataRow>> kvp in socials)
			{
				List<DataRow> users = kvp.Value;
				
				if (users.Count < 2)
					continue;
				
				if (!EliminateDuplicates(operations, users, deletedUsers, out reason))
					return false;
			}
			
			reason = null;
			return true;
		}
		
		/// <summary>
		/// Runs the per-instance repair for each distinct instance and records the deleted codes
		/// per instance. Adding to deletedInstanceUsers throws if it already holds one of these
		/// instances. The report starts with a title line in the same nine-field tab format and is
		/// written to DuplicateXids.txt only when every instance succeeded.
		/// </summary>
		private bool FixZeroAndDuplicateXids([NotNull] Dictionary<int, List<String>> deletedInstanceUsers, [CanBeNull] out string reason)
		{
			List<int> instances;
			if (!GetUniqueInstances(out instances, out reason))
				return false;

			List<string> operations = new List<string>();
			operations.Add(string.Format(
				"{0}{9}{1}{9}{2}{9}{3}{9}{4}{9}{5}{9}{6}{9}{7}{9}{8}",
				"Order",
				"Instance",
				"User Code",
				"Xid",
				"XidLogin",
				"Email",
				"LastLogin",
				"Operation",
				"Description",
				'\t'
			));
			foreach (int instance in instances)
			{
				List<string> deletedUsers = new List<string>();
				deletedInstanceUsers.Add(instance, deletedUsers);

				if (!FixZeroAndDuplicateXids(instance, deletedUsers, operations, out reason))
					return false;
			}
			File.WriteAllLines(Path.Combine(Paths.DataCorePath, "DuplicateXids.txt"), operations.ToArray());
			
			reason = null;
			return true;
		}

		/// <summary>
		/// Zero xids are fixed before duplicates, so repaired rows take part in the duplicate check
		/// and deleted rows do not.
		/// </summary>
		private bool FixZeroAndDuplicateXids(int instance, [NotNull] List<string> deletedUsers, [NotNull] List<string> operations, [CanBeNull] out string reason)
		{
			if (!FixZeroRows(operations, instance, deletedUsers, out reason))
				return false;
			
			if (!FixDuplicateRows(operations, instance, deletedUsers, out reason))
				return false;

			reason = null;
			return true;
		}

		/// <summary>
		/// Index i5, on instance and xid, is created only after the repair has succeeded.
		/// </summary>
		public bool MakeXidsUniquePerInstance([NotNull] Dictionary<int, List<String>> deletedInstanceUsers, [CanBeNull] out string reason)
		{
			if (!FixZeroAndDuplicateXids(deletedInstanceUsers, out reason))
				return false;
			
			if (!CreateIndex(Layout.Indexes[5]))
			{
				reason = RS.COULD_NOT_CREATE_INDEX;
				return false;
			}
			
			reason = null;
			return true;
		}
		
		#endregion
		
		/// <summary>
		/// Non-desktop builds do nothing. On desktop, rows of this table's Instance whose
		/// instance_type differs from CoreTables.InstanceType are set to it, and updating no rows
		/// counts as success.
		/// </summary>
		private bool FixDesktopInstanceTypes([CanBeNull] out string reason)
		{
			if (BuildType.Online != BuildOnlineEnum.Desktop)
			{
				reason = null;
				return true;
			}
			
			InstanceType instanceType = CoreTables.InstanceType;
			
			ColumnValue[] columnValues =
			{
				new ColumnValue(InstanceTypeColumn, instanceType)
			};
			
			WhereConditions where = GetWhereConditions(Instance, null);
			where.And(new WhereCondition(InstanceTypeColumn, WhereCondition.CompareTypeEnum.NotEqual, instanceType));
			if (Update(columnValues, where) < 0)
			{
				reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.UI), string.Format("{0} <> {1}", Layout.Columns[InstanceTypeColumn].GetName(NameStyleEnum.UI), (int)instanceType));
				return false;
			}
			
			reason = null;
			return true;
		}
		
		/// <summary>
		/// Works from the raw instance, code and xid read from the row, then loads the record and
		/// marks it changed when its instance or upper-cased code differ. When the xid is not
		/// positive and there is a login or an email, TryGetXidInfo is tried; with
		/// assignNonZeroIfNotFoundInXid set, the xid becomes -999 if nothing is found. Unchanged
		/// rows are not written. Changed rows are rewritten through GetColumnValuesFromRecord,
		/// matched on the original code, and exactly one row must change.
		/// </summary>
		private bool SetXidFixCRCAndUpperCode(DataRow row, bool assignNonZeroIfNotFoundInXid, [CanBeNull] out string reason)
		{
			int instance = GetColumnAsInteger(InstanceColumn, row);
			string code = GetColumnAsString(CodeColumn, row);
			long xid = GetColumnAsLong(XidColumn, row);
			string tag = string.Format("{0}|{1}", instance, code);

			bool changed = false;

			UserRecord userRec = new UserRecord();
			if (!FillRecordFromRow(userRec, row))
			{
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), tag);
				return false;
			}
			if (userRec.Instance != instance)
			{
				userRec.Instance = instance;
				changed = true;
			}
			if (userRec.Code != code.ToUpper())
			{
				userRec.Code = code.ToUpper();
				changed = true;
			}

			if (userRec.Xid <= 0 && (!string.IsNullOrEmpty(userRec.XidLogin) || !string.IsNullOrEmpty(userRec.Email)))
			{
				string ignore;
				if (!TryGetXidInfo(userRec, ref changed, out ignore) && assignNonZeroIfNotFoundInXid)	// sets userRec.Xid to something
				{
					userRec.Xid = -999;		// could not find even after trying multiple methods
					changed = true;
				}
			}
			else if (userRec.Xid != xid)
			    changed = true;	// catches Xid = 0 or duplicate

			if (!changed)
			{
				reason = null;
				return true;
			}
			

			ColumnValue[] columnValues;
			if (!GetColumnValuesFromRecord(userRec, out columnValues) || columnValues == null)
			{
				reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.UI), tag);
				return false;
			}

			WhereConditions where = new WhereConditions(new WhereCondition(InstanceColumn, instance));
			where.And(new WhereCondition(CodeColumn,code));
			if (Update(columnValues, where) != 1)
			{
				reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.UI), tag);
				return false;
			}
			
			reason = null;
			return true;
		}
		
		/// <summary>
		/// Reads every row without filter conditions and keeps going past failures. When any row
		/// failed, it returns false with all the reasons joined by line breaks.
		/// </summary>
		private bool SetXidsFixCRCsAndUpperCode([CanBeNull] out string reason)
		{
			DataRowCollection rows;
			if (!GetDataRows(GetRecordColumns(), null, null, out rows) || rows == null)
			{
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), "<all>");
				return false;
			}
			
			List<string> reasons = new List<string>();
			foreach (DataRow row in rows)
			{
				if (row == null)
					continue;
				if (!SetXidFixCRCAndUpperCode(row, false, out reason))
					reasons.Add(reason);
			}
			
			if (reasons.Count > 0)
			{
				reason = string.Join("\r\n", reasons.ToArray());
				return false;
			}
			
			reason = null;
			return true;
		}
		
		private static bool GetXidLoginInfo([NotNull] string xidLogin, [NotNull] UserRecord rec, ref bool changed)
		{
			return false;
		}
		
		private static bool GetXidFromEmail([NotNull] string email, [NotNull] UserRecord rec, ref bool changed)
		{
			return false;
		}

		private static bool CreateXidFromEmail([NotNull] string email, [NotNull] UserRecord rec)
		{
			return false;
		}
		
		/// <summary>
		/// Wraps the installed-profile lookup of instances that have the suite and turns a failure
		/// into a reason.
		/// </summary>
		private bool GetInstancesWithSuiteID(int suiteID, out SysDictionary<int> instancesWithSuiteID, out string reason)
		{
			if (!CoreTables.InstalledProfileTable.GetInstancesWithID(suiteID, true, out instancesWithSuiteID))
			{
				reason = RS.COULD_NOT_GET_TYPE_CODE(CoreTables.InstalledProfileTable.GetName(NameStyleEnum.UI), suiteID.ToString());
				return false;
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// Reads profile-type instance data and parses each item's Desc as an integer, cast to
		/// InstanceType and keyed by instance. Items that are null, or whose Desc does not parse,
		/// are skipped, and a later item for the same instance overwrites an earlier one.
		/// </summary>
		private bool GetInstanceTypes(out Dictionary<int, InstanceType> instanceTypes, out string reason)
		{
			InstanceDataFilter filter = new InstanceDataFilter(null, 0L, false, InstanceDataType.ProfileType, null);
			
			List<InstanceData2SelectionItem> items = CoreTables.InstanceData.GetSelectionItems(filter);
			if (items == null)
			{
				instanceTypes = null;
				reason = RS.COULD_NOT_GET_TYPE_CODE(CoreTables.InstanceData.GetName(NameStyleEnum.UI), InstanceDataType.ProfileType.ToString());
				return false;
			}

			instanceTypes = new Dictionary<int, InstanceType>();
			foreach (var item in items)
			{
				int itemValue;
				if (item == null || !int.TryParse(item.Desc, out itemValue))
					continue;
				instanceTypes[item.Instance] = (InstanceType)itemValue;
			}
			reason = null;
			return true;
		}
		
		/// <summary>
		/// Picks the online, desktop and mobile flags for the new license type. Base gets exactly
		/// one flag, in this priority: mobile-only instance, desktop-only instance (when desktop
		/// counts), then the user's existing online, mobile and desktop flags, else online. Pro
		/// gets all three flags, and any other type, such as NoAccess, gets none. For example, Base
		/// in an instance that is neither mobile-only nor desktop-only, with original online N and
		/// mobile Y, gives mobile only.
		/// </summary>
		private void GetNewLicenseValues(
			bool    includeDesktop,
			LicenseTypeEnum newLicenseType,
			bool	origOnlineValue,
			bool	origDesktopValue,
			bool	origMobileValue,
			bool	mobileOnly,
			bool	desktopOnly,
			out bool	newOnlineValue,
			out bool	newDesktopValue,
			out bool	newMobileValue)
		{
			newOnlineValue = false;
			newDesktopValue = false;
			newMobileValue = false;
			
			switch (newLicenseType)
			{
				case LicenseTypeEnum.Base:
					if (mobileOnly)
					{
						newMobileValue = true;
						return;
					}
					if (includeDesktop && desktopOnly)
					{
						newDesktopValue = true;
						return;
					}
					if (origOnlineValue)
					{
						newOnlineValue = true;
						return;
					}
					if (origMobileValue)
					{
						newMobileValue = true;
						return;
					}
					if (includeDesktop && origDesktopValue)
					{
						newDesktopValue = true;
						return;
					}
					newOnlineValue = true;
					return;
					
				case LicenseTypeEnum.Pro:
					newOnlineValue = newDesktopValue = newMobileValue = true;
				    return;
			}
		}
			
		/// <summary>
		/// An instance is mobile-only when it has users with mobile set but none with online set
		/// and, when desktop counts, none with desktop set. Desktop-only means desktop users but no
		/// online or mobile users, and that set stays empty when includeDesktop is false. An
		/// instance with 3 mobile users and no online or desktop users is mobile-only.
		/// </summary>
		private bool GetMobileOnlyInstances(bool includeDesktop, out SysDictionary<int> mobileOnlyInstances, out SysDictionary<int> desktopOnlyInstances, out string reason)
		{
			desktopOnlyInstances = new SysDictionary<int>();

			Dictionary<int, int> onlineInstances;
			if (!GetBooleanColumnCounts(null, OnlineLicenseColumn, out onlineInstances))
			{
				mobileOnlyInstances = null;
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), GetColumnName(OnlineLicenseColumn, NameStyleEnum.UI));
				return false;
			}

			Dictionary<int, int> mobileInstances;
			if (!GetBooleanColumnCounts(null, MobileLicenseColumn, out mobileInstances))
			{
				mobileOnlyInstances = null;
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), GetColumnName(MobileLicenseColumn, NameStyleEnum.UI));
				return false;
			}

			Dictionary<int, int> desktopInstances = null;
			
			if (includeDesktop)
			{
				if (!GetBooleanColumnCounts(null, DesktopLicenseColumn, out desktopInstances))
				{
					mobileOnlyInstances = null;
					reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), GetColumnName(DesktopLicenseColumn, NameStyleEnum.UI));
					return false;
				}

				desktopOnlyInstances = new SysDictionary<int>();
				foreach (KeyValuePair<int, int> desktopInstance in desktopInstances)
				{
					if (!onlineInstances.ContainsKey(desktopInstance.Key) && !mobileInstances.ContainsKey(desktopInstance.Key))
						desktopOnlyInstances.Add(desktopInstance.Key);
				}
			}
			
			mobileOnlyInstances = new SysDictionary<int>();
			foreach (KeyValuePair<int, int> mobileInstance in mobileInstances)
			{
				if (!onlineInstances.ContainsKey(mobileInstance.Key))
					if (!includeDesktop || !desktopInstances.ContainsKey(mobileInstance.Key))
						mobileOnlyInstances.Add(mobileInstance.Key);
			}
			
			reason = null;
			return true;
		}
		
		/// <summary>
		/// Recomputes every user's license type and flags from instance-level facts, then deletes,
		/// updates or leaves each row; with dryRun set, nothing is written. Each user becomes one
		/// line of a tab-separated report, and per-user failures go to a separate failures file.
		/// Failures are also joined into reason while the method still returns true.
		/// </summary>
		public bool FixLicenses(bool dryRun, out string reason)
		{
			Jalterel.Core.Project.ApplicationEnvironmentEnum environment = Core.Data.ApplicationEnvironment.GetApplicationEnvironment();

			// Production and UAT leave the desktop flag out of every decision.
			bool includeDesktop = true;
			switch (environment)
			{
				case Jalterel.Core.Project.ApplicationEnvironmentEnum.Production:
				case Jalterel.Core.Project.ApplicationEnvironmentEnum.UAT:
					includeDesktop = false;
					break;
			}
			
			// Suite IDs passed to the installed-profile lookup for the contents and pro suites.
			const int contentsSuiteID = 104;
			const int proSuiteID = 381;

			SysDictionary<int> instancesWithContents;
			if (!GetInstancesWithSuiteID(contentsSuiteID, out instancesWithContents, out reason))
				return false;

			SysDictionary<int> instancesWithPro;
			if (!GetInstancesWithSuiteID(proSuiteID, out instancesWithPro, out reason))
				return false;

			Dictionary<int, InstanceType> instanceTypes = null;
			// Instance types are looked up only on non-desktop builds; on desktop, every instance
			// is treated as Mobile below.
			if (BuildType.Online != BuildOnlineEnum.Desktop)
			{
				instanceTypes = new Dictionary<int,InstanceType>();
				if (!GetInstanceTypes(out instanceTypes, out reason))
					return false;
			}
			
			SysDictionary<int> mobileOnlyInstances;
			SysDictionary<int> desktopOnlyInstances;
			if (!GetMobileOnlyInstances(includeDesktop, out mobileOnlyInstances, out desktopOnlyInstances, out reason))
				return false;
			
			DataRowCollection rows;
			if (!GetDataRows(GetRecordColumns(), null, null, out rows) || rows == null)
			{
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), "<all>");
				return false;
			}

			ConcurrentBag<string> lines = new ConcurrentBag<string>();
			ConcurrentBag<string> reasons = new ConcurrentBag<string>();

			int maxDegreesOfParallelism = 8;
			// Rows are processed by up to 8 threads, so results go into concurrent bags and the
			// report lines come out in no particular order.
			Parallel.ForEach(rows.Cast<DataRow>(),
				new ParallelOptions { MaxDegreeOfParallelism = maxDegreesOfParallelism },
				row =>
			{
					if (row == null)
						return;
					
					int instance = GetColumnAsInteger(InstanceColumn, row);
					string userCode = GetColumnAsString(CodeColumn, row);
					LicenseTypeEnum origLicenseType = (LicenseTypeEnum)GetColumnAsInteger(LicenseTypeColumn, row);
					bool origOnlineValue = GetColumnAsBoolean(OnlineLicenseColumn, row);
					bool origDesktopValue = GetColumnAsBoolean(DesktopLicenseColumn, row);
					bool origMobileValue = GetColumnAsBoolean(MobileLicenseColumn, row);
					bool origContentsValue = GetColumnAsBoolean(ContentsLicenseColumn, row);

					WhereConditions where = new WhereConditions(new WhereCondition(InstanceColumn, instance));
					where.And(new WhereCondition(CodeColumn, userCode));
					string tag = string.Format("{0}|{1}", instance, userCode);

					UserRecord userRec = new UserRecord();
					if (!FillRecordFromRow(userRec, row))
					{
						reasons.Add(RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.UI), tag));
						return;
					}
					
					userRec.Instance = instance;
					userRec.Code = userCode;
					
					// An instance missing from the map, or every instance when there is no map, is
					// treated as Mobile.
					InstanceType instanceType = InstanceType.Mobile;
					if (instanceTypes != null && !instanceTypes.TryGetValue(instance, out instanceType))
						instanceType = InstanceType.Mobile;

					bool mobileOnly = mobileOnlyInstances.Contains(instance);
					bool desktopOnly = includeDesktop ? desktopOnlyInstances.Contains(instance) : false;
					bool hasPro = instancesWithPro.Contains(instance);
					bool cloud = instanceType == InstanceType.Cloud;
					bool neverRequiresContents = cloud || hasPro;
					
					// A user with none of the counted flags set gets NoAccess. Otherwise, cloud
					// instances and instances with the pro suite get Pro, and the rest get Base.
					bool affectsLicenses;
					{
						affectsLicenses = !origOnlineValue && !origMobileValue;
						if (includeDesktop)	affectsLicenses = affectsLicenses && !origDesktopValue;
					}
					
					bool changed = false;
					bool licenseChanged = false;
					
					LicenseTypeEnum newLicenseType = affectsLicenses ? LicenseTypeEnum.NoAccess : neverRequiresContents ? LicenseTypeEnum.Pro : LicenseTypeEnum.Base;
					if (userRec.LicenseType != newLicenseType)
					{
						userRec.LicenseType = newLicenseType;
						changed = true;
					}
					// licenseChanged compares against the raw column values, while changed
					// compares against the loaded record, so a difference in either causes a
					// write.
					if (newLicenseType != origLicenseType)	licenseChanged = true;
					
					bool newOnlineValue;
					bool newDesktopValue;
					bool newMobileValue;
					GetNewLicenseValues(includeDesktop, newLicenseType, origOnlineValue, origDesktopValue, origMobileValue, mobileOnly, desktopOnly, out newOnlineValue, out newDesktopValue, out newMobileValue);
					
					if (userRec.OnlineLicense != newOnlineValue)
					{
						userRec.OnlineLicense = newOnlineValue;
						changed = true;
					}
					if (newOnlineValue != origOnlineValue)	licenseChanged = true;
					
					if (userRec.DesktopLicense != newDesktopValue)
					{
						userRec.DesktopLicense = newDesktopValue;
						changed = true;
					}
					if (newDesktopValue != origDesktopValue)	licenseChanged = true;
					
					if (userRec.MobileLicense != newMobileValue)
					{
						userRec.MobileLicense = newMobileValue;
						changed = true;
					}
					if (newMobileValue != origMobileValue)	licenseChanged = true;
					
					bool hasContents = instancesWithContents.Contains(instance);
					
					// Contents is granted only outside cloud instances, only to users who keep
					// some access, and only when the instance has the contents suite. A Base user
					// in a non-cloud instance with the suite gets Y, and a NoAccess user gets N.
					bool newContentsValue = !cloud && (newLicenseType == LicenseTypeEnum.NoAccess ? false : hasContents);
					
					if (userRec.ContentsLicense != newContentsValue)
					{
						userRec.ContentsLicense = newContentsValue;
						changed = true;
					}
					if (newContentsValue != origContentsValue)	licenseChanged = true;
					
					changed |= licenseChanged;
				
					// Users left with NoAccess are deleted unless they are admins, who are updated
					// instead.
					bool delete = newLicenseType == LicenseTypeEnum.NoAccess && !userRec.IsAdmin;
					
					if (!dryRun)
					{
						if (delete)
						{
							// Exactly one row must be deleted; any other count is a failure and
							// the user gets no report line.
							if (Delete(where) != 1)
							{
								reasons.Add(RS.COULD_NOT_DELETE_TYPES_CODES(GetName(NameStyleEnum.UI), tag));
								return;
							}
						}
						else if (changed)
						{
							ColumnValue[] columnValues;
							if (!GetColumnValuesFromRecord(userRec, out columnValues) || columnValues == null)
							{
								reasons.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.UI), tag));
								return;
							}

							if (Update(columnValues, where) != 1)
							{
								reasons.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.UI), tag));
								return;
							}
						}
					}

					// Argument 0 is not referenced by the format; the eighteen fields are
					// separated by literal tabs and match the header written below.
					lines.Add(string.Format(
						"{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t{14}\t{15}\t{16}\t{17}\t{18}",
						'\t',
						instance,
						(int)instanceType,
						BoolText(hasPro),
						BoolText(hasContents),
						BoolText(mobileOnly),
						includeDesktop ? BoolText(desktopOnly) : "",
						OperationText(changed, delete),
						userCode,
						LicenseTypeText(origLicenseType),
						LicenseTypeText(newLicenseType),
						BoolText(origOnlineValue),
						BoolText(newOnlineValue),
						BoolText(origDesktopValue),
						BoolText(newDesktopValue),
						BoolText(origMobileValue),
						BoolText(newMobileValue),
						BoolText(origContentsValue),
						BoolText(newContentsValue)
					));
			});

			// Reports go to Database.UncBase, or to Paths.DataCoreDataPath when that is empty,
			// under a name stamped with the local time to the second.
			string unc = Database.UncBase;
			if (string.IsNullOrEmpty(unc))
				unc = Paths.DataCoreDataPath;

			string timestamp = string.Format("{0}.FixLicenses.Users", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
			string outputPath = Path.Combine(unc, string.Format("{0}.txt", timestamp));

			string header = string.Format(
				"{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t{14}\t{15}\t{16}\t{17}\t{18}",
				'\t',
				"Instance",
				"Instance Type",
				"Has Pro",
				"Has Contents",
				"Mobile Only",
				"Desktop Only",
				"Operation",
				"User Code",
				"Old Type",
				"New Type",
				"Old Online",
				"New Online",
				"Old Desktop",
				"New Desktop",
				"Old Mobile",
				"New Mobile",
				"Old Contents",
				"New Contents"
			);

			// The header is written even when no user produced a line, so an empty run still
			// leaves a report.
			File.WriteAllText(outputPath, header + "\r\n");
			if (lines.Count > 0)
				File.AppendAllLines(outputPath, lines.ToArray());
			
			if (reasons.Count > 0)
			{
				outputPath = Path.Combine(unc, string.Format("{0}.failures.txt", timestamp));
				File.WriteAllLines(outputPath, reasons.ToArray());
			}
			
			if (reasons.Count > 0)
			{
				reason = string.Join("\r\n", reasons.ToArray());
				return true;
			}
			
			reason = null;
			return true;
		}
		
		/// <summary>
		/// Writes the numeric value of the enum, the same value stored in the license_type column.
		/// </summary>
		private string LicenseTypeText(LicenseTypeEnum value)
		{
			return ((int)value).ToString();
		}
		
		private string BoolText(bool value)
		{
			return value ? "Y" : "N";
		}
		
		/// <summary>
		/// Delete takes precedence over update, and an empty string means the row was left as it
		/// was.
		/// </summary>
		private string OperationText(bool update, bool delete)
		{
			if (delete) return "D";
			if (update) return "U";
			return "";
		}
	}
}
