/*
 * Returns an IEstimateManager, or loads a new manager instance for a SelectedEstimateView.
 */
namespace EldeRex.Estimate.Interfaces
{
    public interface IEstimateProvider
    {
        IEstimateManager ProvideManager();
        void LoadNewManagerInstance(SelectedEstimateView managerToLoad);
    }
}
