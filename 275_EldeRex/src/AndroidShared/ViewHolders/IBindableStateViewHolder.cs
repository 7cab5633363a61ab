/*
 * State view holder that can be bound to any IState value.
 */
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public interface IBindableStateViewHolder : IStateViewHolder
    {
        void Bind(IState state);
    }
}
