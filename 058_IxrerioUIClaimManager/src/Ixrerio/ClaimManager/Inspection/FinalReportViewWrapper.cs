using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.ClaimManager;

namespace Ixrerio.ClaimManager.Inspection
{
    /// <summary>
    /// Non-generic closure of the base, since XAML roots cannot name generic types (FinalReportView.xaml's
    /// root); closed over the final-report presenter, its model and FloodFlag, as FinalReportPresenter is.
    /// </summary>
    public class FinalReportViewWrapper :
       ClaimManagerView<FinalReportPresenter, FinalReportModel, FloodFlag>
    {
    }
}
