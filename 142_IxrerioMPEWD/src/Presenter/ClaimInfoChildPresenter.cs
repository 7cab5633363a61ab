/*
 * Base for claim-info child presenters. It fixes the type key to ClaimInfoChildType and shows the
 * header and footer by default.
 */
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.MP.EWD.Presenter
{
    public abstract class ClaimInfoChildPresenter<M> : ClaimManagerPresenter<M, ClaimInfoChildType>
        where M : ClaimManagerModel
    {
        protected ClaimInfoChildPresenter(M model) : base(model)
        {
            IsHeaderVisible = true;
            IsFooterVisible = true;
        }
    }
}
