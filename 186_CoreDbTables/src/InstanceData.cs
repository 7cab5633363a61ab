/*
 * Stores per-instance typed records in the "instance_data" table, each keyed by instance number,
 * type string and code, with an optional description and a document blob. A shared, lazily built
 * TableLayout feeds the constructor. The type filter set by SetTypes is merged into the base
 * instance condition by GetFilterConditions, and the private GetWhereConditions overloads build
 * narrower conditions for single type/code lookups, code lists and multi-type selections. Reads
 * and writes go through base-class helpers such as GetDataRows, Add, Update and Delete, while
 * locking is passed to the CoreTables lock manager under a "type|code" key. The Async methods do
 * the same work synchronously and then hand the result to the callback through
 * SysAction.RunAction. UpdateLayout runs one-off data migrations for specific layout versions.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Busi;
using Core.Db.Database;
using Core.Sys;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Interface.ITables;


namespace Core.Db.Tables
{
    //===========================================================================
    [Serializable]
	public class InstanceData : BaseInstanceData<InstanceDataType, CoreTables>, IInstanceData
    {
        // -------------------------------------------------------------
        // layout
        // -------------------------------------------------------------
        private static TableLayout _layout;
        /// <summary>
        /// Returns the one cached layout, building it on the first call. Every instance shares it,
        /// and the constructor can pass it to the base before any instance field is set.
        /// </summary>
        [NotNull]
        public static TableLayout GetLayout()
        {
            return _layout ?? (_layout = CreateTableLayout());
        }

        /// <summary>
        /// Column positions 0 to 4 (instance, type, code, description, data) are the numeric column
        /// indices used throughout this class. Reordering or inserting a column would silently
        /// change what every GetColumnAs call, WhereCondition and column list refers to.
        /// </summary>
        [NotNull]
        private static TableLayout CreateTableLayout()
        {
            // create the table
			//   PRIMARY KEY (instance, type, code)
            Column[] columns = 
			{
				new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),               //0
                new Column("type", Column.DataTypeEnum.String, false, 32, 0, false, true), //1  GOTCHA: on MS SQL Server, I couldn't get text(32) and a PK index to work together
                new Column("code", Column.DataTypeEnum.String, false, 64, 0),                  //2
                new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0),  //3
                Column.XactDocColumn("data", true, 2097152),                                     //4
			};
			const string strIndexName = "i0";
			// The index takes the first three columns in array order, so instance, type and code
			// together identify a row, matching the primary key noted above.
			Column[] indexedColumns = { columns[0], columns[1], columns[2] };
			Index[] indexes = { new Index(strIndexName, indexedColumns, true, true) };
            return new TableLayout("instance_data", columns, indexes);
		}
		//-------------------------------------------------------------
		public InstanceData([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables, (coreTables == null ? 0 : coreTables.Instance))
		{
			// The same CoreTables object supplies the instance number passed to the base. When it
			// is null, the base gets instance 0, Manager is null and every lock method returns
			// false.
			_tables = coreTables;
		}
		//-------------------------------------------------------------
		public InstanceData([NotNull] InstanceData peer) : base(peer)
		{
			// Copies the type filter into a new array, so replacing elements in one object's
			// filter does not change the other's. The CoreTables reference below is shared, not
			// copied.
			if (peer._types != null)
			{
				_types = new InstanceDataType[peer._types.Length];
				peer._types.CopyTo(_types, 0);
			}
			_tables = peer._tables;
		}
		//-------------------------------------------------------------
		public override ITable ConstructCopy()
		{
			// Gives callers that only know ITable a full copy through the copy constructor,
			// including the type filter.
			return new InstanceData(this);
		}
		// -------------------------------------------------------------
		// properties
		// -------------------------------------------------------------
        [CanBeNull]
	    public ICoreTables ICoreTables
	    {
	        get { return _tables; }
	    }
        [CanBeNull]
        public CoreTables CoreTables 
        { 
            get { return _tables; }
            // The internal setter only replaces the manager reference. The instance number the
            // base received at construction is not changed by it.
            internal set { _tables = value; }
        }
        // The manager is the CoreTables object (Core.Db.Database's Table asks for it).
        [CanBeNull]
        public override TableManager Manager => _tables;
        // -------------------------------------------------------------
        // unique id
        // -------------------------------------------------------------
        [NotNull]
        public static string ComposeUniqueID(InstanceDataType type, string code)
        {
            // Builds the lock key from the type's string form and the code. A type string "T" and
            // code "abc" give "T|abc"; the type-only overloads pass an empty code and so produce
            // "T|".
            return InstanceDataTypes.EnumToString(type) + "|" + code;
        }
        // -------------------------------------------------------------
        // locking
        // -------------------------------------------------------------
        public bool Lock(InstanceDataType type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            // Pre-set to an empty array so the out value is non-null when _tables is null and the
            // lock call is skipped. When the call runs, its out value replaces this one.
            lockedBy = new string[0];
            // All keys from this table share the "ID" lock category, so the same type and code
            // always map to the same lock entry.
            return _tables != null && _tables.Locks.Lock("ID", ComposeUniqueID(type, code), lockType, owner, out lockedBy);
        }
        public bool IsLocked(InstanceDataType type, string code, LockTypeEnum minLockType)
        {
            return _tables != null && _tables.Locks.IsLocked("ID", ComposeUniqueID(type, code), minLockType);
        }
        public bool Unlock(InstanceDataType type, string code)
        {
            return _tables != null && _tables.Locks.Unlock("ID", ComposeUniqueID(type, code));
        }
        /// <summary>
        /// Locks the type as a whole under the key "type|". In the shown code this is a separate
        /// entry and does not lock any key that has a non-empty code.
        /// </summary>
        public bool Lock(InstanceDataType type, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            return Lock(type, string.Empty, lockType, owner, out lockedBy);
        }
        public bool IsLocked(InstanceDataType type, LockTypeEnum minLockType)
        {
            return IsLocked(type, string.Empty, minLockType);
        }
        public bool Unlock(InstanceDataType type)
        {
            return Unlock(type, string.Empty);
        }
        // -------------------------------------------------------------
        // set where conditions
        // -------------------------------------------------------------
        public bool SetTypes([CanBeNull] IEnumerable<string> types)
        {
            // Converts each string to its enum value, with Unknown as the fallback, and stores the
            // array in _types for GetFilterConditions. The helper's result is returned unchanged.
            return IDbUtils.StringsToTypes(types, InstanceDataTypes.StringToEnum, InstanceDataType.Unknown, out _types);
        }

        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            // The base supplies the instance condition. The type list on column 1 is then added at
            // the same filter level, so a set type filter narrows every filtered query.
            WhereConditions where = base.GetFilterConditions(filterLevel);  // instance condition
            Table.AddTypesToWhere(filterLevel, 1, _types, InstanceDataTypes.EnumToString, where);
            return where;
        }

        [NotNull]
        protected override WhereConditions GetWhereConditions(InstanceDataType type, string code)
        {
            // A single concrete type is required here. The list overload below treats a null list
            // as "no type filter", so Unknown is rejected rather than passed on.
            if (type == InstanceDataType.Unknown) throw new Exception("May not pass unknown for type");
            return GetWhereConditions(new List<InstanceDataType> { type }, code);
        }
        [NotNull]
        private WhereConditions GetWhereConditions(InstanceDataType type, IList<string> codes)
        {
            // Starts from the type-only condition by passing a null code; the cast selects the
            // single type/code overload. A non-null list then restricts column 2 to those codes,
            // and a null list keeps every code of the type.
            WhereConditions where = GetWhereConditions(type, (string)null);
            if (codes != null) where.And(new WhereCondition(2, WhereCondition.CompareTypeEnum.InList, codes.ToArray()));
            return where;
        }
        [NotNull]
        private WhereConditions GetWhereConditions(List<InstanceDataType> types, string code)
        {
            // Uses the object's current FilterLevel rather than a passed one. A null type list
            // adds no type condition and a null code adds no code condition, so passing both null
            // matches the whole instance.
            WhereConditions where = base.GetFilterConditions(FilterLevel);
            if (types != null) Table.AddTypesToWhere(FilterLevel, 1, types.ToArray(), InstanceDataTypes.EnumToString, where);
            if (code != null) where.And(new WhereCondition(2, code));
            return where;
        }
        // -------------------------------------------------------------
        // get, exists, add, update, delete
        // -------------------------------------------------------------
		public bool Add(InstanceDataType type, XactDoc doc)
		{
			// The single-record-per-type form: the row is stored under an empty code with an empty
			// description.
			return Add(type, string.Empty, string.Empty, doc);
		}
		public bool AddOrUpdate(bool? exists, InstanceDataType type, XactDoc doc)
		{
			return AddOrUpdate(exists, type, string.Empty, string.Empty, doc);
		}

        [NotNull]
        public List<byte[]> GetList(InstanceDataType type, [CanBeNull] ObservableCollection<string> codes)
        {
            List<byte[]> lstResults = new List<byte[]>();
            // Only the data column is fetched. Rows whose blob is null are skipped, so the result
            // can hold fewer entries than the requested codes. A failed query also yields an empty
            // list, which looks the same as no matches.
            int[] columns = { 4 };
            DataRowCollection rows;
            if (GetDataRows(columns, GetWhereConditions(type, codes), null, out rows))
            {
                foreach (DataRow row in rows)
                {
                    if (row == null) continue;
                    byte[] data = GetColumnAsBlob(4, row);
                    if (data != null) lstResults.Add(data);
                }
            }
            return lstResults;
        }

		[CanBeNull]
		public XactDoc[] GetAll(InstanceDataType type)
		{
			DataRowCollection rows;
            // Returns null both when the query fails and when any single row fails to decode, so
            // one unreadable row discards the whole result.
            if (!GetDataRows(new[] { 4 }, GetWhereConditions(type, (IList<string>) null), null, out rows)) return null;

			List<XactDoc> docs = new List<XactDoc>();
			foreach (DataRow row in rows)
			{
				XactDoc doc;
				if (!GetDocFromDataRow(row, out doc)) return null;
				docs.Add(doc);
			}
			return docs.ToArray();
		}

        public override bool Get(InstanceDataType type, string code, out string desc, out byte[] bytes)
        {
            DataRowCollection rows;
            // Reads the description and data of the first matching row. With no row or a null row,
            // both out values are null and the result is false.
            if (GetDataRows(new[] { 3, 4 }, GetWhereConditions(type, code), null, out rows) && rows.Count > 0)
            {
                DataRow row = rows[0];
                if (row != null)
                {
                    desc = GetColumnAsString(3, row);
                    bytes = GetColumnAsBlob(4, row);
                    return true;
                }
            }

            desc = null;
            bytes = null;
            return false;
        }

        public bool Add(InstanceDataType type, string code, string desc, byte[] bytes)
		{
			// The base methods work with the type's string form, so each typed overload converts
			// the enum before delegating.
			return base.Add(InstanceDataTypes.EnumToString(type), code, desc, bytes);
		}
		public bool Add(InstanceDataType type, string code, string desc, XactDoc doc)
		{
			return base.Add(InstanceDataTypes.EnumToString(type), code, desc, doc);
		}
		public bool AddOrUpdate(bool? exists, InstanceDataType type, string code, string desc, XactDoc doc)
		{
			// Passes both the enum and its string form, so the base can use each as it needs.
			return AddOrUpdate(exists, type, InstanceDataTypes.EnumToString(type), code, desc, doc);
		}

		public bool DeleteList(InstanceDataType type, IList<string> codes)
		{
			// Delete returns a count. Zero rows deleted still counts as success, and only a
			// negative result is reported as failure.
			return Delete(GetWhereConditions(type, codes)) >= 0;
		}

		//---------------------------------------------------------------------------
		// selection items, optionally with their docs
		//---------------------------------------------------------------------------
        public List<InstanceDataSelectionItem> GetSelectionItems(InstanceDataType type)
		{
            return GetSelectionItems(type, false);
        }
        public List<InstanceDataSelectionItem> GetSelectionItems(List<InstanceDataType> types)
		{
            return GetSelectionItems(types, false);
        }
        /// <summary>
        /// Fills type, code and description from columns 1 to 3. When docs are requested, column 4
        /// must also be in the fetched row; a decode failure returns false, so the caller can give
        /// up on the whole list.
        /// </summary>
        private bool RowToItem([NotNull] DataRow row, bool includeDocs, out InstanceDataSelectionItem item)
        {
            item = new InstanceDataSelectionItem
                       {
                           Type = InstanceDataTypes.StringToEnum(GetColumnAsString(1, row)),
                           Code = GetColumnAsString(2, row),
                           Desc = GetColumnAsString(3, row),
                       };
            if (includeDocs)
            {
                XactDoc doc;
                if (!GetDocFromDataRow(row, out doc)) return false;
                item.Doc = doc;
            }
            return true;
        }
        public List<InstanceDataSelectionItem> GetSelectionItems(InstanceDataType type, bool includeDocs)
        {
            if (type == InstanceDataType.Unknown) throw new Exception("May not pass unknown for type");
            // Wraps the single type in a list so both overloads share one query path.
            return GetSelectionItems(new List<InstanceDataType> { type }, includeDocs);
        }
        public List<InstanceDataSelectionItem> GetSelectionItems(List<InstanceDataType> types, bool includeDocs)
        {
            // Column 4 is fetched only when docs are wanted, which keeps plain listings from
            // reading the blobs. Results are ordered by code (column 2).
            List<int> columns = new List<int> {1, 2, 3};
            if (includeDocs) columns.Add(4);
            OrderBy[] order = new[] { new OrderBy(2, false) }; 
            DataRowCollection rows;
            // A null type list here drops the type filter, leaving only the instance filter.
            if (!GetDataRows(columns.ToArray(), GetWhereConditions(types, null), order, out rows)) return null;

            List<InstanceDataSelectionItem> items = new List<InstanceDataSelectionItem>();
            foreach (DataRow row in rows)
            {
                if (row == null) continue;
                InstanceDataSelectionItem item;
                // One undecodable document makes the whole method return null instead of a partial
                // list.
                if(!RowToItem(row, includeDocs, out item)) return null;
                items.Add(item);
            }
            return items;
        }


		//---------------------------------------------------------------------------
		// doc from data row
		//---------------------------------------------------------------------------
		public bool GetDocFromDataRow([CanBeNull] DataRow row, out XactDoc doc)
		{
            // corrupt starts as true, so a null row yields a null doc and false without calling
            // the decoder. If the decoder reports corruption, the doc is cleared to null whatever
            // success it returned.
            bool corrupt = true;
		    doc = new XactDoc();
            bool success = row != null && GetDecompressedDocFromRow(4, row, doc, out corrupt);
            if (corrupt) doc = null;
		    return success;
		}

        // ------------------------------------------------------------
        // async wrappers
        // ------------------------------------------------------------
        public void GetAsync(InstanceDataType instanceType, [NotNull] Action<bool, byte[]> onComplete)
        {
            byte[] bytes;
            bool success = Get(instanceType, out bytes);

            SysAction.RunAction(onComplete, success, bytes);
        }
        public void GetAsync(InstanceDataType type, string code, [NotNull] Action<bool, string, byte[]> onComplete)
        {
            byte[] bytes;
            string desc;
            bool success = Get(type, code, out desc, out bytes);

            SysAction.RunAction(onComplete, success, desc, bytes);
        }
        public void GetListAsync(InstanceDataType type, [CanBeNull] ObservableCollection<string> codes, Action<ObservableCollection<byte[]>> onComplete)
        {
            List<byte[]> lstBlobs = GetList(type, codes);

            // Wraps the list for the callback. A failed query reaches the callback as an empty
            // collection, since GetList does not return null.
            SysAction.RunAction(onComplete, lstBlobs == null ? null : new ObservableCollection<byte[]>(lstBlobs));
        }
        public void GetSelectionItemsAsync(InstanceDataType type, [NotNull] Action<ObservableCollection<InstanceDataSelectionItem>> onComplete)
        {
            GetSelectionItemsAsync(type, false, onComplete);
        }
        public void GetSelectionItemsAsync(List<InstanceDataType> types, [NotNull] Action<ObservableCollection<InstanceDataSelectionItem>> onComplete)
        {
            GetSelectionItemsAsync(types, false, onComplete);
        }
        public void GetSelectionItemsAsync(InstanceDataType type, bool includeDocs, [NotNull] Action<ObservableCollection<InstanceDataSelectionItem>> onComplete)
        {
            List<InstanceDataSelectionItem> items = GetSelectionItems(type, includeDocs);

            // A null list from GetSelectionItems (query or decode failure) reaches the callback as
            // null, while no matches arrive as an empty collection.
            SysAction.RunAction(onComplete, items == null ? null : new ObservableCollection<InstanceDataSelectionItem>(items));
        }
        public void GetSelectionItemsAsync(List<InstanceDataType> types, bool includeDocs, [NotNull] Action<ObservableCollection<InstanceDataSelectionItem>> onComplete)
        {
            List<InstanceDataSelectionItem> items = GetSelectionItems(types, includeDocs);

            SysAction.RunAction(onComplete, items == null ? null : new ObservableCollection<InstanceDataSelectionItem>(items));
        }

        public void AddAsync(InstanceDataType type, string code, string desc, byte[] bytes, [CanBeNull]Action<bool> onComplete)
        {
            bool success = Add(type, code, desc, bytes);

            SysAction.RunAction(onComplete, success);
        }

        public void UpdateAsync(InstanceDataType type, string code, string desc, byte[] bytes, [CanBeNull]Action<bool> onComplete)
        {
            bool success = Update(type, code, desc, bytes);

            SysAction.RunAction(onComplete, success);
        }

        public void UpdateAllAsync(InstanceDataType type, [NotNull] IList<InstanceDataSelectionItem> updateItems, [CanBeNull]Action<bool> onComplete)
        {
            // Every item is attempted even after a failure. The callback gets true only when no
            // update failed, so an empty list also reports true.
            int errors = 0;
            foreach (InstanceDataSelectionItem i in updateItems)
            {
                if (!UpdateCompressedDoc(type, i.Code, i.Desc, i.DocBytes)) errors++;
            }

            SysAction.RunAction(onComplete, errors == 0);
        }
		public void AddIfNotCodeExistsAsync(InstanceDataType type, string code, string desc, byte[] bytes, [CanBeNull]Action<bool, bool> onComplete)
		{
			// The existence check and the insert are two separate calls. The callback receives
			// both flags, and when the code already exists the success flag stays false.
			bool exists = Exists(type, code);
			bool success = false;
			if (!exists) success = Add(type, code, desc, bytes);

			SysAction.RunAction(onComplete, exists, success );
		}
        public void DeleteListAsync(InstanceDataType type, IList<string> codes, [CanBeNull] Action<bool> onComplete)
        {
            bool success = DeleteList(type, codes);

            SysAction.RunAction(onComplete, success);
        }
        public void DeleteAsync(InstanceDataType type, string code, [CanBeNull] Action<bool> onComplete)
        {
            bool success = Delete(type, code);

            SysAction.RunAction(onComplete, success);
        }
        public void ExistsAsync(InstanceDataType type, string code, [CanBeNull] Action<bool> onComplete)
        {
            bool bExists = Exists(type, code);

            SysAction.RunAction(onComplete, bExists);
        }
        public void AddOrUpdateAsync(bool? exists, InstanceDataType type, string code, string desc, byte[] bytes, Action<bool> onComplete)
        {
            // A null flag triggers a lookup first. A known flag skips it and chooses Update for
            // true and Add for false without checking the table.
            if (!exists.HasValue) exists = Exists(type, code);
            bool bSuccess = exists.Value ? Update(type, code, desc, bytes) : Add(type, code, desc, bytes);

            SysAction.RunAction(onComplete, bSuccess);
        }
        public void LockAsync(InstanceDataType type, LockTypeEnum lockType, [CanBeNull] string owner, [NotNull] Action<bool, ObservableCollection<string>> onComplete)
        {
            string[] lockedBy;
            bool locked = Lock(type, lockType, owner, out lockedBy);

            // Passes the holders reported by the lock manager. When _tables is null, Lock leaves
            // them as an empty array, so the callback gets an empty collection.
            SysAction.RunAction(onComplete, locked, lockedBy == null ? null : new ObservableCollection<string>(lockedBy));
        }

        public void IsLockedAsync(InstanceDataType type, LockTypeEnum minLockType,[NotNull] Action<bool> onComplete)
        {
            bool isLocked = IsLocked(type, minLockType);

            SysAction.RunAction(onComplete, isLocked);
        }

        public void UnlockAsync(InstanceDataType type, [NotNull] Action<bool> onComplete)
        {
            bool unLocked = Unlock(type);

            SysAction.RunAction(onComplete, unLocked);
        }
        // ---------------------------------------------------------
		// Update Layout
		// ---------------------------------------------------------
		public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
		{
		    // Only versions 11, 19 and 22 do work, and only when updateData is true; updateLayout
		    // is not used here. For example, version 19 with updateData false, or version 5,
		    // returns true with a null reason.
		    switch (layoutVersion)
		    {
                case 11:
                    // move InstanceDataTypes to GlobalData
                    if (updateData)
                    {
                        if (!MoveTypesToGlobal(out reason)) return false;
                    }
                    break;
             case 19:
                    // move base instance to PriceDoc
                    if (updateData)
                    {
                        if (!MoveBaseInstance(out reason)) return false;
                    }
                    break;
                case 22:
                    // instance type + build product from base instance doc to instance data
                    if (updateData)
                    {
                        if (!MoveInstanceTypeAndBuildProduct(out reason)) return false;
                    }
                    break;
		    }
		    reason = null;
            return true;
		}

        /// <summary>
        /// Moves every row of one type, across all instances, into the global data table. The row's
        /// instance is remapped to its home server through baseInstances, a cache kept across calls
        /// so each instance is looked up once. Rows that collapse onto the same home server, type
        /// and code are reduced to one, copied with update-or-insert, and then all source rows of
        /// the type are deleted.
        /// </summary>
        private bool MoveTypeToGlobal(GlobalDataType type, [NotNull] Dictionary<int, int> baseInstances, out string reason)
        {
            int[] columns = { 0, 1, 2, 3, 4 };
			string strType = GlobalDataTypes.EnumToString(type);
            // The condition is on the type column alone, with no instance condition, so every
            // instance's rows are read.
            WhereConditions where = new WhereConditions(new WhereCondition(1, strType));
            DataRowCollection rows;
			if (!GetDataRows(columns, where, null, out rows))
            {
                reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Database), strType ?? "<null>");
                return false;
            }
			// An absent type is a success and needs no CoreTables, which is why CoreTables is only
			// checked after this point.
			if (rows == null || rows.Count == 0)
			{
				reason = null;
				return true;
			}
            if (CoreTables == null)
            {
                reason = "CoreTables is null";
                return false;
            }

            Dictionary<string, InstanceDataRowWithLastModified> dictRows = new Dictionary<string, InstanceDataRowWithLastModified>();
            foreach (DataRow row in rows)
            {
                if (row == null) continue;
                int biParent = GetColumnAsInteger(0, row);
                int instanceHomeServer;
                // Only the home server is kept from the instance info; build product and instance
                // type are discarded.
                if (!baseInstances.TryGetValue(biParent, out instanceHomeServer))
                {
                    BuildProductEnum buildProduct;
                    InstanceType instanceType;
                    CoreTables.GetInstanceInfo(biParent, this, out instanceHomeServer, out buildProduct, out instanceType);
                    baseInstances.Add(biParent, instanceHomeServer);
                }

                // For example, home server 7, type "T" and code "a|b" give "7|T|a|b". The split
                // below limits itself to three parts, so a pipe inside the code survives.
                string strKey = instanceHomeServer + "|" + GetColumnAsString(1, row) + "|" + GetColumnAsString(2, row);    // use instance.home.server + type + code
                XWDateTime lastModified;
                // The returned flag says whether the document's own timestamp can be used to pick
                // among duplicates.
                bool bUseDocLmdt = GetLastModified(row, out lastModified);

                InstanceDataRowWithLastModified existingValues;
                if (dictRows.TryGetValue(strKey, out existingValues))
                {
                    // delete row if duplicate (since instance ids are remapped there can be possible duplicates)
                    // keep the one with the latest modified date time
                    if (bUseDocLmdt)
                    {
                        // Replaces the kept row only when the new timestamp is later, or when the
                        // kept one has none. If document timestamps are unusable, the first row
                        // seen wins.
                        if (lastModified != null && (existingValues.LastModified == null || lastModified > existingValues.LastModified))
                        {
                            dictRows[strKey].LastModified = lastModified;
                            dictRows[strKey].Row = row;
                        }
                    }
                }
                else dictRows.Add(strKey, new InstanceDataRowWithLastModified {Row = row, LastModified = lastModified});
            }

            GlobalData table = CoreTables.GlobalDataTable;
            foreach (KeyValuePair<string, InstanceDataRowWithLastModified> row in dictRows)
            {
                DataRow dataRow = row.Value.Row;
                if (dataRow == null) continue;
                string strKey = row.Key;
                if (strKey == null) continue;
                string[] parts = strKey.Split(new[] { '|' }, 3);
                int instance;
                // The key's first part is the remapped instance; a key that does not parse is
                // skipped.
                if (!int.TryParse(parts[0], out instance)) continue;
                string rowType = parts[1];
                string strCode = parts[2];
                // These indices are GlobalData's columns: 4 instance, 0 type, 1 code, 2
                // description, 3 data. They do not match this table's positions, so the source
                // values are read here by this table's own indices.
                ColumnValue[] columnValues = { new ColumnValue(4, instance), new ColumnValue(0, rowType), new ColumnValue(1, strCode), new ColumnValue(2, GetColumnAsString(3, dataRow)), new ColumnValue(3, GetColumnAsBlob(4, dataRow)) };

                WhereConditions whereCondition = new WhereConditions(new WhereCondition(4, instance));
                whereCondition.And(new WhereCondition(0, rowType));
                whereCondition.And(new WhereCondition(1, strCode));
                // An existing global row is updated in place, and otherwise a new row is inserted.
                // An update that changes no row stops the whole move.
                if (table.Count(whereCondition, 1) > 0)
                {
                    if (table.Update(columnValues, whereCondition) < 1)
                    {
                        reason = RS.COULD_NOT_MODIFY_TYPE_CODE(table.GetName(NameStyleEnum.Database), strKey);
                        return false;
                    }
                    continue;
                }

                // add row to type table
                if (!table.Insert(columnValues))
                {
                    reason = RS.COULD_NOT_ADD_TYPE_CODE(table.GetName(NameStyleEnum.Database), strKey);
                    return false;
                }
            }

			// Removes every source row of the type, including duplicates that were not copied. The
			// delete result is not checked.
			Delete(where);

			reason = null;
			return true;
        }

        private bool MoveTypesToGlobal(out string reason)
        {
            // One cache is shared across all listed types, so each instance's home server is
            // fetched once for the whole migration.
            Dictionary<int, int> baseInstances = new Dictionary<int, int>();

            // move InstanceDataTypes to GlobalData
            GlobalDataType[] types = { GlobalDataType.ProposalID, GlobalDataType.BuildLibrarySettings, GlobalDataType.Area, GlobalDataType.BaseSettingsCodes,
                                     GlobalDataType.BuildLibraries, GlobalDataType.CalculationMethods, GlobalDataType.FinanceCodes,
                                     GlobalDataType.FinanceOptions, GlobalDataType.FinanceSettings, GlobalDataType.Package,
                                     GlobalDataType.SalesCodes, GlobalDataType.Shortcuts };

            List<string> reasons = new List<string>();
            int errors = 0;
            // A failing type does not stop the others. Every failure reason is collected and
            // joined with CRLF, and the result is false if any type failed.
            foreach (GlobalDataType type in types)
            {
                string str;
                if (!MoveTypeToGlobal(type, baseInstances, out str))
                {
                    reasons.Add(str);
                    errors++;
                }
            }

            reason = string.Join("\r\n", reasons.ToArray());
            return errors == 0;
        }

        /// <summary>
        /// Reads the raw blob by its database column name and reads this row's type string as a
        /// GlobalDataType. GlobalData decides from these whether a last-modified time can be read.
        /// </summary>
        private bool GetLastModified([NotNull] DataRow row, [CanBeNull] out XWDateTime lastModified)
        {
            byte[] data = IDbUtils.ColumnAsBlob(row, GetColumnName(4, NameStyleEnum.Database));
            GlobalDataType type = GlobalDataTypes.StringToEnum(GetColumnAsString(1, row, false));
            return GlobalData.GetLastModified(type, data, out lastModified);
        }

        /// <summary>
        /// Holds the row currently chosen for a composite key together with its timestamp, so a
        /// later duplicate can replace both.
        /// </summary>
        private class InstanceDataRowWithLastModified
        {
            public DataRow Row;
            public XWDateTime LastModified;            
        }

        /// <summary>
        /// For every PriceDoc row in any instance, loads the settings document and writes its old
        /// base instance as the description of a BaseInstance record with an empty code and no
        /// document. Instance is switched to the row's instance for each write, so AddOrUpdate
        /// stores the record under that instance.
        /// </summary>
        private bool MoveBaseInstance([CanBeNull] out string reason)
        {
            WhereConditions where = new WhereConditions(new WhereCondition(1, InstanceDataType.PriceDoc));
            DataRowCollection rows;
            if (!GetDataRows(new[] { 0, 4 }, where, null, out rows))
            {
                reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Database), InstanceDataType.PriceDoc);
                return false;
            }

            // Saved so the finally block can restore the object's own instance even on an early
            // return. Without this, later calls would act on the last migrated instance.
            int instanceSave = Instance;
            try
            {
                foreach (DataRow row in rows)
                {
                    if (row == null) continue;
                    byte[] data = GetColumnAsBlob(4, row);
                    if (data != null)
                    {
                        InstanceSettingsDoc doc = new InstanceSettingsDoc();
                        // A document that fails to load stops the migration. Records already
                        // written for earlier rows stay in place.
                        if (!doc.Load(data, true))
                        {
                            reason = doc.LastErrorMsg;
                            return false;
                        }
                        Instance = GetColumnAsInteger(0, row);
                        if (
                            !AddOrUpdate(null, InstanceDataType.BaseInstance, string.Empty,
                                         doc.OldBaseInstance.ToString(), null))
                        {
                            reason = RS.COULD_NOT_ADD_TYPE_CODE(GetName(NameStyleEnum.Database),
                                                                InstanceDataType.PriceDoc + "|" + Instance);
                            return false;
                        }
                    }
                }
            }
            finally
            {
                Instance = instanceSave;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Uses the same pattern as MoveBaseInstance, but writes two records per PriceDoc row:
        /// InstanceType and BuildProduct. Each stores the old enum's integer value as text in the
        /// description, so a value of 3 is stored as "3".
        /// </summary>
        private bool MoveInstanceTypeAndBuildProduct([CanBeNull] out string reason)
        {
            WhereConditions where = new WhereConditions(new WhereCondition(1, InstanceDataType.PriceDoc));
            DataRowCollection rows;
            if (!GetDataRows(new[] { 0, 4 }, where, null, out rows))
            {
                reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Database), InstanceDataType.PriceDoc);
                return false;
            }

            // The instance is switched per row, as in MoveBaseInstance, and restored in finally on
            // every exit path.
            int instanceSave = Instance;
            try
            {
                foreach (DataRow row in rows)
                {
                    if (row == null) continue;
                    byte[] data = GetColumnAsBlob(4, row);
                    if (data != null)
                    {
                        InstanceSettingsDoc doc = new InstanceSettingsDoc();
                        if (!doc.Load(data, true))
                        {
                            reason = doc.LastErrorMsg;
                            return false;
                        }
                        Instance = GetColumnAsInteger(0, row);
                        if (
                            !AddOrUpdate(null, InstanceDataType.InstanceType, string.Empty,
                                         ((int)doc.OldInstanceType).ToString(), null))
                        {
                            reason = RS.COULD_NOT_ADD_TYPE_CODE(GetName(NameStyleEnum.Database),
                                                                InstanceDataType.PriceDoc + "|" + Instance);
                            return false;
                        }

                        // Runs only after the InstanceType write succeeds. A failure here leaves
                        // that row's InstanceType record written but no BuildProduct record.
                        if (
                            !AddOrUpdate(null, InstanceDataType.BuildProduct, string.Empty,
                                         ((int)doc.OldBuildProduct).ToString(), null))
                        {
                            reason = RS.COULD_NOT_ADD_TYPE_CODE(GetName(NameStyleEnum.Database),
                                                                InstanceDataType.PriceDoc + "|" + Instance);
                            return false;
                        }
                    }
                }
            }
            finally
            {
                Instance = instanceSave;
            }
            reason = null;
            return true;
        }
    }
}
