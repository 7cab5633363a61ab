using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Contract for the documents behind report templates; Filter narrows which documents the
    /// lookups see.
    /// </summary>
    [VersionInfo("01.00.00")]
    public interface IReportTemplateDoc : IDalmeNixInstanceTable
    {
        ReportTemplateFilterEnum Filter { get; set; }
        Boolean Exists(String name);
        Boolean Get(String name, out ReportTemplateDocRec record);
        Boolean Add(ReportTemplateDocRec rec, ref String reason);
        Boolean Update(String name, ReportTemplateDocRec rec);
        Boolean Delete(String name, ref String reason);
        Boolean Copy(String name, String newName, ref String reason);
        /// <summary>
        /// Permanent documents are told apart from custom ones; AllKeys with customOnly returns
        /// only the custom ones.
        /// </summary>
        Boolean IsPermanent(String name);
        /// <summary>
        /// Set newName when checking a name for a document that does not exist yet.
        /// </summary>
        Boolean ValidateName(String name, Boolean newName, ref String reason);
        Boolean AllKeys(Boolean customOnly, out List<ReportTemplateSelectionItem> keys);
        /// <summary>
        /// The instance's documents with their last-updated dates, which the report sync compares with the server's.
        /// </summary>
        List<ReportTemplateDocSyncItem> GetSyncItems(Int32 instance);
        /// <summary>
        /// Removes the named documents of that instance; false if a delete failed.
        /// </summary>
        Boolean Delete(Int32 instance, List<String> names);
    }
}
