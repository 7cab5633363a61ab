/*
 * Code-behind for the advance payment request view; its constructor only builds the visual tree
 * defined in XAML.
 */
namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Interaction logic for AdvancePaymentRequestView.xaml
    /// </summary>
    public partial class AdvancePaymentRequestView
    {
        #region Constructor

        public AdvancePaymentRequestView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
