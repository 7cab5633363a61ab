/*
 * Extends SimpleProfileTable with type filtering for tables that have a "type" column. The
 * constructor takes the full list of type strings, and the settable Types list narrows the
 * conditions built by GetFilterConditions.
 */
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  public class SimpleProfileTypeTable : SimpleProfileTable, ISimpleTypeTable, ITable
  {
    #region Private Fields

    private readonly int _colType;

    [NotNull]
    private readonly string[] _allTypes;

    #endregion

    #region Constructors

    public SimpleProfileTypeTable([NotNull] TableLayout layout, [CanBeNull] Core.Db.Database.Database database,
      [NotNull] string[] allTypes)
      : base(layout, database)
    {
      // Looks up the column by name, so every layout passed in must include a column named "type".
      _colType = GetColumnIndex("type");
      _allTypes = allTypes;
      // No type restriction is set at construction; callers assign Types before filtering.
      Types = null;
    }

    #endregion

    #region Public Properties

    [CanBeNull]
    public string[] Types { get; set; }

    [NotNull]
    public string[] AllTypes
    {
      get { return _allTypes; }
    }

    #endregion

    #region Public Methods

    [NotNull]
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
    {
      WhereConditions conds = base.GetFilterConditions(filterLevel);
      // Adds the Types restriction for the requested filter level to the conditions from the base
      // class, using the "type" column.
      SimpleTypeTable.AddTypesToWhereConditions(filterLevel, Types, _colType, conds);
      return conds;
    }

    #endregion
  }
}
