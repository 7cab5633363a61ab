/*
 * Copies a referral note's referral ID, note text and ProjNoteAdded value onto another note
 * document.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class ReferralNoteDocExtensions
    {
        public static void CopyTo(this IReferralNoteDoc source, IReferralNoteDoc dest)
        {
            dest.ReferralID = source.ReferralID;
            dest.Note = source.Note;
            dest.ProjNoteAdded = source.ProjNoteAdded;
        }
    }
}
