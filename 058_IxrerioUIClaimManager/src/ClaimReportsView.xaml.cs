/*
 * Pairs the claim reports presenter and model with ClaimManagerType in a ClaimManagerView wrapper;
 * the view just loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class ClaimReportsViewWrapper : ClaimManagerView<ClaimReportsPresenter, ClaimReportsModel, ClaimManagerType> {
    }

    /// <summary>
    /// Interaction logic for ClaimReportsView.xaml
    /// </summary>
    public partial class ClaimReportsView {
        public ClaimReportsView() {
            InitializeComponent();
        }
    }
}
