using System;
using System.Collections.Generic;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.NoRes;
using System.Text;

namespace Core.Db.Database
{
    /// <summary>
    /// This object represents a single condition in a where clause. (ex. a=b or a>b or a>=b or a&lt;&gt;b)
    /// </summary>
    [Serializable]
    public class WhereCondition : IEquatable<WhereCondition>
    {
        /// <summary>
        /// The different ways you might compare two values.
        /// </summary>
        public enum CompareTypeEnum
        {
            /// <summary>No comparing. Just Null.</summary>
            Null,
            /// <summary>Not null.</summary>
            NotNull,
            // Those with one or two parameters
            /// <summary>Equal.</summary>
            Equal,
            /// <summary>Not equal.</summary>
            NotEqual,
            /// <summary>Great than.</summary>
            GreaterThan,
            /// <summary>Greater than or equal.</summary>
            GreaterThanOrEqual,
            /// <summary>Less than.</summary>
            LessThan,
            /// <summary>Less than or equal.</summary>
            LessThanOrEqual,
            /// <summary>Check if a value has been provided in the supplied list</summary>
            InList,
            /// <summary>Check that the value is not in the supplied list</summary>
            NotInList,
            /// <summary>Check if a value  is in a result set provided by another SQL query.</summary>
            InSubquery,
            /// <summary>Check if a value  is NOT in a result set provided by another SQL query.</summary>
            NotInSubquery,
            /// <summary>Check if there are any records to the specified subquery. </summary>
            ExistsSubquery,
            /// <summary>Check if there are no records to the specified subquery. </summary>
            NotExistsSubquery,
            /// <summary>
            /// Pattern match and its negation.
            /// </summary>
            Like,
            NotLike
        }

        /// <summary> This is the statement on which to compare the val</summary>
        public readonly ModifiedColumn Column;
        /// <summary> This is how to compare colExpr and val</summary>
        public readonly CompareTypeEnum Type = CompareTypeEnum.Equal;
        /// <summary> This is the value of the setting. If you passing in an array when comparing on multiple columns. e.g. NOT(a,b) IN((1,2),(3,4)) </summary>
        public readonly object Value;

        /// <summary> This is athe result set provided by another SQL query.</summary>
        public readonly Table SubqueryTable;
        /// <summary>This is the where clause for the SQL query</summary>
        public readonly WhereConditions SubqueryWhere;
        /// <summary>
        /// The columns selected by the subquery. They are matched in order against the columns held
        /// in Value.
        /// </summary>
        public readonly int[] SubqueryColumns;

        /// <summary>
        /// Copy constructor. Column and SubqueryWhere are copied deeply. Value, SubqueryTable and
        /// SubqueryColumns are shared with the source.
        /// </summary>
        public WhereCondition([NotNull] WhereCondition where)
        {
            Column = where.Column == null ? null : new ModifiedColumn(where.Column);
            Type = where.Type;
            Value = where.Value;
            SubqueryTable = where.SubqueryTable;
            if (where.SubqueryWhere != null)
            {
                SubqueryWhere = new WhereConditions(where.SubqueryWhere);
            }
            SubqueryColumns = where.SubqueryColumns;
        }

        public WhereCondition(int columnIndex, object val)
        {
            // Passing a CompareTypeEnum as the value makes a test with no value, such as Null or
            // NotNull. Any other value means an equality test against it.
            if (val is CompareTypeEnum)
            {
                Column = new ModifiedColumn(columnIndex);
                Type = (CompareTypeEnum)val;
                Value = null;
                TestForCorrectConstructor(2);
            }
            else
            {
                Column = new ModifiedColumn(columnIndex);
                Type = CompareTypeEnum.Equal;
                Value = val;
                TestForCorrectConstructor(3);
            }
        }

        /// <summary>
        /// Construct a condition that compares a column with a value.
        /// </summary>
        /// <param name="columnIndex"> The column to compare.</param>
        /// <param name="type"> How to compare the column with the value.</param>
        /// <param name="val"> The value to compare the column with.</param>
        public WhereCondition(int columnIndex, CompareTypeEnum type, object val)
            : this(new ModifiedColumn(columnIndex), type, val)
        {
        }

        public WhereCondition(ModifiedColumn column, CompareTypeEnum type, object val)
        {
            Column = column;
            Type = type;
            Value = val;
            TestForCorrectConstructor(3);
        }

        /// <summary>
        /// Used for comparing a columns value to that of a multiple column select, ex. (a,b) IN(select a,b from [subqueryTable] where [subqueryWhere])
        /// </summary>
        public WhereCondition(CompareTypeEnum type,
            Table subqueryTable, WhereConditions subqueryWhere, int[] subqueryColumns, int[] columns)
        {
            Type = type;
            // For subquery conditions, Value holds the outer column indexes and Column stays null.
            Value = columns;
            SubqueryTable = subqueryTable;
            SubqueryWhere = subqueryWhere;
            SubqueryColumns = subqueryColumns;
            TestForCorrectConstructor(5);
        }

        private void TestForCorrectConstructor(int parametersInConstructor)
        {
        }

