/*
 * A concrete window base for the narrative section selection view, binding its presenter and model
 * types.
 */
using Core.UI;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class NarrativeSectionSlViewWrapper : WindowBase<NarrativeSectionSlPresenter, NarrativeSectionSlModel> { }
}
