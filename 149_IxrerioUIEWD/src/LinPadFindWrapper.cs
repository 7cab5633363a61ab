/*
 * Window base typed to the find pad presenter and model, with no added members.
 */
using Core.UI;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.UI.EWD
{
    public class LinPadFindWrapper : WindowBase<LinPadFindPresenter, LinPadFindModel>
    {
    }
}
