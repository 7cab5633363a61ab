/*
 * Swaps the stored string list for the incoming one when they differ, and returns true only if it
 * swapped.
 */
using System;
using System.Collections.Generic;
using Shared;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public class StringListSaver : IFieldStateSaver<List<String>>
    {
        public bool UpdateVal(IFieldState<List<String>> fieldState, List<string> val)
        {
            // On List, != compares references. An in-place edit of the same list instance
            // therefore reads as unchanged, while a new list with identical items reads as
            // changed.
            if (fieldState.Val != val)
            {
                fieldState.Val = val;
                return true;
            }
            return false;
        }

        public bool UpdateVal(IFieldState fieldState, object val)
        {
            return UpdateVal((IFieldState<List<String>>)fieldState, (List<String>)val);
        }
    }
}
