/*
 * Level menu view: refresh, update selections, show errors, edit by id, add with given data, and
 * confirm a delete.
 */
using Sketch.Interface;

namespace EldeRex.Sketch.SelectionMenus.Sketches
{
    public interface ILevelMenu
    {
        void RefreshList();
        void UpdateSelections();
        void ShowError(string error);
        void ShowEditLevel(long id);
        void ShowAddLevel(LevelPropData levelData);
        void ShowLevelDeleteConfirmation(long id);
    }
}
