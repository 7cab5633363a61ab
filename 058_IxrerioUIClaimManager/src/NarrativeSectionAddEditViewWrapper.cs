/*
 * A concrete window base for the narrative section add/edit view, binding its presenter and model
 * types.
 */
using Core.UI;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class NarrativeSectionAddEditViewWrapper : WindowBase<NarrativeSectionAddEditPresenter, NarrativeSectionAddEditModel> { }
}
