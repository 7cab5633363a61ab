/*
 * Describes the pricelist_filters table of the previous database: an instance, a two-character
 * profile declared upper case, a 32-character name, a system flag and a doc blob. The class adds
 * nothing to SimpleProfileTable beyond passing in this layout and the database.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  public class PricelistFiltersPrevious : SimpleProfileTable
  {
    private const int colInstance = 0;
    private const int colProfile = 1;
    private const int colName = 2;

    [NotNull]
    internal static TableLayout GetLayout()
    {
      var columns = new[]
                      {
                        new Column("instance", Column.DataTypeEnum.Integer, false),
                        new Column("profile", Column.DataTypeEnum.String, false, 2, 0,
                                   true, true, null, StringCaseEnum.Upper),
                        new Column("name", Column.DataTypeEnum.String, false, 32, 0),
                        new Column("system", Column.DataTypeEnum.Boolean, true),
                        Column.BlobColumn("doc", true, 524288, "", false)
                      };

      // i0 keys on instance, profile and name; system and doc have no position constants because
      // nothing here reads them by index.
      var index0Columns = new[] { columns[colInstance], columns[colProfile], columns[colName] };
      var indexes = new[]
                      {
                        new Index("i0", index0Columns, true, true)
                      };

      return new TableLayout("pricelist_filters", columns, indexes);
    }

    internal PricelistFiltersPrevious([NotNull] PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {
    }
  }
}
