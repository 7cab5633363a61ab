/*
 * Fixes WindowBase to the default notes presenter and model as a non-generic class, the base of
 * DefaultNotesView.
 */
using Core.UI;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.MP.WorkOrder.Presenter;

namespace Ixrerio.UI.WorkOrder
{
    public class DefaultNotesViewWrapper : WindowBase<DefaultNotesPresenter, DefaultNotesModel>
    {

    }
}
