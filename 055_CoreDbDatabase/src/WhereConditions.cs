using System;
using System.Collections.Generic;

namespace Core.Db.Database
{
  /// <summary>
  /// For requesting query operations.
  /// Constructor with only a WhereCondition assumes equal conditions.
  /// Specifying type in the constructor is required if you need Not Equal conditions.
  /// Use AlsoConditions to add conditions.  If all conditions are equal then all must be true, otherwise any may be true.
  /// </summary>
  [Serializable]
  public class WhereConditions : IEquatable<WhereConditions>
  {
    public enum ConditionOperationEnum
    {
      Unknown,
      And,
      Or
    }
    #region Constructors

    public WhereConditions() { }
    /// <summary>
    /// The condition goes into Left with the operation left as Unknown, until And or Or adds a
    /// second part.
    /// </summary>
    public WhereConditions(WhereCondition where)
    {
      Left = where;
    }
    /// <summary>
    /// Left and Right are deep-copied, so changing the copy never changes the source tree.
    /// </summary>
    public WhereConditions([Core.Sys.NotNull] WhereConditions conditions)
    {
      Left = DeepCopy(conditions.Left);
      _operation = conditions._operation;
      Right = DeepCopy(conditions.Right);
    }
    #endregion

    #region Properties
    /// <summary>
    /// Left and Right hold a WhereCondition, a WhereConditions or a List&lt;object&gt; of those. A
    /// list is only ever created in Right, by Append.
    /// </summary>
    public object Left { get; private set; }
    ConditionOperationEnum _operation = ConditionOperationEnum.Unknown;
    public ConditionOperationEnum Operation { get { return _operation; } }
    public object Right { get; private set; }
    #endregion

    #region Private Methods
    /// <summary>
    /// Two nulls count as equal. A null compared with a non-null never does.
    /// </summary>
    static bool IsEqualObject(object a, object b)
    {
      if (a == null)
      {
        return b == null;
      }
      if (b == null)
        return false;
      // Lists are compared by content, since a List's Equals compares references only.
      var listA = a as ICollection<object>;
      var listB = b as ICollection<object>;
      if (listA != null && listB != null)
        return System.Linq.Enumerable.SequenceEqual(listA, listB);
      return a.Equals(b);
    }
    #endregion

