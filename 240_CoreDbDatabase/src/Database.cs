/*
 * Two small holders used by the database layer. One carries old and new version numbers after a
 * layout update. The other turns a column index and an aggregate function into SQL select text
 * with a fixed alias.
 */
using System;
using Core.Sys.NoRes;

namespace Core.Db.Database {
  public class AfterLayoutUpdateEventArgs : EventArgs {
    public readonly int OldVersion;
    public readonly int NewVersion;
    public readonly bool Layout;

    public AfterLayoutUpdateEventArgs(int oldVersion, int newVersion, bool layout) {
      OldVersion = oldVersion;
      NewVersion = newVersion;
      Layout = layout;
    }
  }

  public class AggregateColumn {
    public readonly int Column;
    public readonly AggregateFunctionEnum Function;

    [NotNull]
    public readonly string Alias;

    public AggregateColumn(int column, AggregateFunctionEnum function) {
      Column = column;
      Function = function;
      // The alias is computed once from the column and function. For example, column 3 with Sum
      // gives "C3_SUM", and an unmatched function gives "C3_".
      Alias = AliasString();
    }

    [CanBeNull]
    string FunctionString() {
      switch (Function) {
        case AggregateFunctionEnum.Average:
          return "AVG";

        case AggregateFunctionEnum.Count:
          return "COUNT";

        case AggregateFunctionEnum.Max:
          return "MAX";

        case AggregateFunctionEnum.Min:
          return "MIN";

        case AggregateFunctionEnum.Sum:
          return "SUM";

        default:
          return null;
      }
    }

    [NotNull]
    string AliasString() {
      return string.Format("C{0}_{1}", Column, FunctionString() ?? "");
    }

    [NotNull]
    public string ToString([NotNull] string columnName) {
      var funcString = FunctionString();

      // Without a function, the column is selected as it is but still aliased, for example "name
      // as C3_". With Sum the result is "SUM(name) as C3_SUM".
      if (funcString == null) {
        return string.Format("{0} as {1}", columnName, Alias);
      }

      return string.Format("{0}({1}) as {2}", funcString, columnName, Alias);
    }
  }
}
