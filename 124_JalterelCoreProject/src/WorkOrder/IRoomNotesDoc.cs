using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.WorkOrder
{
    /// <summary>
    /// The room note list of the document.
    /// </summary>
    public interface IRoomNotesDoc : ICollectionDoc<IRoomNoteDoc>
    {
    }
}
