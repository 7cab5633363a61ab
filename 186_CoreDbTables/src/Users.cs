using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Sys;
using System.Collections.ObjectModel;

namespace Core.Db.Tables {
	[Serializable]
	public partial class User : CoreInstanceTable, IUser {
		/// <summary>
		/// Length of descriptions.
		/// </summary>
		internal const int dbLengthDesc = 256;
		/// <summary>
		/// Length of email addresses.
		/// </summary>
		internal const int dbLengthEmail = 256;
		/// <summary>
		/// Length of alternate login.
		/// </summary>
		internal const int dbLengthAlternate = 256;
		/// <summary>
		/// Length of xid login.
		/// </summary>
		internal const int dbLengthXidLogin = 256;
		/// <summary>
		/// Layout for USER table.
		/// </summary>
		private static TableLayout _layout = null;
		#region Columns and indexes
		/// <summary>
		/// INSTANCE column.
		/// </summary>
		public const int colInstance = 0;
		/// <summary>
		/// CODE column.
		/// </summary>
		public const int colCode = 1;
		/// <summary>
		/// NAME column.
		/// </summary>
		public const int colName = 2;
		/// <summary>
		/// IS_ADMIN column.
		/// </summary>
		public const int colIsAdmin = 3;
		/// <summary>
		/// CRC column.
		/// </summary>
		public const int colCRC = 4;
		/// <summary>
		/// DOC column.
		/// </summary>
		public const int colDoc = 5;
		/// <summary>
		/// LAST_LOGIN column.
		/// </summary>
		public const int colLastLogin = 6;
		/// <summary>
		/// INSTANCE_TYPE column.
		/// </summary>
		public const int colInstanceType = 7;
		/// <summary>
		/// EMAIL column.
		/// </summary>
		public const int colEmail = 8;
		/// <summary>
		/// ALT_LOGIN column.
		/// </summary>
		public const int colAltLogin = 9;
		/// <summary>
		/// XID_LOGIN column.
		/// </summary>
		public const int colXidLogin = 10;
		/// <summary>
		/// XID column.
		/// </summary>
		public const int colXid = 11;
		/// <summary>
		/// DESKTOP_LICENSE column.
		/// </summary>
		public const int colDesktopLicense = 12;
		/// <summary>
		/// MOBILE_LICENSE column.
		/// </summary>
		public const int colMobileLicense = 13;
		/// <summary>
		/// ONLINE_LICENSE column.
		/// </summary>
		public const int colOnlineLicense = 14;
		#endregion // Columns and indexes

		/// <summary>
		/// Returns the layout for this class.
		/// </summary>
		/// <returns>
		/// The layout for this class.
		/// </returns>
		[NotNull]
		public static TableLayout GetLayout() {
			// Initialize layout only once.
			if (_layout != null) {
				return _layout;
			}

			_layout = CreateTableLayout();
			return _layout;
		}

		/// <summary>
		/// Creates the layout for this class.
		/// </summary>
		/// <returns>
		/// The layout for this class.
		/// </returns>
		[NotNull]
		private static TableLayout CreateTableLayout() {
			// Initialize layout.
			Column[] columns = new Column[] {
				new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
				new Column("code", Column.DataTypeEnum.String, false, dbLengthDesc, 0, false, true, null,
					StringCaseEnum.Unknown),
				new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0),
				new Column("is_admin", Column.DataTypeEnum.Boolean, true, 0, 0),
				new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0),
				Column.XactDocColumn("doc", true, 4096),
				new Column("last_login", Column.DataTypeEnum.DateTime, true, 0, 0),
				new Column("instance_type", Column.DataTypeEnum.Integer, true, 0, 0),
				new Column("email", Column.DataTypeEnum.String, true, dbLengthEmail, 0, false, true, null,
					StringCaseEnum.Unknown),
				new Column("alt_login", Column.DataTypeEnum.String, true, dbLengthAlternate, 0, false, true, null,
					StringCaseEnum.Unknown),
				new Column("xid_login", Column.DataTypeEnum.String, true, dbLengthXidLogin, 0,
					false, true, null, StringCaseEnum.Unknown),
				new Column("xid", Column.DataTypeEnum.Long, true, 0, 0),
				new Column("desktop_license", Column.DataTypeEnum.Boolean, true, 0, 0, false, true, "Y"),
				new Column("mobile_license", Column.DataTypeEnum.Boolean, true, 0, 0, false, true, "Y"),
				new Column("online_license", Column.DataTypeEnum.Boolean, true, 0, 0, false, true, "Y")
			};

			// Each array names the columns for one index, in key order.
			Column[] instanceCol = new Column[] { columns[colInstance], columns[colCode] };
			Column[] instanceTypeEmailCol = new Column[] { columns[colInstanceType], columns[colEmail] };
			Column[] instanceTypeAltLoginCol = new Column[] { columns[colInstanceType], columns[colAltLogin] };
			Column[] instanceTypeXidLoginCol = new Column[] { columns[colInstanceType], columns[colXidLogin] };
			Column[] instanceTypeXidCol = new Column[] { columns[colInstanceType], columns[colXid] };

			// The order of the indexes matters: UpdateLayout creates Indexes[1] to [3] at version
			// 16 and Indexes[4] at version 18 by position. Only i0, on instance and code, is
			// declared unique.
			Index[] indexes = new Index[] {
				new Index("i0", instanceCol, true, true),
				new Index("i1", instanceTypeEmailCol, false, false),
				new Index("i2", instanceTypeAltLoginCol, false, false),
				new Index("i3", instanceTypeXidLoginCol, false, false),
				new Index("i4", instanceTypeXidCol, false, false)
			};

