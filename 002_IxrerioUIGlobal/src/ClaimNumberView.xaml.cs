using Core.UI;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for ClaimNumberView.xaml
    /// </summary>
    public partial class ClaimNumberView
    {
        public ClaimNumberView()
        {
            // No code-behind logic; the presenter drives the dialog.
            InitializeComponent();
        }
    }
}
