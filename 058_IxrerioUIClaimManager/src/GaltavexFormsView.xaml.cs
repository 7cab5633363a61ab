/*
 * Names the closed generic view for the forms screen and builds that screen's XAML.
 */
using System.Diagnostics.CodeAnalysis;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Adds no members and only fixes the presenter, model and ClaimManagerType type arguments.
    /// </summary>
    public class GaltavexFormsViewWrapper
    : ClaimManagerView<GaltavexFormsPresenter, GaltavexFormsModel, ClaimManagerType>
    {
    }
    
    /// <summary>
    /// Interaction logic for GaltavexFormsView.xaml
    /// </summary>
    public partial class GaltavexFormsView
    {
        ///------------------------------------------------------------------------------
        public GaltavexFormsView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
