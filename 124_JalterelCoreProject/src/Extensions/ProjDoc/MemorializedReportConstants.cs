/*
 * Identifier strings for memorialized report kinds; two of them are marked for use in attached
 * documents.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class MemorializedReportConstants
    {
        public const string SF_CUSTOMER_COPY_FINAL_DRAFT = "CUSTOMER_COPY_FINAL_DRAFT_2T";

        // For use in AttachedDocumentDoc.
        public const string CHANGE_REPORT = "CHANGE";
        /// <summary>
        /// Like CHANGE_REPORT, this value matches its own name.
        /// </summary>
        public const string CONTENTS_AGE = "CONTENTS_AGE";
    }
}
