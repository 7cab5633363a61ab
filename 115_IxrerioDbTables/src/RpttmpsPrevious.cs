/*
 * Describes the rpttmps table of a previous database for the base-instance table code. Each row
 * holds a name, an exclude flag and a profiles string, keyed on base_instance and then name.
 */
using System;
using Core.Db.Tables;
using Core.Db.Database;

namespace Ixrerio.Db.Tables
{
  //--------------------------------------------------------------------------
  public class RpttmpsPrevious: SimpleBaseInstanceTable
  {
    private const int colName = 0;
    /// <summary>
    /// Fourth entry of the columns array, placed first in index i0 although stored last.
    /// </summary>
    private const int colBaseInstance = 3;

    //........................................................................
    internal static TableLayout GetLayout()
    {
      var columns = new[]
        {
          new Column("name", Column.DataTypeEnum.String, false, 31, 0),   // pk1
          new Column("exclude", Column.DataTypeEnum.Boolean, true, 1, 0),
          new Column("profiles", Column.DataTypeEnum.String, true, 256, 0, false, true, null, StringCaseEnum.Unknown),
          new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0"),   // pk0
        };
      var indexes = new[] {
        new Index("i0", new[] {columns[colBaseInstance], columns[colName]}, true, true),
      };
      return new TableLayout("rpttmps", columns, indexes);
    }

    //........................................................................
    internal RpttmpsPrevious(PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {}
  }
}
