/*
 * Field holder that is bound with both an IFieldState and the IFieldStateSaver for it, and exposes
 * that saver and an IFieldStateEventListener.
 */
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public interface IFieldStateViewHolder : IStateViewHolder
    {
        IFieldStateSaver Saver { get; }
        void Bind(IFieldState state, IFieldStateSaver saver);
        IFieldStateEventListener EventListener { get; }
    }
}
