using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Agreed appraisal view base class
    /// </summary>
    public class AgreedAppraisalViewWrapper : ClaimManagerView<AgreedAppraisalPresenter, AgreedAppraisalModel, ClaimManagerType>
    {
    }
}
