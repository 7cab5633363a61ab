/*
 * Describes the reminders table of a previous database for the inherited instance-table code.
 * Within an instance, each row is identified by a date-time key.
 */
using System;
using Core.Db.Tables;
using Core.Db.Database;

namespace Ixrerio.Db.Tables
{
  //--------------------------------------------------------------------------
  public class RemindersPrevious: SimpleInstanceTable
  {
    private const int colInstance = 0;
    private const int colKey = 1;
    /// <summary>
    /// Position 2 (description) is skipped because no index uses it; start_ is the fourth column.
    /// </summary>
    private const int colStart = 3;

    //........................................................................
    internal static TableLayout GetLayout()
    {
      var columns = new[] {
        new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
        new Column("key", Column.DataTypeEnum.XDateTime, false, 20, 0),
        new Column("description", Column.DataTypeEnum.String, true, 100, 0),
        new Column("start_", Column.DataTypeEnum.XDateTime, false, 20, 0),
      };
      // i0 identifies a reminder by instance and key. i1 orders the same instance by start_ and
      // then key, so rows that share a start time still sort in a fixed order.
      var indexes = new[] {
        new Index("i0", new[] {columns[colInstance], columns[colKey]}, true, true),
        new Index("i1", new[] {columns[colInstance], columns[colStart], columns[colKey]}, false, false),
      };
      return new TableLayout("reminders", columns, indexes);
    }

    //........................................................................
    internal RemindersPrevious(PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {}
  }
}
