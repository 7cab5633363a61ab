using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Appraisal recap view base class
    /// </summary>
    public class AppraisalRecapViewWrapper : ClaimManagerView<AppraisalRecapPresenter, AppraisalRecapModel, GaltavexReportFlag>
    {
    }
}
