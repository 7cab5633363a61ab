/*
 * Declares a window bound to OrderFulfilmentPresenter and OrderFulfilmentModel, adding nothing to
 * WindowBase.
 */
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    public class OrderFulfilmentWindow : WindowBase<OrderFulfilmentPresenter, OrderFulfilmentModel>
    {
        public OrderFulfilmentWindow()
        {
        }
    }
}
