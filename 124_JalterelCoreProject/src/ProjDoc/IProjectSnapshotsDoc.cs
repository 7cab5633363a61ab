using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The project snapshot list of the document.
    /// </summary>
    public interface IProjectSnapshotsDoc : ICollectionDoc<IProjectSnapshotDoc>
    {
    }
}
