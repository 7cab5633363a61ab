/*
 * Describes the process_activities table of the previous database and widens its text column at
 * layout version 13. Rows are keyed by instance, process and activity, and the two indexes hold
 * those same three columns in different orders.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  public class ProcessActivitiesPrevious : SimpleInstanceTable
  {
    private const int colInstance = 0;
    private const int colProcess = 1;
    private const int colActivity = 2;

    private const int dbLengthText = 3820;

    [NotNull]
    internal static TableLayout GetLayout()
    {
      Column[] columns = new[]
                         {
                           new Column("instance", Column.DataTypeEnum.Integer, false),
                           new Column("process", Column.DataTypeEnum.String, false, 30),
                           new Column("activity", Column.DataTypeEnum.String, false, 30),
                           new Column("description", Column.DataTypeEnum.String, true, 100),
                           new Column("text", Column.DataTypeEnum.String, true, dbLengthText)
                         };
      var index0Columns = new[] { columns[colInstance], columns[colProcess], columns[colActivity] };
      // i1 repeats the columns of i0 but puts activity ahead of process.
      var index1Columns = new[] { columns[colInstance], columns[colActivity], columns[colProcess] };
      Index[] indexes = new[]
                        {
                          new Index("i0", index0Columns, true, true),
                          new Index("i1", index1Columns, true, false)
                        };
      return new TableLayout("process_activities", columns, indexes);
    }

    internal ProcessActivitiesPrevious([NotNull] PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {
    }

    #region Public Methods

    /// <summary>
    /// Only version 13 does any work, and only when updateLayout is set; updateData is ignored. If
    /// the width change fails, reason holds the message from AlterColumnWidth; otherwise it is
    /// null.
    /// </summary>
    public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
    {
      switch (layoutVersion)
      {
        case 13:
          // extended text from 2K to 4K
          if ((updateLayout) && (!AlterColumnWidth("text", 2048, dbLengthText, out reason)))
          {
            return false;
          }
          break;
      }

      reason = null;
      return true;
    }

    #endregion
  }
}
