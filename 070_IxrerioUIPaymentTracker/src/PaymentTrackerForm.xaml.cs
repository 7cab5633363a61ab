using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Core.UI;

namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// Interaction logic for PaymentTrackerForm.xaml
    /// </summary>
    public class PaymentTrackerFormViewWrapper : 
        WindowBase<PaymentTrackerFormPresenter, PaymentTrackerFormModel>
    {
    }
}
