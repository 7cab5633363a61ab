// Stand-in for Xceed.Grid's cell viewers (written for this project): the type of a column's CellViewerManager, which
// its one caller (028's ManageProfiles) only clears; a cell shows its value's text.
namespace Xceed.Grid.Viewers
{
    public class CellViewerManager
    {
    }
}
