/*
 * Declares a table contract with a settable Types array, a read-only AllTypes array and a builder
 * of where-conditions for a filter level.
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
    #region ISimpleTypeTables
    public interface ISimpleTypeTable : ITable
    {
        [CanBeNull] string[] Types { get; set; }
        /// <summary>
        /// Get-only and marked NotNull, unlike the settable Types array, which may be null.
        /// </summary>
        [NotNull] string[] AllTypes { get; }
        [NotNull] WhereConditions GetFilterConditions(FilterLevelEnum filterLevel);        
    }
    #endregion
    #endregion
}
