using System;
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  /// <summary>Database table layout and routines for the global_data table (one instance of the class per open database)</summary>
  public class GlobalDataPrevious : SimpleBaseInstanceTypeTable
  {
    #region Constants ----------------------------------------------------------------

    // Column indexes
    private const int colType = 0;
    /// <summary>
    /// These indexes must match the positions in the column array built in GetLayout.
    /// </summary>
    private const int colCode = 1;
    private const int colBaseInstance = 4;
    #endregion
    #region Public Properties and Methods --------------------------------------------

    /// <summary>Returns table layout</summary>
    [NotNull]
    internal static TableLayout GetLayout()
    {
      // The data blob holds compressed documents stored with a .zip extension and is capped at
      // 33554432 bytes (32 MiB).
      var c = new[]
        {
          new Column("type", Column.DataTypeEnum.String, false, 32, 0, false, true, null, StringCaseEnum.Upper), // 0
          new Column("code", Column.DataTypeEnum.String, false, 64, 0),                                          // 1
          new Column("description", Column.DataTypeEnum.String, true, 256, 0),                                   // 2
          Column.BlobColumn("data", true, 33554432, ".zip", true),                                             // 3
          new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0"),            // 4
        };

      // The unique key is (base_instance, type, code), so one code per type may exist separately
      // in each base instance.
      var indexCols = new[]
        {
          c[colBaseInstance],
          c[colType],
          c[colCode],
        };

      const int found = 0;
      // Builds the single index name "i0"; the found constant only supplies the suffix.
      var indexes = new[] {new Index("i" + found, indexCols, true, true)};

      return new TableLayout("global_data", c, indexes);
    }
    #endregion
    #region Internal Methods ---------------------------------------------------------

    /// <summary>
    /// TYPES.AllTypes becomes the table's allowed type list, so a new type constant must also be
    /// added to that array.
    /// </summary>
    internal GlobalDataPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database, TYPES.AllTypes)
    {
    }

    /// <summary>Type values</summary>
    public class TYPES
    {
      #region Types - these type strings must be the same in all products, do not arbitrarily change any of these!

      /// <summary>Catalog of pricelist names for bid edits and download</summary>
      public const string TYPE_PL_CATALOG = "PLCatalog";

      /// <summary>Sketch item descriptions document</summary>
      public const string TYPE_SKETCH_ITEM_DEFS = "SketchItemDefs";

      /// <summary>Integrated search mappings document</summary>
      public const string TYPE_INTEGRATED_SEARCH_MAPPINGS = "IntegratedSearchMappings";

      /// <summary>Current XCMIL instance - for Upgrade From wizard</summary>
      public const string TYPE_XCMIL_CURRENT_INSTANCE = "XCMILCurrentInstance";

      /// <summary>Earliest date a change to instance has been made</summary>
      public const string TYPE_EARLIEST_DATA_UPDATE = "EarliestDataUpdate";

      /// <summary>The Xactnet version number existed during xactnet upgrade</summary>
      public const string TYPE_BASE_XACTNET_VERSION = "BaseXactNetVersion";

      /// <summary>XCAnalyze toolbar version control info</summary>
      public const string TYPE_VERSION_CONTROL = "VersionControl";

      /// <summary>The filter used to compare pricelists between profiles in XCM</summary>
      public const string TYPE_PRICELIST_FILTER = "PricelistFilter";

      /// <summary>XCLogin 71/13 CCServer URL override, if exists in global_data, overrides CCServer URL in xcentral.ini file</summary>
      public const string TYPE_CC_SERVER_URL = "CCServerURL";

      /// <summary>Corrosion mitigation service settings</summary>
      public const string TYPE_CORROSION_MITIGATION = "CorrosionMitigation";

      /// <summary>Manage Pricelist split settings</summary>
      public const string TYPE_PL_SPLIT_DOC = "PLSplitDoc";

      /// <summary>Depreciation Details Table</summary>
      public const string TYPE_DEPRECIATION_LIST = "DeprList";

      /// <summary>Note templates (claim library only)</summary>
      public const string TYPE_NOTE_TEMPLATES = "NoteTemplate";

      /// <summary>MIL index file name</summary>
      public const string TYPE_MIL_SEARCH_INDEX_NAME = "MILSearchIndexName";

      /// <summary>PL index file name</summary>
      public const string TYPE_PL_SEARCH_INDEX_NAME = "PLSearchIndexName";

      /// <summary>Optional location of repositories folders</summary>
      public const string TYPE_REPOS_PATH = "ReposPath";

      #endregion

      /// <summary>
      /// Lazily built list; two threads racing here each build an equal array, and the last write
      /// wins without harm.
      /// </summary>
      private static string[]? _allTypes;
      [NotNull]
      public static string[] AllTypes
      {
        get
        {
          // Reading into a local ensures the returned value is the one that was tested for null.
          var localAllTypes = _allTypes;
          if (localAllTypes == null)
          {
            // Every TYPE_ constant must appear here, because this array is the one passed as the
            // table's allowed types.
            localAllTypes = new[]
              {
                TYPE_PL_CATALOG,
                TYPE_SKETCH_ITEM_DEFS,
                TYPE_INTEGRATED_SEARCH_MAPPINGS,
                TYPE_XCMIL_CURRENT_INSTANCE,
                TYPE_EARLIEST_DATA_UPDATE,
                TYPE_BASE_XACTNET_VERSION,
                TYPE_VERSION_CONTROL,
                TYPE_PRICELIST_FILTER,
                TYPE_CC_SERVER_URL,
                TYPE_CORROSION_MITIGATION,
                TYPE_PL_SPLIT_DOC,
                TYPE_DEPRECIATION_LIST,
                TYPE_NOTE_TEMPLATES,
                TYPE_MIL_SEARCH_INDEX_NAME,
                TYPE_PL_SEARCH_INDEX_NAME,
                TYPE_REPOS_PATH,
              };
            _allTypes = localAllTypes;
          }
          return localAllTypes;
        }
      }
    }
    #endregion
  }
}
