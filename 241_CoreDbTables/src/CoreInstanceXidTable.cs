/*
 * Abstract instance table that can narrow its rows to a list of long xid values, tested on the
 * column named by XidColumn. GetFilterConditions takes the base conditions and adds the xid
 * restriction through the virtual AddXidToWhere, which subclasses may replace. The static helpers
 * build the same conditions for any column numbers, and AddInstanceAndXidToWhere combines an
 * instance number and an xid, optionally as two branches joined by OR.
 */
using System;
using System.Collections.Generic;

using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;

namespace Core.Db.Tables
  {
  /// <summary>
  /// CoreInstanceTable whose rows may be restricted to a set of account ids (xids).
  /// </summary>
  [Serializable]
  public abstract class CoreInstanceXidTable : CoreInstanceTable, IXidDbTable, IXidTable
    {
    /// <summary>
    /// Null means no xid restriction; only new arrays are stored, so peers never share one.
    /// </summary>
    protected long[] _xids;


    public abstract int XidColumn { get; }


    /// <summary>
    /// When true, each branch of the combined instance-or-xid condition also requires the other
    /// column to be 0.
    /// </summary>
    public abstract bool XidXorInstance { get; }


    protected CoreInstanceXidTable ( [NotNull] TableLayout layout,
                                     [CanBeNull] Database.Database database,
                                     [CanBeNull] string tableOwner,
                                     [CanBeNull] CoreTables coreTables )
      : base ( layout, database, tableOwner, coreTables )
      {
      }


    protected CoreInstanceXidTable ( [NotNull] CoreInstanceXidTable peer )
      : base ( peer )
      {
      if ( peer != null && peer._xids != null )
        {
        _xids = new long[peer._xids.Length];
        peer._xids.CopyTo ( _xids, 0 );
        }
      }


    public void SetXids ( List<long> xids )
      {
      _xids = xids == null ? null : xids.ToArray ();
      }


    public List<long> GetXids ()
      {
      if ( _xids != null )
        return new List<long> ( _xids );

      return null;
      }


    public bool FilterToXidDuringImport { get; set; }


    /// <summary>
    /// Adds the xid test only when the filter level includes users and xids is non-null, and
    /// returns whether it added one; one xid gives equality, more give IN.
    /// </summary>
    public static bool AddXidToWhere ( FilterLevelEnum filterLevel,
                                       long[] xids,
                                       int colXid,
                                       WhereConditions where )
      {
      if ( FilterIncludesUser ( filterLevel ) && xids != null )
        {
        if ( xids.Length == 1 )
          {
          where.And ( new WhereCondition ( colXid, xids[0] ) );
          return true;
          }

        where.And ( new WhereCondition ( colXid, WhereCondition.CompareTypeEnum.In, xids ) );
        return true;
        }

      return false;
      }


    protected virtual bool AddXidToWhere ( FilterLevelEnum filterLevel, WhereConditions where )
      {
      return AddXidToWhere ( filterLevel, _xids, XidColumn, where );
      }


    /// <summary>
    /// When instanceOrXid is set and both values are given, builds (instance branch) OR (xid
    /// branch); otherwise ANDs each given value on its own. Example: instance 5, xid 7 and
    /// xidXorInstance true give (instance = 5 AND xid = 0) OR (xid = 7 AND instance = 0).
    /// </summary>
    public static void AddInstanceAndXidToWhere ( int? instance,
                                                  long? xid,
                                                  bool instanceOrXid,
                                                  bool xidXorInstance,
                                                  int colInstance,
                                                  int colXid,
                                                  WhereConditions where,
                                                  WhereCondition whereUserCode = null )
      {
      if ( instanceOrXid && instance.HasValue && xid.HasValue )
        {
        // rows of the instance
        WhereConditions byInstance = new WhereConditions ( new WhereCondition ( colInstance, instance.Value ) );

        // whereUserCode joins only the instance branch here, not the xid branch.
        if ( whereUserCode != null )
          byInstance.And ( whereUserCode );

        if ( xidXorInstance )
          byInstance.And ( new WhereCondition ( colXid, 0 ) );

        // An xid of 0 keeps only the instance branch; instance 5 with xor set gives instance = 5
        // AND xid = 0.
        if ( xid.Value == 0 )
          {
          where.And ( byInstance );
          return;
          }

        // rows of the xid
        WhereConditions byXid = new WhereConditions ( new WhereCondition ( colXid, xid.Value ) );

        if ( xidXorInstance )
          byXid.And ( new WhereCondition ( colInstance, 0 ) );

        WhereConditions either = new WhereConditions ( byInstance );
        either.Or ( byXid );
        where.And ( either );
        return;
        }

      // Fallback: each value present adds its own AND condition, with whereUserCode between them;
      // if neither value is given, only whereUserCode, when set, is added.
      if ( instance.HasValue )
        where.And ( new WhereCondition ( colInstance, instance.Value ) );

      if ( whereUserCode != null )
        where.And ( whereUserCode );

      if ( xid.HasValue )
        where.And ( new WhereCondition ( colXid, xid.Value ) );
      }


    protected void AddInstanceAndXidToWhere ( int? instance,
                                              long? xid,
                                              bool instanceOrXid,
                                              WhereConditions where,
                                              WhereCondition whereUserCode = null )
      {
      // Fills in this table's xor flag and its instance and xid column numbers.
      AddInstanceAndXidToWhere ( instance, xid, instanceOrXid, XidXorInstance, InstanceColumn, XidColumn, where, whereUserCode );
      }


    [NotNull]
    public override WhereConditions GetFilterConditions ( FilterLevelEnum filterLevel )
      {
      WhereConditions where = base.GetFilterConditions ( filterLevel );

      AddXidToWhere ( filterLevel, where );

      return where;
      }
    }
  }
