/*
 * Describes the regions table of a previous database for the inherited instance-table code, which
 * performs all access to it. The layout has four columns and one index.
 */
using System;
using Core.Db.Tables;
using Core.Db.Database;

namespace Ixrerio.Db.Tables
{
  //--------------------------------------------------------------------------
  public class RegionsPrevious: SimpleInstanceTable
  {
    private const int colInstance = 0;
    private const int colCode = 1;
    private const int colName = 2;

    //........................................................................
    internal static TableLayout GetLayout()
    {
      var columns = new[]
        {
          new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),   // pk0
          new Column("code", Column.DataTypeEnum.String, false, 2, 0, true),   // pk1
          new Column("name", Column.DataTypeEnum.String, false, 31, 0),
          new Column("server", Column.DataTypeEnum.String, true, 18, 0),
        };
      // Index i0 runs over instance, code and name in that order. Name is part of it, although
      // only instance and code carry the pk markers.
      var indexes = new[] {
        new Index("i0", new[] {columns[colInstance], columns[colCode], columns[colName]}, true, true),
      };
      return new TableLayout("regions", columns, indexes);
    }

    //........................................................................
    internal RegionsPrevious(PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {}
  }
}
