/*
 * Code-behind for the project map control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Ixrerio.UI.ControlCenter.ProjectPreview
{
    /// <summary>
    /// Interaction logic for ProjectMapControl.xaml
    /// </summary>
    public partial class ProjectMapControl : UserControl
    {
        public ProjectMapControl()
        {
            InitializeComponent();
        }
    }
}
