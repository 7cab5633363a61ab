/*
 * Returns the IStateViewManager for a ViewManagerType through a get call rather than a create
 * call.
 */
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.AndroidShared.ViewManagers.Factories
{
    public interface IStateViewManagerProvider
    {
        IStateViewManager GetViewManager(ViewManagerType viewManagerType);
    }
}
