/*
 * Fixes the generic window base to the water info presenter and model types.
 */
namespace Ixrerio.UI.ClaimManager
{
    using Core.UI;
    using MP.ClaimManager.Model;
    using MP.ClaimManager.Presenter;

    public class WaterInfoViewWrapper : WindowBase<WaterInfoPresenter, WaterInfoModel>
    {
        public WaterInfoViewWrapper()
        { }
    }
}
