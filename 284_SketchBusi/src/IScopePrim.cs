/*
 * Links a prim to a transfer item: selections are set from variable references, matches are
 * listed, variables are locked, and the item is added or removed, with removal reporting update
 * flags by reference.
 */
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface IScopePrim
    {
        ISketchTransferItemDoc Item { get; set; }

        void SetSelections(VariableRefs variableRefs);
        List<VariableRef> ItemMatch();

        void LockVariable(string varible);

        Result AddItem();

        Result RemoveItem(
            VariableRef sel,
            ISketchTransferItemDoc item,
            ref uint updateFlags);
    }
}
