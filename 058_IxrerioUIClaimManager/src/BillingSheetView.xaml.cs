/*
 * Builds the billing sheet view, capping its explanation rich-text editor's length and binding
 * that editor to a presenter from the view's own presenter.
 */
namespace Ixrerio.UI.ClaimManager
{
    public partial class BillingSheetView : BillingSheetViewWrapper
    {
        public BillingSheetView()
        {
            InitializeComponent();
            // Set after InitializeComponent, because that call creates the _rtfExplanation
            // control.
            _rtfExplanation.MaxLength = 32767;
        }

        protected override void InitializeImpl()
        {
            base.InitializeImpl();
            // Runs after base.InitializeImpl, so the base setup is done before the editor is
            // bound.
            _rtfExplanation.Initialize(Presenter.GetRtfEditorPresenter());
        }
    }
}
