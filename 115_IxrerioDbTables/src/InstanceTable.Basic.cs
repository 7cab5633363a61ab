/*
 * Declares a table contract that pairs a settable integer Instance value with a builder of
 * where-conditions for a given filter level.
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
    #region ISimpleInstanceTable
    public interface ISimpleInstanceTable : ITable
    {
        int Instance { get; set; }
        /// <summary>
        /// Marked NotNull, so implementers must always return a conditions object that callers can
        /// use without a null check.
        /// </summary>
        [NotNull] WhereConditions GetFilterConditions(FilterLevelEnum filterLevel);
    }
    #endregion
    #endregion
}
