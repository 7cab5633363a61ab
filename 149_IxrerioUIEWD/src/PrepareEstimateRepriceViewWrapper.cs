/*
 * Binds WindowBase to the reprice presenter and model types, giving the reprice view a non-generic
 * base class.
 */
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    public class PrepareEstimateRepriceViewWrapper : WindowBase<PrepareEstimateRepricePresenter, PrepareEstimateRepriceModel>
    {
        public PrepareEstimateRepriceViewWrapper()
        {
        }
    }
}
