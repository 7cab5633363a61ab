/*
 * Fixes WindowBase to the default category percent presenter and model as a non-generic class,
 * which DefaultCatPercentView derives from.
 */
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.MP.WorkOrder.Model;
using Core.UI;

namespace Ixrerio.UI.WorkOrder
{
    public class DefaultCatPercentViewWrapper : WindowBase<DefaultCatPercentPresenter, DefaultCatPercentModel>
    {
    }
}
