/*
 * Parameterless launchers for the sketch options, the sketch and level menu, and the Disto menu.
 */
namespace EldeRex.Estimate.Interfaces
{
    public interface ISketchNavigator
    {
        void LaunchSketchOptions();
        void LaunchSketchAndLevelMenu();
        void LaunchDistoMenu();
    }
}
