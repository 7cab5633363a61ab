/*
 * Copies a QR data document into another. Starting totals, version, reinspection details and notes
 * are assigned directly. The five nested parts (question groups, questions, groups, totals and
 * mapped info) are each copied through their own CopyTo into the destination's existing objects.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// The QrDataDoc Extensions class
    /// </summary>
    public static class QrDataDocExtensions
    {
        /// <summary>
        /// Copies the Source object into the Destination object verbatim
        /// </summary>
        /// <param name="source">The source document</param>
        /// <param name="dest">The destination document</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IQrDataDoc source, Jalterel.Core.Project.ProjDoc.IQrDataDoc dest)
        {
            // These values were recorded for the starting QR and are copied unchanged; nothing is
            // recalculated here.
            dest.EstSubTotalOnStartingQR = source.EstSubTotalOnStartingQR;
            dest.ContentsSubTotalOnStartingQR = source.ContentsSubTotalOnStartingQR;
            dest.StructuralSubTotalOnStartingQR = source.StructuralSubTotalOnStartingQR;
            dest.EstApproximationOnStartingQR = source.EstApproximationOnStartingQR;
            dest.EstItemCountOnStartingQR = source.EstItemCountOnStartingQR;
            dest.Version = source.Version;
            dest.Reinspector = source.Reinspector;
            dest.DateTimeReinspected = source.DateTimeReinspected;
            dest.DateTimeContacted = source.DateTimeContacted;
            dest.ReinspectedOnSite = source.ReinspectedOnSite;
            dest.Notes = source.Notes;
            // The destination's nested objects are filled in place, not replaced, so they must
            // already exist on dest.
            source.QuestionGroups.CopyTo(dest.QuestionGroups);
            source.Questions.CopyTo(dest.Questions);
            source.Groups.CopyTo(dest.Groups);
            source.Totals.CopyTo(dest.Totals);
            source.MappedInfo.CopyTo(dest.MappedInfo);
        }
    }
}
