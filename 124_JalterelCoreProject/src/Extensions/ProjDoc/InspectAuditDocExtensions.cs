/*
 * Copies an inspection audit record. Date and version fields are assigned directly, then the
 * nested inspection estimate and invalid-fields docs are filled through their own CopyTo methods.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectAuditDocExtensions
    {
        #region instance methods

        /// <summary>
        /// Copies InspectAudit information from one InspectAudit to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IInspectAuditDoc source, IInspectAuditDoc dest)
        {
            dest.Date = source.Date;
            dest.Version = source.Version;
            dest.ConvertedFromVersion = source.ConvertedFromVersion;
            // Data is written into dest's existing nested docs, so both must be non-null on dest
            // as well as on source.
            source.InspectEstimate.CopyTo(dest.InspectEstimate);
            source.InvalidFieldsDoc.CopyTo(dest.InvalidFieldsDoc);
        }

        #endregion instance methods
    }
}
