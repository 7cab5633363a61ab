/*
 * Plain holder for an age value with visibility and multi-value flags.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class DepreciateByAgeData : IDepreciateByAgeData
    {
        public bool IsVisible { get; set; }
        public double Age { get; set; }
        public bool IsMultiValue { get; set; }
    }
}
