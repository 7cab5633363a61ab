/*
 * Untyped saver that takes an IFieldState and an object value and returns a boolean.
 */
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public interface IFieldStateSaver
    {
        bool UpdateVal(IFieldState fieldState, object val);
    }
}
