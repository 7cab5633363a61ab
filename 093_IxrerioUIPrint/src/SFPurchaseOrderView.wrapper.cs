/*
 * Fixes WindowBase's presenter and model types for this window.
 */
using Ixrerio.MP.Print.Model;
using Core.UI;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
    public class SFPurchaseOrderViewWrapper : WindowBase<SFPurchaseOrderPresenter, SFPurchaseOrderModel>
    {

    }
}
