/*
 * Builds boolean filter trees from WhereCondition leaves and rewrites OR trees into shorter
 * equivalent forms. Each node joins a Left and a Right side with one operation, and each side is a
 * WhereCondition, a nested WhereConditions or a List<object> of those. And and Or grow the tree
 * through Append, which fills Left, then Right, then collects further same-operation leaves into a
 * list, and otherwise pushes a deep copy of the node down to the left. ToSimpleArray flattens pure
 * equality AND trees, and Simplify uses it through AddToRows to factor out conditions shared by
 * every OR branch or to fold one varying column into an IN list.
 */
using System;
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Db.Database
{
    /// <summary>
    /// Represents a set of where conditions
    /// </summary>
    [Serializable]
    public class WhereConditions : IEquatable<WhereConditions>
    {
        /// <summary>
        /// Stays Unknown while at most Left is filled; only Append and the copy constructor set it.
        /// </summary>
        WhereConditions.ConditionOperationEnum _operation;

        /// <summary>
        /// Empty node: both sides are null, so the first And or Or only fills Left and its
        /// operation is ignored.
        /// </summary>
        public WhereConditions()
        {
        }

        /// <summary>
        /// One-condition node: the operation stays Unknown, which ToString and AddToSimpleList
        /// treat as just this condition.
        /// </summary>
        public WhereConditions(WhereCondition where)
        {
            Left = where;
        }

        /// <summary>
        /// Nested nodes and lists are rebuilt, so a later Append that adds to a Right list in place
        /// never reaches the source.
        /// </summary>
        public WhereConditions([NotNull] WhereConditions conditions)
        {
            Left = DeepCopy(conditions.Left);
            _operation = conditions._operation;
            Right = DeepCopy(conditions.Right);
        }

        /// <summary>
        /// Null only while the node is empty; Append may replace it with a copy of the whole node.
        /// </summary>
        public object Left { get; private set; }

        public WhereConditions.ConditionOperationEnum Operation => _operation;

        /// <summary>
        /// Null until a second item is appended; becomes a List&lt;object&gt; when more
        /// WhereCondition leaves arrive with the node's operation.
        /// </summary>
        public object Right { get; private set; }

        /// <summary>
        /// Order-sensitive: [a, b] and [b, a] are unequal. Two null lists are equal; a null and a
        /// non-null list are not.
        /// </summary>
        static bool AreListsEqual(List<object> a, List<object> b)
        {
            if (a == null)
                return b == null;
            if (b == null)
                return false;

            if (a.Count != b.Count)
                return false;

            for (int i = 0; i < a.Count; i++)
            {
                if (!a[i].Equals(b[i]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Lists are compared item by item; if a is a list and b is not, the cast gives null and
        /// the result is false.
        /// </summary>
        static bool IsEqualObject(object a, object b)
        {
            if (a == null)
                return b == null;
            if (b == null)
                return false;

            if (a is List<object> list)
                return AreListsEqual(list, b as List<object>);
            return a.Equals(b);
        }

        /// <summary>
        /// The operation is checked before either side and sides are compared by position, so a And
        /// b does not equal b And a.
        /// </summary>
        public bool Equals(WhereConditions peer)
        {
            if (peer == null)
                return false;

            if (_operation != peer._operation)
                return false;

            if (!IsEqualObject(Left, peer.Left))
                return false;
            if (!IsEqualObject(Right, peer.Right))
                return false;

            return true;
        }

        public override bool Equals(object obj) => Equals(obj as WhereConditions);

        /// <summary>
        /// A node without an operation prints only its non-null side, or an empty string when both
        /// are null, so a one-condition node prints like the condition itself.
        /// </summary>
        public override string ToString()
        {
            if (_operation == ConditionOperationEnum.Unknown)
            {
                if (Right == null)
                {
                    if (Left != null)
                        return Left.ToString();
                    return "";
                }

                if (Left == null)
                {
                    if (Right != null)
                        return Right.ToString();
                    return "";
                }
            }

            // Otherwise the text is Left|Operation|Right with the enum name, e.g.
            // "<left>|And|<right>"; a List<object> side prints as its type name, not its items.
            return string.Format("{0}|{1}|{2}", Left, _operation, Right);
        }

        /// <summary>
        /// Hashes the ToString text, so nodes that print the same text share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Copies a node, a leaf or a list; a list item of any other type, null included, throws,
        /// and any other top-level type returns null.
        /// </summary>
        static object DeepCopy(object obj)
        {
            if (obj == null)
                return null;

            if (obj is WhereConditions conditions)
                return new WhereConditions(conditions);

            if (obj is WhereCondition condition)
                return new WhereCondition(condition);

            // The copy is always a new List<object>, whatever collection type came in.
            if (obj is System.Collections.Generic.ICollection<object> list)
            {
                System.Collections.Generic.List<object> peer = new System.Collections.Generic.List<object>(list.Count);
                foreach (object element in list)
                {
                    condition = element as WhereCondition;
                    if (condition != null)
                    {
                        peer.Add(new WhereCondition(condition));
                    }
                    else
                    {
                        conditions = element as WhereConditions;
                        if (conditions != null)
                        {
                            peer.Add(new WhereConditions(conditions));
                        }
                        else
                            throw new Exception("Unexpected type");
                    }
                }

                return peer;
            }

            return null;
        }

        /// <summary>
        /// Example: starting from a, And(b), And(c), Or(d) gives Left = copy of (a And [b, c]),
        /// Operation = Or, Right = d.
        /// </summary>
        void Append(object obj, ConditionOperationEnum operation)
        {
            // The operation argument is dropped here, so Or on an empty node still leaves the
            // operation Unknown.
            if (Left == null)
            {
                Left = obj;
                return;
            }

            if (Right == null)
            {
                _operation = operation;
                Right = obj;
                return;
            }

            // Only a bare WhereCondition with the same operation joins the list; a WhereConditions
            // argument always takes the nesting path below.
            if (obj is WhereCondition && operation == _operation)
            {
                // Left is something: right must be 0 or more of the left item type
                if (Right is ICollection<object> list)
                {
                    list.Add(obj);
                    return;
                }

                // A single Right item becomes a two-item list, e.g. Right = b with And(c) becomes
                // [b, c].
                if (Right is WhereCondition || Right is WhereConditions)
                {
                    var newRight = new System.Collections.Generic.List<object>(2);
                    newRight.Add(Right);
                    newRight.Add(obj);
                    Right = newRight;
                    return;
                }

                throw new Exception("Unexpected type");
            }

            // T1 | T2 = TL
            // LT2 | T3 = TL2
            // TL2 | T4 = TL2
            Left = DeepCopy(this);
            // Left gets a copy before the operation and Right are replaced, so it holds the old
            // node; storing this itself would make the node contain itself.
            _operation = operation;
            Right = obj;
        }

        /// <summary>
        /// And and Or differ only in the operation handed to Append; all four change this node in
        /// place.
        /// </summary>
        public void And(WhereCondition where)
        {
            Append(where, ConditionOperationEnum.And);
        }

        public void And(WhereConditions where)
        {
            Append(where, ConditionOperationEnum.And);
        }

        public void Or(WhereCondition where)
        {
            Append(where, ConditionOperationEnum.Or);
        }

        public void Or(WhereConditions where)
        {
            Append(where, ConditionOperationEnum.Or);
        }

        /// <summary>
        /// Anything but '=' (or IN when allowInList is true), a null side or an unexpected type
        /// makes this return false; items added before the failure stay in list.
        /// </summary>
        static bool AddToSimpleList(object obj, [NotNull] List<WhereCondition> list, bool allowInList)
        {
            if (obj is WhereCondition condition)
            {
                if (condition.Type != WhereCondition.CompareTypeEnum.Equal)
                {
                    if (!allowInList || condition.Type != WhereCondition.CompareTypeEnum.InList)
                        // We can deal only with '=' and 'IN'.
                        return false;
                }

                list.Add(condition);
            }
            else if (obj is WhereConditions conditions)
                return conditions.AddToSimpleList(list, allowInList);
            else if (obj is System.Collections.Generic.ICollection<object> items)
            {
                foreach (object element in items)
                {
                    if (!AddToSimpleList(element, list, allowInList))
                        // We can deal only with one type, in whatever lay-out
                        return false;
                }
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Example: a=1 And [b=2, c=3] appends a=1, b=2, c=3 in that order; an Or anywhere below
        /// makes the result false.
        /// </summary>
        bool AddToSimpleList([NotNull] List<WhereCondition> list, bool allowInList)
        {
            if (_operation != WhereConditions.ConditionOperationEnum.And)
            {
                if (_operation != WhereConditions.ConditionOperationEnum.Unknown)
                    // We can only add if it's no operation or 'And'
                    return false;
                // If it's unknown (one or the other is null) then revert it to the non-null value
                if (Left == null && Right != null)
                    return AddToSimpleList(Right, list, allowInList);
                if (Right == null && Left != null)
                    return AddToSimpleList(Left, list, allowInList);
                // An Unknown node with both sides null, or with both set, is rejected.
                return false;
            }
            if (!AddToSimpleList(Left, list, allowInList))
                return false;
            if (!AddToSimpleList(Right, list, allowInList))
                return false;
            return true;
        }

        /// <summary>
        /// Returns null rather than a partial list when the tree holds an Or, an empty node or a
        /// comparison that is not accepted.
        /// </summary>
        public List<WhereCondition> ToSimpleArray(bool allowInList)
        {
            var ret = new List<WhereCondition>();
            if (!AddToSimpleList(ret, allowInList))
                return null;
            return ret;
        }

        /// <summary>
        /// Example: (a=1 And b=2) Or (a=1 And b=3) yields rows [a=1, b=2] and [a=1, b=3]; IN leaves
        /// are not accepted here.
        /// </summary>
        static bool AddToRows([NotNull] WhereConditions where, [NotNull] List<List<WhereCondition>> rows)
        {
            var operation = where.Operation;
            switch (operation)
            {
                case WhereConditions.ConditionOperationEnum.And:
                    List<WhereCondition> list = where.ToSimpleArray(false);
                    if (list == null)
                        // Found something that is not '='
                        return false;
                    rows.Add(list);
                    return true;

                case WhereConditions.ConditionOperationEnum.Or:
                    {
                        // Both sides must be nodes; an Or with a bare WhereCondition or a list on
                        // either side cannot be split into rows.
                        WhereConditions left = where.Left as WhereConditions;
                        WhereConditions right = where.Right as WhereConditions;
                        if (left == null || right == null)
                            return false;
                        if (!AddToRows(left, rows))
                            return false;
                        if (!AddToRows(right, rows))
                            return false;
                        return true;
                    }
            }

            // An Unknown operation, such as a one-condition node, cannot form a row.
            return false;
        }

        /// <summary>
        /// Example: (A1=0 Or A1=1) Or A1=2 becomes A1 IN (0, 1, 2); on failure the tree comes back
        /// unchanged.
        /// </summary>
        WhereConditions SimplifyOrsToInList(WhereConditions where)
        {
            // Returns the current node, which is where itself in the call from Simplify.
            if (where.Operation != ConditionOperationEnum.Or)
                return this;

            ModifiedColumn column = null;
            var inValues = new System.Collections.Generic.List<object>();
            // column starts null and is fixed by the first leaf met; values collects the '='
            // values left to right.
            if (!AddSingleColumnOrs(where, ref column, inValues))
                return where;
            return new WhereConditions(new WhereCondition(column, WhereCondition.CompareTypeEnum.InList, inValues.ToArray()));
        }

        bool AddObjectIfSameColumn(object obj, ref ModifiedColumn column, List<object> values)
        {
            // A missing side counts as success; a list below needs every item to pass.
            if (obj == null)
                return true;

            if (obj is WhereCondition condition)
            {
                // The first leaf fixes the column that every later leaf must equal.
                if (column == null)
                    column = condition.Column;
                if (condition.Type != WhereCondition.CompareTypeEnum.Equal || !condition.Column.Equals(column))
                    return false;
                // Only '=' leaves are accepted, so keeping just the values is enough.
                values.Add(condition.Value);
                return true;
            }

            if (obj is WhereConditions where)
                return AddSingleColumnOrs(where, ref column, values);

            if (obj is System.Collections.Generic.List<object> items)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (!AddObjectIfSameColumn(items[i], ref column, values))
                        return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Every nested node must itself be an Or; an And or a one-condition node anywhere stops
        /// the rewrite.
        /// </summary>
        bool AddSingleColumnOrs(WhereConditions where, ref ModifiedColumn column, List<object> values)
        {
            if (where.Operation != WhereConditions.ConditionOperationEnum.Or)
                return false;
            if (!AddObjectIfSameColumn(where.Left, ref column, values))
                return false;
            if (!AddObjectIfSameColumn(where.Right, ref column, values))
                return false;
            return true;
        }

        /// <summary>
        /// Simplifies the where clause.
        /// </summary>
        /// <returns></returns>
        public WhereConditions Simplify()
        {
            if (_operation != WhereConditions.ConditionOperationEnum.Or)
                // Only 'Or' is ever simplified.
                return this;

            var rows = new List<List<WhereCondition>>();
            // When the tree does not split into equality And rows, fall back to the single-column
            // IN rewrite.
            if (!AddToRows(this, rows))
                return SimplifyOrsToInList(this);
            if (rows.Count == 0)
                return this;

            // Positions are compared by index, which assumes every row lists its conditions in the
            // same column order as the first row; rows of another length are left as they are.
            var common = new WhereCondition[rows[0].Count];
            for (int i = 0; i < common.Length; i++)
                common[i] = rows[0][i];
            foreach (List<WhereCondition> row in rows)
            {
                // A row of another length than the first abandons simplification.
                if (row.Count != common.Length)
                    return this;
                for (int i = 0; i < common.Length; i++)
                {
                    // A position stays common only while every row has an equal condition there;
                    // one mismatch clears it for good.
                    if (common[i] != null && !row[i].Equals(common[i]))
                        common[i] = null;
                }
            }

            var removed = new List<int>();
            var where = new WhereConditions();
            for (int i = 0; i < common.Length; i++)
            {
                if (common[i] == null)
                    removed.Add(i);
                else
                    where.And(common[i]);
            }

            // All rows identical: the Or collapses to the shared And, e.g. (a=1 And b=2) Or (a=1
            // And b=2) gives a=1 And b=2.
            if (removed.Count == 0)
                return where;
            // No position is shared, so there is nothing to factor out.
            if (removed.Count == common.Length)
                return this;

            // Example: (X=5 And A1=0) Or (X=5 And A1=1) keeps X=5 and adds A1 IN (0, 1), one value
            // per row, duplicates kept.
            if (removed.Count == 1 && rows.TrueForAll(r => r[removed[0]].Column.Equals(rows[0][removed[0]].Column)))
            {
                // Quite common. e.g. A1 = 0 or A1 = 1 or A1 = 2
                List<object> values = new List<object>();
                foreach (List<WhereCondition> al in rows)
                    values.Add(al[removed[0]].Value);

                where.And(new WhereCondition(rows[0][removed[0]].Column, WhereCondition.CompareTypeEnum.InList, values.ToArray()));
                return where;
            }

            // If it gets to this point we have a mix of Ands and Ors, so recalculate a new an-or-ed WhereCondition
            var ors = new WhereConditions();
            // Example: (X=5 And A=1 And B=2) Or (X=5 And A=3 And B=4) becomes X=5 And ((A=1 And
            // B=2) Or (A=3 And B=4)); only varying positions enter each branch.
            foreach (List<WhereCondition> row in rows)
            {
                WhereConditions and = new WhereConditions();
                foreach (int r in removed)
                    and.And(row[r]);
                ors.Or(and);
            }

            where.And(ors);
            return where;
        }

        /// <summary>
        /// Searches leaves, nested nodes and list items recursively; each leaf answers through its
        /// own IsSubquery.
        /// </summary>
        bool HasSubquery(object obj)
        {
            if (obj is WhereCondition condition && condition.IsSubquery())
                return true;
            if (obj is WhereConditions conditions && conditions.HasSubquery())
                return true;
            if (obj is List<object> list)
                return list.Exists(o => HasSubquery(o));
            return false;
        }

        /// <summary>
        /// Left is searched before Right and the search stops at the first hit.
        /// </summary>
        public bool HasSubquery() => HasSubquery(Left) || HasSubquery(Right);

        /// <summary>
        /// Unknown is 0, so a new node starts without an operation; ToString prints these names.
        /// </summary>
        public enum ConditionOperationEnum
        {
            Unknown = 0,
            And = 1,
            Or = 2
        }
    }
}
