using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The gl note list of the document.
    /// </summary>
    public interface IGLNotesDoc : ICollectionDoc<IGLNoteDoc>
    {
    }
}
