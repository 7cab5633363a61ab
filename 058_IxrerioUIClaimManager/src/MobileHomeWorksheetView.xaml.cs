/*
 * Ties the mobile home worksheet screen to its presenter, its model and FloodFlag by closing the
 * generic ClaimManagerView base in a non-generic wrapper class, which the partial view then
 * derives from. The constructor only loads the markup.
 */
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.ProjDoc;
namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Description: MobileHomeWorksheet View Class
    /// </summary>
    public class MobileHomeWorksheetViewWrapper : ClaimManagerView<Ixrerio.MP.ClaimManager.Presenter.MobileHomeWorksheetPresenter, 
                                                                     Ixrerio.MP.ClaimManager.Model.MobileHomeWorksheetModel,
                                                                     FloodFlag>
    {
    }

    /// <summary>
    /// Description: Create a worksheet for Mobile policy
    /// </summary>
    public partial class MobileHomeWorksheetView : MobileHomeWorksheetViewWrapper
    {
        #region Constructor(s) / Initialize(s) / Deinitialize

        public MobileHomeWorksheetView()
        {
            InitializeComponent();
        }
        #endregion

    }
}
