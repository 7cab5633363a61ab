/*
 * Describes the graphics table for SimpleBaseInstanceTable. GetLayout builds four columns and one
 * index, and the constructor passes that layout and the open database's Database to the base
 * class, whose filter then adds a base_instance condition. The col constants are positions in the
 * GetLayout column array and must stay in step with it.
 */
using Core.Db.Database;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  /// <summary>Database table layout and routines for the graphics table</summary>
  public class GraphicsPrevious : SimpleBaseInstanceTable
  {
    #region Constants ----------------------------------------------------------------

    // Column indexes
    private const int colType = 0;
    private const int colName = 1;
    /// <summary>
    /// colBaseInstance is 3, not 2, because the graphic blob column sits at position 2 in the
    /// array.
    /// </summary>
    private const int colBaseInstance = 3;
    #endregion
    #region Public Properties and Methods --------------------------------------------

    /// <summary>Returns table layout</summary>
    [NotNull]
    internal static TableLayout GetLayout()
    {
      var columns = new[]
        {
          new Column("type", Column.DataTypeEnum.String, false, 1, 0, true, true, null, StringCaseEnum.Upper), // 0
          new Column("name", Column.DataTypeEnum.String, false, 10, 0),                                        // 1
          Column.BlobColumn("graphic", true, 1048576, ".jpg", false),                                        // 2
          new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0"),          // 3
        };

      // Index columns start with base_instance, then type and name.
      var indexCols = new[]
        {
          columns[colBaseInstance],
          columns[colType],
          columns[colName],
        };

      const int found = 0;
      // found is 0, so the index is named "i0".
      var indexes = new[] {new Index("i" + found, indexCols, true, true)};

      return new TableLayout("graphics", columns, indexes);
    }

    internal GraphicsPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database)
    {
    }
    #endregion
  }
}
