// Written from its callers (MigrateEngine's readers of the previous version's rows, which call
// row.ColumnAsString("name") and the like): no part holds these DataRow extensions. Each reads the
// column with Core.Interface.IDatabase.IDbUtils' ColumnAs* of the same name (DBNull gives the empty or
// default value).
using System.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.App.FieldApp
{
  internal static class DataRowExtensions
  {
    internal static string ColumnAsString([NotNull] this DataRow row, [NotNull] string columnName)
    {
      return IDbUtils.ColumnAsString(row, columnName);
    }

    internal static string ColumnAsString([NotNull] this DataRow row, [NotNull] string columnName, bool allowNull)
    {
      return IDbUtils.ColumnAsString(row, columnName, allowNull);
    }

    internal static int ColumnAsInteger([NotNull] this DataRow row, [NotNull] string columnName)
    {
      return IDbUtils.ColumnAsInteger(row, columnName);
    }

    internal static byte[] ColumnAsBlob([NotNull] this DataRow row, [NotNull] string columnName)
    {
      return IDbUtils.ColumnAsBlob(row, columnName);
    }

    internal static bool ColumnAsBoolean([NotNull] this DataRow row, [NotNull] string columnName)
    {
      return IDbUtils.ColumnAsBoolean(row, columnName);
    }

    internal static XWDateTime ColumnAsXDateTime([NotNull] this DataRow row, [NotNull] string columnName)
    {
      return IDbUtils.ColumnAsXDateTime(row, columnName);
    }
  }
}
