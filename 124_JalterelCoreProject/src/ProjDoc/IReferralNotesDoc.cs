using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The referral note list of the document.
    /// </summary>
    public interface IReferralNotesDoc : ICollectionDoc<IReferralNoteDoc>
    {
    }
}
