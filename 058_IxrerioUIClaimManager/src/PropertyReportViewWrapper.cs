using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Non-generic base of the property report view, so its XAML root can name it.
    /// </summary>
    public class PropertyReportViewWrapper : ClaimManagerView<PropertyReportPresenter, PropertyReportModel, AdminFlag>
    {
    }
}
