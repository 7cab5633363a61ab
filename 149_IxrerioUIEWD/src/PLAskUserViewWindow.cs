/*
 * Gives the ask-user view a base window tied to its presenter and model types.
 */
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    public class PLAskUserViewWindow : WindowBase<PLAskUserPresenter, PLAskUserModel>
    {
        public PLAskUserViewWindow()
        {
        }
    }
}
