/*
 * Code-behind for a panel that only loads its XAML, and it declines every navigation request and
 * key press by returning false from both overrides.
 */
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.EW.Menu
{
    public partial class NotifyPanel 
    {
        public NotifyPanel()
        {
            InitializeComponent();
        }
        
        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            return false;
        }
    }
}
