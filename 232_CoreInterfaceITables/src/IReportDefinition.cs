/*
 * Declares the report definition table, keyed by a string name or code, with locking, a settable
 * NeedsRefresh flag and selection and key item lists.
 */
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;
using System.Collections.Generic;

namespace Core.Interface.ITables
{
    public interface IReportDefinition : IDalmeNixInstanceTable
    {
        bool NeedsRefresh { get; set; }

        bool Lock(string code, LockTypeEnum lockType, string owner, out string[] lockedBy);

        bool IsLocked(string code, LockTypeEnum minLockType);

        bool Unlock(string code);

        bool Exists(string name);

        /// <summary>
        /// Delete takes reason by ref, and Add takes both alreadyExists and reason by ref, so
        /// callers supply initial values and read them back after the call.
        /// </summary>
        bool Delete(string name, ref string reason);

        bool Add(ReportDefinitionRec rec, ref bool alreadyExists, ref string reason);

        bool Update(string name, ReportDefinitionRec rec);

        List<ReportDefinitionSelectionItem> GetSelectionItems();

        List<ReportDefinitionSelectionItem> GetKeyItems();

        /// <summary>
        /// Returns a ReportDoc directly with reason passed by ref, instead of a bool with an out
        /// value.
        /// </summary>
        ReportDoc GetReportDoc(string name, ref string reason);
    }
}
