/*
 * Fixes the generic window base to the RTF template smart-list presenter and model types.
 */
namespace Ixrerio.UI.ClaimManager
{
    using Core.UI;
    using MP.ClaimManager.Model;
    using MP.ClaimManager.Presenter;

    public class RtfTemplateSlViewWrapper : WindowBase<RtfTemplateSlPresenter, RtfTemplateSlModel>
    {
        public RtfTemplateSlViewWrapper()
        { }
    }
}
