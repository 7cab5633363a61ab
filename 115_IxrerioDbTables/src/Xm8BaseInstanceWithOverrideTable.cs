/*
 * An abstract table base that passes the BaseInstance and Instance of its Xm8Tables to
 * BaseInstanceWithOverrideTable and keeps that Xm8Tables object. It exposes the same object as its
 * Manager. The copy constructor shares the peer's Xm8Tables reference rather than creating a new
 * one.
 */
using System;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Sys;
using ITables = Ixrerio.Interface.ITables;


namespace Ixrerio.Db.Tables
{
  [Serializable]
  public abstract class Xm8BaseInstanceWithOverrideTable : BaseInstanceWithOverrideTable, ITables.IXm8BaseInstanceWithOverrideTable
  {
    protected Xm8Tables _xm8Tables;

    protected Xm8BaseInstanceWithOverrideTable([NotNull] TableLayout layout, [CanBeNull] Database database,
      [CanBeNull] string tableOwner, [CanBeNull] Xm8Tables xm8Tables)
      : base(layout, database, tableOwner, xm8Tables.BaseInstance, xm8Tables.Instance)
    {
      _xm8Tables = xm8Tables;
    }

    protected Xm8BaseInstanceWithOverrideTable([NotNull] Xm8BaseInstanceWithOverrideTable table)
      : base(table)
    {
      _xm8Tables = table._xm8Tables;
    }

    [CanBeNull]
    public Xm8Tables Xm8Tables
    {
      get { return _xm8Tables; }
      internal set
      {
        // Manager reports the field, so both always refer to the same tables.
        _xm8Tables = value;
      }
    }

    [CanBeNull]
    public override TableManager Manager
    {
      // Returns the same field as the Xm8Tables property, so setting that property also changes
      // Manager.
      get { return _xm8Tables; }
    }
  }
}
