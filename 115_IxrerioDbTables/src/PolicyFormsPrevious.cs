/*
 * Maps the policy_forms table of the previous database and upgrades it by layout version.
 * GetLayout builds the columns and index i0 and also stores i0 in a static field; the constructor
 * calls GetLayout, so that field is set before UpdateLayout can rebuild the index. Version 5 adds
 * the profile and description columns, rebuilds i0, then Migrate_Pre_27_1 copies each unassigned
 * form of the current instance to every installed profile through CopyProfile and deletes the
 * unassigned originals.
 */
using System.Data;
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  public class PolicyFormsPrevious : SimpleProfileTable
  {
    /// <summary>
    /// Column positions in the array built by GetLayout; reordering that array means renumbering
    /// these.
    /// </summary>
    private const int colInstance = 0;
    private const int colCode = 1;
    private const int colEdition = 2;
    private const int colProfile = 3;
    private const int colDescription = 4;

    private const int dbLengthCode = 16;

    [NotNull]
    private readonly PreviousDatabase _previousDatabase;

    /// <summary>
    /// Replaced on every GetLayout call, so each new instance installs its own Index object;
    /// UpdateLayout version 5 reads it.
    /// </summary>
    private static Index _index0;

    [NotNull]
    internal static TableLayout GetLayout()
    {
      Column[] columns = new[]
                           {
                             new Column("instance", Column.DataTypeEnum.Integer, false),
                             new Column("code", Column.DataTypeEnum.String, false, dbLengthCode),
                             new Column("edition", Column.DataTypeEnum.String, false, 7),
                             new Column("profile", Column.DataTypeEnum.String, false, 2,
                               0, true, true, string.Empty, StringCaseEnum.Upper),
                             new Column("description", Column.DataTypeEnum.String, true, 64)
                           };
      // The key order is instance, profile, code, edition, so profile comes ahead of code once
      // version 5 adds it.
      var index0Columns = new[] { columns[0], columns[3], columns[1], columns[2] };
      _index0 = new Index("i0", index0Columns, true, true);
      Index[] indexes = new[] { _index0 };

      return new TableLayout("policy_forms", columns, indexes);
    }

    #region Constructors

    internal PolicyFormsPrevious([NotNull] PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {
      _previousDatabase = database;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// updateLayout gates the schema change and updateData gates the row migration, so a caller can
    /// run the two as separate passes. Versions without a case return true with reason null.
    /// </summary>
    public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
    {
      reason = null;

      switch (layoutVersion)
      {
        case 1:
          // extended code from 10 to 16 characters
          if ((updateLayout) && (!AlterColumnWidth("code", 10, dbLengthCode, out reason)))
          {
            return false;
          }
          break;
        case 5:
          if (updateLayout)
          {
            // Indexes 3 and 4 are profile and description; i0 is rebuilt only after they exist
            // because it includes profile.
            if (!AddNewColumns(new[] { 3, 4 }, out reason))
            {
              return false;
            }
            if (!RecreateIndex(_index0, out reason))
            {
              return false;
            }
          }
          if ((updateData) && (!Migrate_Pre_27_1(out reason)))
          {
            return false;
          }
          break;
      }

      return true;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Example: with installed profiles A and B, an unassigned form with code X becomes rows (A, X)
    /// and (B, X), and the row with the empty profile is then deleted. The installed profile list
    /// has to be set on PreviousDatabase first.
    /// </summary>
    private bool Migrate_Pre_27_1([CanBeNull] out string reason)
    {
      // Counts this instance's rows that match the profile condition; a negative result from Count
      // is treated as a read failure.
      var conds = new WhereConditions(new WhereCondition(colInstance, Instance));
      conds.And(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.Equal));

      int policyFormsCount = Count(conds, -1);

      if (policyFormsCount == 0)
      {
        // all policy forms are already assigned to profiles 
        reason = null;
        return true;
      }
      if (policyFormsCount < 0)
      {
        reason = Core.Data.Res.RS.COULD_NOT_GET_FROM_TABLE;
        return false;
      }

      if (_previousDatabase._installedProfilesForConversion == null)
      {
        reason = "Must set _installedProfilesForConversion in PreviousDatabase before launching conversions";
        return false;
      }

      // Nulls are skipped and AddIfNotExists drops repeats, so a list of A, null, A yields only A
      // and each profile is copied once.
      SysDictionary<string> installedProfiles = new SysDictionary<string>();
      foreach (string profile in _previousDatabase._installedProfilesForConversion)
      {
        if (profile != null)
        {
          installedProfiles.AddIfNotExists(profile);
        }
      }

      // Sets every matched row to the empty profile, so CopyProfile can read them all with a
      // single empty-profile condition.
      ColumnValue[] colVals = new[]
                                {
                                  new ColumnValue(colProfile, string.Empty)
                                };
      Update(colVals, conds);

      foreach (string profile in installedProfiles)
      {
        // The source is the current instance and the empty profile.
        if (!CopyProfile(Instance, Instance, string.Empty, profile))
        {
          reason = Ixrerio.Data.Res.RS.UNABLE_TO_SETUP_DATA_FOR_PROFILE(profile ?? "<null>");
          return false;
        }
      }

      // Runs only after every copy has succeeded; an earlier return leaves the empty-profile rows
      // in place as the copy source.
      conds = new WhereConditions(new WhereCondition(colInstance, Instance));
      conds.And(new WhereCondition(colProfile, string.Empty));
      if (Delete(conds) < 0)
      {
        reason = Core.Data.Res.RS.COULD_NOT_DELETE_FROM_TABLE;
        return false;
      }

      reason = null;
      return true;
    }

    /// <summary>
    /// Copies code, edition and description from one instance and profile pair to another. An empty
    /// source returns true.
    /// </summary>
    private bool CopyProfile(int fromInstance, int toInstance, [CanBeNull] string fromProfile, [CanBeNull] string toProfile)
    {
      int[] cols = new[] { colCode, colEdition, colDescription };

      var conds = new WhereConditions(new WhereCondition(colInstance, fromInstance));
      conds.And(new WhereCondition(colProfile, fromProfile));

      int errorCount = 0;

      DataRowCollection rows;
      // If the read fails, the copy is reported as failed.
      if (GetDataRows(cols, conds, null, out rows))
      {
        foreach (DataRow row in rows)
        {
          var columnValues = new[]
                               {
                                 new ColumnValue(colInstance, toInstance),
                                 new ColumnValue(colProfile, toProfile),
                                 new ColumnValue(colCode, GetColumnAsString(colCode, row)),
                                 new ColumnValue(colEdition, GetColumnAsString(colEdition, row)),
                                 new ColumnValue(colDescription, GetColumnAsString(colDescription, row))
                               };
          string errorMsg = "";
          bool duplicateKey = false;
          // A duplicate key is not counted as an error, so rerunning over rows already copied
          // still succeeds; the loop goes on after a failure so the remaining rows are still
          // tried.
          if (!Insert(columnValues, ref duplicateKey, ref errorMsg) && !duplicateKey)
          {
            errorCount++;
          }
        }
      }
      else
      {
        errorCount++;
      }

      return errorCount == 0;
    }
    #endregion
  }
}
