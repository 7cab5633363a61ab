/*
 * Fixes the generic window base to the sketch square footage presenter and model types.
 */
namespace Ixrerio.UI.ClaimManager
{
    using Core.UI;
    using MP.ClaimManager.Model;
    using MP.ClaimManager.Presenter;

    public class SketchSquareFootageViewWrapper : WindowBase<SketchSquareFootagePresenter, SketchSquareFootageModel>
    {
        public SketchSquareFootageViewWrapper()
        { }
    }
}
