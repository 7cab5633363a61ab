/*
 * Closed WindowBase type that pairs the LanneraCheck presenter with its model.
 */
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    public class LanneraCheckViewWrapper : WindowBase<LanneraCheckPresenter, LanneraCheckModel>{}
}