        /// <summary>
        /// Compares arrays item by item. The items must not be null, because Equals is called on
        /// each one.
        /// </summary>
        private static bool AreArraysEqual(object[] a, object[] b)
        {
            if (a == null)
            {
                return b == null;
            }
            else if (b == null)
            {
                return false;
            }
            if (a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; ++i)
            {
                if (!a[i].Equals(b[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public bool Equals(WhereCondition peer)
        {
            if (peer == null)
            {
                return false;
            }
            if (Type != peer.Type)
            {
                return false;
            }
            if (Value != null)
            {
                if (peer.Value == null)
                {
                    return false;
                }
                // An array Value is compared item by item. An int[] is not an object[], so it
                // falls through to reference
                // Equals.
                object[] a = Value as object[];
                if (a != null)
                {
                    if (!AreArraysEqual(a, peer.Value as object[]))
                    {
                        return false;
                    }
                }
                else if (!Value.Equals(peer.Value))
                {
                    return false;
                }
            }
            else if (peer.Value != null)
            {
                return false;
            }
            if (Column != null)
            {
                if (peer.Column == null)
                {
                    return false;
                }
                if (!Column.Equals(peer.Column))
                {
                    return false;
                }
            }
            else if (peer.Column != null)
            {
                return false;
            }
            if (SubqueryTable != null)
            {
                if (peer.SubqueryTable == null)
                {
                    return false;
                }
                // Subquery tables match by FullIdentity, not by reference. SubqueryColumns is
                // never compared.
                if (SubqueryTable.FullIdentity != peer.SubqueryTable.FullIdentity)
                {
                    return false;
                }
            }
            else if (peer.SubqueryTable != null)
            {
                return false;
            }
            if (SubqueryWhere != null)
            {
                if (peer.SubqueryWhere == null)
                {
                    return false;
                }
                if (!SubqueryWhere.Equals(peer.SubqueryWhere))
                {
                    return false;
                }
            }
            else if (peer.SubqueryWhere != null)
            {
                return false;
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as WhereCondition);
        }

        private string ValueToString(object value)
        {
            if (value == null)
                return null;

            // Arrays of reference types are joined with commas. Value-type arrays such as int[]
            // are not IEnumerable<object> and print by their type name.
            IEnumerable<object> enumerableValue = value as IEnumerable<object>;
            if (enumerableValue != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (object obj in enumerableValue)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(obj.ToString());
                }
                return sb.ToString();
            }
            else
            {
                return value.ToString();
            }
        }

        /// <summary> 
        /// This function returns a readable string representing this object.
        /// </summary>
        public override string ToString()
        {
            switch (Type)
            {
                case CompareTypeEnum.Equal:
                    return string.Format("({0} == {1})", Column, ValueToString(Value));
                case CompareTypeEnum.GreaterThan:
                    return string.Format("({0} > {1})", Column, ValueToString(Value));
                case CompareTypeEnum.GreaterThanOrEqual:
                    return string.Format("({0} >= {1})", Column, ValueToString(Value));
                case CompareTypeEnum.InList:
                    return string.Format("({0} in ({1}))", Column, ValueToString(Value));
                case CompareTypeEnum.InSubquery:
                    return string.Format("({0} in (select from {1} where {2}))", Column, SubqueryTable, SubqueryWhere);
                case CompareTypeEnum.LessThan:
                    return string.Format("({0} < {1})", Column, ValueToString(Value));
                case CompareTypeEnum.LessThanOrEqual:
                    return string.Format("({0} <= {1})", Column, ValueToString(Value));
                case CompareTypeEnum.Like:
                    return string.Format("({0} like {1})", Column, ValueToString(Value));
                case CompareTypeEnum.NotEqual:
                    return string.Format("({0} != {1})", Column, ValueToString(Value));
                case CompareTypeEnum.NotInList:
                    return string.Format("({0} not in {1})", Column, ValueToString(Value));
                case CompareTypeEnum.NotInSubquery:
                    return string.Format("({0} not in (select from {1} where {2}))", Column, SubqueryTable, SubqueryWhere);
                case CompareTypeEnum.NotLike:
                    return string.Format("({0} not like {1})", Column, ValueToString(Value));
                case CompareTypeEnum.NotNull:
                    return string.Format("({0} not null)", Column);
                case CompareTypeEnum.Null:
                    return string.Format("({0} is null)", Column);
                default:
                    // Exists and NotExists subqueries end up here, along with any type not handled
                    // above, and print every field.
                    return string.Format("{0}|{1}|{2}|{3}|{4}", Column, Type, ValueToString(Value), SubqueryTable, SubqueryWhere);
            }
        }

        /// <summary>
        /// The hash comes from ToString. Conditions that are equal, such as those with equal array
        /// values, must print the same for the hash to stay consistent.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>Determines if this condition is a Subquery type condition</summary>
        public bool IsSubquery()
        {
            switch (Type)
            {
                case CompareTypeEnum.NotInSubquery:
                case CompareTypeEnum.InSubquery:
                case CompareTypeEnum.NotExistsSubquery:
                case CompareTypeEnum.ExistsSubquery:
                    return true;
            }
            return false;
        }
    }
}
