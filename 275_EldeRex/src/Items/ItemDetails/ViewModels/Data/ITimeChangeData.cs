/*
 * Pairs an int Position with a float Progress, both read-only.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface ITimeChangeData
    {
        int Position { get; }
        float Progress { get; }
    }
}
