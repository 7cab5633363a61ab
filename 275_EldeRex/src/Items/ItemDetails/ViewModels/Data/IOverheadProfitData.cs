/*
 * Read-only flags for applying overhead and profit, whether that is enabled, and two multi-value
 * states.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface IOverheadProfitData
    {
        bool ApplyOverheadAndProfitEnabled { get; }
        bool ApplyOverheadAndProfit { get; }
        bool IsMultiValueSelected { get; }
        bool HasMultiValue { get; }
    }
}
