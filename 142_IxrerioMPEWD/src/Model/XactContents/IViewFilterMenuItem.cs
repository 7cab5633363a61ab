using Core.Sys;

namespace Ixrerio.MP.EWD.Model.XactContents
{
    /// <summary>
    /// Represents a filter/view context menu item.
    /// </summary>
    public interface IViewFilterMenuItem
    {
        /// <summary>
        /// Display name of the menu item.
        /// </summary>
        string DisplayText { get; }

        /// <summary>
        /// Used to set whether this menu item is active for the column.
        /// </summary>
        RelayCommand ClickCommand { get; }

        /// <summary>
        /// Indicates if the filter is active.
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// Updates the active status of the filter.
        /// </summary>
        void UpdateActiveStatus();
    }
}
