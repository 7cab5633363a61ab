/*
 * Abstract table that adds a user restriction on top of the instance and xid restrictions of
 * CoreInstanceXidTable. Its GetFilterConditions first takes the base conditions, which already
 * carry the xid test, then adds an equality or IN test on UserColumn when the filter level
 * includes users and a user list is set.
 */
using System;
using System.Collections.Generic;

using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;

namespace Core.Db.Tables
  {
  /// <summary>
  /// CoreInstanceXidTable whose rows may additionally be restricted to a set of users.
  /// </summary>
  [Serializable]
  public abstract class CoreInstanceXidUserTable : CoreInstanceXidTable, IUserDbTable, IUserTable
    {
    /// <summary>
    /// Null means no user restriction; arrays are never shared between peers.
    /// </summary>
    protected string[] _users;


    public abstract int UserColumn { get; }


    protected CoreInstanceXidUserTable ( [NotNull] TableLayout layout,
                                         [CanBeNull] Database.Database database,
                                         [CanBeNull] string tableOwner,
                                         [CanBeNull] CoreTables coreTables )
      : base ( layout, database, tableOwner, coreTables )
      {
      }


    protected CoreInstanceXidUserTable ( [NotNull] CoreInstanceXidUserTable peer )
      : base ( peer )
      {
      // The base constructor has already copied the xid array; this copies the user array the same
      // way.
      if ( peer != null && peer._users != null )
        {
        _users = new string[peer._users.Length];
        peer._users.CopyTo ( _users, 0 );
        }
      }


    public void SetUsers ( List<string> users )
      {
      _users = users == null ? null : users.ToArray ();
      }


    public List<string> GetUsers ()
      {
      if ( _users != null )
        return new List<string> ( _users );

      return null;
      }


    public bool FilterToUserDuringImport { get; set; }


    [NotNull]
    public override WhereConditions GetFilterConditions ( FilterLevelEnum filterLevel )
      {
      WhereConditions where = base.GetFilterConditions ( filterLevel );

      if ( FilterIncludesUser ( filterLevel ) && _users != null )
        {
        // A single user uses equality and several use an IN list.
        if ( _users.Length == 1 )
          where.And ( new WhereCondition ( UserColumn, _users[0] ) );
        else
          where.And ( new WhereCondition ( UserColumn, WhereCondition.CompareTypeEnum.In, _users ) );
        }

      return where;
      }
    }
  }
