/*
 * Declares the contract for a per-instance table of report templates keyed by name. Callers can
 * lock, read, add or update, delete, import from and export to XML, and fetch selection lists or
 * report documents. Synchronous members return Boolean and pass results through out parameters, or
 * failure text through a ref reason string. The Async members return void and hand their result to
 * an onComplete callback instead.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    [VersionInfo("01.00.00")]
    public interface IReportTemplate : IDalmeNixInstanceTable
    {
        String Profile { get; set; }
        TemplateTypeEnum[] Types { get; set; }
        Boolean NeedsRefresh { get; set; }
        /// <summary>
        /// Lock, IsLocked and Unlock share the name key. Lock also takes an owner and fills the out
        /// lockedBy array, and IsLocked checks against a minimum lock type rather than an exact
        /// one.
        /// </summary>
        Boolean Lock(String name, LockTypeEnum lockType, String owner, out String[] lockedBy);
        Boolean IsLocked(String name, LockTypeEnum minLockType);
        Boolean Unlock(String name);
        Boolean Exists(String name);
        Boolean Get(String name, out ReportTemplateRec record);
        Boolean UpdateOrAdd(ReportTemplateRec rec, ref String reason);
        Boolean UpdateDoc(String code, ReportTemplateRec rec, ref String reason);
        Boolean Delete(String name, Boolean linkOnly, ref String reason);
        Boolean Delete(String name, ref String reason);
        /// <summary>
        /// Removes the named templates of that instance; false if a delete failed.
        /// </summary>
        Boolean Delete(Int32 instance, List<String> names);
        ReportDoc GetReportDoc(String name);
        String GetReportDesc(String name);
        List<ReportTemplateSelectionItem> GetSelectionItems(CompanyTypeEnum? companyType, String profile, TemplateTypeEnum[] types);
        Boolean ImportXml([NotNull] IVirtualFile file, ref String reason);
        Boolean ImportXml([NotNull] IVirtualFile file, Boolean mustExist, PreWriteDataRow preWrite, ref String reason);
        Boolean ExportXml(String path, String name, out String filename, out String schemaFilename);
        void GetSelecitonItemsAsync(CompanyTypeEnum? companyType, String profile, TemplateTypeEnum[] types, Action<List<ReportTemplateSelectionItem>> onComplete);
        void GetReportDescriptionsAsync(List<String> names, Action<Dictionary<String, String>> onComplete);
        void GetReportDocAsync(String name, Action<ReportDoc> onComplete);
    }
}
