/*
 * Typed saver that adds an UpdateVal overload taking an IFieldState<T> and a T value.
 */
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public interface IFieldStateSaver<T> : IFieldStateSaver
    {
		bool UpdateVal(IFieldState<T> fieldState, T val);
    }
}
