/*
 * Fixes the generic window base to the RTF template add/edit presenter and model types.
 */
namespace Ixrerio.UI.ClaimManager
{
    using MP.ClaimManager.Model;
    using MP.ClaimManager.Presenter;
    using Core.UI;

    public class RtfTemplateAddEditViewWrapper : WindowBase<RtfTemplateAddEditPresenter, RtfTemplateAddEditModel>
    {
        public RtfTemplateAddEditViewWrapper()
        { }
    }
}
