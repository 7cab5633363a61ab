/*
 * Code-behind for the control center view; the constructor only loads the XAML-defined content.
 */
namespace Ixrerio.App.Helper
{
    using System.Windows;
    using Core.UI;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for ControlCenterView.xaml
    /// </summary>
    public partial class ControlCenterView
    {
        public ControlCenterView()
        {
            this.InitializeComponent();
        }

    }
}
