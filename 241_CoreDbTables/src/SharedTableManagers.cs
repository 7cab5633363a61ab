/*
 * Wraps a single SharedTables manager in a TableManagerCollection and keeps a typed reference to
 * it for the Shared property. The reference is found by scanning the collection once in the
 * constructor.
 */
namespace Core.Db.Tables
{
  using Core.Db.Database;
  using Core.Interface.IDatabase;
  using Core.Sys;

  public class SharedTableManagers : TableManagerCollection
  {
    public SharedTableManagers(SharedTables sharedTables) : base(new TableManager[] { sharedTables })
    {
      this.AssignLocalCopies();
    }

    public SharedTables Shared
    {
      get
      {
        return this._sharedTables;
      }
    }

    /// <summary>
    /// If several managers were SharedTables, the last one found would be kept.
    /// </summary>
    void AssignLocalCopies()
    {
      foreach (ITableManager manager in base.TableManagers)
      {
        SharedTables tables = (manager as TableManager) as SharedTables;
        if (tables != null)
        {
          this._sharedTables = tables;
        }
      }
    }

    private SharedTables _sharedTables;
  }
}
