using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
using Core.UI;

    /// <summary>
    /// Wrapper class for window with view and presenter instances.
    /// </summary>
    /// <seealso cref="Core.UI.WindowBase&lt;Ixrerio.MP.Proj.Presenter.SaveSnapshotPresenter, Ixrerio.MP.Proj.Model.SaveSnapshotModel&gt;" />
    public class SaveSnapshotViewWrapper : WindowBase<SaveSnapshotPresenter, SaveSnapshotModel>
    {
       
    }
}
