/*
 * Reports whether details are showing, enters or exits master selection, and enters group
 * multi-select, sub-folders and quick reference screens.
 */
namespace EldeRex.Estimate.Interfaces
{
    public interface IListViewManager
    {
        bool ShowingDetails { get; }

        void EnterMasterSelectionMode();
        void ExitMasterSelectionMode();
        void EnterGroupMultiSelectMode(int groupId, bool inOverview);

        void EnterSubFoldersScreen();

        void ShowQuickReference();
        void ShowSelectMultipleQuickReference();
    }
}
