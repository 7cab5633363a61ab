using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// The room list of the document.
    /// </summary>
    public interface IRoomsDoc : ICollectionDoc<IRoomDoc>
    {
    }
}
