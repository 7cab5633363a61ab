/*
 * Describes the rptdefs table of a previous database for the base-instance table code. Each row is
 * a named report definition with a description and an XML document blob, keyed on base_instance
 * and then name.
 */
using System;
using Core.Db.Tables;
using Core.Db.Database;

namespace Ixrerio.Db.Tables
{
  //--------------------------------------------------------------------------
  public class RptdefsPrevious: SimpleBaseInstanceTable
  {
    private const int colName = 0;
    /// <summary>
    /// Fourth entry of the columns array. Index i0 uses it first even though base_instance is
    /// stored last.
    /// </summary>
    private const int colBaseInstance = 3;

    //........................................................................
    internal static TableLayout GetLayout()
    {
      var columns = new[]
        {
          new Column("name", Column.DataTypeEnum.String, false, 31, 0),   // pk1
          new Column("description", Column.DataTypeEnum.String, true, 80, 0),
          Column.BlobColumn("doc", true, 2*1024*1024, ".xml", true),
          new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0"),   // pk0
        };
      var indexes = new[] {
        new Index("i0", new[] {columns[colBaseInstance], columns[colName]}, true, true),
      };
      return new TableLayout("rptdefs", columns, indexes);
    }

    //........................................................................
    internal RptdefsPrevious(PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {}
  }
}
