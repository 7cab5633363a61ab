/*
 * Stores the incoming string when it differs from the current one, returning whether the value
 * changed.
 */
using Shared;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public class StringSaver : IFieldStateSaver<string>
    {
        public bool UpdateVal(IFieldState<string> fieldState, string val)
        {
            // For strings, != compares content, so equal text in a different instance returns
            // false. Null and "" count as different.
            if (fieldState.Val != val)
            {
                fieldState.Val = val;
                return true;
            }
            return false;
        }

        public bool UpdateVal(IFieldState fieldState, object val)
        {
            return UpdateVal((IFieldState<string>)fieldState, (string)val);
        }
    }
}
