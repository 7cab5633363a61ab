/*
 * Declares a table contract that holds an integer BaseInstance value and builds where-conditions
 * for a chosen filter level, which implementers must never return as null.
 */
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using ITablesCore = Core.Interface.ITables;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using IData = Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    public interface ISimpleBaseInstanceTable : ITable
    {
        int BaseInstance { get; set; }
        [NotNull] WhereConditions GetFilterConditions(FilterLevelEnum filterLevel);
    }
}
