using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Assignment referral view base class
    /// </summary>
    public class AssignmentReferralViewWrapper : ClaimManagerView<AssignReferralPresenter, AssignReferralModel, ClaimManagerType>
    {
    }
}
