using System.Collections.ObjectModel;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    /// <summary>
    /// Supplies the grid column titles, the target and the grid controllers for one action and
    /// destination pair.
    /// </summary>
    public interface ISelectionHandler
    {
        // defined as column titles for grid
        [Core.Sys.NotNull]
        string ButtonContent { get; }
        [Core.Sys.NotNull]
        string Description { get; }
        [Core.Sys.NotNull]
        string Target { get; set; } // this is the path/name (for PL, url for projects from server)

        [Core.Sys.NotNull]
        ObservableCollection<DataTransferGridControllerBase> GetGridControllers();

        XfrAction XfrAction { get; }
        XfrDestinationType XfrDestinationType { get; }
    }
}
