/*
 * Abstract instance table that can narrow its rows to a list of user values held in _users.
 * GetFilterConditions takes the base conditions and, when the filter level includes users and a
 * list is set, adds a test on the column named by UserColumn.
 */
using System;
using System.Collections.Generic;

using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;

namespace Core.Db.Tables
  {
  /// <summary>
  /// CoreInstanceTable whose rows may be restricted to a set of users.
  /// </summary>
  [Serializable]
  public abstract class CoreInstanceUserTable : CoreInstanceTable, IUserDbTable, IUserTable
    {
    /// <summary>
    /// Null means no user restriction. The array belongs to this instance alone, since SetUsers and
    /// the copy constructor always store a new array.
    /// </summary>
    protected string[] _users;


    public abstract int UserColumn { get; }


    protected CoreInstanceUserTable ( [NotNull] TableLayout layout,
                                      [CanBeNull] Database.Database database,
                                      [CanBeNull] string tableOwner,
                                      [CanBeNull] CoreTables coreTables )
      : base ( layout, database, tableOwner, coreTables )
      {
      }


    protected CoreInstanceUserTable ( [NotNull] CoreInstanceUserTable peer )
      : base ( peer )
      {
      // Copies the array so the peer and the copy can change their user lists independently.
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
      // Returns a new list, so callers can't change the stored array through it.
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
        // One user gives an equality test and more give an IN list; for example, users [a, b] add
        // user column IN (a, b).
        if ( _users.Length == 1 )
          where.And ( new WhereCondition ( UserColumn, _users[0] ) );
        else
          where.And ( new WhereCondition ( UserColumn, WhereCondition.CompareTypeEnum.In, _users ) );
        }

      return where;
      }
    }
  }
