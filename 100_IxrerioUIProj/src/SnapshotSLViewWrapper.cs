/*
 * Window type that pairs the snapshot list presenter with its model.
 */
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    using Core.UI;

    public class SnapshotSLViewWrapper : WindowBase<SnapshotSLPresenter, SnapshotSLModel>
    {
      
    }
}
