/*
 * Code-behind for the claimant selection window, which passes the presenter's list sub-presenter
 * to the embedded list control.
 */
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for ClaimantSelectionSLView.xaml
    /// </summary>
    public partial class ClaimantSelectionSLView
    {
        public ClaimantSelectionSLView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(ClaimantSelectionSLPresenter presenter)
        {
            // The presenter is not null-checked here; it is used before base initialization.
            _smartList.Initialize(presenter.SLPresenter);
            
            base.OnInitialize(presenter);
        }
    }
}
