// Written for the build from its callers: GridSearch (the find dialog searches its parent list, takes the
// parent's title and places itself over it) and 182's SmartList3, which implements it.
using System.Drawing;

namespace Core.UI.Extended
{
    /// <summary>
    /// A list that GridSearch searches.
    /// </summary>
    public interface IGridSearchParent
    {
        /// <summary>The find dialog's title.</summary>
        string SearchText { get; }

        /// <summary>Moves to the next (or previous) row holding the text; false when none does.</summary>
        bool Search(bool useExtended, string toFindStr, bool forward);

        bool Focus();

        Point PointToScreen(Point p);
    }
}
