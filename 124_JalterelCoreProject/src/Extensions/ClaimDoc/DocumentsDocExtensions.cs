/*
 * Copies the set of enclosed-document fields, worksheets, narratives, photographs and proofs, from
 * one IDocumentsDoc to another.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IDocumentsDoc extensions.
    /// </summary>
    public static class DocumentsDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IDocumentsDoc source, IDocumentsDoc dest)
        {
			// All eight fields are plain assignments in no required order; a new field on
			// IDocumentsDoc needs its own line or keeps dest's old value.
			dest.BuildingWorksheets = source.BuildingWorksheets;
			dest.ContentsWorksheets = source.ContentsWorksheets;
			dest.Narratives = source.Narratives;
			dest.Other1 = source.Other1;
			dest.Other2 = source.Other2;
			dest.Photographs = source.Photographs;
			dest.ProofOfLoss = source.ProofOfLoss;
			dest.RCProof = source.RCProof;
        }
    }
}
