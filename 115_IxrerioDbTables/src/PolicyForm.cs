/*
 * Keeps policy form codes and editions, each with a description, in the "policy_forms" table,
 * scoped to the current instance and profile. Queries start from the base GetFilterConditions and
 * narrow by code and edition through GetWhereConditions. Rows map back to selection items through
 * RowToItem. Exists, AddIfNotExist and Delete return false while IsFilterSet is false. The Async
 * methods pass the synchronous result straight to onComplete.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class PolicyForm: Xm8ProfileTable, IPolicyForm
    {
        /// <summary>
        /// Positions in the column array built by GetLayout. Every column value and row read uses
        /// them, so they must follow that array's order.
        /// </summary>
        private const int colInstance = 0;
        private const int colCode = 1;
        private const int colEdition = 2;
        private const int colProfile = 3;
        private const int colDescription = 4;

        internal const int dbLengthCode = 16; // v18.2 max streamlined code: xing18-....-16-..-..
        internal const int dbLengthEdition = 7; // v20.0 checked for the longest edition in policy_forms.xml
        internal const int dbLengthDescription = 64; // v20.0 checked for the longest description in policy_forms.xml

        private static TableLayout _layout;
        [NotNull]internal static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                // The array order must match the col constants above.
                var columns = new[]
                                  {
                                      /* 00 */new Column("instance", Column.DataTypeEnum.Long, false),
                                      /* 01 */new Column("code", Column.DataTypeEnum.String, false, dbLengthCode),
                                      /* 02 */new Column("edition", Column.DataTypeEnum.String, false, dbLengthEdition),
                                      /* 03 */new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile,0, true,true,string.Empty,StringCaseEnum.Unknown),
                                      /* 04 */new Column("description", Column.DataTypeEnum.String, true, dbLengthDescription, 0),
                                  };
                // The primary key covers instance, profile, code and edition, so a code may appear
                // with many editions but each pair only once per instance and profile.
                var indices = new[]
                                  {
                                      new Index("i0",new[]{columns[colInstance],columns[colProfile],columns[colCode],columns[colEdition]}, isUnique:true, isPrimary:true)
                                  };
                _layout = new TableLayout("policy_forms", columns, indices);
            }
            return _layout;
        }

        public PolicyForm(Database database, string tableOwner, Xm8Tables xm8Tables) : base(GetLayout(),database, tableOwner, xm8Tables) { }

        public PolicyForm(PolicyForm table) : base(table) { }

        public override ITable ConstructCopy()
        {
            return new PolicyForm(this);
        }

        public override int InstanceColumn { get { return colInstance; } }
        public override int ProfileColumn { get { return colProfile; } }

        private WhereConditions GetWhereConditions(string code, string edition)
        {
            // A null code or edition leaves that column unfiltered. For example, Exists(code,
            // null) asks whether any edition of the code is stored.
            var conditions = GetFilterConditions();
            if (code != null) conditions.And(new WhereCondition(colCode, code));
            if (edition != null) conditions.And(new WhereCondition(colEdition, edition));
            return conditions;
        }

        public bool Exists(string code, string edition)
        {
            if (!IsFilterSet()) return false;
            // Counting stops at one match, which is enough to answer yes. An exception reads as
            // false.
            try { return Count(GetWhereConditions(code, edition), 1) > 0; }
            catch { return false; }
        }

        public bool AddIfNotExist(string code, string edition, string description)
        {
            if (!IsFilterSet()) return false;
            var values = new[]
                          {
                              new ColumnValue(colInstance,Instance), new ColumnValue(colProfile,_profile ?? string.Empty),
                              new ColumnValue(colCode,code), new ColumnValue(colEdition,edition),
                              new ColumnValue(colDescription,description)                              
                          };
            // Insert reports through record_exists whether the row was already there. The key
            // value is not used afterwards.
            string key = "";
            bool record_exists = false;
            bool success = Insert(values, ref record_exists, ref key);
            // When Insert fails, the result is record_exists, so an existing row counts as success
            // and its stored description is left as it was.
            if (!success) return record_exists;
            return true;
        }

        public bool Delete(ObservableCollection<PolicyFormSelectionItem> items)
        {
            if (!IsFilterSet()) return false;
            try
            {
                var deleted = false;
                // The |= operator still deletes every item after one has succeeded. The result is
                // true when any item removed a row, and false for an empty collection. A null code
                // or edition in an item widens that item's delete.
                foreach (var item in items)
                {
                    deleted |= Delete(GetWhereConditions(item.Code, item.Edition)) > 0;
                }
                return deleted;
            }
            catch { return false; }
        }

        public List<PolicyFormSelectionItem> GetSelectionItems()
        {
            // Reads the whole filtered list, sorted on code and then edition. Returns null when
            // the query fails and an empty list when nothing is stored.
            var columns = new[] { colCode, colEdition, colDescription };
            var orderBy = new [] { new OrderBy(colCode, false), new OrderBy(colEdition, false) };
            DataRowCollection rows;
            if (!GetDataRows(columns, GetFilterConditions(), orderBy, out rows)) return null;
            var items = new List<PolicyFormSelectionItem>();
            foreach (DataRow row in rows)
            {
                items.Add(RowToItem(row));
            }
            return items;
        }

        private PolicyFormSelectionItem RowToItem(DataRow row)
        {
            return new PolicyFormSelectionItem { Code = GetColumnAsString(colCode, row), Edition = GetColumnAsString(colEdition, row), Description = GetColumnAsString(colDescription, row) };
        }

        public void ExistsAsync(string code, string edition, Action<bool> onComplete)
        {
            onComplete(Exists(code, edition));
        }

        public void AddIfNotExistAsync(string code, string edition, string description, Action<bool> onComplete)
        {
            onComplete(AddIfNotExist(code, edition, description));
        }

        public void DeleteAsync(ObservableCollection<PolicyFormSelectionItem> items, Action<bool> onComplete)
        {
            onComplete(Delete(items));
        }

        public void GetSelectionItemsAsync(Action<ObservableCollection<PolicyFormSelectionItem>> onComplete)
        {
            var items = GetSelectionItems();
            // The callback receives null on query failure, and otherwise an observable collection
            // holding the items.
            onComplete(items == null ? null : new ObservableCollection<PolicyFormSelectionItem>(items));
        }
    }
}
