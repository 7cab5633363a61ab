/*
 * Code-behind for a window showing insurance company information.
 */
using System.Windows;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.UI.ClaimManager;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Closes the generic window base over this window's presenter and model.
    /// </summary>
    public class InsCompanyInfoViewWrapper : Core.UI.WindowBase<InsCompanyInfoPresenter, InsCompanyInfoModel> { }
    public partial class InsCompanyInfoView : InsCompanyInfoViewWrapper
    {
        public InsCompanyInfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the close action. It does nothing if no presenter has been attached yet.
        /// </summary>
        private void OnClose(object sender, RoutedEventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.Close();
            }
        }
    }
}
