/*
 * Supplies the layout of the profiles table in a previous database to the base-instance table code
 * that does the reads and writes. Rows are keyed on base_instance and then id, although
 * base_instance is the last column. The document column is a zipped blob of up to 4*1024 bytes.
 */
using System;
using Core.Db.Tables;
using Core.Db.Database;

namespace Ixrerio.Db.Tables
{
  //--------------------------------------------------------------------------
  public class ProfilesPrevious: SimpleBaseInstanceTable
  {
    private const int colID = 0;
    /// <summary>
    /// Eighth entry of the columns array, so index i0 lists base_instance ahead of id even though
    /// it is stored last. Moving or adding columns means changing this value.
    /// </summary>
    private const int colBaseInstance = 7;

    //........................................................................
    internal static TableLayout GetLayout()
    {
      var columns = new Column[]
        {
          new Column("id", Column.DataTypeEnum.Integer, false, 0, 0),   // pk1
          new Column("app", Column.DataTypeEnum.Integer, true, 0, 0),
          new Column("code", Column.DataTypeEnum.String, true, 10, 0),
          new Column("name", Column.DataTypeEnum.String, true, 40, 0),
          new Column("folder", Column.DataTypeEnum.String, true, 24, 0),
          new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0),
          Column.BlobColumn("doc", true, 4*1024, ".zip", true),
          new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0"),   // pk0
        };
      var indexes = new[] {
        new Index("i0", new[] {columns[colBaseInstance], columns[colID]}, true, true),
      };
      return new TableLayout("profiles", columns, indexes);
    }

    //........................................................................
    internal ProfilesPrevious(PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {}
  }
}
