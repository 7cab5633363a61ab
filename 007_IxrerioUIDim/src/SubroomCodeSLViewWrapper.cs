/*
 * Fixes the window base's generic presenter and model types for the subroom-code list view.
 */
namespace Ixrerio.UI.Dim
{
    using Core.UI;
    using Ixrerio.MP.Proj.Presenter.Dim;
    using Ixrerio.MP.Proj.Model.Dim;

    public class SubroomCodeSLViewWrapper : Core.UI.WindowBase<SubroomCodeSLPresenter, SubroomCodeSLModel>
    {
    }
}
