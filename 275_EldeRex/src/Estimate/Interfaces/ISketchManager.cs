/*
 * Three parameterless sketch entry points: the options, the sketch and level menu, and the Disto
 * menu.
 */
namespace EldeRex.Estimate.Interfaces
{
    public interface ISketchManager
    {
        void SketchOptionsClicked();

        void ShowSketchAndLevelMenu();
        void ShowDistoMenu();
    }
}