    #region Public Methods
    public bool Equals(WhereConditions peer)
    {
      if (peer == null)
        return false;
      if (_operation != peer._operation)
        return false;
      if (!(IsEqualObject(Left, peer.Left)))
        return false;
      if (!IsEqualObject(Right, peer.Right))
        return false;
      return true;
    }
    public override bool Equals(object obj)
    {
      return Equals(obj as WhereConditions);
    }
    public override string ToString()
    {
      return string.Format("{0}|{1}|{2}", Left, _operation, Right);
    }
    public override int GetHashCode()
    {
      return ToString().GetHashCode();
    }
    /// <summary>
    /// Lists are copied element by element and throw if an element is of an unexpected type. A
    /// non-null object of any other type copies to null.
    /// </summary>
    static object DeepCopy(object obj)
    {
      if (obj != null)
      {
        WhereConditions where = obj as WhereConditions;
        if (where != null)
          return new WhereConditions(where);
        WhereCondition wherec = obj as WhereCondition;
        if (wherec != null)
          return new WhereCondition(wherec);
        var iList = obj as ICollection<object>;
        if (iList != null)
        {
          var newIList = new List<object>(iList.Count);
          foreach (var item in iList)
          {
            wherec = item as WhereCondition;
            if (wherec != null)
              newIList.Add(new WhereCondition(wherec));
            else
            {
              where = item as WhereConditions;
              if (where != null)
                newIList.Add(new WhereConditions(where));
              else throw new Exception("Unexpected type");
            }
          }
          return newIList;
        }
      }
      return null;
    }
    /// <summary>
    /// Fills Left first, then Right together with the operation. Example: a And b And c gives Left
    /// a, And, Right [b, c]. a And b Or c gives Left (a And b), Or, Right c.
    /// </summary>
    void Append(object obj, ConditionOperationEnum operation)
    {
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
      // Only a single condition joined with the same operation is added to the list in Right. A
      // nested WhereConditions, or a change of operation, nests the tree instead.
      if (obj is WhereCondition && operation == _operation)
      {
        ICollection<object> iList = Right as ICollection<object>;
        if (iList != null)
        {
          iList.Add(obj);
          return;
        }
        if (Right is WhereCondition || Right is WhereConditions)
        {
          Right = new List<object>(2) { Right, obj };
          return;
        }
        else throw new Exception("Unexpected type");
      }
      // The current tree is copied before Left is replaced, so Left does not end up referring to
      // this same object.
      Left = DeepCopy(this);
      _operation = operation;
      Right = obj;
    }
    /// <summary>
    /// A CondiionCompare is a column being is equal to a value or not.
    /// last comparison must evaulate to true for this all to be true.
    /// </summary>
    public void And(WhereCondition where)
    {
      Append(where, ConditionOperationEnum.And);
    }
    public void And(WhereConditions where)
    {
      Append(where, ConditionOperationEnum.And);
    }
    /// <summary>
    /// A CondiionCompare is a column being is equal to a value or not.
    /// last comparison must evaluate to false for this all to be false.
    /// The first condition in each "Or" should be an equal condition.
    /// The second condition in each "Or" should be a list of equal conditions.
    /// Example: (value_cargo = 12 and value_valid = 1)  or   (value_cargo = 23 and (value_valid = 1 or value_valid = 2))
    /// </summary>
    public void Or(WhereCondition where)
    {
      Append(where, ConditionOperationEnum.Or);
    }
    public void Or(WhereConditions where)
    {
      Append(where, ConditionOperationEnum.Or);
    }
    /// <summary>
    /// Succeeds only if every leaf is an Equal condition, or an InList condition when allowInList
    /// is true. Anything else makes the whole result fail.
    /// </summary>
    static bool AddToSimpleList(object obj, [Core.Sys.NotNull] List<WhereCondition> list, bool allowInList)
    {
      WhereCondition w = obj as WhereCondition;
      if (w != null)
      {
        if (w.Type != WhereCondition.CompareTypeEnum.Equal)
        {
          if (!allowInList || w.Type != WhereCondition.CompareTypeEnum.InList)
            return false;
        }
        list.Add(w);
        return true;
      }
      WhereConditions c = obj as WhereConditions;
      if (c != null)
        return c.AddToSimpleList(list, allowInList);
      var iList = obj as ICollection<object>;
      if (iList != null)
      {
        foreach (var item in iList)
        {
          if (!AddToSimpleList(item, list, allowInList))
            return false;
        }
        return true;
      }
      return false; 
    }
    bool AddToSimpleList([Core.Sys.NotNull] List<WhereCondition> list, bool allowInList)
    {
      switch (_operation)
      {
        case ConditionOperationEnum.And:
          if (!AddToSimpleList(Left, list, allowInList))
            return false;
          if (!AddToSimpleList(Right, list, allowInList))
            return false;
          return true;
        // Unknown with exactly one side filled is a single condition. Both sides empty, or an Or,
        // fails.
        case ConditionOperationEnum.Unknown:
          if (Left == null && Right != null)
            return AddToSimpleList(Right, list, allowInList);
          if (Right == null && Left != null)
            return AddToSimpleList(Left, list, allowInList);
          return false;
      }

      return false;
    }
    /// <summary>
    /// Returns null rather than a partial list when the tree is not a pure AND of simple
    /// conditions.
    /// </summary>
    public List<WhereCondition> ToSimpleArray(bool allowInList)
    {
      List<WhereCondition> list = new List<WhereCondition>();
      if (!AddToSimpleList(list, allowInList))
        return null;
      return list;
    }
    /// <summary>
    /// Each OR branch must be a WhereConditions that flattens into one AND row. A bare
    /// WhereCondition in an OR, or a branch holding a single condition (operation Unknown), fails.
    /// </summary>
    static bool AddToRows([Core.Sys.NotNull] WhereConditions where, [Core.Sys.NotNull] List<List<WhereCondition>> rows)
    {
      switch (where.Operation)
      {
        case ConditionOperationEnum.And:
          List<WhereCondition> cr = where.ToSimpleArray(false);
          if (cr == null)
            return false;
          rows.Add(cr);
          return true;
        case ConditionOperationEnum.Or:
          WhereConditions cl = where.Left as WhereConditions;
          WhereConditions cr2 = where.Right as WhereConditions;
          if (cl == null || cr2 == null)
            return false;
          if (!AddToRows(cl, rows))
            return false;
          if (!AddToRows(cr2, rows))
            return false;
          return true;
      }
      return false;
    }
    /// <summary>
    /// Example: (a=1 And x=2) Or (a=1 And x=3) becomes a=1 And x InList [2, 3]. If the tree can't
    /// be flattened into rows, this is returned unchanged.
    /// </summary>
    public WhereConditions Simplify()
    {
      if (_operation != ConditionOperationEnum.Or)
        return this;
      List<List<WhereCondition>> rows = new List<List<WhereCondition>>();
      if (!AddToRows(this, rows))
        return this;
      if (rows.Count == 0)
        return this;
      // Rows are compared position by position, so conditions must appear in the same order in
      // every row, and all rows must have the same length.
      WhereCondition[] firstAndedArray = new WhereCondition[rows[0].Count];
      for (int i = 0; i < firstAndedArray.Length; i++)
        firstAndedArray[i] = rows[0][i];
      foreach (List<WhereCondition> andRow in rows)
      {
        if (andRow.Count != firstAndedArray.Length)
          return this;
        for (int i = 0; i < firstAndedArray.Length; i++)
        {
          // A position becomes null once any row differs from the first row there, and it stays
          // null.
          if (firstAndedArray[i] != null && !andRow[i].Equals(firstAndedArray[i]))
            firstAndedArray[i] = null;
        }
      }
      List<int> firstDifferentConditionIndecies = new List<int>();
      WhereConditions andedConditions = new WhereConditions();
      for (int i = 0; i < firstAndedArray.Length; i++)
      {
        if (firstAndedArray[i] == null)
          firstDifferentConditionIndecies.Add(i);
        else andedConditions.And(firstAndedArray[i]);
      }
      if (firstDifferentConditionIndecies.Count == 0)
        return andedConditions;
      if (firstDifferentConditionIndecies.Count == firstAndedArray.Length)
        return this; //none of the comparison lists are identical, return this.
      // When every row has the same column at the differing position, the new InList uses that
      // column and collects each row's value there.
      if (firstDifferentConditionIndecies.Count == 1 && rows.TrueForAll(r => r[firstDifferentConditionIndecies[0]].Column.Equals(rows[0][firstDifferentConditionIndecies[0]].Column)))
      {
        //Convert ("a" && "x") || ("a" && "y")  ==> "ax or ay" into "a" && ("x" || "y")
        List<object> inList = new List<object>();
        foreach (List<WhereCondition> andRow in rows)
          inList.Add(andRow[firstDifferentConditionIndecies[0]].Value);
        andedConditions.And(new WhereCondition(rows[0][firstDifferentConditionIndecies[0]].Column, WhereCondition.CompareTypeEnum.InList, inList.ToArray()));
        return andedConditions;
      }
      // With several differing positions, the result is the shared conditions And (row1 differing
      // Or row2 differing ...).
      WhereConditions orConditions = new WhereConditions();
      foreach (List<WhereCondition> andRow in rows)
      {
        var orAndConditions = new WhereConditions();
        foreach (int index in firstDifferentConditionIndecies)
          orAndConditions.And(andRow[index]);
        orConditions.Or(orAndConditions);
      }
      andedConditions.And(orConditions);
      return andedConditions;
    }
    #endregion
  }
}
