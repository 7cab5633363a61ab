/*
 * Defines the blob_paths table, with an integer id, a boolean current flag and a string path of up
 * to 256 characters. Every instance built through the public constructor shares one layout object.
 * The typed public methods forward to the generic CoreTable base, which calls back into the
 * overrides here to create keys, selection items and data objects, to map DataRow columns into
 * them and back into column values, and to turn a BlobPathFilter into where conditions.
 * UpdateLayout runs schema steps by layout version: case 62 creates the table and, on an online
 * driver, seeds one row holding Database.UncBase, while case 63 empties the table when the driver
 * is not online.
 */
using System.Collections.Generic;
using System.Data;

using Core.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Data.Res;

namespace Core.Db.Tables
  {
  [System.SerializableAttribute]
  public class BlobPaths : CoreTable, IBlobPaths
    {
    #region layout

    private static TableLayout _layout;  // trick: The one and only Layout object shared by all BlobPaths instances.


    /// <summary>
    /// Hides the base GetLayout with new; the public constructor hands its result to the base, so
    /// instances built that way share the same layout.
    /// </summary>
    [NotNull]
    public static new TableLayout GetLayout ()
      {
      // trick: First call creates the Layout object. Further calls return the previously created object.
      return _layout ?? ( _layout = CreateTableLayout () );
      }


    [NotNull]
    private static TableLayout CreateTableLayout ()
      {
      // Columns in order id, current, path; their array positions 0, 1 and 2 are the column
      // numbers that every other method of the class uses.
      Column[] colDefs =
        {
        new Column ( "id",       Column.DataTypeEnum.Integer,  false,  0, 0, false, true, null, "", false, false, false ),
        new Column ( "current",  Column.DataTypeEnum.Boolean,  true,   0, 0, false, true, null, "", false, false, false ),
        new Column ( "path",     Column.DataTypeEnum.String,   true,  256, 0, false, true, null, "", false, false, false ),
        };


      // i0 covers id alone; i1 covers current followed by id.
      Index[] indexDefs =
        {
        // index 0
        new Index ( "i0", new[] { colDefs[0] }, true, true ),

        // index 1
        new Index ( "i1", new[] { colDefs[1] , colDefs[0] }, true, false ),
        };


      return new TableLayout ( "blob_paths", colDefs, indexDefs );
      }

    #endregion


    //--------------------------------------------------------------
    //   C o n s t r u c t o r s

    public BlobPaths ( [CanBeNull]  Database.Database database,
                       [CanBeNull]  string tableOwner,
                       [CanBeNull]  CoreTables coreTables )
      : base ( GetLayout (), database, tableOwner, coreTables )
      {
      }


    /// <summary>
    /// Copy constructor that ConstructCopy uses to duplicate this table through the base class.
    /// </summary>
    public BlobPaths ( [NotNull]  BlobPaths peer )
      : base ( peer )
      {
      }


    //--------------------------------------------------------------
    //   P r o t e c t e d   O v e r r i d e s

    public override ITable ConstructCopy ()
      {
      return new BlobPaths ( this );
      }


    /// <summary>
    /// Turns a BlobPathFilter into conditions; any other filter type gives null. Null IDs leave id
    /// unrestricted, one id gives an equality test, and two or more give an IN list. Current, when
    /// set, adds an equality on column 1, and path is never filtered. Example: IDs [3, 8] with
    /// Current true gives id IN (3, 8) AND current = true.
    /// </summary>
    protected override WhereConditions? GetWhereConditions ( ITableFilter filter )
      {
      // test for type
      if ( !( filter is BlobPathFilter f ) )
        return null;


      // compose where
      WhereConditions where = new WhereConditions ();

      // id, if given
      if ( f.IDs != null )
        {
        switch ( f.IDs.Count )
          {
          // An empty id list must match nothing. Comparing column 0 to a ModifiedColumn of itself
          // as not equal is a condition that is always false, since the column is never null.
          case 0:
            where.And ( new WhereCondition ( 0, WhereCondition.CompareTypeEnum.NotEqual, new ModifiedColumn ( 0 ) ) );
            break;

          // A single id uses plain equality rather than an IN list.
          case 1:
            where.And ( new WhereCondition ( 0, f.IDs[0] ) );
            break;

          default:
            where.And ( new WhereCondition ( 0, WhereCondition.CompareTypeEnum.In, f.IDs ) );
            break;
          }
        }


      if ( f.Current != null )
        where.And ( new WhereCondition ( 1, f.Current ) );

      return where;
      }


    protected override ITableKey NewKey ()
      {
      return new BlobPathKey ();
      }


    protected override ITableSelectionItem NewSelectionItem ()
      {
      return new BlobPathSelectionItem ();
      }


    protected override ITableData NewData ()
      {
      return new BlobPathData ();
      }


    //--------------------------------------------------------------

    protected override int[] GetKeyColumns ()
      {
      // The key is the id column alone.
      return new[]
        {
        0,
        };
      }


    protected override int[] GetSelectionItemColumns ()
      {
      // Builds on GetKeyColumns so the key comes first: [0] plus 1 and 2 gives [0, 1, 2], every
      // column of the layout.
      List<int> list = new List<int> ( GetKeyColumns () );

      list.AddRange (
        new[]
          {
          1,
          2,
          } );

      return list.ToArray ();
      }


    protected override int[] GetDataColumns ()
      {
      // Data carries the same columns as a selection item, returned as a fresh copy of [0, 1, 2].
      return new List<int> ( GetSelectionItemColumns () ).ToArray ();
      }

    //--------------------------------------------------------------
    protected override void FillKeyFromRow ( ITableKey key, DataRow row )
      {
      // Expects the object created by NewKey; only the id is read, from column 0.
      BlobPathKey t = key as BlobPathKey;

      t.ID = GetColumnAsInteger ( 0, row );
      }


    protected override void FillItemFromRow ( ITableSelectionItem item, DataRow row )
      {
      // Shares the id read with FillKeyFromRow, then adds current and path.
      FillKeyFromRow ( item, row );

      BlobPathSelectionItem t = item as BlobPathSelectionItem;

      t.Current = GetColumnAsBoolean ( 1, row );
      t.Path = GetColumnAsString ( 2, row );
      }


    protected override void FillDataFromRow ( ITableData data, DataRow row )
      {
      // Data has no columns beyond the selection item, so filling it is the same as filling an
      // item.
      FillItemFromRow ( data, row );
      }

    //--------------------------------------------------------------

    protected override ColumnValue[] GetColumnValues ( ITableData data )
      {
      BlobPathData t = data as BlobPathData;


      // Column numbers follow the layout order, so Add and Update write id, current and path to
      // their own columns.
      return new[]
        {
        new ColumnValue ( 0, t.ID ),
        new ColumnValue ( 1, t.Current ),
        new ColumnValue ( 2, t.Path ),
        };
      }


    /// <summary>
    /// Selections are sorted by id only.
    /// </summary>
    protected override OrderBy[] GetSelectionOrderBy ()
      {
      return new[]
        {
        new OrderBy ( 0, false ),
        };
      }


    #region API ITable<...>

    //------------------------------
    //   I T a b l e

    new public int Count ( BlobPathFilter filter, int? atMost )
      {
      // Each method in this region hides its base counterpart with new, fixing the parameter and
      // result types to the BlobPath classes, and forwards to the base unchanged.
      return base.Count ( filter, atMost );
      }

    //------------------------------
    //   I B a s i c T a b l e

    new public bool Get ( BlobPathKey key, out BlobPathData data )
      {
      return base.Get ( key, out data );
      }


    new public List<BlobPathKey> GetKeys ( BlobPathFilter filter )
      {
      return base.GetKeys<BlobPathKey> ( filter );
      }


    new public List<BlobPathSelectionItem> GetSelectionItems ( BlobPathFilter filter )
      {
      return base.GetSelectionItems<BlobPathSelectionItem> ( filter );
      }


    new public List<BlobPathData> GetDataItems ( BlobPathFilter filter )
      {
      return base.GetDataItems<BlobPathData> ( filter );
      }


    new public bool Add ( BlobPathData data )
      {
      return base.Add ( data );
      }


    new public bool Update ( BlobPathKey key,
                             BlobPathData   data
                              )
      {
      return base.Update ( key, data );
      }


    new public bool AddOrUpdate ( bool? exists, BlobPathKey key, BlobPathData data )
      {
      return base.AddOrUpdate ( exists, key, data );
      }


    new public bool Delete ( BlobPathFilter filter )
      {
      return base.Delete ( filter );
      }
    #endregion

    #region Schema
    //--------------------------------------------------------------
    //   S c h e m a

    public override bool UpdateLayout (
      int layoutVersion,
      bool updateLayout,
      List<string> descriptionsOnly,
      out string reason )
      {
      // A non-null descriptionsOnly means the steps are only described, by adding text to it,
      // without touching the database. updateLayout true selects the structural step and false the
      // data step. Versions other than 62 and 63 do nothing and succeed with reason null.
      switch ( layoutVersion )
        {
        // BlobPaths table added in v62
        case 62:
          // The structural step creates the table; the data step seeds it through AddInitialData.
          if ( updateLayout )
            {
            // create tables
            if ( descriptionsOnly != null )
              descriptionsOnly.Add ( CreateTableDescription () );
            else if ( !Create () )
              {
              reason = RS.COULD_NOT_CREATE_TABLE;
              return false;
              }
            }
          else
            {
            // add table data
            if ( descriptionsOnly != null )
              descriptionsOnly.Add ( "Initialize BlobPaths table" );
            else if ( !AddInitialData (out reason) )
              return false;
            }
          break;

        // BlobPaths table added in v62: Remove any data added by the sync
        case 63:
          // Version 63 has no structural step; its data step empties the table through
          // ClearDataIfNotOnline, which leaves online databases as they are.
          if ( !updateLayout)
            {
            // clear the table
            if ( descriptionsOnly != null )
              descriptionsOnly.Add ( "Clear BlobPaths table" );
            else if (!ClearDataIfNotOnline (out reason))
              {
              {
              reason = RS.COULD_NOT_DELETE_FROM_TABLE;
              return false;
              }
              }

            }
          break;
        }
      // Reached on success or when the version needs no work.
      reason = null;
      return true;
      }

    /// <summary>
    /// Seeds one row: id 1, current true, path set to Database.UncBase. If Add fails, it returns
    /// false with a reason naming the table and the id.
    /// </summary>
    private bool AddInitialData ( out string reason )
      {

      // don't initialize BlobPaths in remote databases,
      // because it is meant to be database-unique
      if ( !Driver.IsOnline () )
        {
        reason = null;
        return true;
        }

      string unc = Database.UncBase;

      BlobPathData data = new BlobPathData (
        new BlobPathSelectionItem (
          new BlobPathKey ( 1 ),
          true,
          unc ) );

      if (!Add (data))
        {
        reason = RS.COULD_NOT_ADD_TYPE_CODE ( GetName (), data.ID );
        return false;
        }

      reason = null;
      return true;
      }


    /// <summary>
    /// Counterpart of AddInitialData that acts only when the driver is not online, deleting every
    /// row; a negative count from DeleteAll counts as failure.
    /// </summary>
    private bool ClearDataIfNotOnline ( out string reason )
      {
      // keep BlobPaths in online databases,
      // because it is meant to be database-unique
      if ( Driver.IsOnline () )
        {
        reason = null;
        return true;
        }

      if (DeleteAll () < 0)
        {
        reason = RS.COULD_NOT_DELETE_FROM_TABLE;
        return false;
        }

      reason = null;
      return true;
      }
    #endregion
    }
  }
