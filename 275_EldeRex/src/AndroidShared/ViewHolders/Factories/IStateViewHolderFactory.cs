/*
 * Creates a state view holder for a StateType under a parent ViewGroup, and also exposes an
 * IFieldStateEventListener.
 */
using Android.Views;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Factories
{
    public interface IStateViewHolderFactory
    {
        IStateViewHolder CreateViewHolder(StateType stateType, ViewGroup parent);
        IFieldStateEventListener EventListener { get; }
    }
}
