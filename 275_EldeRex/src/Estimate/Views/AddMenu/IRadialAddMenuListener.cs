/*
 * Receives whether the radial add menu opened or closed, and which MenuButtonType was clicked.
 */
namespace EldeRex.Estimate.Views.AddMenu
{
    public interface IRadialAddMenuListener 
    { 
        void RadialAddMenuToggled(bool opened);
        void RadialMenuClicked(MenuButtonType buttonTypeClicked);
    }
}
