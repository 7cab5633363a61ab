/*
 * One referral note: a referral ID, the note text and a flag.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IReferralNoteDoc
    {
        string ReferralID { get; set; }
        string Note { get; set; }
        bool ProjNoteAdded { get; set; }
    }
}
