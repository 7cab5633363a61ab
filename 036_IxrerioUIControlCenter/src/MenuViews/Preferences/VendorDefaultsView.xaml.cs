/*
 * Code-behind for the vendor defaults page, where clicking a label toggles the send-images
 * checkbox.
 */
using Core.Sys.Windows;
using Core.UI;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Ixrerio.MP.ControlCenter.Presenter.Preferences;

namespace Ixrerio.UI.ControlCenter.MenuViews.Preferences
{
    public partial class VendorDefaultsView
    {
        

        public VendorDefaultsView()
        {
            InitializeComponent();
        }

    private void OnSwitchContentMouseDown(object sender, MouseButtonEventArgs e)
    {
        // Flips the checkbox whatever the sender; a null IsChecked stays null.
        _sendImagesCb.IsChecked = !_sendImagesCb.IsChecked;
    }
}
}
