/*
 * Describes the profile_lists table of the previous database, holding coded list entries per
 * instance, profile and type. TYPES supplies the fixed set of type strings that the constructor
 * passes to SimpleProfileTypeTable, which uses them for type filtering. No upgrade steps are
 * defined here.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  public class ProfileListsPrevious : SimpleProfileTypeTable
  {
    /// <summary>
    /// All 15 constants below are in AllTypes. Each must fit the 16-character type column, and
    /// "AddCovOthStrComm", "CorrectionReason" and "SupplementReason" use exactly 16.
    /// </summary>
    public class TYPES
    {
      #region Public Constants

      public const string TYPE_PRICE_NOTES = "PriceNote";
      public const string TYPE_SUBROOM_CODE = "SubroomCode";
      public const string TYPE_PROFILE_COMPANY = "ProfileCompany";
      public const string TYPE_COVERAGE = "Coverage";
      public const string TYPE_SUB_COVERAGE_HOMEOWNER = "SubCoverage";
      public const string TYPE_SUB_COVERAGE_COMMERCIAL = "SubCoverageComm";
      public const string TYPE_CORRECTION_REASON = "CorrectionReason";
      public const string TYPE_SUPPLEMENT_REASON = "SupplementReason";
      public const string TYPE_SUB_COVERAGE_HOMEOWNER_STRUCTURAL = "SubCoverageStruc";
      public const string TYPE_ADDITIONAL_COV_STRUCTURAL = "AddCovStr";
      public const string TYPE_ADDITIONAL_COV_OTHER_STRUCTURES = "AddCovOthStr";
      public const string TYPE_ADDITIONAL_COV_CONTENTS = "AddCovCont";
      public const string TYPE_ADDITIONAL_COV_STRUCTURAL_COMMERCIAL = "AddCovStrComm";
      public const string TYPE_ADDITIONAL_COV_OTHER_STRUCTURES_COMMERCIAL = "AddCovOthStrComm";
      public const string TYPE_ADDITIONAL_COV_CONTENTS_COMMERCIAL = "AddCovContComm";

      #endregion

      #region Private Fields

      private static string[] _allTypes;

      #endregion

      #region Public Properties

      [NotNull]
      public static string[] AllTypes
      {
        get 
        {
          // Reads the static field once into a local, so the value returned is the one tested here
          // even if another call assigns the field in between.
          var buildTypes = _allTypes;
          if (buildTypes == null)
          {
            buildTypes = new[] { 
            TYPE_PRICE_NOTES, 
            TYPE_SUBROOM_CODE, 
            TYPE_PROFILE_COMPANY, 
            TYPE_COVERAGE, 
            TYPE_SUB_COVERAGE_HOMEOWNER, 
            TYPE_SUB_COVERAGE_COMMERCIAL, 
            TYPE_CORRECTION_REASON, 
            TYPE_SUPPLEMENT_REASON,
            TYPE_SUB_COVERAGE_HOMEOWNER_STRUCTURAL,
            TYPE_ADDITIONAL_COV_STRUCTURAL,
            TYPE_ADDITIONAL_COV_OTHER_STRUCTURES,
            TYPE_ADDITIONAL_COV_CONTENTS,
            TYPE_ADDITIONAL_COV_STRUCTURAL_COMMERCIAL,
            TYPE_ADDITIONAL_COV_OTHER_STRUCTURES_COMMERCIAL,
            TYPE_ADDITIONAL_COV_CONTENTS_COMMERCIAL};
            // Later calls return this same array object, so a change a caller makes to it is seen
            // by every other caller.
            _allTypes = buildTypes;
          }

          return buildTypes;
        }
      }

      #endregion
    }

    #region Private Constants

    private const int colInstance = 0;
    private const int colProfile = 1;
    private const int colType = 2;
    private const int colCode = 3;

    #endregion

    [NotNull]
    internal static TableLayout GetLayout()
    {
      Column[] columns = new[]
                         {
                           new Column("instance", Column.DataTypeEnum.Integer, false),
                           new Column("profile", Column.DataTypeEnum.String, false,
                             2, 0, true, true, null, StringCaseEnum.Upper),
                           new Column("type", Column.DataTypeEnum.String, false, 16, 0, false, true, null, StringCaseEnum.Unknown),
                           new Column("code", Column.DataTypeEnum.String, false, 64),
                           new Column("description", Column.DataTypeEnum.String, true, 256)
                         };
      // Entries are unique per instance, profile, type and code under i0.
      var index0Columns = new[] { columns[colInstance], columns[colProfile], columns[colType], columns[colCode] };
      Index[] indexes = new[]
                        {
                          new Index("i0", index0Columns, true, true)
                        };
      return new TableLayout("profile_lists", columns, indexes);
    }

    /// <summary>
    /// Reading TYPES.AllTypes here builds and caches the type array on first construction.
    /// </summary>
    internal ProfileListsPrevious([NotNull] PreviousDatabase database)
      : base(GetLayout(), database.Database, TYPES.AllTypes)
    {
    }
  }
}
