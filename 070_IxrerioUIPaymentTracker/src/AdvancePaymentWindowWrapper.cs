using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;

namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// This class wraps the <see cref="AdvancePaymentView"/> in order to provide IntelliSense 
    /// support when loading the XAML user control. To use this class, an instance of it should be 
    /// passed into this user control's constructor, the type should be the concrete Presenter class.
    /// </summary>
    public partial class AdvancePaymentWindowWrapper : Core.UI.WindowBase<AdvancePaymentPresenter, AdvancePaymentModel>
    {
    }
}
