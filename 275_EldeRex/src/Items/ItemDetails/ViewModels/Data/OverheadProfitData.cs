/*
 * Snapshot posted by ItemPricingViewModel for apply overhead and profit: whether it is enabled,
 * its value, and two multi-value flags.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class OverheadProfitData : IOverheadProfitData
    {
        public bool ApplyOverheadAndProfitEnabled { get; set; }
        public bool ApplyOverheadAndProfit { get; set; }
        public bool IsMultiValueSelected { get; set; }
        public bool HasMultiValue { get; set; }
    }
}
