/*
 * Names the closed generic view for the reports screen and builds that screen's XAML.
 */
using System.Diagnostics.CodeAnalysis;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Adds no members and only fixes the presenter, model and ClaimManagerType type arguments.
    /// </summary>
    public class GaltavexReportsViewWrapper
    : ClaimManagerView<GaltavexReportsPresenter, GaltavexReportsModel, ClaimManagerType>
    {
    }

    /// <summary>
    /// Interaction logic for GaltavexReportsView.xaml
    /// </summary>
    public partial class GaltavexReportsView
    {
        ///------------------------------------------------------------------------------
        public GaltavexReportsView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
