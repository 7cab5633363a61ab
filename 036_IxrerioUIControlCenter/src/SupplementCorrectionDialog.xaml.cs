/*
 * Declares a dialog window whose non-generic wrapper closes WindowBase over the
 * supplement-correction presenter and model, so the XAML-backed partial class can derive from it.
 */
using Core.UI;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;

namespace Ixrerio.UI.ControlCenter
{
    public class SupplementCorrectionDialogWrapper : WindowBase<SupplementCorrectionPresenter, SupplementCorrectionModel>
    {

    }

    /// <summary>
    /// Interaction logic for SupplementCorrectionDialog.xaml
    /// </summary>
    public partial class SupplementCorrectionDialog : SupplementCorrectionDialogWrapper
    {
        public SupplementCorrectionDialog()
        {
            InitializeComponent();
        }
    }
}
