/*
 * Describes a column reference by index, optionally wrapped in a function (Upper, Replace, BitAnd,
 * Plus or TextBetween) with up to two string parameters. Equality is by value over all four
 * fields. ToString renders a readable expression, and that string also supplies the hash code. The
 * copy constructor lets WhereCondition duplicate a column independently.
 */
using System;

namespace Core.Db.Database
{
  [Serializable]
  public class ModifiedColumn : IEquatable<ModifiedColumn>
  {
    public enum ModifyFunctionEnum
    {
      None = 0,
      Upper = 1,
      Replace = 2,
      BitAnd = 3,
      Plus = 4,
      TextBetween = 5
    }
    public readonly int Index;
    public readonly ModifyFunctionEnum ModifyFunction;
    public readonly string Param1;
    public readonly string Param2;
    /// <summary>
    /// A plain column reference: no function and both parameters null.
    /// </summary>
    public ModifiedColumn(int index) : this(index, ModifyFunctionEnum.None, null, null) { }
    public ModifiedColumn(int index, ModifyFunctionEnum modifyFunction, string param1, string param2)
    {
      Index = index;
      ModifyFunction = modifyFunction;
      Param1 = param1;
      Param2 = param2;
    }
    /// <summary>
    /// Copies all four fields; the parameters are immutable strings, so sharing them is harmless.
    /// </summary>
    public ModifiedColumn([Core.Sys.NotNull] ModifiedColumn column)
    {
      Index = column.Index;
      ModifyFunction = column.ModifyFunction;
      Param1 = column.Param1;
      Param2 = column.Param2;
    }
    /// <summary>
    /// Parameters are compared with string ==, which compares contents ordinally; two nulls are
    /// equal.
    /// </summary>
    public bool Equals(ModifiedColumn peer)
    {
      if (peer == null)
        return false;
      if (Index != peer.Index)
        return false;
      if (ModifyFunction != peer.ModifyFunction)
        return false;
      if (Param1 != peer.Param1)
        return false;
      if (Param2 != peer.Param2)
        return false;
      return true;
    }
    public override bool Equals(object obj)
    {
      return this.Equals(obj as ModifiedColumn);
    }
    public override string ToString()
    {
      string col = string.Format("Col({0})", Index);
      // Example: Index 3 with Replace, "a" and "b" gives "Col(3).Replace('a','b')"; None gives
      // "Col(3)".
      switch (ModifyFunction)
      {
        case ModifyFunctionEnum.BitAnd:
          return string.Format("({0} & {1})", col, Param1);
        case ModifyFunctionEnum.Replace:
          return string.Format("{0}.Replace('{1}','{2}')", col, Param1, Param2);
        case ModifyFunctionEnum.Upper:
          return string.Format("{0}.ToUpper()", col);
        case ModifyFunctionEnum.Plus:
          return string.Format("({0} + {1})", col, Param1);
        case ModifyFunctionEnum.TextBetween:
          return string.Format("{0}.TextBetween('{1}','{2}')", col, Param1, Param2);
      }
      return col;
    }
    public override int GetHashCode()
    {
      // Equal objects produce the same string, so equal objects always have equal hashes.
      return ToString().GetHashCode();
    }
  }
}
