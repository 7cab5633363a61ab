using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Core.Busi;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;


namespace Core.Db.Tables {

	/// <summary>
	/// Tracks smart object files (associated with SmartObject table).
	/// </summary>
	[Serializable]
	public class SmartObjectFile : CoreInstanceTable, ISmartObjectFile {
		private const int colInstance = 0;
		private const int colStamp = 1;
		private const int colExtension = 2;
		private const int colFilename = 3;
		private const int colFormat = 4;
		private const int colCreated = 5;
		private const int colAccessed = 6;
		private const int colModified = 7;
		private const int colSize = 8;
		private const int colEncryption = 9;
		private const int colZipped = 10;
		private const int colCompressed = 11;
		private const int colFile = 12;

		internal const int dbLengthStamp = 12;
		internal const int dbLengthExtension = 3;
		internal const int dbLengthFilename = 256;
		internal const int dbLengthFormat = 3;

		private static TableLayout _layout;


		/// <summary>
		/// Constructs the layout object which defines this type of table.
		/// </summary>
		[NotNull]
		public static TableLayout GetLayout() {
			// The layout is built once and shared by all instances; the check is not locked, so
			// concurrent first calls may each build one.
			if (_layout == null) {
				var columns = new[] {
					new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),																// 0
					new Column("stamp", Column.DataTypeEnum.String, false, dbLengthStamp, 0, false, true, null, StringCaseEnum.Unknown),			// 1
					new Column("extension", Column.DataTypeEnum.String, false, dbLengthExtension, 0, false, true, null, StringCaseEnum.Unknown),	// 2
					new Column("filename", Column.DataTypeEnum.String, true, dbLengthFilename, 0),													// 3
					new Column("format", Column.DataTypeEnum.String, true, dbLengthFormat, 0),														// 4
					new Column("created", Column.DataTypeEnum.XDateTime, true, 0, 0),																// 5
					new Column("accessed", Column.DataTypeEnum.XDateTime, true, 0, 0),																// 6
					new Column("modified", Column.DataTypeEnum.XDateTime, true, 0, 0),																// 7
					new Column("size_", Column.DataTypeEnum.Integer, false, 1, 0),																	// 8
					new Column("encryption", Column.DataTypeEnum.Integer, false, 1, 0),																// 9
					new Column("zipped", Column.DataTypeEnum.Boolean, false, 0, 0),																// 10
					new Column("compressed", Column.DataTypeEnum.Boolean, false, 0, 0),																// 11
					Column.BlobColumn("file_", false, 33554432, "", false)																			// 12
				};
				// i0 is unique on instance, stamp and extension, so a second Add of the same
				// triple fails in Insert; i1 serves lookups of all formats of one stamp.
				var indexes = new[] {
					new Index("i0", new[] { columns[colInstance], columns[colStamp], columns[colExtension] }, true, true),
					new Index("i1", new[] { columns[colInstance], columns[colStamp] }, false, false),
				};
				_layout = new TableLayout("smart_object_files", columns, indexes);
			}
			return _layout;
		}


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="database"></param>
		/// <param name="tableOwner"></param>
		/// <param name="coreTables"></param>
		public SmartObjectFile([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables) : base(GetLayout(), database, tableOwner, coreTables) {
		}


		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="table"></param>
		public SmartObjectFile([NotNull] SmartObjectFile table) : base(table) {
		}


		/// <summary>
		/// Gets a copy of the table with its characteristics, but without any static or runtime data.
		/// </summary>
		public override ITable ConstructCopy() {
			return new SmartObjectFile(this);
		}


		public override int InstanceColumn {
			get { return colInstance; }
		}


		#region Private methodss

		/// <summary>
		/// Returns the where conditions used to filter records.
		/// </summary>
		private WhereConditions GetWhereConditions(string stamp, string extension) {
			// Filter conditions come first so that stamp and extension only narrow the set; a null
			// stamp or extension drops that condition and matches every value.
			var where = GetFilterConditions(FilterLevel);
			if (stamp != null) {
				where.And(new WhereCondition(colStamp, stamp));
			}
			if (extension != null) {
				where.And(new WhereCondition(colExtension, extension));
			}
			return where;
		}


		/// <summary>
		/// Returns the array of columns to be retrieved where getting records.
		/// </summary>
		[NotNull]
		private static int[] GetRecordColumns() {
			// The instance column is left out because filtering already fixes it and the record
			// has no field for it.
			return new[] { colStamp, colExtension, colFilename, colFormat, colCreated, colAccessed, colModified, colSize, colEncryption, colZipped, colCompressed, colFile };
		}


		/// <summary>
		/// Populates the fields of the record from a table row.
		/// </summary>
		private void FillRecordFromRow([NotNull] SmartObjectFileRecord record, [NotNull] DataRow row) {
			record.Stamp = GetColumnAsString(colStamp, row);
			record.Extension = GetColumnAsString(colExtension, row);
			record.Filename = GetColumnAsString(colFilename, row);
			record.Format = GetColumnAsString(colFormat, row);
			record.Created = GetColumnAsXDateTime(colCreated, row);
			record.Accessed = GetColumnAsXDateTime(colAccessed, row);
			record.Modified = GetColumnAsXDateTime(colModified, row);
			record.Size = GetColumnAsInteger(colSize, row);
			// The stored integer is cast straight back to the enum, so the enum values must stay
			// the same as those written by Add.
			record.Encryption = (EncryptionType)GetColumnAsInteger(colEncryption, row);
			record.Zipped = GetColumnAsBoolean(colZipped, row);
			record.Compressed = GetColumnAsBoolean(colCompressed, row);
			record.File = GetColumnAsBlob(colFile, row);
		}


		/// <summary>
		/// Returns the field values of the record matching the specified conditions.
		/// </summary>
		/// <param name="where">The database conditions to be met.</param>
		/// <param name="record">The record.</param>
		private bool GetRecord(WhereConditions where, out SmartObjectFileRecord record) {
			record = new SmartObjectFileRecord();
			var success = false;

			try {
				DataRowCollection rows;
				// Only the first row is used when several match, which happens when extension is
				// null.
				if (GetDataRows(GetRecordColumns(), where, null, out rows) && rows.Count > 0) {
					var row = rows[0];
					if (row != null) {
						FillRecordFromRow(record, row);
					}
					// Success is reported even when the first row is null, leaving the record with
					// default field values.
					success = true;
				}
			}

			catch (XDbException) {
			}

			return success;
		}


		/// <summary>
		/// Returns the field values of the records matching the specified conditions.
		/// </summary>
		/// <param name="where">The database conditions to be met.</param>
		/// <param name="records">The records.</param>
		private bool GetRecords(WhereConditions where, out SmartObjectFileRecord[] records) {
			var list = new List<SmartObjectFileRecord>();
			var success = false;

			try {
				DataRowCollection rows;
				if (GetDataRows(GetRecordColumns(), where, null, out rows)) {
					foreach (DataRow row in rows) {
						if (row != null) {
							var record = new SmartObjectFileRecord();
							FillRecordFromRow(record, row);
							list.Add(record);
							// Success is set only once a row is filled, so an empty result returns
							// false with an empty array rather than null.
							success = true;
						}
					}
				}
			}

			catch (XDbException) {
			}

			// The array is always assigned, even after a database error.
			records = list.ToArray();
			return success;
		}
		#endregion

		#region ISmartObjectFile Members


		/// <summary>
		/// Deletes any orphaned smart-object-file records.
		/// </summary>
		public bool DeleteOrphans() {
			// The subquery keeps only this instance's smart objects, so stamps belonging to other
			// instances are not taken as live.
			var notwhere = new WhereConditions(new WhereCondition(colInstance, Instance));
			var where = new WhereConditions(new WhereCondition(InstanceColumn, Instance));
			where.And(new WhereCondition(WhereCondition.CompareTypeEnum.NotInSubquery, (Table)CoreTables.SmartObjectTable, notwhere, new[] { 1 }, new[] { colStamp }));
			// A negative count from Delete is taken as failure; deleting nothing still succeeds.
			return Delete(where) >= 0;
		}


		/// <summary>
		/// Returns true if file exists with defined characteristics.
		/// </summary>
		/// <param name="stamp">A stamp is a USI identifier.</param>
		/// <param name="ext">An extension, without the period.</param>
		public bool Exists(string stamp, string ext) {
			// The limit of 1 lets the count stop at the first match.
			return Count(GetWhereConditions(stamp, ext), 1) > 0;
		}


		/// <summary>
		/// Adds a record to the table.
		/// </summary>
		public bool Add(SmartObjectFileRecord record) {
			var values = new[] {
				new ColumnValue(colInstance, Instance),
				new ColumnValue(colStamp, record.Stamp),
				new ColumnValue(colExtension, record.Extension),
				new ColumnValue(colFilename, record.Filename),
				new ColumnValue(colFormat, record.Format),
				new ColumnValue(colCreated, record.Created),
				new ColumnValue(colAccessed, record.Accessed),
				new ColumnValue(colModified, record.Modified),
				new ColumnValue(colSize, record.Size),
				new ColumnValue(colEncryption, record.Encryption),
				new ColumnValue(colZipped, record.Zipped),
				new ColumnValue(colCompressed, record.Compressed),
				new ColumnValue(colFile, record.File),
			};
			return Insert(values);
		}


		/// <summary>
		/// Gets a record from the table.
		/// </summary>
		public bool Get(string stamp, string extension, out SmartObjectFileRecord record) {
			return GetRecord(GetWhereConditions(stamp, extension), out record);
		}


		/// <summary>
		/// Updates an existing record in the table.
		/// </summary>
		public bool Update(string stamp, string extension, SmartObjectFileRecord record) {
			var columnValues = new[] { 
				new ColumnValue(colStamp, record.Stamp),
				new ColumnValue(colExtension, record.Extension),
				new ColumnValue(colFilename, record.Filename),
				new ColumnValue(colFormat, record.Format),
				new ColumnValue(colCreated, record.Created),
				new ColumnValue(colAccessed, record.Accessed),
				new ColumnValue(colModified, record.Modified),
				new ColumnValue(colSize, record.Size),
				new ColumnValue(colEncryption, record.Encryption),
				new ColumnValue(colZipped, record.Zipped),
				new ColumnValue(colCompressed, record.Compressed),
				new ColumnValue(colFile, record.File),
			};
			// Stamp and extension may be rewritten by this update; it succeeds only when exactly
			// one row matched, so a null extension that matches several formats returns false even
			// though those rows are changed.
			return Update(columnValues, GetWhereConditions(stamp, extension)) == 1;
		}


		/// <summary>
		/// Deletes a record from the table.
		/// </summary>
		public bool Delete(string stamp, string extension) {
			var count = Delete(GetWhereConditions(stamp, extension));

			// The cache path is built from the same stamp and extension used for the delete, so
			// the database row and the cached copies are removed together; the rows are deleted
			// first and the file cleanup runs whatever the row count was.
			var MILFilename = SmartObjectRecord.GetMILFileName(stamp, extension, Instance);
			string[] filenames = null;

			// With no stamp the built name is treated as a directory and every file in it is
			// deleted; with a stamp its last segment is used as a search pattern inside its parent
			// directory.
			if (stamp == null) {
				if (Directory.Exists(MILFilename)) {
					filenames = Directory.GetFiles(MILFilename);
				}
			}
			else {
				var path = Path.GetDirectoryName(MILFilename);
				var filename = Path.GetFileName(MILFilename);
				if (Directory.Exists(path)) {
					filenames = Directory.GetFiles(path, filename);
				}
			}

			if (filenames != null) {
				foreach (var file in filenames) {
					SysFile.SafeDeleteFile(file);
				}
			}

			// With no extension all formats of the stamp may match, so zero or many deleted rows
			// count as success; with an extension exactly one row must go, as the unique index i0
			// allows at most one.
			return (extension == null) ? count >= 0 : count == 1;
		}


		/// <summary>
		/// Gets all files/formats for a smart object.
		/// </summary>
		public bool GetAll(string stamp, out SmartObjectFileRecord[] records) {
			return GetRecords(GetWhereConditions(stamp, null), out records);
		}


		/// <summary>
		/// Gets a record and passes the result to onComplete.
		/// </summary>
		public void GetAsync(string stamp, string extension, Action<bool, SmartObjectFileRecord> onComplete) {
			// Runs synchronously on the calling thread; the callback fires before this method
			// returns.
			SmartObjectFileRecord record;
			var success = Get(stamp, extension, out record);
			if (onComplete != null) {
				onComplete(success, record);
			}
		}


		/// <summary>
		/// Checks whether the file exists and passes the result to onComplete.
		/// </summary>
		public void ExistsAsync(string stamp, string extension, Action<bool> onComplete) {
			SysAction.RunAction(onComplete, Exists(stamp, extension));
		}
		#endregion
	}
}
