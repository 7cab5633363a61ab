using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;


using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.ProjPLShared
{
    /// <summary>
    /// Non-generic base so the markup can name this window type.
    /// </summary>
    public class FrequentlyUsedItemsViewWrapper : Core.UI.WindowBase<FrequentlyUsedItemsPresenter, FrequentlyUsedItemsModel>
    {
    }
}
