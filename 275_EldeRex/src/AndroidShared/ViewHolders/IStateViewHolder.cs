/*
 * Base holder contract that exposes its IState as a read-only property.
 */
using Android.Support.V7.Widget;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.AndroidShared.ViewHolders
{
    public interface IStateViewHolder
    {
        IState State { get; }
    }
}
