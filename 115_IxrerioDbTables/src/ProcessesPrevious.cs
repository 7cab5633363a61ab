/*
 * Describes the processes table of the previous database: one row per instance and process name,
 * with an optional description of up to 100 characters. It has no upgrade steps and only passes
 * this layout and its i0 index on instance and process to SimpleInstanceTable.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  public class ProcessesPrevious : SimpleInstanceTable
  {
    private const int colInstance = 0;
    private const int colProcess = 1;

    [NotNull]
    internal static TableLayout GetLayout()
    {
      Column[] columns = new[]
                         {
                           new Column("instance", Column.DataTypeEnum.Integer, false),
                           new Column("process", Column.DataTypeEnum.String, false, 30),
                           new Column("description", Column.DataTypeEnum.String, true, 100)
                         };
      var index0Columns = new[] { columns[colInstance], columns[colProcess] };
      Index[] indexes = new[] { new Index("i0", index0Columns, true, true) };
      return new TableLayout("processes", columns, indexes);
    }

    internal ProcessesPrevious([NotNull] PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {
    }
  }
}
