using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
  /// <summary>
  /// Manages the ixrerio database table <c>processes</c>.
  /// <para>
  /// This is a restricted instance table. That means, all operations are only
  /// operating on records matching a specific instance. This instance is
  /// specified when the object is constructed.
  /// Each record in this table has the following columns: instance, process and
  /// description.
  /// The primary key is the pair (instance, process).
  /// </para>
  /// </summary>
  [Serializable]
  public class Process : Xm8InstanceTable, IProcess
  {
    //
    // column indexes
    //

    /// <summary>Instance column.</summary>
    private const int colInstance = 0;
    /// <summary>Process column.</summary>
    private const int colProcess = 1;
    /// <summary>Description column.</summary>
    private const int colDesc = 2;

    //
    // database column length constants
    //

    /// <summary>Process maximum length.</summary>
    internal const int dbLengthProcess = 30;

    /// <summary>Description maximum length.</summary>
    internal const int dbLengthDesc = 100;

    /// <summary>
    /// Built once on first use and shared by all instances. As in PriceListFilter, the lazy build
    /// has no lock.
    /// </summary>
    private static TableLayout _layout;

    [NotNull]
    internal static TableLayout GetLayout()
    {
      if (_layout == null)
      {
        // create the columns (in order!)
        var columns = new[]
        {
          new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
          new Column("process", Column.DataTypeEnum.String, false, dbLengthProcess, 0),
          new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0)
        };

        // create the tables indexes
        var indexes = new[]
        {
          // * primary key
          // [instance, process] = unique = primary
          new Index("i0", new[] { columns[colInstance], columns[colProcess] }, true, true)
        };
        _layout = new TableLayout("processes", columns, indexes);
      }

      return _layout;
    }

    /// <summary>
    /// Constructs the database object for the specified database and table owner
    /// and with the specified tables container object.
    /// </summary>
    /// <param name="database">The database.</param>
    /// <param name="tableOwner">The owner of all tables.</param>
    /// <param name="xm8Tables">The ixrerio tables that contains this object.</param>
    public Process(Database database, string tableOwner, Xm8Tables xm8Tables) :
      base(GetLayout(), database, tableOwner, xm8Tables)
    {
    }

    /// <summary>
    /// Copy constructor. Constructs a copy of the specified process table.
    /// </summary>
    /// <param name="table">The process.</param>
    public Process(Process table) :
      base(table)
    {
    }

    /// <summary>
    /// Constructs an object of this class with the specified properties.
    /// </summary>
    /// <returns>The new object.</returns>
    public override ITable ConstructCopy()
    {
      return new Process(this);
    }

    /// <summary>
    /// Gets the index of the instance column.
    /// </summary>
    /// <returns>The instance column index.</returns>
    public override int InstanceColumn
    {
      get { return colInstance; }
    }

    /// <summary>
    /// Unlike PriceListFilter, no extra profile condition applies. A null process matches every row
    /// of the instance.
    /// </summary>
    private WhereConditions GetWhereConditions(string process)
    {
      // instance filters here!
      var conditions = GetFilterConditions();
      if (process != null)
        conditions.And(new WhereCondition(colProcess, process));

      return conditions;
    }

    #region ITables.IProcess Members

    /// <summary>
    /// Check if the specified process already exists.
    /// </summary>
    /// <param name="process">The process.</param>
    /// <returns>True if existing.</returns>
    public bool Exists(string process)
    {
      try
      {
        // Any exception is reported as "does not exist".
        return Count(GetWhereConditions(process), 1) > 0;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Adds the specified process and its description.
    /// </summary>
    /// <param name="record">The record.</param>
    /// <returns>True if success otherwise false.</returns>
    public bool Add(ProcessRecord record)
    {
      var values = new[] 
      { 
        new ColumnValue(colInstance, Instance),
        new ColumnValue(colProcess, record.Process),
        new ColumnValue(colDesc, record.Description),
      };
      // An existing (instance, process) pair breaks the primary key, and Insert then returns
      // false.
      return Insert(values);
    }

    /// <summary>
    /// Gets process and its description.
    /// </summary>
    /// <param name="process">The process.</param>
    /// <param name="record">The description output.</param>
    /// <returns>True if found otherwise false.</returns>
    public bool Get(string process, out ProcessRecord record)
    {
      // record is never null, even when nothing was found or an error occurred, so callers must
      // check the return value.
      record = new ProcessRecord();

      var columns = new[] { colProcess, colDesc };
      try
      {
        DataRowCollection rows;
        // Only the first matching row is used, which is enough because (instance, process) is
        // unique.
        if (GetDataRows(columns, GetWhereConditions(process), null, out rows) && (rows.Count > 0))
        {
          var row = rows[0];
          FillItemFromRow(record, row);
          return true;
        }

        return false;
      }
      catch (XDbException)
      {
        return false;
      }
    }

    /// <summary>
    /// Updates the specified process with a new process and its description.
    /// </summary>
    /// <param name="process">The process.</param>
    /// <param name="record">The record with an optional description.</param>
    /// <returns>True if success otherwise false.</returns>
    public bool Update(string process, ProcessRecord record)
    {
      // The key column is updated too, so this can rename a process. A new name that already
      // exists breaks the primary key.
      var values = new[] 
      { 
        new ColumnValue(colProcess, record.Process),
        new ColumnValue(colDesc, record.Description) 
      };
      // Success means exactly one row was changed. Because the key is unique, a missing process or
      // a failed rename both give false.
      return Update(values, GetWhereConditions(process)) == 1;
    }

    /// <summary>
    /// Gets all process and description pairs.
    /// </summary>
    /// <returns>The selection items or null if failed.</returns>
    public List<ProcessSelectionItem> GetSelectionItems()
    {
      var columns = new[] { colProcess, colDesc };
      var orderBy = new[] { new OrderBy(colProcess, false) };
      DataRowCollection rows;
      if (!GetDataRows(columns, GetWhereConditions(null), orderBy, out rows))
        return null;

      var result = new List<ProcessSelectionItem>();
      // Unlike PriceListFilter, rows are not checked for null before mapping.
      foreach (DataRow row in rows)
        result.Add(RowToItem(row));

      return result;
    }

    private ProcessSelectionItem RowToItem(DataRow row)
    {
      // select the record
      var item = new ProcessSelectionItem();
      FillItemFromRow(item, row);
      return item;
    }

    /// <summary>
    /// Get passes a ProcessRecord here, which works only if ProcessRecord derives from
    /// ProcessSelectionItem.
    /// </summary>
    private void FillItemFromRow(ProcessSelectionItem item, DataRow row)
    {
      item.Process = GetColumnAsString(colProcess, row);
      item.Description = GetColumnAsString(colDesc, row);
    }

    #endregion

    #region ITables.IProcess Async Members

    /// <summary>
    /// Async gets all process and description pairs.
    /// </summary>
    /// <param name="onComplete">Action called on complete with the collection.</param>
    public void GetSelectionItemsAsync(Action<ObservableCollection<ProcessSelectionItem>> onComplete)
    {
      // GetSelectionItems returns null when the read fails, and the callback then gets an empty
      // collection.
      SysAction.RunAction(onComplete, new ObservableCollection<ProcessSelectionItem>(GetSelectionItems() ?? new List<ProcessSelectionItem>()));
    }
    #endregion
  }
}
