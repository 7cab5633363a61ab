/*
 * Declares a window type bound to the reference search presenter and model, adding no members.
 */
using Ixrerio.MP.EWD.Presenter.Search;
using Ixrerio.MP.EWD.Model.Search;
using Core.UI;


namespace Ixrerio.UI.EWD.Search
{
    public class SearchReferenceControlViewWrapper : WindowBase<SearchReferenceControlPresenter, SearchReferenceControlModel>
    {
    }
}
