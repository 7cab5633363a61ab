/*
 * Estimate view choices, with None first so that it is the default value.
 */
namespace EldeRex.Estimate
{
    public enum SelectedEstimateView
    {
        None,
        Sketch,
        ListView
    }
}
