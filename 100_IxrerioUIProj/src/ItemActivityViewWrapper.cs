/*
 * Non-generic window type that binds ItemActivityPresenter to ItemActivityModel through
 * WindowBase.
 */
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    public class ItemActivityViewWrapper : WindowBase<ItemActivityPresenter, ItemActivityModel>
    {
    }
}
