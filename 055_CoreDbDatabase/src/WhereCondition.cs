using System;

namespace Core.Db.Database
{
  /// <summary>
  /// A where condition is equal or not equal (compare type). You can pass multiple instances into WhereConditions.
  /// </summary>
  [Serializable]
  public class WhereCondition : IEquatable<WhereCondition>
  {
    /// <summary>
    /// Used to identify the relationship on a condition.
    /// </summary>  
    public enum CompareTypeEnum
    {
      /// <summary>
      /// Character Columns are also empty or blanks, but never null. Numeric and DateTC (XmitDate) columns are either none zero or null, never blank or empty. Do not specify a value when using INULL or NOTNULL.
      /// </summary> 
      Null,
      /// <summary>
      /// Character Columns are also empty or blanks, but never null. Numeric and DateTC (XmitDate) columns are either none zero or null, never blank or empty. Do not specify a value when using INULL or NOTNULL.
      /// </summary> 
      NotNull,
      /// <summary>
      /// Value is a single value to compare against.
      /// </summary>
      Equal,
      NotEqual,
      GreaterThan,
      GreaterThanOrEqual,
      LessThan,
      LessThanOrEqual,
      /// <summary>
      /// Values is a list of Objects. Use Select instead of WhereConditions.
      /// </summary>
      InList,
      NotInList,
      InSubquery,
      NotInSubquery,
      ExistsSubquery,
      NotExistsSubquery,
      Like,
      NotLike
    }

    /// <summary>
    /// If the Type is InSubquery or NotInSubquery, then Value is the column index in the Subquery to compare against.
    /// </summary>
    public readonly ModifiedColumn Column;

    public readonly CompareTypeEnum Type = CompareTypeEnum.Equal;

    public readonly object Value = null;
    public readonly Table SubqueryTable = null;
    public readonly WhereConditions SubqueryWhere = null;
    public readonly int[] SubqueryColumns = null;

    public WhereCondition([Core.Sys.NotNull] WhereCondition where)
    {
      Column = where.Column == null ? null : new ModifiedColumn(where.Column);
      Type = where.Type;
      Value = where.Value;
      SubqueryTable = where.SubqueryTable;
      if (where.SubqueryWhere != null)
        SubqueryWhere = new WhereConditions(where.SubqueryWhere);
      SubqueryColumns = where.SubqueryColumns;
    }
    public WhereCondition(int columnIndex, object val)
    {
      if (val is CompareTypeEnum)
      {
        this.Column = new ModifiedColumn(columnIndex);
        Type = (CompareTypeEnum)val;
        Value = null;
        TestForCorrectConstructor(2);
      }
      else
      {
        this.Column = new ModifiedColumn(columnIndex);
        Type = WhereCondition.CompareTypeEnum.Equal;
        Value = val;
        TestForCorrectConstructor(3);
      }
    }
    public WhereCondition(int columnIndex, CompareTypeEnum type, object val) : this(new ModifiedColumn(columnIndex), type, val) { }
    public WhereCondition(ModifiedColumn column, CompareTypeEnum type, object val)
    {
      this.Column = column;
      Type = type;
      Value = val;
      TestForCorrectConstructor(3);
    }

    public WhereCondition(int columnIndex, CompareTypeEnum type, Table subqueryTable, int subqueryColumn, WhereConditions subqueryWhere)
    {
      this.Column = new ModifiedColumn(columnIndex);
      Type = type;
      Value = subqueryColumn;
      SubqueryTable = subqueryTable;
      SubqueryWhere = subqueryWhere;
      TestForCorrectConstructor(5);
    }
    public WhereCondition(CompareTypeEnum type, Table subqueryTable, WhereConditions subqueryWhere, int[] subqueryColumns, int[] columns)
    {
      Type = type;
      Value = columns;
      SubqueryTable = subqueryTable;
      SubqueryWhere = subqueryWhere;
      SubqueryColumns = subqueryColumns;
      TestForCorrectConstructor(5);
    }

