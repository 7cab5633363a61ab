using System;
using System.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  /// <summary>Database table layout and routines for the group_codes table (one instance of the class per open database)</summary>
  public class GroupCodesPrevious : SimpleProfileTable
  {
    #region Constants ----------------------------------------------------------------

    // Column indexes
    private const int colInstance = 0;
    /// <summary>
    /// These indexes must match the positions in the column array in GetLayout.
    /// </summary>
    private const int colProfile = 1;
    private const int colCode = 2;
    private const int colDesc = 3;
    #endregion
    #region Private Members ----------------------------------------------------------

    // Database column widths
    private const int dbLengthCode = 60;
    #endregion
    #region Public Properties and Methods -----------------------------------------

    /// <summary>Returns table layout</summary>
    [NotNull]
    internal static TableLayout GetLayout()
    {
      // Code and description share the width dbLengthCode, so a description value can move into
      // code without truncation.
      var c = new[]
        {
          new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),                             // 0
          new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Unknown), // 1
          new Column("code", Column.DataTypeEnum.String, false, dbLengthCode, 0),                         // 2
          new Column("description", Column.DataTypeEnum.String, true, dbLengthCode, 0),                   // 3
          new Column("type", Column.DataTypeEnum.Integer, true, 0, 0),                                  // 4
        };

      // Unique key is (instance, profile, code); two rows in the same instance and profile cannot
      // share a code.
      var indexCols = new[] {c[colInstance], c[colProfile], c[colCode]};

      const int found = 0;
      var indexes = new[] {new Index("i" + found, indexCols, true, true)};

      return new TableLayout("group_codes", c, indexes);
    }

    internal GroupCodesPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database)
    {
    }

    /// <summary>Updates layout and data to current schema version - returns false on error and does not rollback any changes</summary>
    /// <param name="layoutVersion">Layout version</param>
    /// <param name="updateLayout">True if layout is to be updated</param>
    /// <param name="updateData">True if data is to be updated</param>
    /// <param name="reason">Reason for failure or null to indicate success</param>
    public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string? reason)
    {
      reason = null;

      switch (layoutVersion)
      {
        // Only layout version 6 needs changes here; any other version passes through and returns
        // true.
        case 6: // Just edit: 84/1 improve code column width
        {
          // Widens code from 20 to 60 characters, which must happen before data copies longer
          // description text into code.
          if (updateLayout && !AlterColumnWidth("code", 20, dbLengthCode, out reason))
            return false;

          if (updateData)
          {
            // First swap those rows with a space in the first character of the desc and a code in desc to make code and desc correct - note that 83/1 was selecting any non-space character as the boundary, I changed it to a space only because that's the only kind we've found
            int[] cols = { colCode, colDesc, };
            // Selects rows whose description is non-null and starts with a space;
            // the same filter is used again in the second pass.
            var where = new WhereConditions(new WhereCondition(colDesc, WhereCondition.CompareTypeEnum.Like, " %"));
            where.And(new WhereCondition(colDesc, WhereCondition.CompareTypeEnum.NotEqual));
            // Distinct (code, desc) pairs are used so each pair is updated once, whatever instance
            // or profile it belongs to.
            if (GetDataRowsDistinct(cols, where, null, out DataRowCollection dataRows))
            {
              foreach (DataRow dataRow in dataRows)
              {
                string? argCode = GetColumnAsString(colCode, dataRow);
                string? argDesc = GetColumnAsString(colDesc, dataRow);
                var values = new[]
                  {
                    new ColumnValue(colCode, argDesc),
                    new ColumnValue(colDesc, string.Empty),
                  };
                WhereConditions whereArg = new WhereConditions(new WhereCondition(colCode, argCode));
                whereArg.And(new WhereCondition(colDesc, argDesc));
                // The update result is ignored, so a row that fails here is left for the second
                // pass.
                Update(values, whereArg);
              }
            }

            // 84/1 Next - change old layout ' - ' to new single space codes in description - error in 83/1 caused it not to be done
            cols = new[] {colInstance, colProfile, colCode, colDesc,};
            // A failed query is treated as nothing to fix and reports success.
            if (!GetDataRows(cols, where, null, out dataRows))
              return true; // Nothing to fix
            int updateCount = 0;
            foreach (DataRow dataRow in dataRows)
            {
              var values = new[]
                {
                  new ColumnValue(colCode, GetColumnAsString(colDesc, dataRow)),
                  new ColumnValue(colDesc, string.Empty),
                };

              // Rows are matched on the full unique key so only this row's code and description
              // change.
              WhereConditions whereArg = new WhereConditions(new WhereCondition(colInstance, GetColumnAsInteger(colInstance, dataRow)));
              whereArg.And(new WhereCondition(colProfile, GetColumnAsString(colProfile, dataRow)));
              whereArg.And(new WhereCondition(colCode, GetColumnAsString(colCode, dataRow)));
              // updateCount is only increased when Update returns a negative value, and the count
              // is never read afterwards.
              if (Update(values, whereArg) < 0)
                checked { updateCount++; }
            }
          }
          break;
        }
      }
      return true;
    }
    #endregion
  }
}
