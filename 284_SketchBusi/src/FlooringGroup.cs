/*
 * Holds a transfer item with its room group and document, and sorts by the item, using the
 * document when comparing.
 */
using System;

namespace Sketch.Busi
{
    public class FlooringGroup : IComparable<FlooringGroup>
    {
        #region public methods
        public virtual int CompareTo(FlooringGroup other)
        {
            // Ordering rests entirely on the items; other must not be null.
            return MaterialGroup.CompareItems(item, other.item, pDoc);
        }
        #endregion public methods

        #region member items
        public Sketch.CoreInterface.ISketchTransferItemDoc item;
        public Group room;
        public Document pDoc;
        #endregion member items
    }
}
