using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Appraisal Plus view base class
    /// </summary>
    public class AppraisalPlusViewWrapper : ClaimManagerView<AppraisalPlusPresenter, AppraisalPlusModel, GaltavexReportFlag>
    {
    }
}