			return new TableLayout("users", columns, indexes);
		}

		/// <summary>
		/// Creates a table and ties it to a database.
		/// </summary>
		/// <param name="database">
		/// The database the table will be tied to; may be <see langword="null"/>
		/// </param>
		/// <param name="tableOwner">
		/// The owner (eg. APS for Accounting) of this table.
		/// <para><see langword="null"/> if table does not require an owner prefix.</para>
		/// </param>
		/// <param name="coreTables">
		/// The database this table will be tied to; may be <see langword="null"/>.
		/// </param>
		public User([CanBeNull] Database.Database database, [CanBeNull] string tableOwner,
		[CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables) {
		}

		/// <summary>
		/// Copy-constructor.
		/// </summary>
		/// <param name="table">
		/// The table to copy.
		/// </param>
		public User([NotNull] User table) : base(table) {
		}

		/// <summary>
		/// A real instance.
		/// </summary>
		/// <returns>
		/// A real instance.
		/// </returns>
		public override ITable ConstructCopy() {
			return new User(this);
		}

		/// <summary>
		/// The index of the instance column.
		/// </summary>
		/// <returns>
		/// The instance column index; <c>-1</c> if the table is not an instance table (eg. the INSTANCES table).
		/// </returns>
		public override int InstanceColumn {
			get { return colInstance; }
		}

		private string _user;

		/// <summary>
		/// Sets the user for filtering.
		/// </summary>
		/// <param name="user">
		/// The user for filtering; <see langword="null"/> if no filtering.
		/// </param>
		public void SetUser(string user) {
			_user = user;
		}

		// IUserTable (as 241's copy has it): the list form of SetUser; callers pass one user, or
		// null for no user filter.
		public void SetUsers(List<string> users) {
			SetUser(users == null || users.Count == 0 ? null : users[0]);
		}

		public List<string> GetUsers() {
			return _user == null ? null : new List<string> { _user };
		}

		public bool FilterToUserDuringImport { get; set; }

		/// <summary>
		/// The filtering conditions.
		/// </summary>
		/// <param name="filterLevel">
		/// The level of filtering.
		/// </param>
		/// <returns>
		/// The filtering conditions.
		/// </returns>
		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel) {
			WhereConditions conds = base.GetFilterConditions(filterLevel);

			// Determine if we should filter by the user.
			if (FilterIncludesAll(filterLevel) && _user != null) {
				conds.And(new WhereCondition(colCode, _user));
			}

			return conds;
		}

		/// <summary>
		/// The where conditions starting with a description filter conditions.
		/// </summary>
		/// <param name="code">
		/// Only get rows with this <c>CODE</c>, unless it is <see langword="null"/> in 
		/// which case <c>CODE</c> is not considered.
		/// </param>
		/// <returns>
		/// The where conditions.
		/// </returns>
		internal WhereConditions GetWhereConditions(string code) {
			WhereConditions conds = base.GetFilterConditions(FilterLevel);

			// Filter by CODE if given.
			if (code != null) {
				conds.And(new WhereCondition(colCode, code));
			}

			return conds;
		}

		/// <summary>
		/// Gets the where conditions for the given <paramref name="instance"/>.
		/// </summary>
		/// <param name="instance">
		/// The instance for the where conditions.
		/// </param>
		/// <returns>
		/// The where conditions for the given <paramref name="instance"/>.
		/// </returns>
		internal static WhereConditions GetWhereConditions(int instance) {
			WhereConditions conds = new WhereConditions();

			// Filter by instance if given.
			if (instance != -1) {
				conds.And(new WhereCondition(colInstance, instance));
			}

			return conds;
		}

		/// <summary>
		/// The where conditions starting with a description filter conditions.
		/// </summary>
		/// <param name="instanceType">
		/// The instance type to filter by.
		/// </param>
		/// <param name="type">
		/// The login type.
		/// </param>
		/// <param name="login">
		/// The login.
		/// </param>
		/// <returns>
		/// The where conditions.
		/// </returns>
		internal WhereConditions GetWhereConditions(InstanceType instanceType, UserLoginTypeEnum type,
		[NotNull] string login) {
			WhereConditions conds = new WhereConditions();
			conds.And(new WhereCondition(colInstanceType, instanceType));
			switch (type) {
				case UserLoginTypeEnum.Email:
					conds.And(new WhereCondition(colEmail, login));
					break;
				case UserLoginTypeEnum.Alternate:
					conds.And(new WhereCondition(colAltLogin, login));
					break;
				case UserLoginTypeEnum.Xid:
					conds.And(new WhereCondition(colXidLogin, login));
					break;
				case UserLoginTypeEnum.All: {
						// Find a user whose email, alternate login or xid login equals login given.
						WhereConditions login2 = new WhereConditions(new WhereCondition(colEmail, login));
						login2.Or(new WhereCondition(colAltLogin, login));
						login2.Or(new WhereCondition(colXidLogin, login));
						conds.And(login2);
						break;
					}
			}
			return conds;
		}

		/// <summary>
		/// The where conditions.
		/// </summary>
		/// <param name="instanceType">
		/// The instance type to filter by.
		/// </param>
		/// <param name="xid">
		/// The xid.
		/// </param>
		/// <returns>
		/// The where conditions.
		/// </returns>
		internal WhereConditions GetWhereConditions(InstanceType instanceType, long xid) {
			WhereConditions conds = new WhereConditions(new WhereCondition(colInstanceType, instanceType));
			conds.And(new WhereCondition(colXid, xid));
			return conds;
		}

		/// <summary>
		/// The seach where conditions.
		/// </summary>
		/// <param name="queryParams">
		/// The paging query parameters containing the search strings.
		/// </param>
		/// <returns>
		/// The seach where conditions; <see langword="null"/> if no search string.
		/// </returns>
		[CanBeNull]
		internal WhereConditions GetSearchWhereConditions([CanBeNull] UserPagedQueryParams queryParams) {
			WhereConditions searchConds = null;

			// Search
			if (queryParams != null && !string.IsNullOrEmpty(queryParams.SearchString) &&
			queryParams.SearchCols != null && queryParams.SearchCols.Length > 0) {
				searchConds = new WhereConditions();

				// Search the given columns.
				string searchString = "%" + SQLLikePhrase(queryParams.SearchString) + "%";
				foreach (UserColumnEnum col in queryParams.SearchCols) {
					searchConds.Or(new WhereCondition(GetColumnFromEnum(col),
						WhereCondition.CompareTypeEnum.Like, searchString));
				}
			}

			return searchConds;
		}

		/// <summary>
		/// Returns the column numbers for getting selection list items.
		/// </summary>
		/// <returns>
		/// The column numbers for getting selection list items.
		/// </returns>
		[NotNull]
		public static int[] GetSelectionItemColumns() {
			// Record reads extend this list, so any column added here is also fetched for full
			// records.
			return new int[] { colInstance, colCode, colName, colIsAdmin, colLastLogin, colEmail, colAltLogin,
				colXidLogin, colXid };
		}

		/// <summary>
		/// Builds the selection item from the data row.
		/// </summary>
		/// <param name="item">
		/// The selection item to build.
		/// </param>
		/// <param name="row">
		/// The data row to build from.
		/// </param>
		public void FillItemFromRow([NotNull] UserSelectionItem item, [NotNull] DataRow row) {
			item.Instance = GetColumnAsInteger(colInstance, row);
			item.Code = GetColumnAsString(colCode, row);
			item.Name = GetColumnAsString(colName, row);
			item.IsAdmin = GetColumnAsBoolean(colIsAdmin, row);
			item.LastLogin = GetColumnAsXDateTime(colLastLogin, row);
			item.Email = GetColumnAsString(colEmail, row);
			item.AlternateLogin = GetColumnAsString(colAltLogin, row);
			item.XidLogin = GetColumnAsString(colXidLogin, row);
			item.Xid = GetColumnAsLong(colXid, row);
		}

		/// <summary>
		/// Returns the columns all records need to get.
		/// </summary>
		/// <returns>
		/// The columns all records need to get.
		/// </returns>
		[NotNull]
		private static int[] GetRecordColumns() {
			// Get columns for record items.
			List<int> cols = new List<int>(GetSelectionItemColumns());
			// The doc, CRC and instance type are fetched on top of the selection columns, because
			// FillRecordFromRow reads them.
			cols.AddRange(new int[] { colCRC, colDoc, colInstanceType });
			return cols.ToArray();
		}

		/// <summary>
		/// Updates the record from the data row.
		/// </summary>
		/// <param name="record">
		/// The record to build from the row.
		/// </param>
		/// <param name="row">
		/// The data row to build from.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		private bool FillRecordFromRow([NotNull] UserRecord record, [NotNull] DataRow row) {
			FillItemFromRow(record, row);

			UserDoc doc = new UserDoc();
			// The pre-convert CRC setting covers decompressing the doc and testing the CRC. It is
			// cleared in finally, even when decompression fails.
			doc.UsePreConvertCRC = true;
			try {
				bool hasDoc;
				if (!GetDecompressedDocFromRow(colDoc, row, doc, out hasDoc)) {
					return false;
				}

				record.UserDoc = hasDoc ? null : doc;
				record.InstanceType = (InstanceType) GetColumnAsInteger(colInstanceType, row);
				// Checks the stored CRC against the record built from this row.
				record.TestCRC(GetColumnAsInteger(colCRC, row));
				return true;
			} finally {
				doc.UsePreConvertCRC = false;
			}
		}

		/// <summary>
		/// Returns a list of records from the given data row collection.
		/// </summary>
		/// <remarks>
		/// Bad records ignored.
		/// </remarks>
		/// <param name="rows">
		/// The data row collection to build a list of records from.
		/// </param>
		/// <param name="recs">
		/// The list of records that could be built.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if all records are built.
		/// </returns>
		private bool DataRowsToRecs(DataRowCollection rows,
		[CanBeNull] out List<UserRecord> recs) {
			// Rows that cannot be built are skipped but counted. The result is false if any were
			// skipped, even though recs still holds the rows that did build.
			int failedRecs = 0;
			recs = new List<UserRecord>();
			foreach (DataRow row in rows) {
				if (row == null) {
					continue;
				}

				UserRecord rec = new UserRecord();
				if (!FillRecordFromRow(rec, row)) {
					++failedRecs;
					continue;
				}

				recs.Add(rec);
			}
			return failedRecs == 0;
		}

		/// <summary>
		/// Extracts the record.
		/// </summary>
		/// <param name="where">
		/// The WHERE conditions contructed with GetWhereConditions().
		/// </param>
		/// <param name="recs">
		/// The table of records.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the record was found.
		/// </returns>
		public bool GetRecs([CanBeNull] WhereConditions where,
		[CanBeNull] out List<UserRecord> recs) {
			DataRowCollection rows;
			int[] selectCols = GetRecordColumns();
			// A null where selects every row, with no filtering by instance.
			if (!GetDataRows(selectCols, where, null, out rows)) {
				recs = null;
				return false;
			}

			return DataRowsToRecs(rows, out recs);
		}

		/// <summary>
		/// Builds a list of column-values from the given user.
		/// </summary>
		/// <param name="record">
		/// The record with the column values; may not be <see langword="null"/>.
		/// </param>
		/// <param name="columnValues">
		/// The column-values built from the given user; <see langword="null"/> if could not build.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		private bool GetColumnValuesFromRecord([NotNull] UserRecord record,
		[CanBeNull] out ColumnValue[] columnValues) {
			UserDoc doc = record.UserDoc;
			columnValues = null;
			byte[] auditDocCompressed;
			if (!CompressDoc(doc, colDoc, out auditDocCompressed)) {
				return false;
			}

			// Writes every column, so an update replaces the whole row.
			columnValues = new ColumnValue[] { new ColumnValue(colInstance, record.Instance),
				new ColumnValue(colCode, record.Code),
				new ColumnValue(colName, record.Name),
				new ColumnValue(colIsAdmin, record.IsAdmin),
				new ColumnValue(colCRC, record.CRC),
				new ColumnValue(colDoc, auditDocCompressed),
				new ColumnValue(colLastLogin, record.LastLogin ?? new XWDateTime()),
				new ColumnValue(colInstanceType, (int) record.InstanceType),
				new ColumnValue(colEmail, record.Email),
				new ColumnValue(colAltLogin, record.AlternateLogin),
				new ColumnValue(colXidLogin, record.XidLogin),
				new ColumnValue(colXid, record.Xid),
				new ColumnValue(colDesktopLicense, doc.DesktopLicense),
				new ColumnValue(colMobileLicense, doc.MobileLicense),
				new ColumnValue(colOnlineLicense, doc.OnlineLicense)
			};

			return true;
		}

		/// <summary>
		/// Returns a list of selection items built from the given data row collection.
		/// </summary>
		/// <param name="rows">
		/// A collection of rows from which to build a list of selection items from; may not be <see langword="null"/>.
		/// </param>
		/// <returns>
		/// A list of selection items built from the given data rows.
		/// </returns>
		[NotNull]
		private List<UserSelectionItem> RowsToItems([NotNull] DataRowCollection rows) {
			List<UserSelectionItem> items = new List<UserSelectionItem>();
			foreach (DataRow row in rows) {
				if (row == null) {
					continue;
				}
				UserSelectionItem item = new UserSelectionItem();
				FillItemFromRow(item, row);
				items.Add(item);
			}

			return items;
		}

		/// <summary>
		/// Selects a list of items from the table.
		/// </summary>
		/// <param name="where">
		/// The WHERE conditions to select from; may be <see langword="null"/>.
		/// </param>
		/// <returns>
		/// A list of items or <see langword="null"/> for failure.
		/// </returns>
		[CanBeNull]
		private List<UserSelectionItem> GetSelectionItems([CanBeNull] WhereConditions where) {
			DataRowCollection rows;
			int[] selectCols = GetSelectionItemColumns();
			if (!GetDataRows(selectCols, where, null, out rows) || rows == null) {
				return null;
			}

			return RowsToItems(rows);
		}

		/// <summary>
		/// Selects a list of paged items from the table.
		/// </summary>
		/// <param name="where">
		/// The WHERE conditions to select from; may be <see langword="null"/>.
		/// </param>
		/// <param name="queryParams">
		/// The paging query info; may be <see langword="null"/>.
		/// </param>
		/// <returns>
		/// A list of paged items or <see langword="null"/> for failure.
		/// </returns>
		[CanBeNull]
		private List<UserSelectionItem> GetSelectionItems([CanBeNull] WhereConditions where,
		[CanBeNull] UserPagedQueryParams queryParams) {
			if (queryParams == null) {
				return GetSelectionItems(where);
			}

			// A null where is replaced so that search conditions can be ANDed onto it.
			if (where == null) {
				where = new WhereConditions();
			}

			// Add search criteria
			WhereConditions searchConds = GetSearchWhereConditions(queryParams);
			if (searchConds != null) {
				where.And(searchConds);
			}

			// Order the results.
			OrderBy[] orderBy;
			// When sorting by instance, code is used as an ascending tiebreaker, which keeps the
			// order fixed across pages.
			if (queryParams.OrderBy == UserColumnEnum.Instance) {
				orderBy = new OrderBy[] {
					new OrderBy(GetColumnFromEnum(UserColumnEnum.Instance), queryParams.Descending),
					new OrderBy(GetColumnFromEnum(UserColumnEnum.Code), false)
				};
			} else {
				orderBy = new OrderBy[] {
					new OrderBy(GetColumnFromEnum(queryParams.OrderBy), queryParams.Descending)
				};
			}

			// Get the results.
			DataRowCollection rows;
			int[] selectCols = GetSelectionItemColumns();
			// FirstRow and MaxRows are taken from queryParams as given.
			if (!GetDataRows(selectCols, where, orderBy, queryParams.FirstRow, queryParams.MaxRows, out rows)
			|| rows == null) {
				return null;
			}

			// Gets the count of all rows that match the query excluding paging.
			queryParams.TotalRows = Count(where, -1);

			// Convert rows to items
			return RowsToItems(rows);
		}

		/// <summary>
		/// Gets the column number for enumerated value.
		/// </summary>
		/// <param name="col">
		/// The enumerated column value.
		/// </param>
		/// <returns>
		/// The column number.
		/// </returns>
		private static int GetColumnFromEnum(UserColumnEnum col) {
			switch (col) {
				case UserColumnEnum.Code:
					return colCode;
				case UserColumnEnum.Name:
					return colName;
				case UserColumnEnum.Instance:
					return colInstance;
				case UserColumnEnum.Email:
					return colEmail;
				case UserColumnEnum.AlternateLogin:
					return colAltLogin;
				case UserColumnEnum.LastLogin:
					return colLastLogin;
				case UserColumnEnum.XidLogin:
					return colXidLogin;
			}

			// Column values not listed above fall back to the code column.
			return colCode;
		}

		/// <summary>
		/// Determines if the record exists.
		/// </summary>
		/// <param name="code">
		/// The user code.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the record was found.
		/// </returns>
		public bool Exists([CanBeNull] string code) {
			// A null code counts every row matching the base filter.
			return Count(GetWhereConditions(code), (int) colCode) > 0;
		}

		/// <summary>
		/// Determines if the record with the given login exists.
		/// </summary>
		/// <param name="instanceType">
		/// The instance type to filter by.
		/// </param>
		/// <param name="type">
		/// The login type.
		/// </param>
		/// <param name="login">
		/// The login.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the record with the email given exists.
		/// </returns>
		public bool LoginExists(InstanceType instanceType, UserLoginTypeEnum type, [NotNull] string login) {
			return Count(GetWhereConditions(instanceType, type, login), (int) colCode) > 0;
		}

		/// <summary>
		/// Determines if the record with the given XID exists.
		/// </summary>
		/// <param name="instanceType">
		/// The instance type to filter by.
		/// </param>
		/// <param name="xid">
		/// The xid.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the record with the XID given exists.
		/// </returns>
		public bool XidExists(InstanceType instanceType, long xid) {
			return Count(GetWhereConditions(instanceType, xid), (int) colCode) > 0;
		}

		/// <summary>
		/// Extracts the record.
		/// </summary>
		/// <param name="code">
		/// The user code to filter by; <see langword="null"/> to use the first admin user or first user.
		/// </param>
		/// <param name="record">
		/// The record; <see langword="null"/> if the record is not found.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the record was found.
		/// </returns>
		public bool Get([NotNull] string code, out UserRecord record) {
			string adminCode;
			// A null code is replaced by the first admin's code, or by the first user's code when
			// there is no admin. If neither is found it stays null, and the first row of the base
			// filter is read.
			if (code == null && GetFirstFavorAdmin(out adminCode)) {
				code = adminCode;
			}

			DataRowCollection rows;
			int[] selectCols = GetRecordColumns();
			// Reads at most one row, even when several match.
			if (!GetTopXDataRows(1, selectCols, GetWhereConditions(code), null, out rows)) {
				record = null;
				return false;
			}

			List<UserRecord> recs;
			if (DataRowsToRecs(rows, out recs) && recs != null && recs.Count > 0) {
				record = recs[0];
				return true;
			}

			record = null;
			return false;
		}

		/// <summary>
		/// Gets the 1st code favoring an admin user.
		/// </summary>
		/// <param name="code">
		/// The 1st code.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the 1st code is found.
		/// </returns>
		private bool GetFirstFavorAdmin(out string code) {
			// Get all users sorted by admin.
			int[] selectCols = new int[] { colCode };
			WhereConditions where = GetWhereConditions(null);

			// Find the 1st admin.
			where.And(new WhereCondition(colIsAdmin, true));
			DataRowCollection rows;
			if (GetTopXDataRows(1, selectCols, where, null, out rows) && rows != null && rows.Count != 0) {
				code = GetColumnAsString(colCode, rows[0]);
				return true;
			}

			// If no admin, then get the 1st code.
			where = GetWhereConditions(null);
			if (!GetTopXDataRows(1, selectCols, where, null, out rows) || rows == null || rows.Count == 0) {
				code = null;
				return false;
			}

			code = GetColumnAsString(colCode, rows[0]);
			return true;
		}

		/// <summary>
		/// Extracts the records that match the given login type and login.
		/// </summary>
		/// <param name="instanceType">
		/// The instance type to filter by.
		/// </param>
		/// <param name="type">
		/// The login type.
		/// </param>
		/// <param name="login">
		/// The login.
		/// </param>
		/// <param name="recs">
		/// The records; <see langword="null"/> if no record found with matching login.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if found record with matching login.
		/// </returns>
		public bool GetByLogin(InstanceType instanceType, UserLoginTypeEnum type, [NotNull] string login,
		out List<UserRecord> recs) {
			return GetRecs(GetWhereConditions(instanceType, type, login), out recs);
		}

		/// <summary>
		/// Extracts the records with the given XID.
		/// </summary>
		/// <param name="instanceType">
		/// The instance type to filter by.
		/// </param>
		/// <param name="xid">
		/// The xid.
		/// </param>
		/// <param name="recs">
		/// The records; <see langword="null"/> if no record found with matching XID.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if found record with matching XID.
		/// </returns>
		public bool GetByXid(InstanceType instanceType, long xid, out List<UserRecord> recs) {
			return GetRecs(GetWhereConditions(instanceType, xid), out recs);
		}

		/// <summary>
		/// Gets the records.
		/// </summary>
		/// <param name="recs">
		/// The user table records; <c>null</c> if no records found;
		/// </param>
		/// <returns>
		/// <c>true</c> if the function succeeds.
		/// </returns>
		public bool GetRecs([CanBeNull] out List<UserRecord> recs) {
			// Every row that passes the base filter at the current FilterLevel.
			return GetRecs(GetWhereConditions(null), out recs);
		}

		/// <summary>
		/// Adds the user overwriting the given identifier with a new one.
		/// </summary>
		/// <param name="record">
		/// The record to add.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		public bool Add([NotNull] UserRecord record) {
			ColumnValue[] colVals;
			if (!GetColumnValuesFromRecord(record, out colVals) || colVals == null) {
				return false;
			}
			// Insert fails when the key is taken, for example a duplicate instance and code under
			// the unique i0 index. The other Add overload relies on that to retry.
			return Insert(colVals);
		}

		/// <summary>
		/// Inserts the given user.
		/// </summary>
		/// <param name="record">
		/// The record to add.
		/// </param>
		/// <param name="generateUniqueCode">
		/// <see langword="true"/> to generate a new unique code if given one is not unique.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		public bool Add([NotNull] UserRecord record, bool generateUniqueCode) {
			string origCode = record.Code;
			bool result;
			while (!(result = Add(record))) {
				if (!generateUniqueCode) {
					break;
				}
				try {
					// IncrementCode is called with 8 as its second argument. If it throws, the
					// loop stops and the last failure is returned.
					SysString.IncrementCode(ref origCode, 8);
				} catch {
					break;
				}
				record.Code = origCode;
			}
			return result;
		}

		/// <summary>
		/// Updates the record with the new values.
		/// </summary>
		/// <param name="code">
		/// The user code to filter by.
		/// </param>
		/// <param name="record">
		/// The record to update; may not be <see langword="null"/>.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		public bool Update([NotNull] string code, [NotNull] UserRecord record) {
			ColumnValue[] colVals;
			if (!GetColumnValuesFromRecord(record, out colVals)
			|| colVals == null) {
				return false;
			}

			// Succeeds only if at least one row changed. The new values may include a different
			// code.
			return Update(colVals, GetWhereConditions(code)) > 0;
		}

		/// <summary>
		/// Updates the last login record.
		/// </summary>
		/// <param name="code">
		/// The user code to filter by.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		public bool UpdateLastLogin([NotNull] string code) {
			UserRecord record;
			if (Get(code, out record)) {
				// Sets the last login to a new XWDateTime(true), then rewrites the whole record.
				record.LastLogin = new XWDateTime(true);
				return Update(code, record);
			}

			return false;
		}

		/// <summary>
		/// Deletes of users with the given user <paramref name="code"/>.
		/// </summary>
		/// <param name="code">
		/// The user code to filter by.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		public bool Delete(string code) {
			// Zero rows deleted still counts as success; only a negative count is a failure.
			return Delete(GetWhereConditions(code)) >= 0;
		}

		/// <summary>
		/// Deletes of users with the given user <paramref name="instance"/>.
		/// </summary>
		/// <param name="instance">
		/// The instance to filter by; use -1 to not filter by an instance.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		public bool Delete(int instance) {
			return Delete(GetWhereConditions(instance)) >= 0;
		}

		/// <summary>
		/// Gets the selection items from the table.
		/// </summary>
		/// <returns>
		/// A new collection of items or <see langword="null"/> if failed.
		/// </returns>
		[CanBeNull]
		public List<UserSelectionItem> GetSelectionItems() {
			return GetSelectionItems(GetWhereConditions(null));
		}

		/// <summary>
		/// Gets the selection items from the table.
		/// </summary>
		/// <param name="instance">
		/// The instance to filter by; use -1 to not filter by instance.
		/// </param>		
		/// <returns>
		/// A new collection of items or <see langword="null"/> if failed.
		/// </returns>
		[CanBeNull]
		public List<UserSelectionItem> GetSelectionItems(int instance) {
			return GetSelectionItems(GetWhereConditions(instance));
		}

		/// <summary>
		/// Gets the selection items that have a last login greater than the given datetime.
		/// </summary>
		/// <param name="minLastLogin">
		/// Select users with last login greater than this time; <see langword="null"/> to not filter
		/// by last login.
		/// </param>		
		/// <returns>
		/// A new collection of items or <see langword="null"/> if failed.
		/// </returns>
		[CanBeNull]
		public List<UserSelectionItem> GetSelectionItems(XWDateTime minLastLogin) {
			// Returns users in order of most recent login first.
			UserPagedQueryParams queryParams = new UserPagedQueryParams() {
				Descending = true,
				OrderBy = UserColumnEnum.LastLogin
			};

			// Add filter by last login if given.
			WhereConditions where = null;
			// A null time means no last-login filter is applied.
			if (minLastLogin != null) {
				where = new WhereConditions(new WhereCondition(colLastLogin,
					WhereCondition.CompareTypeEnum.GreaterThanOrEqual, minLastLogin));
			}

			return GetSelectionItems(where, queryParams);
		}

		/// <summary>
		/// Gets the top selection items from the table containing the given <paramref name="queryParams"/>.
		/// </summary>
		/// <param name="instances">
		/// The list of instances to query.
		/// </param>
		/// <param name="queryParams">
		/// The paging query info; may be <see langword="null"/>.
		/// </param>
		/// <returns>
		/// A new collection of items or <see langword="null"/> if failed.
		/// </returns>
		/// <remarks>
		/// Returns only items with the user code <paramref name="instances"/> list. If null or
		/// empty, does not filter to a set of instances.
		/// </remarks>
		[CanBeNull]
		public List<UserSelectionItem> GetPagedSelectionItems([CanBeNull] int[] instances,
		[CanBeNull] UserPagedQueryParams queryParams) {
			// Get users only in the instances given.
			WhereConditions where = new WhereConditions();
			// With several instances an IN condition is used. With exactly one,
			// GetWhereConditions(int) is used instead, so a single -1 means no filter. Null or
			// empty means no instance filter.
			if (instances != null && instances.Length > 1) {
				where.And(new WhereCondition(colInstance, WhereCondition.CompareTypeEnum.InList, instances));
			} else if (instances != null && instances.Length == 1) {
				where = GetWhereConditions(instances[0]);
			}

			return GetSelectionItems(where, queryParams);
		}

		/// <summary>
		/// Gets the top selection items from the table containing the given <paramref name="queryParams"/>.
		/// </summary>
		/// <param name="type">
		/// The instance type to select by; pass -1 to select IC and Server.
		/// </param>
		/// <param name="queryParams">
		/// The paging query info; may be <see langword="null"/>.
		/// </param>
		/// <returns>
		/// A new collection of items or <see langword="null"/> if failed.
		/// </returns>
		[CanBeNull]
		public List<UserSelectionItem> GetPagedSelectionItems(InstanceType type, [CanBeNull] UserPagedQueryParams queryParams) {
			// Get users of the instance type only.
			WhereConditions where = new WhereConditions();
			// -1 means every instance type.
			if ((int) type != -1) {
				where.And(new WhereCondition(colInstanceType, (int) type));
			}

			return GetSelectionItems(where, queryParams);
		}

		#region Asynchronous counterparts

		/// <summary>
		/// Determines if the record exists.
		/// </summary>
		/// <param name="code">
		/// The user code.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; never <see langword="null"/>.
		/// </param>
		public void ExistsAsync(string code, [NotNull] Action<bool> onComplete) {
			// These counterparts run synchronously on the calling thread and then hand the result
			// to onComplete.
			SysAction.RunAction(onComplete, Exists(code));
		}

		/// <summary>
		/// Determines if the record with the given email exists.
		/// </summary>
		/// <param name="instanceType">
		/// The instance type to filter by.
		/// </param>
		/// <param name="type">
		/// The login type.
		/// </param>
		/// <param name="login">
		/// The login.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; never <see langword="null"/>.
		/// </param>
		public void LoginExistsAsync(InstanceType instanceType, UserLoginTypeEnum type, [NotNull] string login,
		[NotNull] Action<bool> onComplete) {
			SysAction.RunAction(onComplete, LoginExists(instanceType, type, login));
		}

		/// <summary>
		/// Determines if the record with the given XID exists.
		/// </summary>
		/// <param name="instanceType">
		/// The instance type to filter by.
		/// </param>
		/// <param name="xid">
		/// The xid.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; never <see langword="null"/>.
		/// </param>
		public void XidExistsAsync(InstanceType instanceType, long xid, [NotNull] Action<bool> onComplete) {
			SysAction.RunAction(onComplete, XidExists(instanceType, xid));
		}

		/// <summary>
		/// Extracts the record.
		/// </summary>
		/// <param name="code">
		/// The user code.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; never <see langword="null"/>.
		/// </param>
		public void GetAsync([NotNull] string code, [NotNull] Action<bool, UserRecord> onComplete) {
			UserRecord record;
			SysAction.RunAction(onComplete, Get(code, out record), record);
		}

		/// <summary>
		/// Extracts the records that match the given email.
		/// </summary>
		/// <param name="instanceType">
		/// The instance type to filter by.
		/// </param>
		/// <param name="type">
		/// The login type.
		/// </param>
		/// <param name="login">
		/// The login.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; never <see langword="null"/>.
		/// </param>
		public void GetByLoginAsync(InstanceType instanceType, UserLoginTypeEnum type, [NotNull] string login,
		[NotNull] Action<bool, ObservableCollection<UserRecord>> onComplete) {
			List<UserRecord> recs;
			SysAction.RunAction(onComplete, GetByLogin(instanceType, type, login, out recs),
				recs == null ? null : new ObservableCollection<UserRecord>(recs));
		}

		/// <summary>
		/// Extracts the records with the given XID.
		/// </summary>
		/// <param name="instanceType">
		/// The instance type to filter by.
		/// </param>
		/// <param name="xid">
		/// The xid.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; never <see langword="null"/>.
		/// </param>
		public void GetByXidAsync(InstanceType instanceType, long xid,
		[NotNull] Action<bool, ObservableCollection<UserRecord>> onComplete) {
			List<UserRecord> recs;
			SysAction.RunAction(onComplete, GetByXid(instanceType, xid, out recs),
				recs == null ? null : new ObservableCollection<UserRecord>(recs));
		}

		/// <summary>
		/// Gets the users.
		/// </summary>
		/// <param name="onComplete">
		/// The method to call when the function is complete; never <see langword="null"/>.
		/// </param>
		public void GetRecsAsync([NotNull] Action<bool, ObservableCollection<UserRecord>> onComplete) {
			List<UserRecord> recs;
			SysAction.RunAction(onComplete, GetRecs(out recs),
				recs == null ? null : new ObservableCollection<UserRecord>(recs));
		}

		/// <summary>
		/// Adds the user overwriting the given identifier with a new one.
		/// </summary>
		/// <param name="record">
		/// The record to add.
		/// </param>
		/// <param name="generateUniqueCode">
		/// <c>true</c> to generate a new unique code if given one is not unique.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; may be <c>null</c>.
		/// </param>
		public void AddAsync([NotNull] UserRecord record, bool generateUniqueCode,
		[CanBeNull] Action<bool, string> onComplete) {
			// Passes the code that was actually stored, which may be an incremented code, to the
			// callback.
			SysAction.RunAction(onComplete, Add(record, generateUniqueCode), record.Code);
		}

		/// <summary>
		/// Updates the record with the new values.
		/// </summary>
		/// <param name="code">
		/// The user code to filter by.
		/// </param>
		/// <param name="record">
		/// The record to update; may not be <see langword="null"/>.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; may be <c>null</c>.
		/// </param>
		public void UpdateAsync([NotNull] string code, [NotNull] UserRecord record,
		[CanBeNull] Action<bool> onComplete) {
			bool result = Update(code, record);
			SysAction.RunAction(onComplete, result);
		}

		/// <summary>
		/// Deletes the user with the given code.
		/// </summary>
		/// <param name="codes">
		/// The user codes.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; may be <c>null</c>.
		/// </param>
		public void DeleteListAsync([NotNull] ObservableCollection<string> codes,
		[CanBeNull] Action<bool, ObservableCollection<string>> onComplete) {
			// Deletes each code separately. The callback gets true only if every delete succeeded,
			// along with the codes that were deleted.
			int failed = 0;
			ObservableCollection<string> deleted = new ObservableCollection<string>();
			foreach (string code in codes) {
				if (Delete(code)) {
					deleted.Add(code);
				} else {
					++failed;
				}
			}
			SysAction.RunAction(onComplete, failed == 0, deleted);
		}

		/// <summary>
		/// Gets the selection items from the table.
		/// </summary>
		/// <param name="onComplete">
		/// The method to call when the function is complete; never <see langword="null"/>.
		/// </param>
		public void GetSelectionItemsAsync([NotNull] Action<ObservableCollection<UserSelectionItem>> onComplete) {
			List<UserSelectionItem> items = GetSelectionItems();
			SysAction.RunAction(onComplete, items == null ? null : new ObservableCollection<UserSelectionItem>(items));
		}

		/// <summary>
		/// Gets the top selection items from the table containing the given <paramref name="queryParams"/>.
		/// </summary>
		/// <param name="instances">
		/// The list of instances to query.
		/// </param>
		/// <param name="queryParams">
		/// The paging query info; may be <see langword="null"/>.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; never <see langword="null"/>.
		/// </param>
		/// <remarks>
		/// Returns only items with the user code <paramref name="instances"/> list. If null or
		/// empty, does not filter to a set of instances.
		/// </remarks>
		public void GetPagedSelectionItemsAsync([CanBeNull] int[] instances,
		[CanBeNull] UserPagedQueryParams queryParams,
		[NotNull] Action<ObservableCollection<UserSelectionItem>, UserPagedQueryParams> onComplete) {
			List<UserSelectionItem> items = GetPagedSelectionItems(instances, queryParams);
			SysAction.RunAction(onComplete, items == null ? null : new ObservableCollection<UserSelectionItem>(items), queryParams);
		}

		/// <summary>
		/// Changes user code for a user.
		/// </summary>
		/// <param name="oldUserCode">
		/// The old user code to find.
		/// </param>
		/// <param name="newUserCode">
		/// The new user code to use.
		/// </param>
		/// <param name="onComplete">
		/// The method to call when the function is complete; may be <c>null</c>.
		/// </param>
		public void ChangeUserCodeAsync([NotNull] string oldUserCode, [NotNull] string newUserCode,
		[CanBeNull] Action<bool> onComplete) {
			bool result = ChangeUserCode(oldUserCode, newUserCode);
			SysAction.RunAction(onComplete, result);
		}
		#endregion Asynchronous counterparts

		/// <summary>
		/// Event called before a update of a table row occurs.
		/// </summary>
		/// <returns>
		/// An event.
		/// </returns>
		public override PreWriteDataRow GetPreWriteFunctionForUpdate() {
			// Every row update goes through PreWriteChangeCRC before it is written.
			return PreWriteChangeCRC;
		}

		/// <summary>
		/// Pre-write to critical product by changing Instance to value set in constructor.
		/// </summary>
		/// <param name="row">
		/// A row of data about to be updated.
		/// </param>
		/// <param name="reason">
		/// <see langword="null"/> if <see cref="PreWriteResultEnum.Continue"/> returned;
		/// reason for failure otherwise.
		/// </param>
		/// <returns>
		/// <see cref="PreWriteResultEnum"/> about the determination.
		/// </returns>
		private PreWriteResultEnum PreWriteChangeCRC(DataRow row, out string reason) {
			// Pre-write to critical product by changing Instance to value set in constructor.
			// or causes failure.
			PreWriteResultEnum result = PreWriteChangeFilterColumns(row, out reason);
			if (result != PreWriteResultEnum.Continue) {
				return result;
			}

			// Get a user record
			UserRecord rec = new UserRecord();
			// The record is rebuilt from the row's current values, so the doc and CRC are
			// recomputed from the data about to be written. A row whose doc fails to decompress
			// is left as it is.
			if (!FillRecordFromRow(rec, row)) {
				return result;
			}

			// Compress the doc.
			UserDoc doc = rec.UserDoc;
			byte[] auditDocCompressed;
			// If compression fails, True is still returned and the doc, CRC and instance type are
			// left as they are in the row.
			if (!CompressDoc(doc, colDoc, out auditDocCompressed)) {
				return result;
			}

			// Update the column values.
			SetColumnValue(row, colDoc, auditDocCompressed);
			SetColumnValue(row, colCRC, rec.CRC);
			// The row's instance type is always overwritten with the current CoreTables type.
			SetColumnValue(row, colInstanceType, CoreTables.InstanceType);

			return result;
		}

		/// <summary>
		/// Updates the layout for the table.
		/// </summary>
		/// <param name="layoutVersion">
		/// Layout version.
		/// </param>
		/// <param name="updateLayout">
		/// <see langword="true"/> if the layout should be updated.
		/// </param>
		/// <param name="updateData">
		/// <see langword="true"/> if the data should be updated.
		/// </param>
		/// <param name="reason">
		/// The reason for an error; <see langword="null"/> if no error.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData,
		out string reason) {
			reason = null;
			int[] newColumns;
			// Each case applies only the changes for its version, so callers have to step through
			// the versions in order. Versions with no case succeed without changes.
			switch (layoutVersion) {
				case 16:
					newColumns = new int[] { colInstanceType, colEmail, colAltLogin, colXidLogin };
					if (updateLayout) {
						if (!AddNewColumns(newColumns, out reason)) {
							return false;
						}
						// Indexes 1 to 3 cover email, alternate login and xid login. The columns
						// added above have to exist before these indexes are built.
						if (!CreateIndex(_layout.Indexes[1])) {
							reason = RS.COULD_NOT_CREATE_INDEX;
							return false;
						}
						if (!CreateIndex(_layout.Indexes[2])) {
							reason = RS.COULD_NOT_CREATE_INDEX;
							return false;
						}
						if (!CreateIndex(_layout.Indexes[3])) {
							reason = RS.COULD_NOT_CREATE_INDEX;
							return false;
						}
					}
					return true;

				case 18:
					newColumns = new int[] { colXid };
					if (updateLayout) {
						if (!AddNewColumns(newColumns, out reason)) {
							return false;
						}
						// Index 4 is built on the new XID column.
						if (!CreateIndex(_layout.Indexes[4])) {
							reason = RS.COULD_NOT_CREATE_INDEX;
							return false;
						}
					}
					return true;

				case 20:
					if (!updateData) {
						return true;
					}

					// Update data to use xid
					Column codeCol = _layout.Columns[colCode];
					StringCaseEnum resetCase = codeCol.StringCase;
					codeCol.SetStringCase(StringCaseEnum.Upper);
					try {
						if (!SetXidsFixCRCsAndUpperCode(out reason)) {
							return false;
						}
					} finally {
						codeCol.SetStringCase(resetCase);
					}
					return true;

				case 29:
					if (updateLayout) {
						newColumns = new int[] { colDesktopLicense, colMobileLicense, colOnlineLicense };
						if (!AddNewColumns(newColumns, out reason)) {
							return false;
						}
					}
					return true;

				case 30:
					if (updateData) {
						// The upgrade stops only if ConvertUserDocs returns false. Outside desktop
						// builds that happens only when the backup fails.
						if (!ConvertUserDocs(out reason)) {
							return false;
						}
					}
					return true;

				case 32:
					if (updateData) {
						if (!FixDesktopInstanceTypes(out reason)) {
							return false;
						}
					}
					return true;

				default:
					reason = null;
					return true;
			}
		}

		/// <summary>
		/// Exports the existing instance user data to a file.
		/// </summary>
		/// <param name="reason">
		/// The reason for an error; <see langword="null"/> if no error.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		private bool BackupTable([CanBeNull] out string reason) {
			// Exports the table as XML into a users folder on the database share, creating the
			// folder if needed.
			reason = null;
			using (ImpersonationContext ctx = new ImpersonationContext(null, null)) {
				string exportDir = Path.Combine(Database.UncBase, "users");
				if (!Directory.Exists(exportDir)) {
					Directory.CreateDirectory(exportDir);
				}

				List<string> files = new List<string>();
				if (!WriteToXml(exportDir, ExportStyleEnum.Xml, null, new ExportOptions(true, false), files, out reason)) {
					return false;
				}
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// Changes user code for a user.
		/// </summary>
		/// <param name="oldUserCode">
		/// The old user code to find.
		/// </param>
		/// <param name="newUserCode">
		/// The new user code to use.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		public bool ChangeUserCode([NotNull] string oldUserCode, [NotNull] string newUserCode) {
			UserRecord record;
			if (Get(oldUserCode, out record)) {
				record.Code = newUserCode;
				return Update(oldUserCode, record);
			}

			return false;
		}
		
		/// <summary>
		/// Copies from instance to instance with the given <paramref name="toInstance"/>.
		/// </summary>
		/// <param name="fromInstance">
		/// Instance to copy from.
		/// </param>
		/// <param name="toInstance">
		/// Instance to copy to.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		/// <remarks>
		/// <note type="note">
		/// Subclasses should override this method as needed.
		/// </note>
		/// </remarks>
		public override bool CopyInstance(int fromInstance, int toInstance) {
			// Reads every row in the source instance and inserts a copy of each with its instance
			// set to toInstance.
			WhereConditions where = new WhereConditions(new WhereCondition(colInstance, fromInstance));
			DataRowCollection rows;
			int[] selectCols = GetRecordColumns();
			if (!GetDataRows(selectCols, where, null, out rows) || rows == null) {
				return false;
			}

			int error = 0;
			UserRecord rec = new UserRecord();
			foreach (DataRow row in rows) {
				if (!FillRecordFromRow(rec, row)) {
					++error;
					continue;
				}

				rec.Instance = toInstance;
				if (!Add(rec)) {
					++error;
				}
			}

			// True only if every row was read and inserted. Rows that failed are counted, and the
			// rest are still copied.
			return error == 0;
		}
	}
}
