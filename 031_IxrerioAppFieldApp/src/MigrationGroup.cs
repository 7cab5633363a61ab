/*
 * Groups MigrationTable entries under one enum value and resource name, and passes selection,
 * count resets and filters on to each table.
 */
using System.Collections.Generic;

namespace Ixrerio.App.FieldApp
{
  public class MigrationGroup
  {
    #region Fields

    private readonly MigrateGroupEnum _value;
    private readonly string _resName;
    private readonly List<MigrationTable> _tables = new List<MigrationTable>();

    #endregion

    #region Constructors

    public MigrationGroup(MigrateGroupEnum value, string resName)
    {
      _value = value;
      _resName = resName;
    }

    #endregion

    #region Properties

    /// <summary>
    /// True only when every table is selected, so an empty group reads as selected. Setting it
    /// selects or clears all the tables.
    /// </summary>
    public bool Selected
    {
      get
      {
        bool selected = true;
        foreach (MigrationTable table in _tables)
        {
          if (!table.Selected)
          {
            selected = false;
            break;
          }
        }
        return selected;
      }
      set
      {
        foreach (MigrationTable table in _tables)
        {
          table.Selected = value;
        }
      }
    }

    public MigrateGroupEnum Value
    {
      get { return _value; }
    }

    public string Name
    {
      get { return _resName; }
    }

    public List<MigrationTable> Tables
    {
      get { return _tables; }
    }
    #endregion

    #region Methods

    public void Add(MigrationTable table)
    {
      _tables.Add(table);
    }

    /// <summary>
    /// Returns the first table with that value, or null if none matches.
    /// </summary>
    public MigrationTable Get(MigrateTableEnum value)
    {
      foreach (MigrationTable table in _tables)
      {
        if (table.Value == value)
          return table;
      }
      return null;
    }

    public void ResetCounts()
    {
      foreach (MigrationTable table in _tables)
      {
        // Sets each count back to -1, the value a new MigrationTable starts with.
        table.Count = -1;
      }
    }

    public void SetFilter(bool profileTableFilterValue)
    {
      foreach (MigrationTable table in _tables)
      {
        table.SetFilter(profileTableFilterValue);
      }
    }

    public void ClearFilter()
    {
      foreach (MigrationTable table in _tables)
      {
        table.ClearFilter();
      }
    }
    #endregion
  }
}
