/*
 * Creates an IStateViewManager for the requested ViewManagerType.
 */
namespace EldeRex.AndroidShared.ViewManagers.Factories
{
    public interface IStateViewManagerFactory
    {
        IStateViewManager CreateViewManager(ViewManagerType viewManagerType);
    }
}
