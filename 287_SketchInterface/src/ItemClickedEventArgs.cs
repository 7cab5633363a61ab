/*
 * Carries a clicked item and three flags for the mouse button, a double click and whether the
 * click came from a reference search. All four have private setters, and only the constructor sets
 * them.
 */
using System;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
    public class ItemClickedEventArgs : EventArgs
    {
        public ISketchTransferItemDoc Item { get; private set; }
        public bool IsLeftButton { get; private set; }
        public bool DoubleClick { get; private set; }
        public bool ReferenceSearch { get; private set; }

        public ItemClickedEventArgs(ISketchTransferItemDoc item, bool isLeftButton, bool isDoubleClick, bool fromRefSearch)
        {
            Item = item;
            IsLeftButton = isLeftButton;
            DoubleClick = isDoubleClick;
            ReferenceSearch = fromRefSearch;
        }
    }
}
