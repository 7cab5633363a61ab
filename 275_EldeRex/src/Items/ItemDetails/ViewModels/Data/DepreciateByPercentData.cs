/*
 * Plain holder for a percentage value with visibility and multi-value flags.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class DepreciateByPercentData : IDepreciateByPercentData
    {
        public bool IsVisible { get; set; }
        public double Percentage { get; set; }
        public bool IsMultiValue { get; set; }
    }
}
