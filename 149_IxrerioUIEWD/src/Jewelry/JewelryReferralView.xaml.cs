/*
 * Declares only the WindowBase wrapper that pairs the referral view model with its model.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Model.Jewelry;
using Ixrerio.MP.EWD.Presenter.Jewelry;

namespace Ixrerio.UI.EWD.Jewelry
{
    public class JewelryReferralViewWrapper : WindowBase<JewelryReferralViewModel, JewelryReferralModel>
    {

    }
}
