/*
 * Declares a table contract that holds an optional string ProfileCode and builds where-conditions
 * for a given filter level.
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
    #region Interfaces
    #region ISimpleProfileTable
    public interface ISimpleProfileTable : ITable
    {
        /// <summary>
        /// Marked CanBeNull, so both implementers and readers of this property must handle a code
        /// that is not set.
        /// </summary>
        [CanBeNull] string ProfileCode { get; set; }
        [NotNull] WhereConditions GetFilterConditions(FilterLevelEnum filterLevel);
    }
    #endregion
    #endregion
}
