namespace Ixrerio.UI.ClaimManager
{
    using Ixrerio.MP.ClaimManager.Model;
    using Ixrerio.MP.ClaimManager.Presenter;
    using Ixrerio.Data.ProjDoc;
    
    
    /// <summary>
	/// GeneralLossReportViewWrapper
	/// </summary>
	public class GeneralLossReportViewWrapper : Ixrerio.UI.ClaimManager.ClaimManagerView<Ixrerio.MP.ClaimManager.Presenter.GeneralLossReportPresenter, Ixrerio.MP.ClaimManager.Model.GeneralLossReportModel, Ixrerio.Data.ProjDoc.AdminFlag>
	{
	}
}
