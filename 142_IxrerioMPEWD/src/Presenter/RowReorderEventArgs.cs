/*
 * Carries the rows being dragged and the index where they are dropped.
 */
using System.Collections;

namespace Ixrerio.MP.EWD.Presenter
{
    public class RowReorderEventArgs
    {
        public IList RowsToMove { get; set; }

        public int DropIndex { get; set; }
    }
}
