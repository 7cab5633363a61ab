/*
 * Defines the installed_profiles table layout and binds it to the open database through
 * SimpleInstanceTable. Each row holds an instance number, an upper-cased version string of up to
 * 16 characters, an integer id, a current flag, an expiration date and a crc. A single index
 * covers instance, version and id.
 */
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  /// <summary>Database table layout and routines for the installed_profiles table (one instance of the class per open database)</summary>
  public class InstalledProfilesPrevious : SimpleInstanceTable
  {
    #region Constants ----------------------------------------------------------------

    // Column indexes
    private const int colInstance = 0;
    /// <summary>
    /// Only the three indexed columns get position constants, and they must match the order of the
    /// array in GetLayout.
    /// </summary>
    private const int colVersion = 1;
    private const int colID = 2;
    #endregion
    #region Public Properties and Methods --------------------------------------------

    /// <summary>Returns table layout</summary>
    [NotNull]
    internal static TableLayout GetLayout()
    {
      var columns = new[]
        {
          new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),                            // 0
          new Column("version", Column.DataTypeEnum.String, false, 16, 0, false, true, null, StringCaseEnum.Upper), // 1
          new Column("id", Column.DataTypeEnum.Integer, false, 0, 0),                                  // 2
          new Column("current", Column.DataTypeEnum.Boolean, false, 0, 0),                             // 3
          new Column("expiration_date", Column.DataTypeEnum.XDateTime, false, 20, 0),                       // 4
          new Column("crc", Column.DataTypeEnum.Integer, false, 0, 0),                                 // 5
        };

      var indexCols = new[] {columns[colInstance], columns[colVersion], columns[colID]};
      // "i" + 0 yields the name "i0", the same name the other tables here give their first index.
      var indexes = new[] {new Index("i" + 0, indexCols, true, true)};

      return new TableLayout("installed_profiles", columns, indexes);
    }

    /// <summary>
    /// Binds to database.Database, whereas IniFilesPrevious binds to database.SharedDatabase.
    /// </summary>
    internal InstalledProfilesPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database)
    {
    }
    #endregion
  }
}
