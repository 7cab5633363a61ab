/*
 * Empty window subclass that binds the register-question presenter and model types.
 */
using Core.UI;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class AskRegisterViewWrapper : WindowBase<AskRegisterPresenter, AskRegisterModel>
    {
    }
}
