/*
 * Receives which SelectedEstimateView was chosen and whether to switch to the estimate view.
 */
namespace EldeRex.Estimate
{
    public interface IEstimateViewSelectionListener
	{
		void EstimateViewSelected(SelectedEstimateView selectedEstimateView, bool switchToEstimateView);
    }
}
