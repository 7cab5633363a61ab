/*
 * Stores a nullable bool when it differs from the current value, returning whether it changed.
 */
using Shared;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public class TriStateSaver : IFieldStateSaver<bool?>
    {
        public bool UpdateVal(IFieldState<bool?> fieldState, bool? val)
        {
            // The lifted comparison treats null as a distinct value. Null against false is a
            // change, while null against null is not.
            if (fieldState.Val != val)
            {
                fieldState.Val = val;
                return true;
            }
            return false;
        }

        public bool UpdateVal(IFieldState fieldState, object val)
        {
            return UpdateVal((IFieldState<bool?>)fieldState, (bool?)val);
        }
    }
}
