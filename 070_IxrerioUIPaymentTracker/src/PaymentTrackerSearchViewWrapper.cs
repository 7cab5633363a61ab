/*
 * Ties the payment tracker search window base to its presenter and model types.
 */
using Core.UI;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;

namespace Ixrerio.UI.PaymentTracker
{
  public class PaymentTrackerSearchViewWrapper : WindowBase<PaymentTrackerSearchPresenter, PaymentTrackerSearchModel>
  {
  }
}
