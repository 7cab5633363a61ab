/*
 * Holder bound to an IHeaderState, extending the base state view holder.
 */
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public interface IHeaderStateViewHolder : IStateViewHolder
    {
        void Bind(IHeaderState state);
    }
}
