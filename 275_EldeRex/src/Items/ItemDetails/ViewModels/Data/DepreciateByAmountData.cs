/*
 * Plain holder for an amount value with visibility and multi-value flags.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class DepreciateByAmountData : IDepreciateByAmountData
    {
        public bool IsVisible { get; set; }
        public bool IsMultiValue { get; set; }
        public double Amount { get; set; }
    }
}
