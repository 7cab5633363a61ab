/*
 * Stores two kinds of row in the one "pcas" table, both scoped to the current instance and
 * profile. Link rows have link true and are addressed by country, state and type. Doc rows have
 * link false, country 0 and an empty state, and are addressed by type and code. Each row holds a
 * code and a compressed document. Public methods build a where-clause with one of the two
 * GetWhereConditions overloads, call the base table's Count, Insert, Delete, Update or row
 * readers, and map rows back through FillItemFromRow and FillRecordFromRow. Every bool-returning
 * write gives false while IsFilterSet is false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Core.Db.Tables;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class PCA: Xm8ProfileTable, IPCA
    {
        /// <summary>
        /// Positions in the column array built by GetLayout. Where-conditions, column values and
        /// row readers all address columns by these numbers, so they must follow that array's
        /// order.
        /// </summary>
        private const int colInstance = 0;
        private const int colProfile = 1;
        private const int colCode = 2;
        private const int colState = 3;
        private const int colCountry = 4;
        private const int colDoc = 5;
        private const int colLink = 6;
        private const int colType = 7;

        internal const int dbLengthCode = 25; // v20.0 checked for the longest code in pca.xml. Was 24

        internal const int dbLengthState = 2;
        internal const int dbLengthCountry = 3;
        internal const int dbLengthType = 32; // v20.0 checked for longest type in pca.xml. Was 24

        /// <summary>
        /// Cached layout, built on the first GetLayout call and returned unchanged afterwards to
        /// every constructor that asks for it.
        /// </summary>
        private static TableLayout _layout;
        [NotNull]internal static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                // The array order must match the col constants above. The doc column holds the
                // bytes produced by CompressDoc.
                var columns = new[]
                                  {
                                      /* 00 */new Column("instance", Column.DataTypeEnum.Long, false),
                                      /* 01 */new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile,0, true, true,null,StringCaseEnum.Unknown),
                                      /* 02 */new Column("code", Column.DataTypeEnum.String, false, dbLengthCode),
                                      /* 03 */new Column("state", Column.DataTypeEnum.String, false, dbLengthState,0, true),
                                      /* 04 */new Column("country", Column.DataTypeEnum.Long, false, dbLengthCountry),
                                      /* 05 */Column.XactDocColumn("doc", true, 32768),
                                      /* 06 */new Column("link", Column.DataTypeEnum.Boolean, false, -1),
                                      /* 07 */new Column("type", Column.DataTypeEnum.String, false, dbLengthType),
                                  };
                // A single unique primary key covers instance, profile, link, country, state, type
                // and code. Doc rows always store link false, country 0 and an empty state, so
                // among them uniqueness comes down to type and code. Link rows are unique per
                // country, state, type and code.
                var indices = new[]
                                  {
                                      new Index("i0",
                                                new[]
                                                    {columns[colInstance], columns[colProfile], columns[colLink], columns[colCountry], columns[colState], columns[colType], columns[colCode]},
                                                isUnique:true, isPrimary:true)
                                  };
                _layout = new TableLayout("pcas", columns, indices);
            }
            return _layout;
        }

        public PCA(Database database, string tableOwner, Xm8Tables xm8Tables) : base(GetLayout(),database, tableOwner, xm8Tables) { }

        public PCA(PCA table) : base(table) { }

        /// <summary>
        /// Copies through the copy constructor, which hands the source table to the base.
        /// </summary>
        public override ITable ConstructCopy()
        {
            return new PCA(this);
        }

        /// <summary>
        /// These tell the base class which columns hold the instance and profile values.
        /// </summary>
        public override int InstanceColumn { get { return colInstance; } }
        public override int ProfileColumn { get { return colProfile; } }

        #region Helper Routines
        /// <summary>
        /// A null state or type, or CountryType.UNKNOWN, leaves that column unfiltered, so the match
        /// can widen to many links.
        /// </summary>
        private WhereConditions GetWhereConditions(CountryType country, string state, string type)
        {
            // Starts from the base filter for the current FilterLevel and then restricts to link
            // rows, so doc rows never match here. Example: (UNKNOWN, "AB", null) matches every
            // link row with state AB, of any country and any type.
            var conditions = GetFilterConditions(FilterLevel);
            conditions.And(new WhereCondition(colLink, true));
            if (country != CountryType.UNKNOWN) conditions.And(new WhereCondition(colCountry, (int)country));
            if (state != null) conditions.And(new WhereCondition(colState, state));
            if (type != null) conditions.And(new WhereCondition(colType, type));
            return conditions;
        }
        #endregion 

        #region IDocTable
        /// <summary>
        /// Returns the total number of links with the given parameters.
        /// </summary>
        public int Count(CountryType country, string state, string type, int atMost)
        {
            // Any exception from building or running the query comes back as -1, so a negative
            // value means failure, not zero matches. Unlike the doc-row Count, this overload makes
            // no IsFilterSet check.
            try
            {
                return Count(GetWhereConditions(country, state, type), atMost);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Adds the given link parameters to the links table. Returns false if the link already exists, in which case, use Update
        /// </summary>
        public bool Add(PCALinkRecord record)
        {
            if (!IsFilterSet()) return false;
            byte[] doc;
            // The document is compressed into the doc column's format first. A compression failure
            // returns false before any insert.
            if (!CompressDoc(record.Doc, colDoc, out doc)) return false;
            // Link rows store link true and the record's own country (as an int), state, type and
            // code. A null profile is stored as an empty string.
            var values = new[]
                          {
                              new ColumnValue(colInstance,Instance), new ColumnValue(colProfile,_profile ?? ""), new ColumnValue(colLink,true), 
                              new ColumnValue(colCountry, (int)record.Country), new ColumnValue(colState, record.State), new ColumnValue(colType, record.Type),
                              new ColumnValue(colCode, record.Code), new ColumnValue(colDoc, doc)
                          };
            return Insert(values);
        }

        public bool Delete(CountryType country, string state, string type)
        {
            if (!IsFilterSet()) return false;
            try
            {
                // Any non-negative result counts as success, so a delete that matches nothing
                // still returns true. An UNKNOWN country, or a null state or type, widens the
                // delete to every matching link row.
                return Delete(GetWhereConditions(country, state, type)) >= 0;
            }
            catch
            {
                return false;
            }
        }

        public bool Update(CountryType country, string state, string type, PCALinkRecord record)
        {
            if (!IsFilterSet()) return false;
            // Update is a delete followed by an Add of the record, so the new row takes the
            // record's own country, state, type and code, not the arguments. Because Delete
            // succeeds on zero matches, Update also inserts when no row existed. It returns false
            // when the delete throws or Add refuses.
            var deleteSuccess = Delete(country, state, type);
            if (!deleteSuccess) return false;
            return Add(record);
        }

        public void UpdateOrAddAsync([NotNull]List<PCALinkRecord> lstRecords, [CanBeNull]Action onComplete)
        {
            bool success;
            // Each record is replaced by its own key through Update. Add is tried once more only
            // when Update returned false, which happens when the filter is unset, the delete threw
            // or Add failed. The fallback Add's result is ignored. onComplete runs once after the
            // loop, also for an empty list.
            foreach (var record in lstRecords)
            {
                success = Update(record.Country, record.State, record.Type, record);
                if (!success) Add(record);
            }
            if (onComplete != null) onComplete();
        }

        public bool Get(CountryType country, string state, string type, out PCALinkRecord record)
        {
            // Only the first matching row is used, so with UNKNOWN or null arguments the chosen
            // link depends on the row order the database returns. The record is null and the
            // result false when the query fails, finds nothing, or the document cannot be
            // decompressed.
            var columns = new[] { colCountry, colState, colType, colCode, colDoc };
            DataRowCollection rows;
            if (!GetDataRows(columns, GetWhereConditions(country, state, type), null, out rows) || rows.Count == 0)
            {
                record = null; return false;
            }
            record = new PCALinkRecord();
            if (!FillRecordFromRow(record, rows[0])) { record = null; return false; }
            return true;
        }
        /// <summary>
        /// Returns null when the query fails and an empty list when it succeeds with no rows. The
        /// doc column is not read, so items carry only country, state, type and code.
        /// </summary>
        [CanBeNull]private List<PCASelectionItem> GetSelectionItemsWhere(WhereConditions where, OrderBy[] orderBy)
        {
            var columns = new[]{ colCountry, colState, colType, colCode };
            DataRowCollection rows;
            if (!GetDataRows(columns, where, orderBy, out rows)) return null;
            var items = new List<PCASelectionItem>();
            foreach (DataRow row in rows)
            {
                var item = new PCASelectionItem();
                FillItemFromRow(item, row);
                items.Add(item);
            }
            return items;
        }
        public List<PCASelectionItem> GetSelectionItems(CountryType country, string state, string type)
        {
            // Sorted on country, then state, then type.
            var orderBy = new [] { new OrderBy(colCountry, false), new OrderBy(colState, false), new OrderBy(colType, false) };
            return GetSelectionItemsWhere(GetWhereConditions(country, state, type), orderBy);
        }
        #endregion 

        #region Other Tables

        /// <summary>
        /// Scopes doc-row operations. With allLinks false only link-false rows match. With allLinks
        /// true, doc rows and link rows with that type and code both match. A null type or code
        /// leaves that column unfiltered.
        /// </summary>
        private WhereConditions GetWhereConditions(string type, string code, bool allLinks)
        {
            var conditions = GetFilterConditions(FilterLevel);
            if (!allLinks) conditions.And(new WhereCondition(colLink, false));
            if (type != null) conditions.And(new WhereCondition(colType, type));
            if (code != null) conditions.And(new WhereCondition(colCode, code));
            return conditions;
        }

        public int Count(string type, string code, int atMost)
        {
            // Counts doc rows only. Returns -1 when the filter is unset or the query throws.
            if (!IsFilterSet()) return -1;
            try { return Count(GetWhereConditions(type, code, false), atMost); }
            catch { return -1; }
        }

        public Dictionary<string, int> GetCodeCountsByType(string policyType)
        {
            // Reads the code column plus a count aggregate over code for the doc rows of
            // policyType, taking the code from position 0 and the count from position 1. Example:
            // result rows ("A", 3) and ("B", 1) give {A: 3, B: 1}. A null policyType drops the
            // type filter. A failed query returns null, no rows return an empty dictionary, and a
            // repeated code keeps its last count.
            var colummns = new[] { colCode };
            var aggregateColumn = new AggregateColumn(colCode, AggregateFunctionEnum.Count);
            DataRowCollection rows;
            if (!GetAggregateDataRows(colummns, aggregateColumn, GetWhereConditions(policyType, null, false), null, out rows) || rows == null) return null;
            var dictionary = new Dictionary<string, int>();
            foreach (DataRow row in rows)
            {
                if (row != null)
                {
                    var code = IDbUtils.ObjectToString(row[0], false);
                    var count = IDbUtils.ObjectToInteger(row[1]);
                    dictionary[code] = count;
                }
            }
            return dictionary; // v10.0 changed from null
        }

        public bool Add(PCADocRecord record)
        {
            if (!IsFilterSet()) return false;
            byte[] doc;
            if (!CompressDoc(record.Doc, colDoc, out doc)) return false;
            // Doc rows fix link false, country 0 and an empty state, so within the primary key
            // they differ only by type and code.
            var values = new[]
                          {
                              new ColumnValue(colInstance,Instance), new ColumnValue(colProfile,_profile ?? ""), new ColumnValue(colLink,false), 
                              new ColumnValue(colCountry, 0), new ColumnValue(colState, string.Empty), new ColumnValue(colType, record.Type),
                              new ColumnValue(colCode, record.Code), new ColumnValue(colDoc, doc)
                          };
            return Insert(values);
        }

        public bool Delete(string type, string code, bool includeLinks)
        {
            if (!IsFilterSet()) return false;
            try
            {
                // With includeLinks true, link rows with this type and code are removed as well.
                // Zero matches still return true.
                return Delete(GetWhereConditions(type, code, includeLinks)) >= 0;
            }
            catch
            {
                return false;
            }
        }

        public bool Update(string type, string code, PCADocRecord record)
        {
            if (!IsFilterSet()) return false;
            byte[] doc;
            if (!CompressDoc(record.Doc, colDoc, out doc)) return false;
            // Writes every stored column except instance and profile, so the matched doc row can
            // move to the record's type and code.
            var values = new[]
                          {
                              new ColumnValue(colLink,false), new ColumnValue(colCountry, 0),new ColumnValue(colState, string.Empty), new ColumnValue(colType, record.Type),
                              new ColumnValue(colCode, record.Code), new ColumnValue(colDoc, doc)
                          };
            // Success needs exactly one updated row. Zero matches, or several (possible when type
            // or code is null), return false.
            return Update(values, GetWhereConditions(type, code, false)) == 1;
        }

        public bool UpdateType(string type, string newType)
        {
            if (!IsFilterSet()) return false;
            // Renames the type on doc rows and link rows alike. A null type leaves the type
            // unfiltered, so every row in the current filter gets newType. Returns true when at
            // least one row changed.
            var values = new[] { new ColumnValue(colType, newType) };
            return Update(values, GetWhereConditions(type, null, true)) > 0;
        }

        public bool UpdateCode(string type, string code, string newCode)
        {
            if (!IsFilterSet()) return false;
            // Matches doc and link rows with this type and code and writes newCode. The type
            // written is the same value that was matched on.
            var values = new[] { new ColumnValue(colType, type), new ColumnValue(colCode, newCode) };
            return Update(values, GetWhereConditions(type, code, true)) > 0;
        }

        public bool Get(string type, string code, out PCADocRecord record)
        {
            // The record is built as soon as a row is found, but the return value is the
            // decompression result. A false return can therefore leave a non-null record without a
            // Doc. When saveNull is set, Doc stays unset even though the call may still return
            // true.
            record = null;
            bool decompressSuccess = false;
            if (!IsFilterSet()) return false;
            var columns = new[] { colType, colCode, colDoc };
            DataRowCollection rows;
            if (GetDataRows(columns, GetWhereConditions(type, code, false), null, out rows) && rows.Count > 0)
            {
                var row = rows[0];
                record = new PCADocRecord { Type = GetColumnAsString(colType, row), Code = GetColumnAsString(colCode, row) };
                bool saveNull;
                XactDoc doc = new XactDoc();
                decompressSuccess = GetDecompressedDocFromRow(colDoc, row, doc, out saveNull);
                if (saveNull) { doc = null;}
                if (doc != null)
                {
                    // The caller receives the document as a MultLangTextDoc that takes its content
                    // from the decompressed XactDoc.
                    record.Doc = new MultLangTextDoc(); // v12.0.1 changed from PCASectionDoc
                    record.Doc.CloneReferenceFrom(doc);
                }
            }
            return decompressSuccess;
        }

        /// <summary>
        /// Fills the key fields first and returns false only when decompression fails. A set save
        /// flag leaves rec.Doc unset but still returns true, and the document is exposed as a
        /// PCADoc.
        /// </summary>
        private bool FillRecordFromRow(PCALinkRecord rec, DataRow row)
        {
            FillItemFromRow(rec, row);
            bool save;
            var doc = new XactDoc();
            if (!GetDecompressedDocFromRow(colDoc, row, doc, out save)) return false;
            if (save) doc = null;
            if (doc != null)
            {
                rec.Doc = new PCADoc();
                rec.Doc.CloneReferenceFrom(doc);
            }
            return true;
        }

        private void FillItemFromRow(PCASelectionItem item, DataRow row)
        {
            // The integer country column is cast straight to CountryType, so doc rows read back as
            // country 0.
            item.Country = (CountryType)GetColumnAsInteger(colCountry, row);
            item.State = GetColumnAsString(colState, row);
            item.Type = GetColumnAsString(colType, row);
            item.Code = GetColumnAsString(colCode, row);
        }

        public List<PCASelectionItem> GetSelectionItems(string type)
        {
            // Doc rows only, sorted on type.
            var orderBy = new [] { new OrderBy(colType, false) };
            return GetSelectionItemsWhere(GetWhereConditions(type, null, false), orderBy) ;
        }

        public void GetAsync(CountryType country, string state, string type, Action<PCALinkRecord> onComplete)
        {
            PCALinkRecord record;
            // Passes null to the callback when Get fails.
            SysAction.RunAction(onComplete, Get(country, state, type, out record) ? record : null);
        }

        public void GetAsync(string type, string code, [CanBeNull] Action<PCADocRecord> onComplete)
        {
            // A null callback skips the query entirely.
            if (onComplete != null)
            {
                PCADocRecord record;
                onComplete(Get(type, code, out record) ? record : null);
            }
        }

        public void GetSelectionItemsAsync(CountryType country, string state, string type, [NotNull] Action<ObservableCollection<PCASelectionItem>> onComplete)
        {
            // The callback receives null when the query failed, and otherwise a collection that
            // may be empty.
            var items = GetSelectionItems(country, state, type);
            onComplete(items == null ? null : new ObservableCollection<PCASelectionItem>(items));
        }

        public void GetSelectionItemsAsync(string type, [NotNull]Action<ObservableCollection<PCASelectionItem>> onComplete)
        {
            var items = GetSelectionItems(type);
            onComplete(items == null ? null : new ObservableCollection<PCASelectionItem>(items));
        }

        /// <summary>
        /// Returns the total number of links with the given parameters. 
        /// </summary>
        public void GetCountAsync(CountryType country, string state, string type, int atMost, Action<int> onComplete)
        {
            SysAction.RunAction(onComplete, Count(country, state, type, atMost));
        }
        /// <summary>
        /// Returns the total number of links with the given parameters. 
        /// </summary>
        public void GetCountAsync(string state, string type, int atMost, Action<int> onComplete)
        {
            SysAction.RunAction(onComplete, Count(state, type, atMost));
        }

        public void DeleteAsync(string type, string code, bool allLinks, Action<bool> onComplete)
        {
            // allLinks true also deletes link rows that share this type and code.
            SysAction.RunAction(onComplete, Delete(type, code, allLinks));
        }

        public void DeleteWithCountryAsync(CountryType country, string state, string type, Action<bool> onComplete)
        {
            SysAction.RunAction(onComplete, Delete(country, state, type));
        }

        #endregion

    }
}
