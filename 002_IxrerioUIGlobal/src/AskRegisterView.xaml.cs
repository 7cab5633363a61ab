using System.Windows;
using Core.UI;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for AskRegisterView.xaml
    /// </summary>
    public partial class AskRegisterView
    {
        public AskRegisterView()
        {
            // All behaviour comes from the presenter that WindowBase is given.
            InitializeComponent();
        }
    }
}
