/*
 * Gives the inherited instance-table code the layout of the program_updates table in a previous
 * database. Rows are keyed on instance, type and id, and each carries a zipped document blob of up
 * to 32*1024*1024 bytes.
 */
using System;
using Core.Db.Tables;
using Core.Db.Database;

namespace Ixrerio.Db.Tables
{
  //--------------------------------------------------------------------------
  public class ProgramUpdatesPrevious: SimpleInstanceTable
  {
    /// <summary>
    /// Indexes into the columns array from GetLayout, used to build index i0 in key order.
    /// </summary>
    private const int colInstance = 0;
    private const int colType = 1;
    private const int colID = 2;

    //........................................................................
    internal static TableLayout GetLayout()
    {
      var columns = new[]
        {
          new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),    // pk0
          new Column("type", Column.DataTypeEnum.Integer, false, -1, 0),    // pk1
          new Column("id", Column.DataTypeEnum.Integer, false, -1, 0),    // pk2
          Column.BlobColumn("doc", true, 32*1024*1024, ".zip", true),
        };
      var indexes = new[] {
        new Index("i0", new[] {columns[colInstance], columns[colType], columns[colID]}, true, true),
      };
      return new TableLayout("program_updates", columns, indexes);
    }

    //........................................................................
    internal ProgramUpdatesPrevious(PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {}
  }
}