    void TestForCorrectConstructor(int parametersInConstructor)
    {
#if DEBUG
      switch (Type)
      {
        case CompareTypeEnum.InSubquery:
        case CompareTypeEnum.NotInSubquery:
          if (parametersInConstructor != 5)
            throw new Exception(Type.ToString() + " requires constructor with five parameters, not two or three");
          break;
        case CompareTypeEnum.ExistsSubquery:
          if (parametersInConstructor != 5)
            throw new Exception(Type.ToString() + " requires constructor with five parameters, not two or three");
          break;
        case CompareTypeEnum.NotExistsSubquery:
          if (parametersInConstructor != 5)
            throw new Exception(Type.ToString() + " requires constructor with five parameters, not two or three");
          break;
        case CompareTypeEnum.NotNull:
        case CompareTypeEnum.Null:
          if (parametersInConstructor != 2)
            throw new Exception(Type.ToString() + " requires constructor with two parameters, not three or five");
          break;
        default:
          if (parametersInConstructor != 3)
            throw new Exception(Type.ToString() + " requires constructor with three parameters, not two or five");
          break;
      }
#endif
    }
    public bool Equals(WhereCondition peer)
    {
      if (peer == null)
        return false;
      if (Type != peer.Type)
        return false;
      if (Value != null)
      {
        if (peer.Value == null)
          return false;
        if (!Value.Equals(peer.Value))
          return false;
      }
      else if (peer.Value != null)
        return false;
      if (Column != null)
      {
        if (peer.Column == null)
          return false;
        if (!Column.Equals(peer.Column))
          return false;
      }
      else if (peer.Column != null)
        return false;
      if (SubqueryTable != null)
      {
        if (peer.SubqueryTable == null)
          return false;
        if (this.SubqueryTable.FullIdentity != peer.SubqueryTable.FullIdentity)
          return false;
      }
      else if (peer.SubqueryTable != null)
        return false;
      if (SubqueryWhere != null)
      {
        if (peer.SubqueryWhere == null)
          return false;
        if (!SubqueryWhere.Equals(peer.SubqueryWhere))
          return false;
      }
      else if (peer.SubqueryWhere != null)
        return false;
      return true;
    }
    public override bool Equals(object obj)
    {
      return Equals(obj as WhereCondition);
    }
    public override string ToString()
    {
      switch (Type)
      {
        case WhereCondition.CompareTypeEnum.Equal:
          return string.Format("({0} == {1})", Column, Value);
        case WhereCondition.CompareTypeEnum.GreaterThan:
          return string.Format("({0} > {1})", Column, Value);
        case WhereCondition.CompareTypeEnum.GreaterThanOrEqual:
          return string.Format("({0} >= {1})", Column, Value);
        case WhereCondition.CompareTypeEnum.InList:
          return string.Format("({0} in ({1}))", Column, Value);
        case WhereCondition.CompareTypeEnum.InSubquery:
          return string.Format("({0} in (select from {1} where {2}))", Column, SubqueryTable, SubqueryWhere);
        case WhereCondition.CompareTypeEnum.LessThan:
          return string.Format("({0} < {1})", Column, Value);
        case WhereCondition.CompareTypeEnum.LessThanOrEqual:
          return string.Format("({0} <= {1})", Column, Value);
        case WhereCondition.CompareTypeEnum.Like:
          return string.Format("({0} like {1})", Column, Value);
        case WhereCondition.CompareTypeEnum.NotEqual:
          return string.Format("({0} != {1})", Column, Value);
        case WhereCondition.CompareTypeEnum.NotInList:
          return string.Format("({0} not in {1})", Column, Value);
        case WhereCondition.CompareTypeEnum.NotInSubquery:
          return string.Format("({0} not in (select from {1} where {2}))", Column, SubqueryTable, SubqueryWhere);
        case WhereCondition.CompareTypeEnum.NotLike:
          return string.Format("({0} not like {1})", Column, Value);
        case WhereCondition.CompareTypeEnum.NotNull:
          return string.Format("({0} not null)", Column);
        case WhereCondition.CompareTypeEnum.Null:
          return string.Format("({0} is null)", Column);
      }
      return string.Format("{0}|{1}|{2}|{3}|{4}", Column, Type, Value, SubqueryTable, SubqueryWhere);
    }
    public override int GetHashCode()
    {
      return ToString().GetHashCode();
    }
  }
}
