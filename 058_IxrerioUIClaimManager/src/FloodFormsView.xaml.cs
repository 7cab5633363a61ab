using System.Windows;
using System.Windows.Controls;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Interaction logic for FloodFormsView.xaml
    /// </summary>
    public partial class FloodFormsView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FloodFormsView"/> class.
        /// </summary>
        public FloodFormsView()
        {
            // Loads the XAML, which also supplies this partial class's base type.
            InitializeComponent();
        }
    }
}
