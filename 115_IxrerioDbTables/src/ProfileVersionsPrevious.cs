/*
 * Describes the profile_versions table of a previous database so the inherited instance-table code
 * can read it. The layout has five columns and is keyed on instance, id and version, with a single
 * index over those three. The constructor builds a fresh layout and hands it, with the wrapped
 * database, to the base class.
 */
using System;
using Core.Db.Tables;
using Core.Db.Database;

namespace Ixrerio.Db.Tables
{
  //--------------------------------------------------------------------------
  public class ProfileVersionsPrevious: SimpleInstanceTable
  {
    /// <summary>
    /// Positions in the columns array built by GetLayout, which index i0 uses to pick its columns.
    /// They must stay in step with that array's order.
    /// </summary>
    private const int colInstance = 0;
    private const int colID = 1;
    private const int colVersion = 2;

    //........................................................................
    internal static TableLayout GetLayout()
    {
      var columns = new[]
        {
          new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),    // pk0
          new Column("id", Column.DataTypeEnum.Integer, false, 0, 0),    // pk1
          new Column("version", Column.DataTypeEnum.String, false, 16, 0, false, true, null, StringCaseEnum.Upper),    // pk2
          new Column("expiration_date", Column.DataTypeEnum.XDateTime, false, 20, 0),
          new Column("crc", Column.DataTypeEnum.Integer, false, 0, 0),
        };
      var indexes = new[] {
        new Index("i0", new[] {columns[colInstance], columns[colID], columns[colVersion]}, true, true),
      };
      return new TableLayout("profile_versions", columns, indexes);
    }

    //........................................................................
    internal ProfileVersionsPrevious(PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {}
  }
}
