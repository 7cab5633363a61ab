/*
 * Callback that receives the new list of int selections.
 */
using System.Collections.Generic;

namespace EldeRex.Sketch
{
    public interface IOnSketchSelectionChangedListener
    {
        void OnSketchSelectionChanged(List<int> newSelections);
    }
}
