/*
 * Holds one migratable table's identity, selection, count and an optional filter that keeps either
 * profile or non-profile tables. InFilterAndSelected combines the selection and the filter.
 */
namespace Ixrerio.App.FieldApp
{
  public class MigrationTable
  {
    #region Fields

    private readonly MigrateTableEnum _value;
    private readonly bool _profileTable;
    private readonly string _resName;
    private readonly string _resDesc;
    private bool _selected, _filtered, _profileTableFilterValue;
    private int _count = -1;

    #endregion

    #region Constructors

    public MigrationTable(MigrateTableEnum value, bool profileTable, string resName, string resDesc)
    {
      _value = value;
      _profileTable = profileTable;
      _resName = resName;
      _resDesc = resDesc;
    }

    #endregion

    #region Properties

    public bool Selected
    {
      get { return _selected; }
      set { _selected = value; }
    }

    /// <summary>
    /// An unselected table is always false. A selected PriceLists table is always true. Otherwise
    /// the table passes when no filter is set or its profile flag matches the filter value. For
    /// example, with SetFilter(true), a selected non-profile table gives false.
    /// </summary>
    public bool InFilterAndSelected
    {
      get
      {
        if (!_selected)
          return false;

        if (_value == MigrateTableEnum.PriceLists)
          return true;

        return !_filtered || _profileTable == _profileTableFilterValue;
      }
    }

    public int Count
    {
      get { return _count; }
      set { _count = value; }
    }

    public string Name
    {
      get { return _resName; }
    }

    public string Description
    {
      get { return _resDesc; }
    }

    public MigrateTableEnum Value
    {
      get { return _value; }
    }

    public bool ProfileTable
    {
      get { return _profileTable; }
    }
    #endregion

    #region Methods

    public void SetFilter(bool profileTableFilterValue)
    {
      _filtered = true;
      _profileTableFilterValue = profileTableFilterValue;
    }

    public void ClearFilter()
    {
      // The stored filter value is kept but is ignored until SetFilter is called again.
      _filtered = false;
    }
    #endregion
  }
}
